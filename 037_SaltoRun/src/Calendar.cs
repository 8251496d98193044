using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml.Linq;
using ITV.Misc;
using Salto.Run.Types;

namespace Salto.Run
{
    /// <summary>
    /// Holidays (day0, day1, ... as dd.MM.yy) written as the lock server's calendar 0, the one every user
    /// is given; the command is raised through SendCommand.
    /// </summary>
    internal class Calendar
    {
        public event EventHandler<CommandArgs> SendCommand;

        internal void SetupCalendar(Msg msg)
        {
            var days = new XElement("SaltoDBHolidayList");
            DateTime day;
            for (int i = 0; msg.ContainsParam(string.Format(InMsgFormats.HOLIDAY_PARAM, i)); i++)
                if (DateTime.TryParseExact(msg.GetParam(string.Format(InMsgFormats.HOLIDAY_PARAM, i)), InMsgFormats.HOLIDAY_FROM_INTELLECT, CultureInfo.InvariantCulture, DateTimeStyles.None, out day))
                    days.Add(new XElement("SaltoDBHoliday", new XElement("Date", new SaltoDateTime(day).ToStrDate())));
            var h = SendCommand;
            if (h != null)
                h(this, SHIP.CreateCommand("SaltoDBCalendar", "Update", new Dictionary<string, object> { { "SaltoDBCalendar", new object[] { new XElement("CalendarID", 0), days } } }));
        }
    }
}
