/*
 * Wraps log4net in a static logger with a shared message prefix. Init runs once: it configures
 * log4net from the first config file it finds next to the executing assembly, then gets a logger
 * for the given type. The object and format overloads wrap their input in a deferred string
 * factory and pass it to the matching overloads that take Func<string>. writeLog builds the final
 * text, sends it to Trace, and then hands it to the supplied log action.
 */
using System;
using System.Diagnostics;
using System.IO;
using log4net;
using log4net.Config;
using System.Reflection;
using Debug = System.Diagnostics.Debug;

namespace CSharpRunUtils
{
	internal static partial class Logging
	{
		internal static bool IsEnable { get; set; }

		private static ILog _log;
		private static string _prefix;
		internal static bool IsInfoEnable { get { return _log.IsInfoEnabled; } }
		internal static bool IsDebugEnable { get { return _log.IsDebugEnabled; } }
		internal static bool IsErrorEnable { get { return _log.IsErrorEnabled; } }
		internal static bool IsFatalEnable { get { return _log.IsFatalEnabled; } }
		internal static bool IsWarnEnable { get { return _log.IsWarnEnabled; } }

		public static void Init(string prefix, Type type)
		{
			// Only the first call has any effect; later calls keep the original prefix and logger.
			if (_log != null)
                return;

			IsEnable = true;
			_prefix = prefix;

			// Candidate config paths in order of preference. For an assembly at C:\x\app.exe these
			// are C:\x\app.config, then C:\x\app.exe.config.
			string[] paths =
			{ 
				Assembly.GetExecutingAssembly().Location.Replace(".exe", ".config").Replace(".run", ".config"),
				string.Format("{0}.config", Assembly.GetExecutingAssembly().Location)
			};

			// Configure custom log4net config file
			foreach (string path in paths)
				try
				{
					// The break makes the first existing file win. A missing candidate is only
					// reported to the console, and the loop moves on to the next path.
					if (File.Exists(path))
					{
						// ConfigureAndWatch also reloads the log4net settings whenever that file
						// changes.
						XmlConfigurator.ConfigureAndWatch(new FileInfo(path));
						break;
					}
					else
						throw new FileNotFoundException(string.Format("File '{0}' not found", (object[])paths));
				}
				catch (Exception e)
				{
					Console.WriteLine("Init log4net: " + e.Message);
				}
			
			// The logger is obtained even when no config file was found, so later calls never hit
			// a null _log.
			_log = LogManager.GetLogger(type);
			Info(() => "=====LOG INIT=====");
		}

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

		public static void Info(string format, params object[] args)
		{
			Info(makeLogFormat(format, args));
		}

		public static void Debug(string format, params object[] args)
		{
			Debug(makeLogFormat(format, args));
		}

		public static void Error(string format, params object[] args)
		{
			Error(makeLogFormat(format, args));
		}

		public static void Fatal(string format, params object[] args)
		{
			Fatal(makeLogFormat(format, args));
		}

		public static void Warn(string format, params object[] args)
		{
			Warn(makeLogFormat(format, args));
		}

		private static Func<string> makeLogFormat(string format, object[] args)
		{
			// Formatting waits until the factory is invoked. An empty argument array returns the
			// format unchanged, so braces in a plain message are never parsed, while a null array
			// still goes through string.Format.
			return () => args != null && args.Length == 0 ? format : string.Format(format, args);
		}

		private static void writeLog(Action<string> func, Func<string> funcString)
		{
			// The prefix is concatenated in front of every message; a null prefix simply leaves
			// the message unchanged.
			string str = _prefix + funcString();
			Trace.WriteLine(str);
			func(str);
		}
	}
}
