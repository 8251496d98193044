using System;

namespace JalmeMex.run.Utils
{
	/// <summary>The level sinks the other half of Logging calls, each writing through log4net.</summary>
	internal static partial class Logging
	{
		public static void Info(Func<string> func) { writeLog(_log.Info, func); }
		public static void Debug(Func<string> func) { writeLog(_log.Debug, func); }
		public static void Error(Func<string> func) { writeLog(_log.Error, func); }
		public static void Fatal(Func<string> func) { writeLog(_log.Fatal, func); }
		public static void Warn(Func<string> func) { writeLog(_log.Warn, func); }
	}
}
