/*
 * Wraps one log4net logger for the module. Init loads a config file found next to the executing
 * assembly and creates the logger. The level methods prefix each message and write it both to
 * Trace and to log4net. Messages are built lazily through Func<string>, so formatting and ToString
 * only run when logging is on and the level is enabled.
 */
using System;
using System.IO;
using System.Reflection;
using log4net;
using log4net.Config;
using System.Diagnostics;

namespace CSharpRunUtils
{
    static class Logging
    {
        /// <summary>
        /// Master switch. It defaults to false, and because it is tested before the level
        /// properties, calls made before Init are skipped instead of reading the still-null _log.
        /// </summary>
        internal static Boolean IsEnable { get; set; }

        internal static bool IsInfoEnable
        {
            get { return _log.IsInfoEnabled; }
        }

        internal static bool IsDebugEnable
        {
            get { return _log.IsDebugEnabled; }
        }

        internal static bool IsErrorEnable
        {
            get { return _log.IsErrorEnabled; }
        }

        internal static bool IsFatalEnable
        {
            get { return _log.IsFatalEnabled; }
        }

        internal static bool IsWarnEnable
        {
            get { return _log.IsWarnEnabled; }
        }

        private static ILog _log;

        private static string _prefix;

        /// <summary>
        /// Runs once; later calls return at once because _log is already set, so the first prefix
        /// and type stay in effect.
        /// </summary>
        public static void Init(string prefix, Type type)
        {
            if (_log != null)
            {
                return;
            }

            IsEnable = true;
            _prefix = prefix;

            // Candidates in order; for an assembly at x.run these are x.config, then x.run.config.
            // Replace changes every occurrence of .exe or .run in the full path, not only the
            // extension.
            string[] configFileNames = new string[]
            {
                Assembly.GetExecutingAssembly().Location.Replace(".exe", ".config").Replace(".run", ".config"),
                string.Format("{0}.config", Assembly.GetExecutingAssembly().Location)
            };

            foreach (var configFileName in configFileNames)
            {
                try
                {
                    // The first existing file configures log4net and is watched for changes. A
                    // missing file is reported on the console, and the next candidate is tried.
                    if (File.Exists(configFileName) == true)
                    {
                        XmlConfigurator.ConfigureAndWatch(new FileInfo(configFileName));
                        break;
                    }
                    throw new System.IO.FileNotFoundException(string.Format("File '{0}' not found", configFileName));
                }
                catch (Exception exc)
                {
                    Console.WriteLine("Init log4net: " + exc.Message);
                }
            }

            // The logger is created even when no config file was found.
            _log = LogManager.GetLogger(type);
            Info(() => { return "=====LOG INIT====="; });
        }

        /// <summary>
        /// ToString is deferred inside the lambda, so it only runs when the level is enabled.
        /// </summary>
        public static void Info(object obj)
        {
            Info(() => obj.ToString());
        }

        public static void Debug(object obj)
        {
            Debug(() => obj.ToString());
        }

        public static void Error(object obj)
        {
            Error(() => obj.ToString());
        }

        public static void Fatal(object obj)
        {
            Fatal(() => obj.ToString());
        }

        public static void Warn(object obj)
        {
            Warn(() => obj.ToString());
        }

        public static void Info(String format, params object[] args)
        {
            Info(makeLogFormat(format, args));
        }

        public static void Debug(String format, params object[] args)
        {
            Debug(makeLogFormat(format, args));
        }

        public static void Error(String format, params object[] args)
        {
            Error(makeLogFormat(format, args));
        }

        public static void Fatal(String format, params object[] args)
        {
            Fatal(makeLogFormat(format, args));
        }

        public static void Warn(String format, params object[] args)
        {
            Warn(makeLogFormat(format, args));
        }

        public static void Info(Func<string> func) { if (IsEnable && IsInfoEnable) writeLog(_log.Info, func); }

        public static void Debug(Func<string> func) { if (IsEnable && IsDebugEnable) writeLog(_log.Debug, func); }

        public static void Error(Func<string> func) { if (IsEnable && IsErrorEnable) writeLog(_log.Error, func); }

        public static void Fatal(Func<string> func) { if (IsEnable && IsFatalEnable) writeLog(_log.Fatal, func); }

        public static void Warn(Func<string> func) { if (IsEnable && IsWarnEnable) writeLog(_log.Warn, func); }

        /// <summary>
        /// With no args the format is used as it stands, so braces in a plain message are not
        /// parsed; for example, Error("a {b}") logs a {b}.
        /// </summary>
        private static Func<string> makeLogFormat(String format, object[] args)
        {
            return () => args != null && args.Length == 0 ? format : String.Format(format, args);
        }

        /// <summary>
        /// The prefix is prepended once, and the same text goes to the Trace listeners and to the
        /// log4net level method.
        /// </summary>
        private static void writeLog(Action<string> func, Func<string> funcString)
        {
            string msg = _prefix + funcString();
            Trace.WriteLine(msg);
            func(msg);
        }
    }
}
