// Stand-in for the modern host SDK's Msg members (netstandard2.0 build only; net48 is unchanged).
#if NETSTANDARD2_0
using System;
using System.Globalization;

namespace ITV.Misc
{
    public static class MsgModern
    {
        /// <summary>Writes the date as dd-MM-yy into dateParam and the time as HH:mm:ss into timeParam.</summary>
        public static void SetParamAsDateTime(this Msg msg, DateTime value, string dateParam, string timeParam)
        {
            msg.SetParam(dateParam, value.ToString("dd-MM-yy", CultureInfo.InvariantCulture));
            msg.SetParam(timeParam, value.ToString("HH:mm:ss", CultureInfo.InvariantCulture));
        }

        /// <summary>The param's value, or null when absent.</summary>
        public static object Get(this Msg msg, string name) => msg.ContainsParam(name) ? msg.GetParam(name) : null;
    }
}
#endif
