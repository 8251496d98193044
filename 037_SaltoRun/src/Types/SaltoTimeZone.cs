/*
 * Models a time zone as a start time, an end time and a set of weekdays, converting it to and from
 * XML. TimeZoneDays keeps seven flags, Monday at index 0 to Sunday at 6, read from space-separated
 * tags or a bit mask and written back as tags. SaltoTimeZone reads StartTime, EndTime and DayType
 * children, and writes DayType only when some day is off, so a missing DayType reads back as all
 * days. SaltoTimeZoneList turns each child node into one SaltoTimeZone.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;

namespace Salto.Run.Types
{
    public class TimeZoneDays
    {
        public bool Monday
        {
            get { return _days[0]; }
            set { _days[0] = value; }
        }

        public bool Tuesday
        {
            get { return _days[1]; }
            set { _days[1] = value; }
        }

        public bool Wednesday
        {
            get { return _days[2]; }
            set { _days[2] = value; }
        }

        public bool Thursday
        {
            get { return _days[3]; }
            set { _days[3] = value; }
        }

        public bool Friday
        {
            get { return _days[4]; }
            set { _days[4] = value; }
        }

        public bool Saturday
        {
            get { return _days[5]; }
            set { _days[5] = value; }
        }

        public bool Sunday
        {
            get { return _days[6]; }
            set { _days[6] = value; }
        }

        /// <summary>
        /// True only when all seven flags are set; GetXmlNode relies on it to omit the DayType
        /// element.
        /// </summary>
        public bool AllDaysIsAccessible
        {
            get
            {
                for (int i = 0; i < _days.Length; i++)
                {
                    if (!_days[i])
                        return false;
                }

                return true;
            }
        }

        /// <summary>
        /// All days are cleared and only the listed tags are set, so a blank string, as ToString
        /// writes it for no day, means no day. Unknown tags are ignored and matching is
        /// case-sensitive. A null argument throws at Trim.
        /// </summary>
        public void Parse(string days)
        {
            days = days.Trim();
            bool isEmpty = string.IsNullOrEmpty(days);
            SetAllDays(false);

            if (!isEmpty)
            {
                // RemoveEmptyEntries keeps repeated spaces from yielding empty entries; only
                // spaces separate tags, so tabs or commas leave tags unmatched.
                string[] splitted = days.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);

                foreach (string day in splitted)
                {
                    switch (day)
                    {
                        case TAG_MONDAY: _days[0] = true; break;
                        case TAG_TUESDAY: _days[1] = true; break;
                        case TAG_WEDNESDAY: _days[2] = true; break;
                        case TAG_THURSDAY: _days[3] = true; break;
                        case TAG_FRIDAY: _days[4] = true; break;
                        case TAG_SATURDAY: _days[5] = true; break;
                        case TAG_SUNDAY: _days[6] = true; break;
                        default: break;
                    }
                }
            }
        }

        /// <summary>
        /// Bit i sets day i, bit 0 being Monday; e.g. 31 (binary 0011111) sets Monday to Friday and
        /// clears the weekend. Bits above 6 are ignored and every flag is overwritten.
        /// </summary>
        public void Parse(int days)
        {
            for (int i = 0; i < _days.Length; i++)
            {
                int slice = 1 << i;

                if ((days & slice) == slice)
                    _days[i] = true;
                else
                    _days[i] = false;
            }
        }

        /// <summary>
        /// Tags come out in Monday-to-Sunday order with single spaces and no trailing space, e.g.
        /// Monday and Friday give "MON FRI" and no day gives "", which Parse(string) reads back to
        /// the same flags.
        /// </summary>
        public override string ToString()
        {
            StringBuilder builder = new StringBuilder();

            if (this.Monday)
                builder.AppendFormat("{0} ", TAG_MONDAY);
            if (this.Tuesday)
                builder.AppendFormat("{0} ", TAG_TUESDAY);
            if (this.Wednesday)
                builder.AppendFormat("{0} ", TAG_WEDNESDAY);
            if (this.Thursday)
                builder.AppendFormat("{0} ", TAG_THURSDAY);
            if (this.Friday)
                builder.AppendFormat("{0} ", TAG_FRIDAY);
            if (this.Saturday)
                builder.AppendFormat("{0} ", TAG_SATURDAY);
            if (this.Sunday)
                builder.AppendFormat("{0} ", TAG_SUNDAY);

            return builder.ToString().Trim();
        }

        public void SetAllDays(bool val)
        {
            for (int i = 0; i < _days.Length; i++)
            {
                _days[i] = val;
            }
        }

        private const string TAG_MONDAY = "MON";
        private const string TAG_TUESDAY = "TUE";
        private const string TAG_WEDNESDAY = "WED";
        private const string TAG_THURSDAY = "THU";
        private const string TAG_FRIDAY = "FRI";
        private const string TAG_SATURDAY = "SAT";
        private const string TAG_SUNDAY = "SUN";

        /// <summary>
        /// Index 0 is Monday through 6 Sunday; the properties, both Parse overloads and SetAllDays
        /// all assume this order.
        /// </summary>
        private bool[] _days = new bool[7];
    }

    public class SaltoTimeZone : ISALTOType
    {
        public const string NODE_NAME = "Timezone";

        private const string TAG_START_TIME = "StartTime";
        private const string TAG_END_TIME = "EndTime";
        private const string TAG_DAYS = "DayType";

        public SaltoDateTime StartTime
        {
            get { return _startTime; }
            set { _startTime = value; }
        }

        public SaltoDateTime EndTime
        {
            get { return _endTime; }
            set { _endTime = value; }
        }

        public TimeZoneDays Days
        {
            get { return _days; }
            set { _days = value; }
        }

        /// <summary>
        /// True only for DateTime.MinValue to DateTime.MaxValue, which is both the default at
        /// construction and what SetAnyTime sets; the day flags do not affect it.
        /// </summary>
        public bool AnyTime
        {
            get { return _startTime.DateTime == DateTime.MinValue && _endTime.DateTime == DateTime.MaxValue; }
        }

        public void SetAnyTime()
        {
            _startTime.DateTime = DateTime.MinValue;
            _endTime.DateTime = DateTime.MaxValue;
        }

        public void Parse(XmlNode node)
        {
            // All days are set first so that a node without DayType means every day; when DayType
            // is present, Parse(string) clears them and sets only the listed ones.
            _days.SetAllDays(true);

            foreach (XmlNode child in node.ChildNodes)
            {
                // Unknown children are ignored, and a missing StartTime or EndTime leaves the
                // current value, which on a new object is MinValue or MaxValue.
                switch (child.Name)
                {
                    case TAG_START_TIME: _startTime = SaltoDateTime.ParseTime(child.InnerText); break;
                    case TAG_END_TIME: _endTime = SaltoDateTime.ParseTime(child.InnerText); break;
                    case TAG_DAYS: _days.Parse(child.InnerText); break;
                }
            }
        }

        public XmlNode GetXmlNode(XmlDocument xmlDoc)
        {
            XmlNode node = xmlDoc.CreateElement(NODE_NAME);

            // The time strings are placed into InnerXml without escaping, so ToStrTime output must
            // already be valid XML text.
            node.InnerXml = string.Format("<{0}>{1}</{0}><{2}>{3}</{2}>",
                TAG_START_TIME, _startTime.ToStrTime(),
                TAG_END_TIME, _endTime.ToStrTime());

            // Omitted when every day is set, which matches the all-days default applied on parse.
            if (!_days.AllDaysIsAccessible)
            {
                XmlNode daysNode = xmlDoc.CreateElement(TAG_DAYS);
                daysNode.InnerText = _days.ToString();
                node.AppendChild(daysNode);
            }

            return node;
        }

        private SaltoDateTime _startTime = new SaltoDateTime(DateTime.MinValue);
        private SaltoDateTime _endTime = new SaltoDateTime(DateTime.MaxValue);
        private TimeZoneDays _days = new TimeZoneDays();
    }

    public class SaltoTimeZoneList : ISALTOType
    {
        public const string NODE_NAME = "TimezoneList";

        public List<SaltoTimeZone> ZoneList
        {
            get { return _zoneList; }
            set { _zoneList = value; }
        }

        /// <summary>
        /// Entries are appended to the existing list, so parsing twice duplicates them; every child
        /// node becomes a time zone whatever its element name.
        /// </summary>
        public void Parse(XmlNode node)
        {
            foreach (XmlNode child in node.ChildNodes)
            {
                SaltoTimeZone val = new SaltoTimeZone();
                val.Parse(child);
                _zoneList.Add(val);
            }
        }

        public XmlNode GetXmlNode(XmlDocument xmlDoc)
        {
            XmlNode node = xmlDoc.CreateElement(NODE_NAME);

            foreach (SaltoTimeZone val in _zoneList)
            {
                node.AppendChild(val.GetXmlNode(xmlDoc));
            }

            return node;
        }

        private List<SaltoTimeZone> _zoneList = new List<SaltoTimeZone>();
    }
}
