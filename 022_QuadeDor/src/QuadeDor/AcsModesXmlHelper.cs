/*
 * Converts a per-weekday schedule of access-mode intervals to and from XML. Each day gets one
 * child element named after its DayOfWeek value, holding Interval elements whose type, begin and
 * end attributes are minute offsets within the day. Both Pack overloads return a plain XML string
 * and write an end of 1439 as 1440, while Parse expects Base64 text that decodes as UTF-8 XML.
 * Parse reads times as minute counts or HH:mm strings and drops any interval it cannot read, so
 * one damaged entry loses only itself.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;

namespace QuadeDor
{
    internal static class AcsModesXmlHelper
    {
        private static readonly string ROOT_NAME =
            "HikvisionReaderAccessModesWeekPlan";
        private static readonly string INTERVAL_NAME = "Interval";
        private static readonly string BEGIN_NAME = "begin";
        private static readonly string END_NAME = "end";
        private static readonly string TYPE_NAME = "type";

        /// <summary>
        /// Writes each tuple as (type, begin minute, end minute). The source must hold a list for
        /// all seven days, because the dictionary indexer throws KeyNotFoundException for a missing
        /// one; an empty list gives an empty day element.
        /// </summary>
        internal static string Pack(
            Dictionary<DayOfWeek, List<Tuple<int, int, int>>> source)
        {
            XElement xml = new XElement(ROOT_NAME);

            foreach (DayOfWeek day in Enum.GetValues(typeof(DayOfWeek)))
            {
                // An end of 1439 (23:59) is stored as 1440 so the interval reaches the end of the
                // day; any other end is written unchanged.
                xml.Add(
                    new XElement(
                        day.ToString(),
                        from i in source[day]
                        select new XElement(
                            INTERVAL_NAME,
                            new XAttribute(TYPE_NAME, i.Item1),
                            new XAttribute(BEGIN_NAME, i.Item2),
                            new XAttribute(END_NAME,
                                           (i.Item3 == 1439) ? 1440 : i.Item3))));
            }

            return xml.ToString();
        }

        /// <summary>
        /// Same layout as the tuple overload, read from AcsType, BeginMinutes and EndMinutes, with
        /// the same 1439-to-1440 rule and the same need for all seven days.
        /// </summary>
        internal static string Pack(
            Dictionary<DayOfWeek,
            List<Interval>> source)
        {
            XElement xml = new XElement(ROOT_NAME);

            foreach (DayOfWeek day in Enum.GetValues(typeof(DayOfWeek)))
            {
                xml.Add(
                    new XElement(
                        day.ToString(),
                        from i in source[day] select
                            new XElement(
                                INTERVAL_NAME,
                                new XAttribute(TYPE_NAME, i.AcsType),
                                new XAttribute(BEGIN_NAME, i.BeginMinutes),
                                new XAttribute(END_NAME,
                                               (i.EndMinutes == 1439)
                                                   ? 1440
                                                   : i.EndMinutes))));
            }


            return xml.ToString();
        }

        /// <summary>
        /// Matches exactly two digits, a colon and two digits; any other text is treated as a plain
        /// minute count.
        /// </summary>
        private static System.Text.RegularExpressions.Regex _oldVerTimeRegex =
            new System.Text.RegularExpressions.Regex(@"^\d{2}:\d{2}$");
        /// <summary>
        /// Reads a time as minutes since midnight, and plain integers must lie in 0..1440. In HH:mm
        /// form, "08:30" gives 8*60+30 = 510 and "24:00" gives 1440, while "25:00" fails the exact
        /// parse and returns false with 0.
        /// </summary>
        private static bool tryParseDorderixTime(string source, out int value)
        {
            System.Text.RegularExpressions.Match m = _oldVerTimeRegex.Match(source);
            if (!m.Success)
                return Int32.TryParse(source, out value) && value >= 0 && value <= 1440;

            // DateTime cannot hold hour 24, so the end-of-day value is handled before the exact
            // parse.
            if (source == "24:00")
            {
                value = 1440;
                return true;
            }

            DateTime time;
            if (DateTime.TryParseExact(source, "HH:mm", CultureInfo.InvariantCulture, DateTimeStyles.None, out time))
            {
                value = (int)time.TimeOfDay.TotalMinutes;
                return true;
            }

            value = 0;
            return false;
        }

        /// <summary>
        /// Blank input gives seven empty lists, a wrong root name gives an empty dictionary, and
        /// otherwise every day gets an entry. Bad Base64 or malformed XML throws before any day is
        /// filled, so the swallowed exception also returns an empty dictionary.
        /// </summary>
        internal static Dictionary<DayOfWeek, List<Interval>> Parse(string data)
        {
            Dictionary<DayOfWeek, List<Interval>> result =
                new Dictionary<DayOfWeek, List<Interval>>();

            if (data == null || String.IsNullOrWhiteSpace(data))
            {
                foreach (DayOfWeek day in Enum.GetValues(typeof(DayOfWeek)))
                {
                    result[day] = new List<Interval>();
                }
                return result;
            }

            try
            {
                XElement xml = XElement.Parse(
                    System.Text.Encoding.UTF8.GetString(
                        Convert.FromBase64String(data)));

                if (xml.Name != ROOT_NAME)
                    return result;

                foreach (DayOfWeek day in Enum.GetValues(typeof(DayOfWeek)))
                {
                    XElement dayNode = xml.Element(day.ToString());

                    // A missing day element still gets an empty list, so every day can be indexed
                    // afterwards.
                    if (dayNode == null)
                    {
                        result[day] = new List<Interval>();
                        continue;
                    }

                    var intervals = new List<Interval>();

                    var list = dayNode.Elements(INTERVAL_NAME).ToList();
                    foreach (var intervalNode in list)
                    {
                        var begin = intervalNode.Attribute(BEGIN_NAME);
                        var end = intervalNode.Attribute(END_NAME);
                        var typeNode = intervalNode.Attribute(TYPE_NAME);

                        int beginTime, endTime, type;
                        // An interval is kept only when all three attributes exist, both times
                        // parse and the type lies within the WrapperUtils bounds; otherwise it is
                        // skipped without error.
                        if (begin != null && end != null && typeNode != null
                            && tryParseDorderixTime(begin.Value, out beginTime)
                            && tryParseDorderixTime(end.Value, out endTime)
                            && Int32.TryParse(typeNode.Value, out type)
                            && type <= WrapperUtils.MaxAcsTypeDigit
                            && type >= WrapperUtils.MinAcsTypeDigit)
                        {
                            intervals.Add(new Interval(type, beginTime, endTime));
                        }
                    }

                    result[day] = intervals;
                }
            }
            catch { }

            return result;
        }
    }
}
