/*
 * Represents one door of an ACU controller. It translates between the device's ACU_DOOR_OPTION
 * record and a named-parameter dictionary, maps the raw door status byte to an object state, and
 * turns door actions into status commands. The static UnpackParameters fills the dictionary from a
 * device record, and PackParameters reads the same keys back from ItvParams to rebuild a record.
 * Commands are addressed by the parent IntellectACU's Id plus this door's Number, and a missing
 * Number silences commands and makes packing throw.
 */
using ITV.Misc;
using QuadeDor.jalrofen_run.SDK;
using QuadeDor.jalrofen_run.SDK.Server;
using System;
using System.Collections.Generic;

namespace QuadeDor.jalrofen_run.IntellectObjects
{
    class IntellectACUDoor : IntellectACUChild
    {
        public IntellectACUDoor(Msg message)
            : base(message, 4)
        {
        }

        /// <summary>
        /// Uses the same keys that PackParameters reads, plus "number", which carries the slot
        /// index passed in rather than anything from the record.
        /// </summary>
        internal static Dictionary<string, object> UnpackParameters(int number, ACU_DOOR_OPTION cfg)
        {
            return new Dictionary<string, object>
            {
                {
                    "number",
                    number
                },
                {
                    "door_zone",
                    cfg.Zone
                },
                {
                    "door_option",
                    cfg.Option
                },
                {
                    "door_tl_warning",
                    cfg.TLWarning
                }
            };
        }

        /// <summary>
        /// Only status 1 yields OPENED; every other byte, including 0 and unknown values, is
        /// reported as CLOSED. The one-element list goes to the base class's
        /// compareAndSendNewStates.
        /// </summary>
        internal override void ProcessStatus(byte status)
        {
            List<string> list = new List<string>();
            if (status == 1)
            {
                list.Add("OPENED");
            }
            else
            {
                list.Add("CLOSED");
            }
            compareAndSendNewStates(list);
        }

        /// <summary>
        /// Ignores every message while Number has no value, and ignores actions other than the
        /// three listed. DOOR_CLOSE sends code 2, DOOR_OPEN code 1 and DOOR_TOPEN code 0. The door
        /// number is cast to byte, so 256 would be sent as 0.
        /// </summary>
        protected override void onMessage(Msg message)
        {
            int? number = base.Number;
            if (number.HasValue)
            {
                switch (message.Action)
                {
                    case "DOOR_CLOSE":
                        {
                            UCSAPIData uCSAPIData = UCSAPIData.Get();
                            int id = base.GetParent<IntellectACU>().Id;
                            number = base.Number;
                            uCSAPIData.SetACUDoorPartitionStatus(id, (byte)number.Value, 2);
                            break;
                        }
                    case "DOOR_OPEN":
                        {
                            UCSAPIData uCSAPIData = UCSAPIData.Get();
                            int id = base.GetParent<IntellectACU>().Id;
                            number = base.Number;
                            uCSAPIData.SetACUDoorPartitionStatus(id, (byte)number.Value, 1);
                            break;
                        }
                    case "DOOR_TOPEN":
                        {
                            UCSAPIData uCSAPIData = UCSAPIData.Get();
                            int id = base.GetParent<IntellectACU>().Id;
                            number = base.Number;
                            uCSAPIData.SetACUDoorPartitionStatus(id, (byte)number.Value, 0);
                            break;
                        }
                }
            }
        }

        /// <summary>
        /// The Number check only guards the call; the number itself is not written into the record.
        /// Each value is read as Int32 and cast to byte, keeping only the low eight bits: 300
        /// becomes 44.
        /// </summary>
        internal ACU_DOOR_OPTION PackParameters()
        {
            int? number = base.Number;
            if (!number.HasValue)
            {
                throw new InvalidOperationException(string.Format("Jalrofen. CFG error. Door {0} has invalid number", base.CoreId));
            }
            return new ACU_DOOR_OPTION
            {
                Zone = (byte)base.ItvParams.GetParamAsInt32("door_zone"),
                Option = (byte)base.ItvParams.GetParamAsInt32("door_option"),
                TLWarning = (byte)base.ItvParams.GetParamAsInt32("door_tl_warning")
            };
        }
    }
}
