/*
 * Static wrapper over a log4net logger. Every call turns its argument into a lazily built string,
 * and writeLog prepends the prefix given to Init before passing the text on. Init must run first
 * so that the prefix and the logger are set.
 */
using System;
using log4net;

namespace JalmeMex.run.Utils
{
	internal static partial class Logging
	{
		private static ILog _log;
		private static string _prefix;

		public static void Init(string prefix, Type type)
		{
			// Only the first Init takes effect; later calls keep the first prefix and logger.
			if (_log != null) return;

			_prefix = prefix;
			_log = LogManager.GetLogger(type);
			Info(() => "=====LOG INIT=====");
		}

		public static void Info(object obj)
		{
			Info(makeLogObject(obj));
		}

		public static void Debug(object obj)
		{
			Debug(makeLogObject(obj));
		}

		public static void Error(object obj)
		{
			Error(makeLogObject(obj));
		}

		public static void Fatal(object obj)
		{
			Fatal(makeLogObject(obj));
		}

		public static void Warn(object obj)
		{
			Warn(makeLogObject(obj));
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

		private static Func<string> makeLogObject(object obj)
		{
			return () => obj != null ? (obj.ToString()) : ("null");
		}

		private static Func<string> makeLogFormat(string format, params object[] args)
		{
			// With no arguments the format is returned untouched. A lone string containing braces,
			// such as an interpolated exception message, therefore never reaches string.Format.
			return () => (args != null && args.Length == 0 ? format : string.Format(format, args));
		}

		private static void writeLog(Action<string> func, Func<string> funcString)
		{
			string res = _prefix + funcString();
			func(res);
		}


	}
}
