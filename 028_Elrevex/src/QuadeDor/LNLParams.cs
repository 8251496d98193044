/*
 * Maps constant names to the lowercase string keys used for parameters: connection settings,
 * import mode, status and counters, and badge fields. The key strings drop the C# prefixes, so
 * LB_BADGE_TYPE is "badge_type" and EX_ELREVEX_ID is "elrevex_id". Searching the code for a key's
 * literal text will therefore not turn up its LB_ or EX_ name.
 */
namespace QuadeDor
{
    static class LNLParams
    {
        internal const string INITIAL_STATE = "initial_state";
        internal const string ACS_DYNAMIC = "acs_dynamic";
        internal const string EX_ELREVEX_ID = "elrevex_id";
        /// <summary>
        /// The host and its port are kept under two separate keys, not as one combined value.
        /// </summary>
        internal const string SERVER = "server";
        internal const string SERVER_PORT = "server_port";
        internal const string LOGIN = "login";
        internal const string PASSWORD = "password";
        internal const string DIRECTORY_ID = "directory_id";
        internal const string API_DATA = "api_data";
        
        /// <summary>
        /// Created, updated and removed each have their own key, kept apart from the mode and
        /// status keys.
        /// </summary>
        internal const string IMPORT_MODE = "import_mode";
        internal const string IMPORT_STATUS = "import_status";
        internal const string IMPORT_UPDATED = "import_updated";
        internal const string IMPORT_CREATED = "import_created";
        internal const string IMPORT_REMOVED = "import_removed";
        /// <summary>
        /// From here on each name carries an LB_ prefix that its key string does not.
        /// </summary>
        internal const string LB_BADGE_TYPE = "badge_type";
        internal const string LB_BADGE_ID = "badge_id";
        internal const string LB_ISSUECODE = "issuecode";
        internal const string LB_ACTIVATE = "activate";
        internal const string LB_STATUS = "status";
        internal const string LB_DEACTIVATE = "deactivate";
        internal const string LB_EMBOSSED = "embossed";
        internal const string LB_PIN = "pin";
        internal const string LB_USELIMIT = "uselimit";

        internal const string LB_EXTEND_STRIKE_HELD = "extend_strike_held";
        internal const string LB_APBEXEMPT = "apbexempt";
        internal const string LB_DEST_EXEMPT = "dest_exempt";
        internal const string LB_DIRECT_KEY_TOOLKIT = "direct_key_toolkit";
        internal const string LB_PASSAGE_MODE = "passage_mode";
        internal const string LB_DEADBOLT_OVERRIDE = "deadbolt_override";

        internal const string LB_LAST_CHANGED = "last_changed";
        internal const string LB_LAST_PRINT = "last_print";
        internal const string LB_PRINTS = "prints";
        internal const string LB_PERSON_ID = "person_id";
        internal const string LB_LEVELS = "levels";
    }
}
