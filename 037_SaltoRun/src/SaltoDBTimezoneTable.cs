/*
 * Turns a timezone setup message into an XML SaltoDBTimezoneTable update and raises it through
 * SendCommand, or clears timezones by sending an empty table for each hardware timezone.
 * SetupTimezone reads the indexed parameters tz0_, tz1_ and so on, and builds one SaltoDBTimezone
 * element for each valid period. It then wraps the table in a parameter node from
 * SHIP.CreateNewParamNode. Both methods raise the same CMD_TIMEZONE_UPDATE command, and nothing is
 * sent when no handler is subscribed.
 */
using System;
using System.Xml;
using Salto.Run.Types;

namespace Salto.Run
{
    public class SaltoDBTimezoneTable
    {
        public const string CMD_TIMEZONE_UPDATE = "SaltoDBTimezoneTable.Update";
        public event EventHandler<CommandArgs> SendCommand;

        /// <summary> Настройка временной зоны </summary>
        public void SetupTimezone(ITV.Misc.Msg msg)
        {
            int tz_table_id = msg.GetParamAsInt32("time_zone");
            XmlDocument xmlDoc = new XmlDocument();
            XmlNode xmlParameters = SHIP.CreateNewParamNode();

            XmlNode xmlTableLock = xmlDoc.CreateElement("SaltoDBTimezoneTable");
            XmlNode xmlTableLockList = xmlDoc.CreateElement("SaltoDBTimezoneList");
            // The table ID is written first, so it comes before the period list that is appended
            // after the loop.
            xmlTableLock.InnerXml = String.Format("<TimezoneTableID>{0}</TimezoneTableID>", tz_table_id);
            // At most PERIOD_IN_TIMEZONE periods are read, and the loop stops at the first index
            // with no tz{i}_time1 parameter, so any periods after a gap are ignored.
            for (int i = 0; i < MaxBound.PERIOD_IN_TIMEZONE; i++)
			{
                if (!msg.ContainsParam(String.Format("tz{0}_time1", i))) break;
                int days = msg.GetParamAsInt32(String.Format("tz{0}_days", i));
                DateTime t;
                // A period whose start or end time does not parse is skipped, but the index still
                // advances, so TimezoneID i + 1 stays tied to the parameter index; for example, if
                // tz1 fails, the output holds IDs 1 and 3.
                if (DateTime.TryParse(msg.GetParam(String.Format("tz{0}_time1", i)), out t))
                {
                    SaltoDateTime startTime = new SaltoDateTime(t);
                    if (DateTime.TryParse(msg.GetParam(String.Format("tz{0}_time2", i)), out t))
                    {
                        SaltoDateTime endTime = new SaltoDateTime(t);
                        TimeZoneDays tz_days = new TimeZoneDays();
                        tz_days.Parse(days);
                        XmlNode xml1Timezone = xmlDoc.CreateElement("SaltoDBTimezone");
                        // Holiday comes from bit value 128 of the days mask rather than from
                        // TimeZoneDays; for example, days = 130 gives (130 & 128) == 128, so
                        // Holiday is true.
                        xml1Timezone.InnerXml = String.Format(
            @"<TimezoneID>{0}</TimezoneID>
                                                  <StartTime>{1}</StartTime>
                                                  <EndTime>{2}</EndTime>
                                                  <Monday>{3}</Monday>
                                                  <Tuesday>{4}</Tuesday>
                                                  <Wednesday>{5}</Wednesday>
                                                  <Thursday>{6}</Thursday>
                                                  <Friday>{7}</Friday>
                                                  <Saturday>{8}</Saturday>
                                                  <Sunday>{9}</Sunday>
                                                  <Holiday>{10}</Holiday>",
                                                i + 1, startTime.ToStrTime(), endTime.ToStrTime(),
                                                BoolParser.ToString(tz_days.Monday),
                                                BoolParser.ToString(tz_days.Tuesday),
                                                BoolParser.ToString(tz_days.Wednesday),
                                                BoolParser.ToString(tz_days.Thursday),
                                                BoolParser.ToString(tz_days.Friday),
                                                BoolParser.ToString(tz_days.Saturday),
                                                BoolParser.ToString(tz_days.Sunday),
                                                BoolParser.ToString((days & 128) == 128));
                        xmlTableLockList.AppendChild(xml1Timezone);
                    }
                }
            }
            xmlTableLock.AppendChild(xmlTableLockList);
            // The table is copied into the parameter node as text through OuterXml because it was
            // built in a separate XmlDocument.
            xmlParameters.InnerXml = xmlTableLock.OuterXml;
            // Copying the event to a local before the null check stops a handler removed between
            // the check and the call from causing a null reference.
            EventHandler<CommandArgs> comms = SendCommand;
            if (comms != null)
            {
                comms(this, new CommandArgs(CMD_TIMEZONE_UPDATE, xmlParameters));
            }
        }

        /// <summary> Очистка (создание пустой) всех временных зон </summary>
        public void ClearTimeZones()
        {
            //  в этом цикле для каждой аппаратной ТЗ выполняем стандартную команду с пустым списком ТЗ
            for (int i = 1; i <= MaxBound.TIMEZONE_COUNT; i++)
            {
                // Each table ID from 1 to TIMEZONE_COUNT gets its own command with an empty
                // SaltoDBTimezoneList, and with no subscribers nothing is built.
                EventHandler<CommandArgs> comms = SendCommand;
                if (comms != null)
                {
                    XmlNode xmlParameters = SHIP.CreateNewParamNode(
        String.Format(@"<SaltoDBTimezoneTable>
                                            <TimezoneTableID>{0}</TimezoneTableID>
                                            <SaltoDBTimezoneList/>
                                        </SaltoDBTimezoneTable>", i));
                    comms(this, new CommandArgs(CMD_TIMEZONE_UPDATE, xmlParameters));
                }
            }
        }
    }
}
