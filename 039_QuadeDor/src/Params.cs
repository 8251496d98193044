/*
 * Holds parameter-name keys as lowercase strings, public ones first and internal ones after. Most
 * values are the constant's name in lower case, but several are not.
 */
namespace QuadeDor
{
    abstract class Params
    {
        public const string INITIAL_STATE = @"initial_state";
        public const string NUMBER = @"number";
        public const string IP = @"ip";
        public const string LOGIN = @"login";
        /// <summary>
        /// The key is "passw", not "password". Code that builds keys by hand must use this exact
        /// spelling.
        /// </summary>
        public const string PASSW = @"passw";
        public const string CARD_TYPE = @"card_type";
        public const string INCLUDE_DAY = @"include_day";
        public const string PARITY = @"parity";
        public const string AP_ID = @"ap_id";
        public const string TICKET = @"ticket";
        public const string DIRECTION = @"direction";
        public const string DENY_REASON = @"deny_reason";
        public const string SYNC_INTERVAL = @"sync_interval";
        public const string ACS_CTRL_EXIT = @"acs_ctrl_exit";
        public const string ACS_CTRL_ENTRY = @"acs_ctrl_entry";
        public const string AP_TYPE = @"ap_type";
        /// <summary>
        /// The constant names carry an AP_ prefix, but the values do not: this one is
        /// "auto_acs_entry" and the next is "auto_acs_exit".
        /// </summary>
        public const string AP_AUTO_ACS_ENTRY = @"auto_acs_entry";
        public const string AP_AUTO_ACS_EXIT  = @"auto_acs_exit";
        public const string PORT = @"port";
        /// <summary>
        /// The value has no underscore: DB_VER maps to "dbver", DB_PASSW to "dbpassw" and I_VER to
        /// "iver".
        /// </summary>
        public const string DB_VER = @"dbver";
        public const string DB_PASSW = @"dbpassw";
        public const string I_VER = @"iver";
        /// <summary>
        /// From here on the keys are internal. Each is the constant's name in lower case.
        /// </summary>
        internal const string CASTLE_ID = @"castle_id";
        internal const string EXPARAM = @"exparam";
        internal const string ALWAYS_LVL_CID = @"always_lvl_cid";
        internal const string ALWAYS_TZ_CID = @"always_tz_cid";
        internal const string WORK_MODE = @"work_mode";
        internal const string ACS_DYNAMIC = @"acs_dynamic";
        internal const string LIC_PLATE_PARM_NAME = @"lic_plate_parm_name";
        internal const string LIC_PLATE = @"lic_plate";
    }
}
