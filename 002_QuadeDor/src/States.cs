/*
 * String names of object states: general ones under the override marker, then on, off and mask
 * states marked for IvReader and IvOut.
 */
using System;

namespace QuadeDor
{
    internal static class States
    {
        /// <summary>
        /// POWER_FAIL, TAMPER, OPENED, CLOSED and HELDED have the same text as Events constants.
        /// </summary>
        internal const String
            //Override
            NORM = "NORM",
            OFFLINE = "OFFLINE",
            POWER_FAIL = "POWER_FAIL",
            TAMPER = "TAMPER",
            OPENED = "OPENED",
            CLOSED = "CLOSED",
            HELDED = "HELDED",
            CRACKED = "CRACKED",
            //IvReader,IvOut
            ON = "ON",
            OFF = "OFF",
            MASKED = "MASKED",
            UNMASKED = "UNMASKED",
            ACTIVE_MASKED = "ACTIVE_MASKED",
            ACTIVE_UNMASKED = "ACTIVE_UNMASKED";
    }
}
