/*
 * Declares the fixed vocabulary for the QuadeDor code. It holds byte-based enums for operating
 * modes, device command opcodes and result codes. It holds string constants used as session
 * message names, state names, parameter keys and reaction names. It also declares Kernel32
 * P/Invoke entry points that control where native DLLs are loaded from. An enum with an explicit
 * byte base fixes both the numeric value and the storage width, so each of its values converts to
 * exactly one byte. No type here holds state: every member is a compile-time constant or an extern
 * declaration.
 */
using System;
using System.Runtime.InteropServices;
using System.Drawing.Imaging;

namespace QuadeDor
{
    /// <summary>
    /// Values run from 0 to 2 with no gaps. Casting a byte above 0x02 to this enum still succeeds,
    /// but the result matches no named member, so code that switches on it needs a default branch.
    /// </summary>
    internal enum SystemModes : byte {
        Network = 0x00,
        Local = 0x01,
        ServerIdent = 0x02
    }

    /// <summary>
    /// Opcodes are grouped by purpose, not sorted by value. For example, the log group 0x30–0x34
    /// comes after the configuration group 0xC0–0xD4, and GET_DB_INFO (0x25) sits apart from the
    /// user group 0x20–0x24. Every value is distinct, so a received byte cast back to this enum
    /// resolves to at most one name. Check any new opcode against all existing ones, because C#
    /// accepts duplicate enum values without complaint.
    /// </summary>
    internal enum DeviceCommands : byte {
        INITIALIZE = 0x08,
        SYNC_TIME = 0x17,

        ADD_USER = 0x20,
        REMOVE_USER = 0x21,
        LOCK_USER = 0x23,
        UNLOCK_USER = 0x24,

        ADD_PALM = 0xA0,
        GET_PALMS_INFO = 0xA3,
        GET_PALM = 0xA4,
        PALM_REGISTRATION = 0xA5,
        USER_PALM_PICTURE = 0xA6,

        SET_IP_CONFIG = 0xC0,
        GET_IP_CONFIG = 0xC1,
        GET_VERSION = 0xC3,
        GET_SYSTEM_CONFIG = 0xD0,
        SET_SYSTEM_CONFIG = 0xD1,
        GET_LOCAL_USER_CHG = 0xD3,
        GET_DIAG_INFO = 0xD4,

        GET_LOG_COUNT = 0x30,
        GET_LOGS = 0x31,
        HUI_ZNAET_VEINS = 0x32,
        CLEAR_LOGS = 0x33,
        GET_LOGS_CACHE = 0x34,

        GET_DB_INFO = 0x25,

        MODIFY_TZ = 0x70,
        ADD_TZ_INTERVAL = 0x72,

        RELAY_ON = 0x90,
        RELAY_OFF = 0x91,

        FINGER_REGISTRATION = 0xF0,
        SCAN_CARD = 0xF1,
        FACE_REGISTRATION = 0xF2,
        SET_IO = 0xF3,

        SERVER_IDENT = 0xCE,

        /// <summary>
        /// These two opcodes fall in the 0xC0–0xC6 band next to SET_IP_CONFIG (0xC0) through
        /// GET_VERSION (0xC3) but do not collide with them.
        /// </summary>
        BS4_IDENT_CARD = 0xC6,
        BS4_IDENT_FINGER = 0xC4
    }

    /// <summary>
    /// There is no explicit base or value, so ACTIVATED is int 0 and DEACTIVATED is int 1. As a
    /// result, default(ActionStates) is ACTIVATED.
    /// </summary>
    internal enum ActionStates { ACTIVATED, DEACTIVATED }

    /// <summary>
    /// There is no access modifier, so this top-level enum is internal by default, like the
    /// explicitly internal types around it.
    /// </summary>
    enum ResultCodes : byte {
        SUCCESS = 0x00,
        FAIL = 0x01,
        WRONG_INPUT = 0x02,
        DB_ERROR = 0x03,
        BUSY = 0x04,
        SKIPPED = 0x05,
        /// <summary>
        /// SPECIFIC_FIRST and SPECIFIC_LAST bound an inclusive span from 0x06 to 0xA9, which holds
        /// 0xA9 - 0x06 + 1 = 164 byte values. Only the two bounds are named, so a code such as 0x10
        /// casts to an unnamed ResultCodes value. Such a code can be recognised with a range test
        /// against these two members.
        /// </summary>
        SPECIFIC_FIRST = 0x06,
        SPECIFIC_LAST = 0xA9,
        /// <summary>
        /// UNSUPPORTED (0xAA) is the value just after the span's upper bound, so bytes 0xAB to 0xFF
        /// carry no name.
        /// </summary>
        UNSUPPORTED = 0xAA
    }

    /// <summary>
    /// Session constants constants.
    /// </summary>
    internal static class ExtConsts
    {
        /// <summary>
        /// Being const strings, these values are substituted into each use at compile time and can
        /// serve as case labels in a switch statement.
        /// </summary>
        internal const string SESSION_ACCEPTED = "SESSION_ACCEPTED";
        internal const string SESSION_REJECTED = "SESSION_REJECTED";
        internal const string SESSION_MESSAGE = "SESSION_MESSAGE";

        /// <summary>
        /// There is one *_DATA name here and one START_CAPTURE_* name below for each of palm,
        /// finger and face.
        /// </summary>
        internal const string SESSION_PALM_DATA = "SESSION_PALM_DATA";
        internal const string SESSION_FINGER_DATA = "SESSION_FINGER_DATA";
        internal const string SESSION_FACE_DATA = "SESSION_FACE_DATA";

        internal const string SESSION_BIO_FAILED = "SESSION_BIO_FAILED";
        internal const string SESSION_PALM_PICTURE = "SESSION_FINGER_IMAGE";


        /// <summary>
        /// Unlike the other members of this class, this key is lower-case, in the same style as the
        /// keys in BsParams.
        /// </summary>
        internal const string REJECT_REASON = "reject_reason";

        internal const string START_CAPTURE_PALM = "START_CAPTURE_PALM";
        internal const string START_CAPTURE_FINGER = "START_CAPTURE_FINGER";
        internal const string START_CAPTURE_FACE = "START_CAPTURE_FACE";

        internal const string CHECK_PALM_IDENTITY = "CHECK_PALM_IDENTITY";
        internal const string CHECK_FACE_IDENTITY = "CHECK_FACE_IDENTITY";
    }

    /// <summary>
    /// TorlaRel2.States
    /// </summary>
    internal static class BsStates
    {
        /// <summary>
        /// ACTIVATED and DEACTIVATED spell the same names as the ActionStates members, so
        /// ActionStates.ToString() yields exactly these two strings.
        /// </summary>
        internal const string LINK_OK = "LINK_OK";
        internal const string LINK_LOST = "LINK_LOST";
        internal const string CRACKED = "CRACKED";
        internal const string ACTIVATED = "ACTIVATED";
        internal const string DEACTIVATED = "DEACTIVATED";
    }

    /// <summary>
    /// TorlaRel2.Params
    /// </summary>
    internal static class BsParams
    {
        /// <summary>
        /// Keys are lower-case snake_case strings. String equality with == in C# is ordinal and
        /// case-sensitive, so an incoming key must match this casing exactly.
        /// </summary>
        internal const string EX_PALM_VEINS = "palm_veins";
        internal const string EX_PALM_VEINS_INF = "palm_veins_info";
        internal const string EX_TORLAREL2_FINGERPRINT = "torlarel2_fingerprint";
        internal const string EX_TORLAREL_FACE = "torlarel_face";
        internal const string EX_TORLAREL_FACE_INFO = "torlarel_face_info";


        internal const string INITIAL_STATE = "initial_state";
        internal const string MIN_QUALITY = "min_quality";
        internal const string AIRPALM_CFG = "airpalm_cfg";

        internal const string IP = "ip";
        internal const string IP_PORT = "ip_port";
        internal const string SERIAL = "serial";
        internal const string ACS_MODE = "acs_mode";
        internal const string U_PALMS_COUNT = "u_palms_count";

        internal const string NO_REQ_TIME = "no_req_time";

        // Info
        internal const string SYSTEM_MODE = "system_mode";
        /// <summary>
        /// The ident_* keys share one prefix, so they can be told apart from the other keys by a
        /// simple StartsWith("ident_") test.
        /// </summary>
        internal const string IDENT_USE = "ident_use";
        internal const string IDENT_IP = "ident_ip";
        internal const string IDENT_PORT = "ident_port";
        internal const string IDENT_ANTIFAKE = "ident_antifake";
        internal const string IDENT_MATCH_LEVEL = "ident_match_level";

        /// <summary>
        /// Counts and maxima come in matching pairs for users and for palms.
        /// </summary>
        internal const string USERS_COUNT = "users_count";
        internal const string USERS_MAX = "users_max";
        internal const string PALMS_COUNT = "palms_count";
        internal const string PALMS_MAX = "palms_max";

        internal const string NUMBER = "number";

        internal const string SESSION_INFO = "info";
        internal const string SESSION_PALM_T = "palm_template";
        internal const string SESSION_PALM_S = "palm_size";
        internal const string SESSION_PALM_Q = "palm_quality";
        internal const string SESSION_PALM_U = "palm_user";
        internal const string SESSION_PALM_UI = "palm_user_info";
        internal const string SESSION_FACE_T = "face_template";
        internal const string SESSION_FACE_U = "face_user";

        internal const string SESSION_FINGER_T = "finger_template";
        internal const string SESSION_FINGER_Q = "finger_quality";


        // ReaderExt
        internal const string SCAN_TYPE = "scan_type";
        internal const string SCAN_FAR = "scan_far";
        internal const string SCAN_FINGER_ROTATE = "scan_finger_rotate";
        internal const string SCAN_SPEED = "scan_speed";
        internal const string CRACK_COUNT = "crack_count";
        internal const string CRACK_TIMEOUT = "crack_timeout";
        internal const string TAMPER_ON = "tamper_on";

        internal const string PORT_2_DEVICE = "port_2_device";
        internal const string WIEGAND_OUT_MODE = "wiegand_out_mode";
        internal const string WIEGAND_IN_MODE = "wiegand_in_mode";
        internal const string BYPASS_MODE = "bypass_mode";
        internal const string BYPASS_TIMER = "bypass_timer";
        internal const string RELAY_OUT = "relay_out";
        internal const string RELAY_OUT_TIMEOUT = "relay_out_timeout";
        internal const string RELAY_OUT_TRIGGER_MODE = "relay_out_trigger_mode";
        internal const string RELAY_OUT_BLOCK_MODE = "relay_out_block_mode";
        internal const string BUTTON_RELAY_INPUT = "button_relay_input";
        internal const string BUTTON_RELAY = "button_relay";
        internal const string BUTTON_RELAY_TIMEOUT = "button_relay_timeout";

        internal const string PASS_SENSOR = "pass_sensor";
        internal const string PASS_SENSOR_MODE = "pass_sensor_mode";
        internal const string PASS_SENSOR_RELAY_MODE = "pass_sensor_relay_mode";
        internal const string PASS_SENSOR_WTC = "pass_sensor_wtc";
        internal const string PASS_SENSOR_CRACK_DOOR_ON = "pass_sensor_crack_door_on";

        internal const string NEW_IP = "new_ip";
        internal const string NEW_PORT = "new_port";
        internal const string MASK = "mask";
        internal const string GATEWAY = "gateway";

        internal const string ALARM_UNLOCK = "alarm_unlock";

        /// <summary>
        /// Inputs are numbered 1 to 6, and each input has four keys: active level, relay, event and
        /// timer. A per-input key built as "in" + n + "_relay" equals the matching constant; for
        /// example, n = 3 gives "in3_relay", the value of IN3_RELAY.
        /// </summary>
        internal const string IN1_ACTIVE_LVL = "in1_active_lvl";
        internal const string IN2_ACTIVE_LVL = "in2_active_lvl";
        internal const string IN3_ACTIVE_LVL = "in3_active_lvl";
        internal const string IN4_ACTIVE_LVL = "in4_active_lvl";
        internal const string IN5_ACTIVE_LVL = "in5_active_lvl";
        internal const string IN6_ACTIVE_LVL = "in6_active_lvl";

        internal const string IN1_RELAY = "in1_relay";
        internal const string IN2_RELAY = "in2_relay";
        internal const string IN3_RELAY = "in3_relay";
        internal const string IN4_RELAY = "in4_relay";
        internal const string IN5_RELAY = "in5_relay";
        internal const string IN6_RELAY = "in6_relay";

        internal const string IN1_EVENT = "in1_event";
        internal const string IN2_EVENT = "in2_event";
        internal const string IN3_EVENT = "in3_event";
        internal const string IN4_EVENT = "in4_event";
        internal const string IN5_EVENT = "in5_event";
        internal const string IN6_EVENT = "in6_event";

        internal const string IN1_TIMER = "in1_timer";
        internal const string IN2_TIMER = "in2_timer";
        internal const string IN3_TIMER = "in3_timer";
        internal const string IN4_TIMER = "in4_timer";
        internal const string IN5_TIMER = "in5_timer";
        internal const string IN6_TIMER = "in6_timer";

        internal const string MULTIACCESS_RELAY = "multiaccess_relay";
        internal const string MULTIACCESS_WAITING = "multiaccess_waiting";
        internal const string MULTIACCESS_DURATION = "multiaccess_duration";
        internal const string MULTIACCESS_AREA = "multiaccess_area";

        internal const string GATEWAY_SENSOR1 = "gateway_sensor1";
        internal const string GATEWAY_SENSOR2 = "gateway_sensor2";

        internal const string ESCORT_AREA = "escort_area";
        internal const string ESCORT_WAITING = "escort_waiting";

        internal const string TYPE = "type";
        internal const string READER_NAME = "reader_name";
        internal const string READER_FIRMWARE = "reader_firmware";
        internal const string DIRECTION = "direction";
        internal const string CARD_LENGTH = "card_length";
        internal const string CLOSE_MODE = "close_mode";
        internal const string TRIGGER_MODE = "trigger_mode";
        internal const string SCAN_SENSITIVITY = "scan_sensitivity";
        internal const string RFID_ENABLED = "rfid_enabled";
        internal const string IDENT_TYPE = "ident_type";
        internal const string MATCHING_LVL = "matching_lvl";
        internal const string MATH_TYPE = "math_type";

        /// <summary>
        /// The two Wiegand channels are numbered 0 and 1, unlike the 1-based input numbering above.
        /// Each channel has five keys: direction, mode, type, pulse and interval.
        /// </summary>
        internal const string WGND0_DIRECTION = "wgnd0_direction";
        internal const string WGND0_MODE = "wgnd0_mode";
        internal const string WGND0_TYPE = "wgnd0_type";
        internal const string WGND0_PULSE = "wgnd0_pulse";
        internal const string WGND0_INTERVAL = "wgnd0_interval";
        internal const string WGND1_DIRECTION = "wgnd1_direction";
        internal const string WGND1_MODE = "wgnd1_mode";
        internal const string WGND1_TYPE = "wgnd1_type";
        internal const string WGND1_PULSE = "wgnd1_pulse";
        internal const string WGND1_INTERVAL = "wgnd1_interval";
        internal const string REAL_PASS = "real_pass";
        internal const string CREATE_TEMPLATE = "create_template";

        internal const string ALGO_TYPE = "algo_type";
        internal const string PASS_WITHOUT_FINGERS = "pass_without_fingers";
        internal const string RFID_MODE = "rfid_mode";
        internal const string CARD_ID_ADDRESS = "card_id_address";
        internal const string CARD_PASSWORD = "card_password";
        internal const string WIEGAND_BYTE_ORDER = "wiegand_byte_order";
        internal const string RELAY_OUT_INVERSION = "relay_out_inversion";
        internal const string SENSOR = "sensor";
        internal const string SENSOR_TIMEOUT = "sensor_timeout";
        internal const string SENSOR_MODE = "sensor_mode";
        internal const string SENSOR_RELAY_MODE = "sensor_relay_mode";
        internal const string SENSOR_WTC = "sensor_wtc";
        internal const string SENSOR_CRACK_DOOR_ON = "sensor_crack_door_on";
    }

    /// <summary>
    /// TorlaRel2.Reacts
    /// </summary>
    internal static class BsReacts
    {
        /// <summary>
        /// Values are upper-case and equal their identifiers. SYNC_TIME, RELAY_ON and RELAY_OFF
        /// share names with DeviceCommands members, but these are strings and those are byte
        /// opcodes, so converting between them needs an explicit mapping.
        /// </summary>
        internal const string WRITE_CONFIG = "WRITE_CONFIG";
        internal const string READ_CONFIG = "READ_CONFIG";
        internal const string READ_NET_CONFIG = "READ_NET_CONFIG";
        internal const string WRITE_NET_CONFIG = "WRITE_NET_CONFIG";
        internal const string WRITE_SPR = "WRITE_SPR";
        internal const string CTRL_INIT = "CTRL_INIT";
        internal const string SYNC_TIME = "SYNC_TIME";
        internal const string GET_INFO = "GET_INFO";
        internal const string BEGIN_READ_CARD = "BEGIN_READ_CARD";
        internal const string SET_IO = "SET_IO";
        internal const string GET_IO = "GET_IO";
        internal const string SEARCH = "SEARCH";
        internal const string PERSON_PALMS = "PERSON_PALMS";
        internal const string PERSON_FACES = "PERSON_FACES";
        internal const string PERSON_PALMS_SENT = "PERSON_PALMS_SENT";
        internal const string RELAY_ON = "RELAY_ON";
        internal const string RELAY_OFF = "RELAY_OFF";
        internal const string SEARCH_RDR = "SEARCH_RDR";

        internal const string HANDLE_ALARM = "HANDLE_ALARM";
    }

    /// <summary>
    /// Structure state types.
    ///</summary>
    internal enum StateTypes
    {
        /// <summary>
        /// Members take implicit int values 0 to 3 in declaration order, so reordering them changes
        /// the stored numbers.
        /// </summary>
        Inputs,
        Outputs,
        Relays,
        Door
    }

    /// <summary>
    /// The methods bind by name to native functions in Kernel32.dll, so they work only on Windows.
    /// P/Invoke resolves each entry point when it is first called, so a missing library or export
    /// raises an exception at that call, not at startup.
    /// </summary>
    internal static class Kernel32
    {
        private const string KERNEL32_DLL = "Kernel32.dll";

        ///<summary>
        ///Adds the specified path to the DLL search path in this process.
        ///</summary>
        [DllImport(KERNEL32_DLL,
      CharSet = CharSet.Unicode)]
        public static extern bool SetDllDirectory(
          string absolutePath);

        /// <summary>
        /// Returns an opaque cookie for the added directory, or IntPtr.Zero on failure. The path
        /// must be absolute. The directory is searched only by loads that include the
        /// user-directories search flag, either per call or through SetDefaultDllDirectories.
        /// </summary>
        [DllImport(KERNEL32_DLL,
      CharSet = CharSet.Unicode)]
        public static extern IntPtr AddDllDirectory(
          string absolutePath);

        /// <summary>
        /// Sets the process-wide default DLL search order from a bit mask of LOAD_LIBRARY_SEARCH_*
        /// flags, passed here as a plain int. Returns false on failure.
        /// </summary>
        [DllImport(KERNEL32_DLL,
      CharSet = CharSet.Unicode)]
        public static extern bool SetDefaultDllDirectories(int flags);
    }
}
