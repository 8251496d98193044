/*
 * String names of events kept as constants. Each value spells its own identifier, except
 * SystemMessage and CheckInit, which carry upper-case underscore forms of their names.
 */
using System;

namespace QuadeDor
{
    internal static class Events
    {
        /// <summary>
        /// As const fields these strings are copied into callers when they are built, so changing a
        /// value means rebuilding them. IMPULSE, MASK, UNMASK, OPENED, CLOSED and POWER_FAIL also
        /// appear in Reacts or States, so a string alone does not show which set it came from.
        /// </summary>
        internal const String
            //Override
            SystemMessage = "SYSTEM_MESSAGE",
            CheckInit = "CHECK_INIT",
            CMD_SUCCESS = "CMD_SUCCESS",
            CMD_FAILED = "CMD_FAILED",
            LINK_OK = "LINK_OK",
            LINK_LOST = "LINK_LOST",
            POWER_UP = "POWER_UP",
            TAMPER = "TAMPER",
            FORCED = "FORCED",
            HELDED = "HELDED",
            POWER_FAIL = "POWER_FAIL",
            ALARM = "ALARM",
            ACTIVATED = "ACTIVATED",
            DEACTIVATED = "DEACTIVATED",
            FAULT_COMMON = "FAULT_COMMON",
            FAULT_SHORT = "FAULT_SHORT",
            FAULT_BREAK = "FAULT_BREAK",
            FAULT_GROUND = "FAULT_GROUND",
            TAMPER_ON = "TAMPER_ON",
            FORCED_OFF = "FORCED_OFF",
            DOOR_NOT_HELD = "DOOR_NOT_HELD",
            OPEN_DOOR = "OPEN_DOOR",
            CLOSED_DOOR = "CLOSED_DOOR",
            ACCESS_DENIED = "ACCESS_DENIED",
            ACCESS_NOENTER = "ACCESS_NOENTER",
            ACCESS_GRANTED = "ACCESS_GRANTED",
            OP_REQUEST = "OP_REQUEST",
            ON = "ON",
            OFF = "OFF",
            IMPULSE = "IMPULSE",
            EXECUTED = "EXECUTED",
            OPENED = "OPENED",
            CLOSED = "CLOSED",
            MASK = "MASK",
            UNMASK = "UNMASK",
            //INit
            LAST_TZ_SYNC = "LAST_TZ_SYNC";
    }
}
