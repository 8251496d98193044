/*
 * Wraps a log4net logger that is configured from a .config file next to the running assembly. The
 * static constructor derives that file path once, and TryInit then loads the file, watches it and
 * creates the logger. Every level method writes through the logger TryInit created, so a
 * successful TryInit must come before any of them.
 */
using System;
using System.IO;
using System.Reflection;
using log4net;
using log4net.Config;

namespace QuadeDor.torbenia_run.Utils
{
    /// <summary>
    /// Логгер.
    /// </summary>
    internal static class Log
    {
        // Fields
        private static ILog _log;
        // Const
        private const string CONFIG_EXTENSION = ".config";
        private const string MODULE_EXTENSION = ".run";
        private const string EXE_EXTENSION = ".exe";
        private const string INIT_STAMP = "------------Init------------";
        // Locker
        private static readonly object _locker;

        // Properties
        internal static string ConfigFileName { get; private set; }

        // Constructors
        static Log()
        {
            // The lock object is created before the path is computed. It guards only TryInit.
            _locker = new object();
            initConfigFileName();
        }

        #region Internal methods
        /// <summary>
        /// Попытка инициализировать логгер. Опирается на конфиг-файл рядом с exe - файлом
        /// </summary>
        internal static bool TryInit(Type type)
        {
            lock (_locker)
            {
                // Если лог уже инициализирован, не пытаемся заново
                if (_log != null)
                {
                    // A second or later call logs a line and still reports success, leaving the
                    // first configuration in place.
                    Info("Reinitialise - very bad");
                    return true;
                }
                if (File.Exists(ConfigFileName))
                {
                    // ConfigureAndWatch also reloads the log4net configuration whenever the file
                    // changes on disk.
                    XmlConfigurator.ConfigureAndWatch(new FileInfo(ConfigFileName));
                }
                else
                {
                    // Without the file, _log stays null and false is returned, so a later call can
                    // try again once the file exists.
                    return false;
                }
                _log = LogManager.GetLogger(type);
                Info(INIT_STAMP);

                return true;
            }
        }
        internal static void Fatal(string msg, params object[] prms)
        {
            // This and the other level methods throw NullReferenceException until TryInit has
            // succeeded, because _log is still null.
            _log.FatalFormat(msg, prms);
        }
        internal static void Error(string msg, params object[] prms)
        {
            _log.ErrorFormat(msg, prms);
        }
        internal static void Warning(string msg, params object[] prms)
        {
            _log.WarnFormat(msg, prms);
        }
        internal static void Info(string msg, params object[] prms)
        {
            _log.InfoFormat(msg, prms);
        }
        internal static void Debug(string msg, params object[] prms)
        {
            _log.DebugFormat(msg, prms);
        }
        #endregion

        #region Utility methods
        /// <summary>
        /// Построение полного пути к конфигу
        /// </summary>
        private static void initConfigFileName()
        {
            var fullName = Assembly.GetExecutingAssembly().Location;
            // Strips ".exe" or else ".run" from the assembly path, so "C:\m\torbenia_run.run" gives
            // "C:\m\torbenia_run.config". If neither is found, Remove(-1) throws inside the static
            // constructor.
            var exeParam = fullName.LastIndexOf(EXE_EXTENSION, StringComparison.Ordinal);
            // When the path contains .exe anywhere, its last occurrence wins, even over a later
            // .run.
            var spaceParam = exeParam == -1 
                ? fullName.LastIndexOf(MODULE_EXTENSION, StringComparison.Ordinal) 
                : exeParam;
            ConfigFileName = fullName.Remove(spaceParam) + CONFIG_EXTENSION;
        }
        #endregion
    }
}
