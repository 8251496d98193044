/*
 * Represents one alarm zone of an ACU controller. It converts between ACU_ZONE_CONFIG and a
 * named-parameter dictionary and maps the status byte to NORMAL, OPENED or TROUBLE. It passes 8 to
 * the base constructor and handles no commands.
 */
using ITV.Misc;
using QuadeDor.jalrofen_run.SDK;
using System;
using System.Collections.Generic;

namespace QuadeDor.jalrofen_run.IntellectObjects
{
    class IntellectACUZone : IntellectACUChild
    {
        public IntellectACUZone(Msg message)
            : base(message, 8)
        {
        }

        /// <summary>
        /// Rejects records whose Type is outside 1 to 10 by returning null. Otherwise the result
        /// holds six entries, including the record's Partition under "zone_partition".
        /// </summary>
        internal static Dictionary<string, object> UnpackParameters(int number, ACU_ZONE_CONFIG cfg)
        {
            if (cfg.Type < 1 || cfg.Type > 10)
            {
                return null;
            }
            return new Dictionary<string, object>
            {
                {
                    "number",
                    number
                },
                {
                    "zone_name",
                    cfg.Name
                },
                {
                    "zone_response",
                    cfg.Response
                },
                {
                    "zone_double",
                    cfg.Double
                },
                {
                    "zone_partition",
                    cfg.Partition
                },
                {
                    "zone_type",
                    cfg.Type
                }
            };
        }

        /// <summary>
        /// 1 gives OPENED and 2 gives TROUBLE; 0 and all other bytes give NORMAL.
        /// </summary>
        internal override void ProcessStatus(byte status)
        {
            List<string> list = new List<string>();
            switch (status)
            {
                case 1:
                    list.Add("OPENED");
                    break;
                case 2:
                    list.Add("TROUBLE");
                    break;
                default:
                    list.Add("NORMAL");
                    break;
            }
            compareAndSendNewStates(list);
        }

        /// <summary>
        /// Unlike the other child types, this one also copies Number into the record, cast to byte:
        /// zone 5 gives Number 5. All other numeric fields are truncated to their low byte.
        /// </summary>
        internal ACU_ZONE_CONFIG PackParameters()
        {
            int? number = base.Number;
            if (!number.HasValue)
            {
                throw new InvalidOperationException(string.Format("Jalrofen. CFG error. Zone {0} has invalid number", base.CoreId));
            }
            return new ACU_ZONE_CONFIG
            {
                Number = (byte)number.Value,
                Name = base.ItvParams.GetParam("zone_name"),
                Response = (byte)base.ItvParams.GetParamAsInt32("zone_response"),
                Double = (byte)base.ItvParams.GetParamAsInt32("zone_double"),
                Partition = (byte)base.ItvParams.GetParamAsInt32("zone_partition"),
                Type = (byte)base.ItvParams.GetParamAsInt32("zone_type")
            };
        }
    }
}
