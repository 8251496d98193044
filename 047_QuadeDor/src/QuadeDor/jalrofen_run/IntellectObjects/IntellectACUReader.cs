/*
 * Represents one card reader of an ACU controller. It converts reader settings, including the
 * anti-passback (APB) fields, between ACU_READER_OPTION and a named-parameter dictionary, and maps
 * the raw status byte to a communication state. It passes 12 to the base constructor and handles
 * no commands. PackParameters requires Number to be set.
 */
using ITV.Misc;
using QuadeDor.jalrofen_run.SDK;
using System;
using System.Collections.Generic;

namespace QuadeDor.jalrofen_run.IntellectObjects
{
    class IntellectACUReader : IntellectACUChild
    {
        public IntellectACUReader(Msg message)
            : base(message, 12)
        {
        }

        /// <summary>
        /// Only an upper bound is checked: ReaderType above 10 returns null and anything else is
        /// accepted. Input, PGM and Zone, by contrast, also reject values below 1.
        /// </summary>
        internal static Dictionary<string, object> UnpackParameters(int number, ACU_READER_OPTION cfg)
        {
            if (cfg.ReaderType > 10)
            {
                return null;
            }
            // Twelve entries, with keys matching those PackParameters reads, so a value stored
            // under "rdr_apb_minute" comes back as APBMin.
            return new Dictionary<string, object>
            {
                {
                    "number",
                    number
                },
                {
                    "rdr_type",
                    cfg.ReaderType
                },
                {
                    "rdr_part_lock",
                    cfg.ReaderPartlock
                },
                {
                    "rdr_open_time",
                    cfg.ReaderOpenTime
                },
                {
                    "rdr_mode",
                    cfg.ReaderMode
                },
                {
                    "rdr_apb_entry",
                    cfg.APBEntry
                },
                {
                    "rdr_apb_exit",
                    cfg.APBExit
                },
                {
                    "rdr_apb_type",
                    cfg.APBType
                },
                {
                    "rdr_apb_hour",
                    cfg.APBHour
                },
                {
                    "rdr_apb_minute",
                    cfg.APBMin
                },
                {
                    "rdr_apb_second",
                    cfg.APBSec
                },
                {
                    "rdr_acs_mode",
                    cfg.ReaderACSMode
                }
            };
        }

        /// <summary>
        /// 1 gives COMM_FAIL, 2 gives UNKNOWN, and every other byte, including 0, gives NORMAL.
        /// </summary>
        internal override void ProcessStatus(byte status)
        {
            List<string> list = new List<string>();
            switch (status)
            {
                case 1:
                    list.Add("COMM_FAIL");
                    break;
                case 2:
                    list.Add("UNKNOWN");
                    break;
                default:
                    list.Add("NORMAL");
                    break;
            }
            compareAndSendNewStates(list);
        }

        /// <summary>
        /// The number is only checked, not stored. APBEntry and APBExit come from GetParam without
        /// conversion. Each other field is parsed as Int32 and cast to byte, so an APB hour of 25
        /// passes unchanged while 256 becomes 0.
        /// </summary>
        internal ACU_READER_OPTION PackParameters()
        {
            int? number = base.Number;
            if (!number.HasValue)
            {
                throw new InvalidOperationException(string.Format("Jalrofen. CFG error. Reader {0} has invalid number", base.CoreId));
            }
            return new ACU_READER_OPTION
            {
                ReaderType = (byte)base.ItvParams.GetParamAsInt32("rdr_type"),
                ReaderPartlock = (byte)base.ItvParams.GetParamAsInt32("rdr_part_lock"),
                ReaderOpenTime = (byte)base.ItvParams.GetParamAsInt32("rdr_open_time"),
                ReaderMode = (byte)base.ItvParams.GetParamAsInt32("rdr_mode"),
                APBEntry = base.ItvParams.GetParam("rdr_apb_entry"),
                APBExit = base.ItvParams.GetParam("rdr_apb_exit"),
                APBType = (byte)base.ItvParams.GetParamAsInt32("rdr_apb_type"),
                APBHour = (byte)base.ItvParams.GetParamAsInt32("rdr_apb_hour"),
                APBMin = (byte)base.ItvParams.GetParamAsInt32("rdr_apb_minute"),
                APBSec = (byte)base.ItvParams.GetParamAsInt32("rdr_apb_second"),
                ReaderACSMode = (byte)base.ItvParams.GetParamAsInt32("rdr_acs_mode")
            };
        }
    }
}
