/*
 * Defines the state strings reported for devices. They are grouped into regions for panels and
 * areas, inputs, readers, controller setting bits and two further device models, followed by
 * battery, motor, door and input-condition values outside any region. Similar conditions use
 * different text per group, such as CABINET_TAMPER, CNTTAMPER and TAMPER, or POWER_FAIL and
 * PWR_FAIL, so values from different groups do not compare equal.
 */
namespace QuadeDor
{
    static class LNLStates
    {
        #region Panel/Area
        /// <summary>
        /// Same text as LNLEvents.LINK_OK and LINK_LOST, so a state and an event with these names
        /// compare equal.
        /// </summary>
        internal const string LINK_OK = "LINK_OK";
        internal const string LINK_LOST = "LINK_LOST";
        internal const string OPTS_MISMATCH = "OPTS_MISMATCH";
        internal const string CABINET_TAMPER = "CABINET_TAMPER";
        internal const string POWER_FAIL = "POWER_FAIL";
        internal const string DWNL_FIRMWARE = "DWNL_FIRMWARE";
        #endregion
        #region Input
        internal const string ONLINE = "ONLINE";
        internal const string OFFLINE = "OFFLINE";
        internal const string MISMATCH = "MISMATCH";
        internal const string CNTTAMPER = "CNTTAMPER";
        internal const string PWR_FAIL = "PWR_FAIL";
        #endregion
        #region Rdr
        internal const string TAMPER = "TAMPER";
        internal const string FORCED = "FORCED";
        internal const string HELD = "HELD";
        internal const string AUX = "AUX";
        internal const string AUX2 = "AUX2";
        internal const string AUX3 = "AUX3";
        internal const string BIO_VERIFY = "BIO_VERIFY";
        /// <summary>
        /// Faults come in DC_ and RX_ families with GND, SHRT, OPEN and GEN endings. The unprefixed
        /// GND_FLT to GEN_FLT below share those endings, so EndsWith("GND_FLT") matches DC_GND_FLT,
        /// RX_GND_FLT and GND_FLT alike.
        /// </summary>
        internal const string DC_GND_FLT = "DC_GND_FLT";
        internal const string DC_SHRT_FLT = "DC_SHRT_FLT";
        internal const string DC_OPEN_FLT = "DC_OPEN_FLT";
        internal const string DC_GEN_FLT = "DC_GEN_FLT";
        internal const string RX_GND_FLT = "RX_GND_FLT";
        internal const string RX_SHRT_FLT = "RX_SHRT_FLT";
        internal const string RX_OPEN_FLT = "RX_OPEN_FLT";
        internal const string RX_GEN_FLT = "RX_GEN_FLT";
        #endregion
        #region iSTAR_Ultra - setting bits
        internal const string FIRST_CARD_UNLOCK = "FIRST_CARD_UNLOCK";
        internal const string EXTENDED_HELD_MODE = "EXTENDED_HELD_MODE";
        internal const string CIPHER_MODE = "CIPHER_MODE";
        #endregion
        internal const string LOW_BATTERY = "LOW_BATTERY";
        internal const string MOTOR_STALLED = "MOTOR_STALLED";
        #region EdgeEvo / MP4502
        /// <summary>
        /// These end in "_OFFLINE", so EndsWith("OFFLINE") matches them as well as OFFLINE itself.
        /// </summary>
        internal const string READHEAD_OFFLINE = "READHEAD_OFFLINE";
        internal const string MRDT_OFFLINE = "MRDT_OFFLINE";
        internal const string DC_OFFLINE = "DC_OFFLINE";
        #endregion
        
        internal const string DOOR_OPENED = "DOOR_OPENED";

        internal const string SECURE = "SECURE";
        internal const string ACTIVE = "ACTIVE";
        internal const string GND_FLT = "GND_FLT";
        internal const string SHRT_FLT = "SHRT_FLT";
        internal const string OPEN_FLT = "OPEN_FLT";
        internal const string GEN_FLT = "GEN_FLT";
        internal const string MASKED = "MASKED";
    }
}
