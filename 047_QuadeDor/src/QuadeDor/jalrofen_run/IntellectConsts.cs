/*
 * Groups the string names the module uses for events, parameter keys, states, object types,
 * reactions and extension messages, plus one numeric constant. All are compile-time constants, so
 * code compares them as plain strings. Some texts recur across groups, so a value alone does not
 * show which group it came from.
 */
namespace QuadeDor.jalrofen_run
{
    /// <summary>
    /// The outer class has no members of its own; only its nested static classes are used.
    /// </summary>
    class IntellectConsts
    {
        #region Constants

        /// <summary>
        /// CONNECTED and DISCONNECTED have the same text as States.Device.CONNECTED and
        /// DISCONNECTED, so a plain string comparison cannot tell an event from a device state.
        /// </summary>
        internal static class Events
        {
            internal const string CHECK_INITS = "CHECK_INITS";
            internal const string SYSTEM_MESSAGE = "SYSTEM_MESSAGE";
            internal const string SERVER_START_SUCCESS = "SERVER_START_SUCCESS";
            internal const string SERVER_START_FAIL = "SERVER_START_FAIL";
            internal const string SERVER_STOP = "SERVER_STOP";
            internal const string CONNECTED = "CONNECTED";
            internal const string DISCONNECTED = "DISCONNECTED";
            internal const string MODULE_INNER_ERROR = "MODULE_INNER_ERROR";
            internal const string ACCESS_DENIED = "ACCESS_DENIED";
            internal const string FORCED_ACCESS = "FORCED_ACCESS";
            internal const string BURGLAR_ALARM = "BURGLAR_ALARM";
            internal const string SILENT_ALARM = "SILENT_ALARM";
            internal const string WATER_LEAKAGE = "WATER_LEAKAGE";
            internal const string GAS_DETECTION = "GAS_DETECTION";
            internal const string OPEN_BY_KEY = "OPEN_BY_KEY";
        }

        /// <summary>
        /// Consts.Port is numeric, unlike the string constants around it.
        /// </summary>
        internal static class Consts
        {
            internal const int Port = 5555;
        }

        /// <summary>
        /// Parameter keys are lower-case, case-sensitive strings, so a key spelled with different
        /// case is a different key.
        /// </summary>
        internal static class Params
        {
            internal const string STATE = "state";
            internal const string PORT = "_port";
            internal const string ID = "_id";
            /// <summary>
            /// JALROFEN_USER_PRMS and JALROFEN_GUID are also registered in SprParser.Init in Program, so
            /// renaming them changes what the parser looks for.
            /// </summary>
            internal const string JALROFEN_USER_PRMS = "jalrofen_user_prms";
            /// <summary>
            /// The fingerprint key and both face keys are in SprParser's field list in Program but,
            /// unlike JALROFEN_USER_PRMS and JALROFEN_GUID, have no index mapping there.
            /// </summary>
            internal const string JALROFEN_FINGERPRINTS = "jalrofen_fingerprints";
            internal const string JALROFEN_FACES = "jalrofen_faces";
            internal const string JALROFEN_FACES_PRO = "jalrofen_faces_pro";
            internal const string JALROFEN_PHOTO = "jalrofen_photo";
            /// <summary>
            /// Its value is guid, not a jalrofen_ name like its neighbours. Program maps it at
            /// index 3 of SprParser.Init and lists it among the parsed fields.
            /// PersonOptionsExtractor reads an XML attribute named guid through its own literal,
            /// not this constant.
            /// </summary>
            internal const string JALROFEN_GUID = "guid";
            internal const string ACS_DYNAMIC = "acs_dynamic";

            /// <summary>
            /// PersonOptions.Parse reads these from a message. DEF_AUTH falls back to 0 and is
            /// checked by JalrofenAuthType.IsValid, and DEF_SECL falls back to 5 and must be 1 to
            /// 9. The two 1_N keys are integers where any value above zero means enabled, with 1 as
            /// the fallback.
            /// </summary>
            internal const string DEF_AUTH = "def_auth";
            internal const string DEF_SECL = "def_secl";
            internal const string DEF_FP_1_N = "def_fp_1_n";
            internal const string DEF_FACE_1_N = "def_face_1_n";

            /// <summary>
            /// The constant names carry a TM_ prefix that the values drop, except for tm_ip, tm_net
            /// and tm_gate.
            /// </summary>
            internal const string TM_SEC_1TO1 = "sec_1to1";
            internal const string TM_SEC_1TON = "sec_1ton";
            internal const string TM_ID_LENGTH = "id_length";
            internal const string TM_APB = "apb";
            internal const string TM_SOUND = "sound";
            internal const string TM_AUTH_MODE = "auth_mode";
            internal const string TM_APP_MODE = "app_mode";
            internal const string TM_ID_TYPE = "id_type";
            internal const string TM_ACS_MODE = "acs_mode";
            internal const string TM_TM_IP = "tm_ip";
            internal const string TM_TM_NET = "tm_net";
            internal const string TM_TM_GATE = "tm_gate";
            internal const string TM_SRV_IP = "srv_ip";
            internal const string TM_SRV_PORT = "srv_port";
            internal const string TM_AKEY = "akey";
            internal const string TM_DYN_IP = "dyn_ip";

            /// <summary>
            /// ACU keys keep the acu_ prefix in their values.
            /// </summary>
            internal const string ACU_NET_TYPE = "acu_net_type";
            internal const string ACU_IP = "acu_ip";
            internal const string ACU_SUBNET = "acu_subnet";
            internal const string ACU_GATEWAY = "acu_gateway";
            internal const string ACU_SRV_IP = "acu_srv_ip";
            internal const string ACU_SRV_PORT = "acu_srv_port";
            internal const string ACU_DHCP_IP = "acu_dhcp_ip";
            internal const string ACU_DHCP_SUBNET = "acu_dhcp_subnet";
            internal const string ACU_DHCP_GATEWAY = "acu_dhcp_gateway";
            internal const string ACU_FORCE_ARM = "acu_force_arm";
            internal const string ACU_CARD_FORMAT1 = "acu_card_format1";
            internal const string ACU_CARD_FORMAT2 = "acu_card_format2";
            internal const string ACU_TIME_SYNC = "acu_time_sync";
            internal const string ACU_ZONE_EOL = "acu_zone_eol";
            internal const string ACU_EGRESS_LOG = "acu_egress_log";
            internal const string ACU_AUTH_MODE = "acu_auth_mode";
            internal const string ACU_PASSBACK_MODE = "acu_passback_mode";
            internal const string ACU_INTERLOCK = "acu_interlock";
            internal const string ACU_UDP_LOCK_FLAG = "acu_udp_lock_flag";
            internal const string ACU_UDP_SITE_KEY = "acu_udp_site_key";
            internal const string ACU_UDP_PASSWORD = "acu_udp_password";

            internal const string NUMBER = "number";

            internal const string DOOR_ZONE = "door_zone";
            internal const string DOOR_OPTION = "door_option";
            internal const string DOOR_TL_WARNING = "door_tl_warning";

            internal const string RDR_TYPE = "rdr_type";
            internal const string RDR_PART_LOCK = "rdr_part_lock";
            internal const string RDR_OPEN_TIME = "rdr_open_time";
            internal const string RDR_MODE = "rdr_mode";
            internal const string RDR_APB_ENTRY = "rdr_apb_entry";
            internal const string RDR_APB_EXIT = "rdr_apb_exit";
            internal const string RDR_APB_TYPE = "rdr_apb_type";
            internal const string RDR_APB_HOUR = "rdr_apb_hour";
            internal const string RDR_APB_MINUTE = "rdr_apb_minute";
            internal const string RDR_APB_SECOND = "rdr_apb_second";
            internal const string RDR_ACS_MODE = "rdr_acs_mode";

            internal const string ZONE_NAME = "zone_name";
            internal const string ZONE_RESPONSE = "zone_response";
            internal const string ZONE_DOUBLE = "zone_double";
            internal const string ZONE_PARTITION = "zone_partition";
            internal const string ZONE_TYPE = "zone_type";

            internal const string PART_ENABLED = "part_enabled";
            internal const string PART_NAME = "part_name";
            internal const string PART_ACCOUNT = "part_account";
            internal const string PART_ENTRY_DELAY1 = "part_entry_delay1";
            internal const string PART_ENTRY_DELAY2 = "part_entry_delay2";
            internal const string PART_EXIT_DELAY1 = "part_exit_delay1";
            internal const string PART_EXIT_DELAY2 = "part_exit_delay2";
            internal const string PART_SIREN_TIME = "part_siren_time";
            internal const string PART_ALARM_COUNT = "part_alarm_count";
            internal const string PART_OPTIONS = "part_options";

            internal const string INPUT_TYPE = "input_type";
            internal const string INPUT_TIME = "input_time";
            internal const string INPUT_OPTION = "input_option";

            internal const string PGM_ACT_TIME = "pgm_act_time";
            internal const string PGM_TYPE = "pgm_type";
            internal const string PGM_PARAM1 = "pgm_param1";
            internal const string PGM_PARAM2 = "pgm_param2";
        }

        /// <summary>
        /// State names are grouped per object kind, but texts repeat across groups: UNKNOWN in
        /// Device and ACUReader, OPENED in ACULock and ACUZone, NORMAL in ACUZone and ACUReader.
        /// The group must therefore come from context, not the value.
        /// </summary>
        internal static class States
        {
            internal static class Device
            {
                internal const string UNKNOWN = "UNKNOWN";
                internal const string CONNECTED = "CONNECTED";
                internal const string DISCONNECTED = "DISCONNECTED";
                internal const string COVER_OPENED = "COVER_OPENED";
                internal const string LOCKED = "LOCKED";
                internal const string DOOR_CLOSED = "DOOR_CLOSED";
                internal const string DOOR_FOPEN = "DOOR_FOPEN";
                internal const string DOOR_NCLOSED = "DOOR_NCLOSED";
                internal const string DOOR_OPENED = "DOOR_OPENED";
            }

            internal static class ACULock
            {
                internal const string CLOSED = "CLOSED";
                internal const string OPENED = "OPENED";
            }

            /// <summary>
            /// ARMED and DISARMED differ in text from the Reacts names ARM and DISARM, so a
            /// reaction name never equals a partition state.
            /// </summary>
            internal static class ACUPartition
            {
                internal const string DISARMED = "DISARMED";
                internal const string ARMED = "ARMED";
                internal const string ALARM = "ALARM";
            }

            internal static class ACUZone
            {
                internal const string NORMAL = "NORMAL";
                internal const string OPENED = "OPENED";
                internal const string TROUBLE = "TROUBLE";
            }

            internal static class ACUReader
            {
                internal const string NORMAL = "NORMAL";
                internal const string COMM_FAIL = "COMM_FAIL";
                internal const string UNKNOWN = "UNKNOWN";
            }
        }

        /// <summary>
        /// Object type names matched against msg.SourceType in Program.createDelegate, which has a
        /// case for each of them except SERVER. TERMINAL and ACU_DOOR are also passed to
        /// SprParser.InitReaderTypes.
        /// </summary>
        internal static class Objects
        {
            /// <summary>
            /// With no case in createDelegate, a message of this type reaching it throws
            /// InvalidOperationException.
            /// </summary>
            internal const string SERVER = "JALROFEN_SERVER";
            internal const string TERMINAL = "JALROFEN_TERMINAL";
            internal const string ACU = "JALROFEN_ACU";
            internal const string ACU_DOOR = "JALROFEN_ACU_DOOR";
            internal const string ACU_READER = "JALROFEN_ACU_READER";
            internal const string ACU_ZONE = "JALROFEN_ACU_ZONE";
            internal const string ACU_PART = "JALROFEN_ACU_PART";
            internal const string ACU_INPUT = "JALROFEN_ACU_INPUT";
            internal const string ACU_PGM = "JALROFEN_ACU_PGM";
        }

        /// <summary>
        /// Reaction names share no text with the Events names. WRITE_USERS begins
        /// WRITE_USERS_DEVICE and PERSON_BIO begins PERSON_BIO_SENT, so only an exact comparison
        /// tells them apart.
        /// </summary>
        internal static class Reacts
        {
            internal const string RESTART = "RESTART";

            internal const string INITS_PASSED = "INITS_PASSED";
            internal const string SEARCH = "SEARCH";
            internal const string WRITE_USERS = "WRITE_USERS";
            internal const string WRITE_USERS_DEVICE = "WRITE_USERS_DEVICE";
            internal const string SEND_TIME = "SEND_TIME";
            internal const string PERSON_BIO = "PERSON_BIO";
            internal const string PERSON_BIO_SENT = "PERSON_BIO_SENT";
            internal const string READ_CFG_DEV = "READ_CFG_DEV";
            internal const string WRITE_CFG_DEV = "WRITE_CFG_DEV";
            internal const string TM_LOCK = "TM_LOCK";
            internal const string TM_UNLOCK = "TM_UNLOCK";
            internal const string DOOR_OPEN = "DOOR_OPEN";
            internal const string DOOR_CLOSE = "DOOR_CLOSE";
            internal const string DOOR_TOPEN = "DOOR_TOPEN";

            internal const string ARM = "ARM";
            internal const string DISARM = "DISARM";
        }

        /// <summary>
        /// Session and capture names are upper case, while INFO and PICTURE are lower case like the
        /// Params keys.
        /// </summary>
        internal static class ExtentionConsts
        {
            internal const string SESSION_REJECT = "SESSION_REJECT";
            internal const string SESSION_ACCEPTED = "SESSION_ACCEPTED";
            internal const string FACE_CAPTURED = "FACE_CAPTURED";
            internal const string PHOTO_CAPTURED = "PHOTO_CAPTURED";
            internal const string SESSION_INFO = "SESSION_INFO";

            internal const string CAPTURE_FACE = "CAPTURE_FACE";
            internal const string STOP_CAPTURE = "STOP_CAPTURE";

            internal const string INFO = "info";
            internal const string PICTURE = "picture";
        }

        #endregion
    }
}
