/*
 * Wraps a DateTime and converts it to and from the text forms SHIP uses: yyyy-MM-ddTHH:mm:ss for a
 * full timestamp, or the date or the time alone. Output uses the invariant culture. Parsing
 * accepts a one- or two-digit month and day and a lenient colon-separated time.
 */
using System;

namespace Salto.Run.Types
{
    public class SaltoDateTime
    {
        private const string TIME_FORMAT = "HH:mm:ss";
        private const string DATE_FORMAT = "yyyy-MM-dd";

        private DateTime _dt;

        public DateTime DateTime
        {
            get { return _dt; }
            set { _dt = value; }
        }

        public SaltoDateTime(DateTime dateTime)
        {
            _dt = dateTime;
        }

        /// <summary>
        /// The default instance holds DateTime.MinValue.
        /// </summary>
        public SaltoDateTime()
            : this(default(DateTime))
        {
        }

        public SaltoDateTime(string dateTime)
            : this(ParseDateTime(dateTime).DateTime)
        {
        }

        public override string ToString()
        {
            return _dt.ToString(String.Format("{0}T{1}", DATE_FORMAT, TIME_FORMAT), System.Globalization.CultureInfo.InvariantCulture);
        }
        
        public string ToStrDate()
        {
            return _dt.ToString(DATE_FORMAT, System.Globalization.CultureInfo.InvariantCulture);
        }

        public string ToStrTime()
        {
            return _dt.ToString(TIME_FORMAT, System.Globalization.CultureInfo.InvariantCulture);
        }

        #region parse_release

        private static DateTime getTimeFromString(string strTime)
        {
            // Each colon-separated part is parsed on its own, and a part that can't be parsed
            // counts as 0. Empty parts are dropped, so 12::30 means 12 hours and 30 minutes, and
            // parts after the third are ignored. Example: 7:5 gives 07:05:00.
            int part = 0;
            string[] splitted = strTime.Split(new char[] {':'}, StringSplitOptions.RemoveEmptyEntries);
            DateTime newTime = default(DateTime);
            if (splitted.Length >= 1)
            {
                int.TryParse(splitted[0], out part);
                newTime = newTime.AddHours(part);
            }
            if (splitted.Length >= 2)
            {
                part = 0;
                int.TryParse(splitted[1], out part);
                newTime = newTime.AddMinutes(part);
            }
            if (splitted.Length >= 3)
            {
                part = 0;
                int.TryParse(splitted[2], out part);
                newTime = newTime.AddSeconds(part);
            }
            return newTime;
        }

        public static SaltoDateTime ParseTime(string strTime)
        {
            return new SaltoDateTime(getTimeFromString(strTime));
        }

        public static SaltoDateTime ParseDateTime(string strDateTime)
        {
            DateTime dt, dtTime;
            dtTime = default(DateTime);

            // The string is split at its first T; without a T the whole string is a date and the
            // time is midnight.
            int pos = strDateTime.IndexOf("T");
            if (pos >= 0)
            {
                dtTime = getTimeFromString(strDateTime.Substring(pos + 1));
                // %M and %d accept one or two digits; a date part that doesn't fit this pattern
                // throws FormatException.
                dt = DateTime.ParseExact(strDateTime.Substring(0, pos), "yyyy-%M-%d", null);
                // Only the time-of-day fields are added, so an hour of 24 or more wraps, e.g.
                // 25:00 adds one hour.
                dt = dt.AddHours(dtTime.Hour);
                dt = dt.AddMinutes(dtTime.Minute);
                dt = dt.AddSeconds(dtTime.Second);
            }
            else
            {
                dt = DateTime.ParseExact(strDateTime, "yyyy-%M-%d", null);
            }
            return new SaltoDateTime(dt);
        }
        
        #endregion
    }
}
