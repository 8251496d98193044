/*
 * Collects the string literals the zalrifen_run code works with: event names, object type names,
 * parameter keys, reaction names, reaction parameter keys and state names. They are grouped first
 * by kind, then by the object they belong to (All, Door, Host, Person, Zalrifen). Being const,
 * every value is fixed at compile time and can be used as a switch case label. The same literal
 * can appear in more than one group, for example "LOCK" as both a door reaction and a door state,
 * so code comparing a bare string has to know which group it is checking against.
 */
namespace QuadeDor.zalrifen_run
{
    internal static class IntellectConsts
    {
        /// <summary>
        /// Event-name strings. SYSTEM_MESSAGE sits directly here, and the rest are grouped under
        /// All, Door, Host and Zalrifen. Every value in these groups equals its constant's name,
        /// except Zalrifen.INEER_MODULE_ERROR.
        /// </summary>
        internal static class Events
        {
            internal const string SYSTEM_MESSAGE = "SYSTEM_MESSAGE";

            /// <summary>
            /// Nearly all names here carry the BS_ prefix. Most come in sets that differ only in
            /// suffix, such as _SUCCESS/_FAIL or _ALARM/_ALARM_CLEAR.
            /// </summary>
            internal static class All
            {
                /// <summary>
                /// Verify, identify and dual-auth each have a success and a fail value, but only
                /// verify and identify also have a _DURESS variant.
                /// </summary>
                internal const string BS_VERIFY_SUCCESS = "BS_VERIFY_SUCCESS";
                internal const string BS_VERIFY_FAIL = "BS_VERIFY_FAIL";
                internal const string BS_VERIFY_DURESS = "BS_VERIFY_DURESS";

                internal const string BS_IDENTIFY_SUCCESS = "BS_IDENTIFY_SUCCESS";
                internal const string BS_IDENTIFY_FAIL = "BS_IDENTIFY_FAIL";
                internal const string BS_IDENTIFY_DURESS = "BS_IDENTIFY_DURESS";

                internal const string BS_DUAL_AUTH_SUCCESS = "BS_DUAL_AUTH_SUCCESS";
                internal const string BS_DUAL_AUTH_FAIL = "BS_DUAL_AUTH_FAIL";

                /// <summary>
                /// A separate authentication failure, apart from the per-method _FAIL values above;
                /// its suffix is FAILED, not FAIL.
                /// </summary>
                internal const string BS_AUTH_FAILED = "BS_AUTH_FAILED";

                internal const string BS_ACCESS_DENIED = "BS_ACCESS_DENIED";

                internal const string BS_FAKE_FINGER_DETECTED = "BS_FAKE_FINGER_DETECTED";

                internal const string BS_USER_ENROLL_SUCCESS = "BS_USER_ENROLL_SUCCESS";
                internal const string BS_USER_ENROLL_FAIL = "BS_USER_ENROLL_FAIL";

                internal const string BS_USER_UPDATE_SUCCESS = "BS_USER_UPDATE_SUCCESS";
                internal const string BS_USER_UPDATE_FAIL = "BS_USER_UPDATE_FAIL";

                internal const string BS_USER_DELETE_SUCCESS = "BS_USER_DELETE_SUCCESS";
                internal const string BS_USER_DELETE_FAIL = "BS_USER_DELETE_FAIL";

                internal const string BS_USER_DELETE_ALL_SUCCESS = "BS_USER_DELETE_ALL_SUCCESS";

                internal const string BS_USER_ISSUE_AOC_SUCCESS = "BS_USER_ISSUE_AOC_SUCCESS";

                /// <summary>
                /// Device-level events start here. Connection pairs exist for link, TCP and RS485,
                /// and lock/unlock pairs exist for UI and communication.
                /// </summary>
                internal const string BS_DEVICE_SYSTEM_RESET = "BS_DEVICE_SYSTEM_RESET";
                internal const string BS_DEVICE_SYSTEM_STARTED = "BS_DEVICE_SYSTEM_STARTED";

                internal const string BS_DEVICE_TIME_SET = "BS_DEVICE_TIME_SET";
                internal const string BS_DEVICE_TIMEZONE_SET = "BS_DEVICE_TIMEZONE_SET";

                internal const string BS_DEVICE_LINK_CONNECTED = "BS_DEVICE_LINK_CONNECTED";
                internal const string BS_DEVICE_LINK_DISCONNETED = "BS_DEVICE_LINK_DISCONNETED";

                internal const string BS_DEVICE_DHCP_SUCCESS = "BS_DEVICE_DHCP_SUCCESS";

                internal const string BS_DEVICE_ADMIN_MENU = "BS_DEVICE_ADMIN_MENU";

                internal const string BS_DEVICE_UI_LOCKED = "BS_DEVICE_UI_LOCKED";
                internal const string BS_DEVICE_UI_UNLOCKED = "BS_DEVICE_UI_UNLOCKED";

                internal const string BS_DEVICE_COMM_LOCKED = "BS_DEVICE_COMM_LOCKED";
                internal const string BS_DEVICE_COMM_UNLOCKED = "BS_DEVICE_COMM_UNLOCKED";

                internal const string BS_DEVICE_TCP_CONNECTED = "BS_DEVICE_TCP_CONNECTED";
                internal const string BS_DEVICE_TCP_DISCONNECTED = "BS_DEVICE_TCP_DISCONNECTED";

                internal const string BS_DEVICE_RS485_CONNECTED = "BS_DEVICE_RS485_CONNECTED";
                internal const string BS_DEVICE_RS485_DISCONNCTED = "BS_DEVICE_RS485_DISCONNCTED";

                internal const string BS_DEVICE_INPUT_DETECTED = "BS_DEVICE_INPUT_DETECTED";

                internal const string BS_DEVICE_TAMPER_OFF = "BS_DEVICE_TAMPER_OFF";
                internal const string BS_DEVICE_TAMPER_ON = "BS_DEVICE_TAMPER_ON";

                internal const string BS_DEVICE_EVENT_LOG_CLEARED = "BS_DEVICE_EVENT_LOG_CLEARED";

                internal const string BS_DEVICE_FIRMWARE_UPGRADED = "BS_DEVICE_FIRMWARE_UPGRADED";
                internal const string BS_DEVICE_RESOURCE_UPGRADED = "BS_DEVICE_RESOURCE_UPGRADED";

                /// <summary>
                /// Three separate reset events (config, database, factory), in addition to
                /// BS_DEVICE_SYSTEM_RESET above.
                /// </summary>
                internal const string BS_DEVICE_CONFIG_RESET = "BS_DEVICE_CONFIG_RESET";
                internal const string BS_DEVICE_DATABASE_RESET = "BS_DEVICE_DATABASE_RESET";
                internal const string BS_DEVICE_FACTORY_RESET = "BS_DEVICE_FACTORY_RESET";

                internal const string BS_SUPERVISED_INPUT_OPEN = "BS_SUPERVISED_INPUT_OPEN";
                internal const string BS_SUPERVISED_INPUT_SHORT = "BS_SUPERVISED_INPUT_SHORT";

                internal const string BS_DEVICE_AC_FAIL = "BS_DEVICE_AC_FAIL";
                internal const string BS_DEVICE_AC_SUCCESS = "BS_DEVICE_AC_SUCCESS";

                /// <summary>
                /// Door state changes (UNLOCKED, LOCKED, OPENED, CLOSED) come first. Each of the
                /// three door alarms (forced open, held open, APB) has a matching _CLEAR value.
                /// </summary>
                internal const string BS_DOOR_UNLOCKED = "BS_DOOR_UNLOCKED";
                internal const string BS_DOOR_LOCKED = "BS_DOOR_LOCKED";
                internal const string BS_DOOR_OPENED = "BS_DOOR_OPENED";
                internal const string BS_DOOR_CLOSED = "BS_DOOR_CLOSED";
                internal const string BS_DOOR_FORCED_OPEN = "BS_DOOR_FORCED_OPEN";
                internal const string BS_DOOR_HELD_OPEN = "BS_DOOR_HELD_OPEN";
                internal const string BS_DOOR_FORCED_OPEN_ALARM = "BS_DOOR_FORCED_OPEN_ALARM";
                internal const string BS_DOOR_FORCED_OPEN_ALARM_CLEAR = "BS_DOOR_FORCED_OPEN_ALARM_CLEAR";
                internal const string BS_DOOR_HELD_OPEN_ALARM = "BS_DOOR_HELD_OPEN_ALARM";
                internal const string BS_DOOR_HELD_OPEN_ALARM_CLEAR = "BS_DOOR_HELD_OPEN_ALARM_CLEAR";
                internal const string BS_DOOR_APB_ALARM = "BS_DOOR_APB_ALARM";
                internal const string BS_DOOR_APB_ALARM_CLEAR = "BS_DOOR_APB_ALARM_CLEAR";

                /// <summary>
                /// Present-tense door names, unlike the past-tense ones above; RELEASE has no
                /// past-tense partner.
                /// </summary>
                internal const string BS_DOOR_RELEASE = "BS_DOOR_RELEASE";
                internal const string BS_DOOR_LOCK = "BS_DOOR_LOCK";
                internal const string BS_DOOR_UNLOCK = "BS_DOOR_UNLOCK";

                /// <summary>
                /// Floor events follow the same layout as the doors: past-tense
                /// ACTIVATED/DEACTIVATED next to RELEASE, ACTIVATE and DEACTIVATE.
                /// </summary>
                internal const string BS_FLOOR_ACTIVATED = "BS_FLOOR_ACTIVATED";
                internal const string BS_FLOOR_DEACTIVATED = "BS_FLOOR_DEACTIVATED";
                internal const string BS_FLOOR_RELEASE = "BS_FLOOR_RELEASE";
                internal const string BS_FLOOR_ACTIVATE = "BS_FLOOR_ACTIVATE";
                internal const string BS_FLOOR_DEACTIVATE = "BS_FLOOR_DEACTIVATE";

                internal const string BS_LIFT_ALARM = "BS_LIFT_ALARM";
                internal const string BS_LIFT_ALARM_CLEAR = "BS_LIFT_ALARM_CLEAR";
                internal const string BS_LIFT_ALARM_INPUT = "BS_LIFT_ALARM_INPUT";

                internal const string BS_ALL_FLOOR_ACTIVATED = "BS_ALL_FLOOR_ACTIVATED";
                internal const string BS_ALL_FLOOR_DEACTIVATED = "BS_ALL_FLOOR_DEACTIVATED";

                /// <summary>
                /// Fire alarm, APB, timed APB and scheduled lock each have an alarm and a clear
                /// value. Scheduled lock also has start and end values for both its lock and unlock
                /// periods.
                /// </summary>
                internal const string BS_ZONE_FIRE_ALARM_INPUT = "BS_ZONE_FIRE_ALARM_INPUT";
                internal const string BS_ZONE_FIRE_ALARM = "BS_ZONE_FIRE_ALARM";
                internal const string BS_ZONE_FIRE_ALARM_CLEAR = "BS_ZONE_FIRE_ALARM_CLEAR";

                internal const string BS_ZONE_APB_VIOLATION = "BS_ZONE_APB_VIOLATION";
                internal const string BS_ZONE_APB_ALARM = "BS_ZONE_APB_ALARM";
                internal const string BS_ZONE_APB_ALARM_CLEAR = "BS_ZONE_APB_ALARM_CLEAR";

                internal const string BS_ZONE_TIMED_APB_VIOLATION = "BS_ZONE_TIMED_APB_VIOLATION";
                internal const string BS_ZONE_TIMED_APB_ALARM = "BS_ZONE_TIMED_APB_ALARM";
                internal const string BS_ZONE_TIMED_APB_ALARM_CLEAR = "BS_ZONE_TIMED_APB_ALARM_CLEAR";

                internal const string BS_ZONE_SCHEDULED_LOCK_VIOLATION = "BS_ZONE_SCHEDULED_LOCK_VIOLATION";
                internal const string BS_ZONE_SCHEDULED_LOCK_START = "BS_ZONE_SCHEDULED_LOCK_START";
                internal const string BS_ZONE_SCHEDULED_LOCK_END = "BS_ZONE_SCHEDULED_LOCK_END";
                internal const string BS_ZONE_SCHEDULED_UNLOCK_START = "BS_ZONE_SCHEDULED_UNLOCK_START";
                internal const string BS_ZONE_SCHEDULED_UNLOCK_END = "BS_ZONE_SCHEDULED_UNLOCK_END";
                internal const string BS_ZONE_SCHEDULED_LOCK_ALARM = "BS_ZONE_SCHEDULED_LOCK_ALARM";
                internal const string BS_ZONE_SCHEDULED_LOCK_ALARM_CLEAR = "BS_ZONE_SCHEDULED_LOCK_ALARM_CLEAR";

                internal const string BS_EXIT_BUTTON = "BS_EXIT_BUTTON";
                internal const string BS_SIMULATED_EXIT_BUTTON = "BS_SIMULATED_EXIT_BUTTON";

                internal const string BS_OPERATOR_OPEN = "BS_OPERATOR_OPEN";

                internal const string BS_VOIP_OPEN = "BS_VOIP_OPEN";

                internal const string BS_GLOBAL_APB_EXCUSED = "BS_GLOBAL_APB_EXCUSED";

                /// <summary>
                /// The only two All events without the BS_ prefix.
                /// </summary>
                internal const string SCAN_CARD_SUCCESS = "SCAN_CARD_SUCCESS";
                internal const string SCAN_CARD_FAIL = "SCAN_CARD_FAIL";
            }

            /// <summary>
            /// Outcome names for door commands: each name in Reacts.Door (LOCK, UNLOCK, OPEN,
            /// RELEASE, RESET_ALARMS) has one _SUCCESS and one _FAIL here.
            /// </summary>
            internal static class Door
            {
                internal const string LOCK_SUCCESS = "LOCK_SUCCESS";
                internal const string LOCK_FAIL = "LOCK_FAIL";

                internal const string UNLOCK_SUCCESS = "UNLOCK_SUCCESS";
                internal const string UNLOCK_FAIL = "UNLOCK_FAIL";

                internal const string OPEN_SUCCESS = "OPEN_SUCCESS";
                internal const string OPEN_FAIL = "OPEN_FAIL";

                internal const string RELEASE_SUCCESS = "RELEASE_SUCCESS";
                internal const string RELEASE_FAIL = "RELEASE_FAIL";

                internal const string RESET_ALARMS_SUCCESS = "RESET_ALARMS_SUCCESS";
                internal const string RESET_ALARMS_FAIL = "RESET_ALARMS_FAIL";
            }

            /// <summary>
            /// Many host outcomes come as _SUCCESS/_FAIL pairs. SYNCH_TREE and WRITE_USERS also
            /// appear bare, holding the same strings as the reactions Reacts.Host.SYNCH_TREE and
            /// Reacts.Zalrifen.WRITE_USERS.
            /// </summary>
            internal static class Host
            {
                /// <summary>
                /// These hold the same strings as States.Host.CONNECTED and
                /// States.Host.DISCONNECTED.
                /// </summary>
                internal const string CONNECTED = "CONNECTED";
                internal const string DISCONNECTED = "DISCONNECTED";

                internal const string WRITE_USERS = "WRITE_USERS";
                internal const string WRITE_USERS_SUCCESS = "WRITE_USERS_SUCCESS";
                internal const string WRITE_USERS_FAIL = "WRITE_USERS_FAIL";

                internal const string SET_TIME_SUCCESS = "SET_TIME_SUCCESS";
                internal const string SET_TIME_FAIL = "SET_TIME_FAIL";

                /// <summary>
                /// Time zones, access levels and users each have add, delete and update outcomes,
                /// which makes six constants per kind.
                /// </summary>
                internal const string ADD_TIME_ZONE_SUCCESS = "ADD_TIME_ZONE_SUCCESS";
                internal const string ADD_TIME_ZONE_FAIL = "ADD_TIME_ZONE_FAIL";
                internal const string DELETE_TIME_ZONE_SUCCESS = "DELETE_TIME_ZONE_SUCCESS";
                internal const string DELETE_TIME_ZONE_FAIL = "DELETE_TIME_ZONE_FAIL";
                internal const string UPDATE_TIME_ZONE_SUCCESS = "UPDATE_TIME_ZONE_SUCCESS";
                internal const string UPDATE_TIME_ZONE_FAIL = "UPDATE_TIME_ZONE_FAIL";

                internal const string ADD_ACCESS_LEVEL_SUCCESS = "ADD_ACCESS_LEVEL_SUCCESS";
                internal const string ADD_ACCESS_LEVEL_FAIL = "ADD_ACCESS_LEVEL_FAIL";
                internal const string DELETE_ACCESS_LEVEL_SUCCESS = "DELETE_ACCESS_LEVEL_SUCCESS";
                internal const string DELETE_ACCESS_LEVEL_FAIL = "DELETE_ACCESS_LEVEL_FAIL";
                internal const string UPDATE_ACCESS_LEVEL_SUCCESS = "UPDATE_ACCESS_LEVEL_SUCCESS";
                internal const string UPDATE_ACCESS_LEVEL_FAIL = "UPDATE_ACCESS_LEVEL_FAIL";

                internal const string ADD_USER_SUCCESS = "ADD_USER_SUCCESS";
                internal const string ADD_USER_FAIL = "ADD_USER_FAIL";
                internal const string DELETE_USER_SUCCESS = "DELETE_USER_SUCCESS";
                internal const string DELETE_USER_FAIL = "DELETE_USER_FAIL";
                internal const string UPDATE_USER_SUCCESS = "UPDATE_USER_SUCCESS";
                internal const string UPDATE_USER_FAIL = "UPDATE_USER_FAIL";
                /// <summary>
                /// Stands alone, with no success counterpart, among the user outcomes.
                /// </summary>
                internal const string PHOTO_PROCESSING_ERROR = "PHOTO_PROCESSING_ERROR";

                internal const string UPDATE_OPERATORS_SUCCESS = "UPDATE_OPERATORS_SUCCESS";
                internal const string UPDATE_OPERATORS_FAIL = "UPDATE_OPERATORS_FAIL";

                internal const string READ_OPTIONS_SUCCESS = "READ_OPTIONS_SUCCESS";
                internal const string READ_OPTIONS_FAIL = "READ_OPTIONS_FAIL";

                internal const string SYNCH_TREE = "SYNCH_TREE";
                internal const string SYNCH_TREE_SUCCESS = "SYNCH_TREE_SUCCESS";
                internal const string SYNCH_TREE_FAIL = "SYNCH_TREE_FAIL";

                /// <summary>
                /// Holds the same string as Zalrifen.INEER_MODULE_ERROR below.
                /// </summary>
                internal const string INNER_MODULE_ERROR = "INNER_MODULE_ERROR";

                internal const string CLEAR_LOG_SUCCESS = "CLEAR_LOG_SUCCESS";
                internal const string CLEAR_LOG_FAIL = "CLEAR_LOG_FAIL";

                /// <summary>
                /// Keeps the BS_ prefix although it sits in Host rather than All.
                /// </summary>
                internal const string BS_UNHANDLED_EVENT = "BS_UNHANDLED_EVENT";
            }

            /// <summary>
            /// Events for the ZALRIFEN root object.
            /// </summary>
            internal static class Zalrifen
            {
                internal const string CHECK_TREE = "CHECK_TREE";

                /// <summary>
                /// Its value is INNER_MODULE_ERROR, identical to Host.INNER_MODULE_ERROR, so the
                /// two cannot be told apart by their strings; only the constant names differ.
                /// </summary>
                internal const string INEER_MODULE_ERROR = "INNER_MODULE_ERROR";
            }
        }

        /// <summary>
        /// Object type names. All except ZALRIFEN carry the "ZALRIFEN_" prefix.
        /// </summary>
        internal static class Objects
        {
            internal const string ZALRIFEN = "ZALRIFEN";

            internal const string HOST = "ZALRIFEN_HOST";
            internal const string READER = "ZALRIFEN_READER";
            internal const string SLAVE = "ZALRIFEN_SLAVE";
            internal const string DOOR = "ZALRIFEN_DOOR";
            internal const string LOCK_UNLOCK_ZONE = "ZALRIFEN_LOCK_UNLOCK_ZONE";
        }

        /// <summary>
        /// Parameter keys. Those in All, Host and Zalrifen start with an underscore; Person keys
        /// have none and start with suprema_ or zalrifen_ instead.
        /// </summary>
        internal static class Params
        {
            internal static class All
            {
                internal const string ID = "_id";
                internal const string SWAP_PASS_GRANT = "_swp_pass_grnt";
            }

            internal static class Host
            {
                internal const string ADDRESS = "_address";
                internal const string PORT = "_port";

                /// <summary>
                /// One key per credential kind, lining up by name with the four single-bit members
                /// of Support (Pin, Card, Finger, Face). SUPPORT_EX has no Support member.
                /// </summary>
                internal const string SUPPORT_PIN = "_support_pin";
                internal const string SUPPORT_CARD = "_support_card";
                internal const string SUPPORT_FINGERPRINT = "_support_fingerprint";
                internal const string SUPPORT_FACE = "_support_face";
                /// <summary>
                /// Goes with Zalrifen Person parameters containing "_ex_", which are separate from
                /// the other auth-mode parameters.
                /// </summary>
                internal const string SUPPORT_EX = "_support_ex";

                internal const string TYPE = "_type";
            }

            internal static class Person
            {
                /// <summary>
                /// Each list key has a _COUNT companion. Fingerprints are keyed under suprema_,
                /// faces under zalrifen_.
                /// </summary>
                internal const string SUPREMA_FINGERPRINTS = "suprema_fingerprints";
                internal const string SUPREMA_FINGERPRINTS_COUNT = "suprema_fingerprints_count";
                internal const string ZALRIFEN_FACES = "zalrifen_faces";
                internal const string ZALRIFEN_FACES_COUNT = "zalrifen_faces_count";

                internal const string SUPREMA_SECURITY_LEVEL = "suprema_security_level";
                /// <summary>
                /// Auth-mode keys exist here for ID, card and finger only; a face auth-mode key
                /// exists only in the _ex_ set below.
                /// </summary>
                internal const string ZALRIFEN_ID_AUTH_MODE = "zalrifen_id_auth_mode";
                internal const string ZALRIFEN_CARD_AUTH_MODE = "zalrifen_card_auth_mode";
                internal const string ZALRIFEN_FINGER_AUTH_MODE = "zalrifen_finger_auth_mode";
                internal const string ZALRIFEN_OPERATOR_LEVEL = "zalrifen_operator_level";
                internal const string ZALRIFEN_QR_CODE = "zalrifen_qr_code";

                /// <summary>
                /// The _ex_ set covers face, finger, card and ID, one more kind than the auth-mode
                /// set above.
                /// </summary>
                internal const string ZALRIFEN_EX_FACE_AUTH_MODE = "zalrifen_ex_face_auth_mode";
                internal const string ZALRIFEN_EX_FINGER_AUTH_MODE = "zalrifen_ex_finger_auth_mode";
                internal const string ZALRIFEN_EX_CARD_AUTH_MODE = "zalrifen_ex_card_auth_mode";
                internal const string ZALRIFEN_EX_ID_AUTH_MODE = "zalrifen_ex_id_auth_mode";
            }

            internal static class Zalrifen
            {
                internal const string DYNAMIC = "_dynamic";
                internal const string KEEP_ALIVE_TIMEOUT = "_keep_alive_timeout";
            }
        }

        /// <summary>
        /// Reaction names grouped as All, Door, Host and Zalrifen. Most have an event of the same
        /// stem with _SUCCESS and _FAIL: the Door ones in Events.Door, and the Host ones plus
        /// WRITE_USERS and SET_TIME in Events.Host.
        /// </summary>
        internal static class Reacts
        {
            internal static class All
            {
                internal const string BEGIN_READ_CARD = "BEGIN_READ_CARD";
            }

            internal static class Door
            {
                /// <summary>
                /// LOCK, UNLOCK and OPEN are also values in States.Door, so a bare string from
                /// either class reads the same.
                /// </summary>
                internal const string LOCK = "LOCK";
                internal const string UNLOCK = "UNLOCK";
                internal const string OPEN = "OPEN";
                internal const string RELEASE = "RELEASE";
                internal const string RESET_ALARMS = "RESET_ALARMS";
            }

            internal static class Host
            {
                internal const string READ_OPTIONS = "READ_OPTIONS";
                internal const string SYNCH_TREE = "SYNCH_TREE";
                internal const string CLEAR_LOG = "CLEAR_LOG";
            }

            internal static class Zalrifen
            {
                /// <summary>
                /// Unlike the other two Zalrifen reactions, TREE_READY has no matching
                /// _SUCCESS/_FAIL event pair.
                /// </summary>
                internal const string TREE_READY = "TREE_READY";
                internal const string WRITE_USERS = "WRITE_USERS";
                internal const string SET_TIME = "SET_TIME";
            }
        }

        /// <summary>
        /// Parameter names carried with the Zalrifen commands.
        /// </summary>
        internal static class ReactsParams
        {
            internal static class Zalrifen
            {
                /// <summary>
                /// Lowercase keys without the leading underscore that the Params keys use.
                /// </summary>
                internal const string DEVICE_TYPE = "device_type";
                internal const string DEVICE_ID = "device_id";
            }
        }

        /// <summary>
        /// State names; each value equals its constant's name.
        /// </summary>
        internal static class States
        {
            internal static class Door
            {
                /// <summary>
                /// Lock and unlock each have a plain form plus _SCHEDULED, _EMERGENCY and _OPERATOR
                /// variants. The open side has CLOSE, OPEN and HELD_OPEN, and the three ALARM_
                /// states match the three door alarms in Events.All.
                /// </summary>
                internal const string UNKNOWN = "UNKNOWN";
                internal const string LOCK = "LOCK";
                internal const string LOCK_SCHEDULED = "LOCK_SCHEDULED";
                internal const string LOCK_EMERGENCY = "LOCK_EMERGENCY";
                internal const string LOCK_OPERATOR = "LOCK_OPERATOR";
                internal const string UNLOCK = "UNLOCK";
                internal const string UNLOCK_SCHEDULED = "UNLOCK_SCHEDULED";
                internal const string UNLOCK_EMERGENCY = "UNLOCK_EMERGENCY";
                internal const string UNLOCK_OPERATOR = "UNLOCK_OPERATOR";
                internal const string CLOSE = "CLOSE";
                internal const string OPEN = "OPEN";
                internal const string HELD_OPEN = "HELD_OPEN";
                internal const string ALARM_HELD_OPEN = "ALARM_HELD_OPEN";
                internal const string ALARM_FORCED_OPEN = "ALARM_FORCED_OPEN";
                internal const string ALARM_APB = "ALARM_APB";
            }

            internal static class Host
            {
                internal const string CONNECTED = "CONNECTED";
                /// <summary>
                /// The one host state with no event string of the same value.
                /// </summary>
                internal const string CONNECTED_UNSYNCHRONIZED = "CONNECTED_UNSYNCHRONIZED";
                internal const string DISCONNECTED = "DISCONNECTED";
            }
        }
    }
}
