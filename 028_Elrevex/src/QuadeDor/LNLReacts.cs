/*
 * Lists the uppercase command strings for reactions: reading configuration, importing, writing and
 * downloading data, status and clock updates, opening a door and door modes, arming and disarming,
 * silencing, bypass, activate, deactivate and pulse, masking, and setting allowed floors.
 */
namespace QuadeDor
{
    static class LNLReacts
    {
        internal const string READ_CONFIG = "READ_CONFIG";
        internal const string IMPORT = "IMPORT";
        internal const string WRITE_ACS_DB = "WRITE_ACS_DB";
        internal const string DOWNLOAD_FW = "DOWNLOAD_FW";
        internal const string DOWNLOAD_DB = "DOWNLOAD_DB";
        internal const string UPDATE_STATUS = "UPDATE_STATUS";
        internal const string SET_CLOCK = "SET_CLOCK";
        internal const string OPEN_DOOR = "OPEN_DOOR";

        /// <summary>
        /// These seven MODE_ strings form one group; MODE1 to MODE4 further down are separate
        /// values, not aliases of these.
        /// </summary>
        internal const string MODE_LOCK = "MODE_LOCK";
        internal const string MODE_UNLOCK = "MODE_UNLOCK";
        internal const string MODE_POC = "MODE_POC";
        internal const string MODE_PAC = "MODE_PAC";
        internal const string MODE_CARD = "MODE_CARD";
        internal const string MODE_FAC = "MODE_FAC";
        internal const string MODE_DEF = "MODE_DEF";

        /// <summary>
        /// The only value ending in an underscore and the only one named as a prefix; DISARM, by
        /// contrast, is a complete string.
        /// </summary>
        internal const string ARM_PREFIX = "ARM_";
        internal const string DISARM = "DISARM";
        internal const string SILENCE = "SILENCE";

        internal const string BYPASS = "BYPASS";
        internal const string UNBYPASS = "UNBYPASS";

        /// <summary>
        /// These differ only in letter case from LNLParams.LB_ACTIVATE and LB_DEACTIVATE, so an
        /// ordinal, case-sensitive comparison keeps the two apart.
        /// </summary>
        internal const string ACTIVATE = "ACTIVATE";
        internal const string DEACTIVATE = "DEACTIVATE";
        internal const string PULSE = "PULSE";

        internal const string MASK = "MASK";
        internal const string UNMASK = "UNMASK";

        internal const string IMPORT_PASSED = "IMPORT_PASSED";
        internal const string SET_ALLOWED_FLOORS = "SET_ALLOWED_FLOORS";
        internal const string MODE1 = "MODE1";
        internal const string MODE2 = "MODE2";
        internal const string MODE3 = "MODE3";
        internal const string MODE4 = "MODE4";

    }
}
