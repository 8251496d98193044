/*
 * String names of reactions, grouped by the marker comments into override, reader, output or aux
 * relay, and door entries.
 */
using System;

namespace QuadeDor
{
    internal static class Reacts
    {
        /// <summary>
        /// Every value spells its own identifier. IMPULSE, MASK and UNMASK share their text with
        /// Events constants, so a string match alone cannot tell a reaction from an event, and
        /// being const, a changed value needs its callers rebuilt.
        /// </summary>
        internal const String
            //Override
            CHECK_PASSED = "CHECK_PASSED",
            HANDLE_ALARMS = "HANDLE_ALARMS",
            SEND_CFG = "SEND_CFG",
            SEND_SPR = "SEND_SPR",
            SEND_PORTS_CFG = "SEND_PORTS_CFG",
            SET_MODE = "SET_MODE",
            GET_VERSION = "GET_VERSION",
            RESET = "RESET",
            GET_TIME = "GET_TIME",
            SET_TIME = "SET_TIME",
            RESET_APB = "RESET_APB",
            SET_PERSON_AREA = "SET_PERSON_AREA",
            EMULATE_ACCESS = "EMULATE_ACCESS",
            TURN_ON = "TURN_ON",
            TURN_OFF = "TURN_OFF",
            IMPULSE = "IMPULSE",
            LOCAL = "LOCAL",
            LOCK = "LOCK",
            CARD_ONLY = "CARD_ONLY",
            CARD_OR_PIN = "CARD_OR_PIN",
            CARD_AND_PIN = "CARD_AND_PIN",
            UNLOCK = "UNLOCK",
            FACILITY = "FACILITY",
            EMULATE_LOCK = "EMULATE_LOCK",
            OP_GRANTED = "OP_GRANTED",
            OP_DENIED = "OP_DENIED",
            EXECUTE = "EXECUTE",
            //Reader
            SET_OCCUPANCY = "SET_OCCUPANCY",
            //Output, Aux Relay
            MASK = "MASK",
            UNMASK = "UNMASK",
            SET_MASK_LEVEL = "SET_MASK_LEVEL",
            //Door
            SET_OPEN = "SET_OPEN",
            SET_CLOSE = "SET_CLOSE";
    }
}
