using System;

namespace CSharpRunUtils
{
	/// <summary>The level sinks the other half of Logging calls: each writes only when logging is on and log4net has the level enabled.</summary>
	internal static partial class Logging
	{
		public static void Info(Func<string> func) { if (IsEnable && IsInfoEnable) writeLog(_log.Info, func); }
		public static void Debug(Func<string> func) { if (IsEnable && IsDebugEnable) writeLog(_log.Debug, func); }
		public static void Error(Func<string> func) { if (IsEnable && IsErrorEnable) writeLog(_log.Error, func); }
		public static void Fatal(Func<string> func) { if (IsEnable && IsFatalEnable) writeLog(_log.Fatal, func); }
		public static void Warn(Func<string> func) { if (IsEnable && IsWarnEnable) writeLog(_log.Warn, func); }
	}
}
