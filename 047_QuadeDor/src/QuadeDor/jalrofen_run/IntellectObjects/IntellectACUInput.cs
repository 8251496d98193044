/*
 * Represents one input line of an ACU controller and converts its settings between the
 * ACU_INPUT_OPTION record and a named-parameter dictionary. Unlike the door, partition, reader and
 * zone classes, it has no status or command handling.
 */
using ITV.Misc;
using QuadeDor.jalrofen_run.SDK;
using System;
using System.Collections.Generic;

namespace QuadeDor.jalrofen_run.IntellectObjects
{
    class IntellectACUInput : IntellectACUChild
    {
        public IntellectACUInput(Msg message)
            : base(message, 4)
        {
        }

        /// <summary>
        /// Returns null when Type is outside 1 to 6, so Type 0 or 7 yields null and callers must
        /// check for it.
        /// </summary>
        internal static Dictionary<string, object> UnpackParameters(int number, ACU_INPUT_OPTION cfg)
        {
            if (cfg.Type < 1 || cfg.Type > 6)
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
                    "input_type",
                    cfg.Type
                },
                {
                    "input_time",
                    cfg.Time
                },
                {
                    "input_option",
                    cfg.Option
                }
            };
        }

        /// <summary>
        /// Throws when Number is unset, though Number is not stored in the record. Each value is
        /// cast from Int32 to byte, so only the low eight bits survive.
        /// </summary>
        internal ACU_INPUT_OPTION PackParameters()
        {
            int? number = base.Number;
            if (!number.HasValue)
            {
                throw new InvalidOperationException(string.Format("Jalrofen. CFG error. Input {0} has invalid number", base.CoreId));
            }
            return new ACU_INPUT_OPTION
            {
                Type = (byte)base.ItvParams.GetParamAsInt32("input_type"),
                Time = (byte)base.ItvParams.GetParamAsInt32("input_time"),
                Option = (byte)base.ItvParams.GetParamAsInt32("input_option")
            };
        }
    }
}
