/*
 * Represents one alarm partition of an ACU controller. It converts settings between
 * ACU_PARTITION_INFO and a named-parameter dictionary, maps the raw status byte to ARMED, ALARM or
 * DISARMED, and sends arm or disarm commands. Commands go through the same
 * SetACUDoorPartitionStatus call that doors use, with partition codes 3 and 4 alongside the door
 * codes 0 to 2. Both the commands and PackParameters depend on Number being set.
 */
using ITV.Misc;
using QuadeDor.jalrofen_run.SDK;
using QuadeDor.jalrofen_run.SDK.Server;
using System;
using System.Collections.Generic;

namespace QuadeDor.jalrofen_run.IntellectObjects
{
    class IntellectACUPartition : IntellectACUChild
    {
        public IntellectACUPartition(Msg message)
            : base(message, 4)
        {
        }

        /// <summary>
        /// Builds eleven entries: the slot number plus one per record field, under the same keys
        /// PackParameters reads back.
        /// </summary>
        internal static Dictionary<string, object> UnpackParameters(int number, ACU_PARTITION_INFO cfg)
        {
            return new Dictionary<string, object>
            {
                {
                    "number",
                    number
                },
                {
                    "part_enabled",
                    cfg.Enable
                },
                {
                    "part_name",
                    cfg.Name
                },
                {
                    "part_account",
                    cfg.Account
                },
                {
                    "part_entry_delay1",
                    cfg.EntryDelay1
                },
                {
                    "part_entry_delay2",
                    cfg.EntryDelay2
                },
                {
                    "part_exit_delay1",
                    cfg.ExitDelay1
                },
                {
                    "part_exit_delay2",
                    cfg.ExitDelay2
                },
                {
                    "part_siren_time",
                    cfg.SirenTime
                },
                {
                    "part_alarm_count",
                    cfg.AlarmCount
                },
                {
                    "part_options",
                    cfg.Options
                }
            };
        }

        /// <summary>
        /// With no Number, or with an action other than ARM and DISARM, nothing is sent. ARM sends
        /// code 3 and DISARM sends code 4 for the parent ACU's Id, with the partition number cast
        /// to byte.
        /// </summary>
        protected override void onMessage(Msg message)
        {
            int? number = base.Number;
            if (number.HasValue)
            {
                switch (message.Action)
                {
                    case "ARM":
                        {
                            UCSAPIData uCSAPIData = UCSAPIData.Get();
                            int id = base.GetParent<IntellectACU>().Id;
                            number = base.Number;
                            uCSAPIData.SetACUDoorPartitionStatus(id, (byte)number.Value, 3);
                            break;
                        }
                    case "DISARM":
                        {
                            UCSAPIData uCSAPIData = UCSAPIData.Get();
                            int id = base.GetParent<IntellectACU>().Id;
                            number = base.Number;
                            uCSAPIData.SetACUDoorPartitionStatus(id, (byte)number.Value, 4);
                            break;
                        }
                }
            }
        }

        /// <summary>
        /// Status 1 gives ARMED and 2 gives ALARM; 0 and every unlisted byte fall to DISARMED. The
        /// single state is handed to compareAndSendNewStates.
        /// </summary>
        internal override void ProcessStatus(byte status)
        {
            List<string> list = new List<string>();
            switch (status)
            {
                case 1:
                    list.Add("ARMED");
                    break;
                case 2:
                    list.Add("ALARM");
                    break;
                default:
                    list.Add("DISARMED");
                    break;
            }
            compareAndSendNewStates(list);
        }

        /// <summary>
        /// Name and Account are read with GetParam and passed through without conversion. SirenTime
        /// is cast to ushort, so values up to 65535 survive. The other numeric fields are cast to
        /// byte: an entry delay of 260 becomes 4.
        /// </summary>
        internal ACU_PARTITION_INFO PackParameters()
        {
            int? number = base.Number;
            if (!number.HasValue)
            {
                throw new InvalidOperationException(string.Format("Jalrofen. CFG error. Partition {0} has invalid number", base.CoreId));
            }
            return new ACU_PARTITION_INFO
            {
                Enable = (byte)base.ItvParams.GetParamAsInt32("part_enabled"),
                Name = base.ItvParams.GetParam("part_name"),
                Account = base.ItvParams.GetParam("part_account"),
                EntryDelay1 = (byte)base.ItvParams.GetParamAsInt32("part_entry_delay1"),
                EntryDelay2 = (byte)base.ItvParams.GetParamAsInt32("part_entry_delay2"),
                ExitDelay1 = (byte)base.ItvParams.GetParamAsInt32("part_exit_delay1"),
                ExitDelay2 = (byte)base.ItvParams.GetParamAsInt32("part_exit_delay2"),
                SirenTime = (ushort)base.ItvParams.GetParamAsInt32("part_siren_time"),
                AlarmCount = (byte)base.ItvParams.GetParamAsInt32("part_alarm_count"),
                Options = (byte)base.ItvParams.GetParamAsInt32("part_options")
            };
        }
    }
}
