/*
 * Represents one programmable output (PGM) of an ACU controller and moves its settings between the
 * ACU_PROGRAM_OPTION record and a named-parameter dictionary. It passes 8 to the base constructor
 * and has no status or command handling.
 */
using ITV.Misc;
using QuadeDor.jalrofen_run.SDK;
using System;
using System.Collections.Generic;

namespace QuadeDor.jalrofen_run.IntellectObjects
{
    class IntellectACUPGM : IntellectACUChild
    {
        public IntellectACUPGM(Msg message)
            : base(message, 8)
        {
        }

        /// <summary>
        /// Returns null unless Type is between 1 and 10 inclusive. For example, Type 11 returns
        /// null, while Type 10 yields a five-entry dictionary.
        /// </summary>
        internal static Dictionary<string, object> UnpackParameters(int number, ACU_PROGRAM_OPTION cfg)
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
                    "pgm_act_time",
                    cfg.ActivationTime
                },
                {
                    "pgm_type",
                    cfg.Type
                },
                {
                    "pgm_param1",
                    cfg.Param1
                },
                {
                    "pgm_param2",
                    cfg.Param2
                }
            };
        }

        /// <summary>
        /// Reads the four keys written by UnpackParameters. The Number check only guards the call,
        /// and every value is truncated to its low byte by the cast.
        /// </summary>
        internal ACU_PROGRAM_OPTION PackParameters()
        {
            int? number = base.Number;
            if (!number.HasValue)
            {
                throw new InvalidOperationException(string.Format("Jalrofen. CFG error. PGM {0} has invalid number", base.CoreId));
            }
            return new ACU_PROGRAM_OPTION
            {
                ActivationTime = (byte)base.ItvParams.GetParamAsInt32("pgm_act_time"),
                Type = (byte)base.ItvParams.GetParamAsInt32("pgm_type"),
                Param1 = (byte)base.ItvParams.GetParamAsInt32("pgm_param1"),
                Param2 = (byte)base.ItvParams.GetParamAsInt32("pgm_param2")
            };
        }
    }
}
