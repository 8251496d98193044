/*
 * Holds only string constants, grouped into static classes: extension and biometric keys (Consts),
 * device-type identifiers (DorderixDevices), event names (DorderixEvents and DorderixExtConsts),
 * parameter keys (DorderixParams) and command names (DorderixReacts). Each value is a const, so it
 * is copied into the code that uses it at compile time. Anything that compares against these
 * strings depends on the exact literal, case included, so changing a value breaks every match made
 * on the old text.
 */
namespace QuadeDor
{
    /// <summary>
    /// Keys in this class mix naming styles, such as AuthPassword, template1_present and
    /// captureDateTime, so each must be matched exactly as written, case included.
    /// </summary>
    static class Consts
    {
        internal const string HIKVISION_EXT_ROOT = "HikvisionExtRoot";
        /// <summary>
        /// Same text as DorderixParams.GUID; the two are kept apart and each must keep this exact value.
        /// </summary>
        internal const string GUID = "guid";
        internal const string AUTH_PASSWORD = "AuthPassword";
        internal const string LEADER_CARD = "LeaderCard";
        internal const string CARD_TYPE = "CardType";
        internal const string GROUPS = "Groups";
        internal const string GROUP = "Group";
        internal const string MAX_SWIPE_TIMES = "MaxSwipeTimes";
        internal const string VERIFY_MODE = "VerifyMode";

        internal const string HIKVISION_FACE_ROOT = "HikvisionFaceBiometric";

        /// <summary>
        /// The two _present keys are lower snake case, while the capture key beside them is
        /// camelCase.
        /// </summary>
        internal const string TEMPLATE1_PRESENT = "template1_present";
        internal const string TEMPLATE2_PRESENT = "template2_present";
        /// <summary>
        /// captureDateTime is not the same text as DorderixParams.SESSION_CAPTURE_DATE_TIME, whose
        /// value is capture_date_time, so the two keys are not interchangeable.
        /// </summary>
        internal const string CAPTURE_DATETIME = "captureDateTime";

        internal const string HIKVISION_FINGERPRINTS_ROOT = "HikvisionFingerprintsBiometric";
        internal const string CAPTURE_DEVICE_ROOT = "CaptureDevice";

        /// <summary>
        /// The cd_ prefix keys here match DorderixParams session keys that add a face_ prefix, such as
        /// cd_core_id and face_cd_core_id.
        /// </summary>
        internal const string CD_CORE_TYPE = "cd_core_type";
        internal const string CD_CORE_ID = "cd_core_id";
        internal const string CD_CORE_NAME = "cd_core_name";
        internal const string CD_CORE_GUID = "cd_core_guid";
        internal const string CD_HW_TYPE = "cd_hw_type";
        internal const string CD_SERIAL = "cd_serial";

        /// <summary>
        /// Unlike the cd_ keys, quality and the template keys below have no face_-prefixed twin in
        /// DorderixParams. The session keys there use short forms such as face_q1 and finger_t.
        /// </summary>
        internal const string QUALITY = "quality";

        internal const string TEMPLATE1 = "template1";
        internal const string TEMPLATE2 = "template2";
        /// <summary>
        /// Has the same text as DorderixParams.TEMPLATE, so a string-keyed dictionary treats the
        /// two as one key.
        /// </summary>
        internal const string TEMPLATE = "template";

        internal const string TEMPLATE_LENGTH = "template_length";
        /// <summary>
        /// This is also the value of DorderixParams.SESSION_FINGER_NUMBER.
        /// </summary>
        internal const string FINGER_NUMBER = "finger_number";
    }

    /// <summary>
    /// Most entries follow one pattern: a family has a base identifier, and each part identifier is
    /// that base plus an underscore and a suffix. For example, X26_DOOR is X26's value followed by
    /// _DOOR, and TERMINAL_CARD_GRP is TERMINAL's value followed by _CARD_GRP.
    /// </summary>
    static class DorderixDevices
    {
        /// <summary>
        /// ROOT's value is the leading text of every other value in this class except DOORS_TABLE
        /// and READER_APB_TABLE.
        /// </summary>
        internal const string  ROOT = "HIKVISION";
        internal const string CARD_GEN = "HIKVISION_CARD_GEN";
        internal const string X26 = "HIKVISION_26X";
        internal const string X26_INPUT = "HIKVISION_26X_INPUT";
        internal const string X26_OUTPUT = "HIKVISION_26X_OUTPUT";
        internal const string X26_DOOR = "HIKVISION_26X_DOOR";
        internal const string X26_CASE = "HIKVISION_26X_CASE";
        internal const string X26_READER = "HIKVISION_26X_READER";
        /// <summary>
        /// The ILOCK_GRP suffix appears only in the X26 family.
        /// </summary>
        internal const string X26_ILOCK_GRP = "HIKVISION_26X_ILOCK_GRP";
        internal const string X26_CARD_GRP = "HIKVISION_26X_CARD_GRP";
        internal const string X26_DOOR_MCFG = "HIKVISION_26X_DOOR_MCFG";

        /// <summary>
        /// Families carry different part sets. X28 has case, output, door and reader but no input;
        /// K1T605XF has no case; K1T606X has neither input nor case; K1T671X has no input; and
        /// TERMINAL has every suffix except ILOCK_GRP.
        /// </summary>
        internal const string X28 = "HIKVISION_28X";
        internal const string X28_CASE = "HIKVISION_28X_CASE";
        internal const string X28_OUTPUT = "HIKVISION_28X_OUTPUT";
        internal const string X28_DOOR = "HIKVISION_28X_DOOR";
        internal const string X28_READER = "HIKVISION_28X_READER";

        /// <summary>
        /// KVX, like K1T607X below, has a base identifier only and no part identifiers.
        /// </summary>
        internal const string KVX = "HIKVISION_KVX";

        internal const string  K1T605XF = "HIKVISION_K1T605XF"; 
        internal const string  K1T605XF_DOOR = "HIKVISION_K1T605XF_DOOR"; 
        internal const string  K1T605XF_READER = "HIKVISION_K1T605XF_READER"; 
        internal const string  K1T605XF_INPUT = "HIKVISION_K1T605XF_INPUT"; 
        internal const string  K1T605XF_OUTPUT = "HIKVISION_K1T605XF_OUTPUT"; 
        internal const string  K1T605XF_CARD_GRP = "HIKVISION_K1T605XF_CARD_GRP";
        internal const string  K1T605XF_DOOR_MCFG = "HIKVISION_K1T605XF_DOOR_MCFG";

        internal const string  K1T606X = "HIKVISION_K1T606X"; 
        internal const string  K1T606X_DOOR = "HIKVISION_K1T606X_DOOR"; 
        internal const string  K1T606X_READER = "HIKVISION_K1T606X_READER"; 
        internal const string  K1T606X_OUTPUT = "HIKVISION_K1T606X_OUTPUT"; 
        internal const string  K1T606X_CARD_GRP = "HIKVISION_K1T606X_CARD_GRP";
        internal const string  K1T606X_DOOR_MCFG = "HIKVISION_K1T606X_DOOR_MCFG";

        internal const string  K1T671X = "HIKVISION_K1T671X"; 
        internal const string  K1T671X_CASE = "HIKVISION_K1T671X_CASE"; 
        internal const string  K1T671X_DOOR = "HIKVISION_K1T671X_DOOR"; 
        internal const string  K1T671X_READER = "HIKVISION_K1T671X_READER"; 
        internal const string  K1T671X_OUTPUT = "HIKVISION_K1T671X_OUTPUT"; 
        internal const string  K1T671X_CARD_GRP = "HIKVISION_K1T671X_CARD_GRP";
        internal const string  K1T671X_DOOR_MCFG = "HIKVISION_K1T671X_DOOR_MCFG";

        internal const string K1T607X = "HIKVISION_K1T607X"; 

        /// <summary>
        /// K1A801XF and K5603X each define only door and reader parts.
        /// </summary>
        internal const string K1A801XF = "HIKVISION_K1A801XF";
        internal const string K1A801XF_DOOR = "HIKVISION_K1A801XF_DOOR";
        internal const string K1A801XF_READER = "HIKVISION_K1A801XF_READER";

        internal const string K5603X = "HIKVISION_K5603X";
        internal const string K5603X_DOOR = "HIKVISION_K5603X_DOOR";
        internal const string K5603X_READER = "HIKVISION_K5603X_READER";

        internal const string  TERMINAL = "HIKVISION_TERMINAL"; 
        internal const string  TERMINAL_DOOR = "HIKVISION_TERMINAL_DOOR"; 
        internal const string  TERMINAL_READER = "HIKVISION_TERMINAL_READER"; 
        internal const string  TERMINAL_INPUT = "HIKVISION_TERMINAL_INPUT"; 
        internal const string  TERMINAL_OUTPUT = "HIKVISION_TERMINAL_OUTPUT"; 
        internal const string  TERMINAL_CASE = "HIKVISION_TERMINAL_CASE"; 
        internal const string  TERMINAL_CARD_GRP = "HIKVISION_TERMINAL_CARD_GRP";
        internal const string  TERMINAL_DOOR_MCFG = "HIKVISION_TERMINAL_DOOR_MCFG";

        /// <summary>
        /// These two values lack both the shared leading text and the base-plus-suffix pattern used
        /// above.
        /// </summary>
        internal const string DOORS_TABLE = "DOORS";
        internal const string  READER_APB_TABLE = "APB";
    }

    /// <summary>
    /// Each event value is the same text as its constant name, in upper case.
    /// </summary>
    static class DorderixEvents
    {
        internal const string SYSTEM_MESSAGE = "SYSTEM_MESSAGE";
        internal const string LINK_LOST       = "LINK_LOST";
         internal const string  LINK_OK = "LINK_OK";
        internal const string INFO = "INFO";
        internal const string  CHECK_INITS = "CHECK_INITS";
        internal const string  SDK_VERSION = "SDK_VERSION";

        internal const string TEMPERATURE_LOG   = "TEMPERATURE_LOG";
        internal const string TEMPERATURE_ALARM = "TEMPERATURE_ALARM";        
    }

     /// <summary>
     /// The session event values equal their constant names, in upper case.
     /// </summary>
     static class DorderixExtConsts 
    {
        internal const string SESSION_ACCEPTED = "SESSION_ACCEPTED";
        internal const string SESSION_REJECTED = "SESSION_REJECTED";
        internal const string SESSION_FACE_DATA = "SESSION_FACE_DATA";
        internal const string SESSION_FINGER_DATA = "SESSION_FINGER_DATA";
        internal const string SESSION_MESSAGE = "SESSION_MESSAGE";
        internal const string SESSION_BIO_FAILED = "SESSION_BIO_FAILED";
        internal const string SESSION_FINGER_IMAGE  = "SESSION_FINGER_IMAGE";


         /// <summary>
         /// reject_reason follows the lower-case key style of DorderixParams rather than the
         /// upper-case style of the other values in this class.
         /// </summary>
         internal const string REJECT_REASON = "reject_reason";

        
        internal const string START_CAPTURE_FACE = "START_CAPTURE_FACE";
        internal const string START_CAPTURE_FINGER = "START_CAPTURE_FINGER";
    }

     /// <summary>
     /// Most values are the constant's name in lower case. Exceptions include ZONE_DETECTOR_TYPE,
     /// whose value is detector_type; the SESSION_ keys, which drop that prefix; and the EV_EXT_
     /// keys, which drop theirs.
     /// </summary>
     static class DorderixParams
     {
         internal const string INITIAL_STATE = "initial_state";
         internal const string IP = "ip";
         internal const string IP_PORT = "ip_port";
        internal const string LOGIN = "login";
        internal const string PASS = "pass";
        internal const string MAC = "mac"; 
        internal const string APB_ENABLED = "apb_enabled";
        internal const string APB_READER_ID = "apb_reader_id";
         internal const string CARD_MODE = "card_mode";
         internal const string INFO_TEXT = "info_text";
         internal const string INFO_SERIAL = "info_serial";
         internal const string ROUTINE_DATA = "routine_data";
         internal const string NUMBER = "number";
        internal const string DOOR_NAME = "door_name";
        internal const string MAGNETIC = "magnetic";
        internal const string EXIT_BUTTON = "exit_button";
        internal const string LOCK_TIME = "lock_time";
        internal const string LOCK_PASS = "lock_pass";
        internal const string DURESS_CODE = "duress_code";
        internal const string  SUPER_PASS = "super_pass";
        internal const string DISMISS_CODE = "dismiss_code";
         internal const string ALARM_TIME = "alarm_time";
         internal const string ELDWDC = "eldwdc";
         internal const string ENABLE_F_CARD = "enable_f_card";
         internal const string REAMIN_OPEN_TIME = "reamin_open_time";
         internal const string SWIPE_TIME = "swipe_time";
         internal const string LCARD_MODE = "lcard_mode";
         internal const string SDK_BUILD = "sdk_build";
        internal const string DESCRIPTION = "description";
         internal const string TYPE_NAME = "type_name";
         internal const string ERROR_POLARITY = "error_polarity";
         internal const string BUZZER_POLARITY = "buzzer_polarity";
         internal const string OK_POLARITY = "ok_polarity";
         internal const string SWIPE_INTERVAL = "swipe_interval";
         internal const string PASS_INTERVAL = "pass_interval";
        internal const string SWIPE_FAIL_TIMES = "swipe_fail_times";
         internal const string OFFLINE_TIME = "offline_time";
         internal const string ENABLE = "enable";
         internal const string FAIL_LIMIT= "fail_limit";
         internal const string TAMPER = "tamper";
         internal const string CONTROL_READER = "control_reader";
         internal const string READER_485 = "reader_485";
         internal const string ACS_PLAN = "acs_plan";
         internal const string FP_REC_LEVEL = "fp_rec_level";
         internal const string FC_REC_INTERVAL = "fc_rec_interval";
         internal const string HUMAN_DETECTION = "human_detection";
         internal const string FC_11_MSL = "fc_11_msl";
         internal const string FC_1N_MSL = "fc_1n_msl";
         internal const string LIVE_DET_LEVEL = "live_det_level";
         internal const string APP_MODE = "app_mode";
        internal const string RECOG_TIMEOUT = "recog_timeout";
        internal const string FACE_QUALITY  = "face_quality";
        internal const string CARD_REVERSING = "card_reversing";
        internal const string FC_11_THRS = "fc_11_thrs";
        internal const string FC_1N_THRS = "fc_1n_thrs"; 	    
        internal const string DIR_INVERT = "dir_invert";
        internal const string ZONE_NAME = "zone_name";
        /// <summary>
        /// The value has no zone_ prefix, although ZONE_NAME keeps it and ZONE_TYPE's value is
        /// zone_type.
        /// </summary>
        internal const string ZONE_DETECTOR_TYPE = "detector_type";
        internal const string ZONE_TYPE = "zone_type";
        internal const string SENSIVITY = "sensivity";
        internal const string RELAY_NAME = "relay_name";
        internal const string OUTPUT_DELAY = "output_delay";
        internal const string GROUP_NAME = "group_name";
        internal const string DATE_RANGE = "date_range";
        internal const string SCHEDULE_ID = "schedule_id";
        internal const string OFFLINE_AUTH = "offline_auth";
        internal const string MULTICARD_CFG = "multicard_cfg";
        internal const string AUTH_TYPE = "auth_type";
        internal const string ACS_DYNAMIC = "acs_dynamic";

        internal const string GUID = "guid";
        internal const string DORDERIX_EXT = "dorderix_ext";
        internal const string DORDERIX_USER_MSG = "dorderix_user_msg";
        internal const string DORDERIX_FACE = "dorderix_face";
        internal const string DORDERIX_FINGERS = "dorderix_fingers";

        
        internal const string TEMPLATE = "template";
        internal const string BITMAP = "bitmap";
        internal const string RESULT = "result";
        internal const string WIDTH = "width";
        internal const string HEIGHT = "height";
        
        /// <summary>
        /// The lower-case info differs from DorderixEvents.INFO, whose value is INFO in upper case.
        /// String equality is ordinal and case-sensitive by default, so the two never match.
        /// </summary>
        internal const string SESSION_INFO = "info";

        /// <summary>
        /// Face session keys drop the session_ part, so SESSION_FACE_T1 is face_t1 and
        /// SESSION_FACE_Q2 is face_q2.
        /// </summary>
        internal const string SESSION_FACE_T1 = "face_t1";
        internal const string SESSION_FACE_T2 = "face_t2";
        internal const string SESSION_FACE_Q1 = "face_q1";
        internal const string SESSION_FACE_Q2 = "face_q2";
        internal const string SESSION_FACE_PIC = "face_pic";

        /// <summary>
        /// The session key finger_tl is different text from Consts.TEMPLATE_LENGTH, whose value is
        /// template_length.
        /// </summary>
        internal const string SESSION_FINGER_T = "finger_t";
        internal const string SESSION_FINGER_Q = "finger_q";
        internal const string SESSION_FINGER_TL = "finger_tl";

        internal const string SESSION_CAPTURE_DATE_TIME = "capture_date_time";
        internal const string SESSION_FINGER_NUMBER = "finger_number";

        internal const string SESSION_FACE_CORE_TYPE = "face_cd_core_type";
        internal const string SESSION_FACE_CORE_ID = "face_cd_core_id";
        internal const string SESSION_FACE_CORE_NAME = "face_cd_core_name";
        internal const string SESSION_FACE_CORE_GUID = "face_cd_core_guid";
        internal const string SESSION_FACE_HW_TYPE = "face_cd_hw_type";
        /// <summary>
        /// The serial key breaks the face_ plus cd_ pattern: Consts.CD_SERIAL is cd_serial, yet
        /// this key is face_cd_hw_serial, not face_cd_serial.
        /// </summary>
        internal const string SESSION_FACE_SERIAL = "face_cd_hw_serial";

        /// <summary>
        /// Event extension keys drop the EV_EXT_ part of the name. EV_EXT_ATT_STATUS becomes the
        /// longer attendance_status, while EV_EXT_TEMP_UNIT keeps the short temp_unit.
        /// </summary>
        internal const string EV_EXT_TEMPERATURE   = "temperature";
        internal const string EV_EXT_MASK          = "mask";
        internal const string EV_EXT_IS_ABNORMAL   = "is_abnormal";
        internal const string EV_EXT_ATT_STATUS    = "attendance_status";
        internal const string  EV_EXT_TEMP_UNIT      = "temp_unit";

    }

     /// <summary>
     /// Each value is its constant name, in upper case.
     /// </summary>
     static class DorderixReacts
     {
         internal const string INITS_PASSED = "INITS_PASSED";
         internal const string WRITE_SPR = "WRITE_SPR";
         internal const string SET_TIME = "SET_TIME";
         internal const string GET_TIME = "GET_TIME";
         internal const string READ_CFG = "READ_CFG"; 
         internal const string WRITE_CFG = "WRITE_CFG";
        internal const string GET_SDK_VERSION = "GET_SDK_VERSION";
        internal const string UPDATE_INFO = "UPDATE_INFO";
         internal const string SADP_ROUTINE = "SADP_ROUTINE";

         internal const string SEARCH = "SEARCH";

         /// <summary>
         /// OPEN is a substring of REMAIN_OPEN, and CLOSE of REMAIN_CLOSE, so only whole-string
         /// equality tells them apart; a Contains or EndsWith test would confuse them.
         /// </summary>
         internal const string OPEN = "OPEN";
         internal const string REMAIN_OPEN = "REMAIN_OPEN";
         internal const string CLOSE = "CLOSE";
         internal const string REMAIN_CLOSE = "REMAIN_CLOSE";

         /// <summary>
         /// GUARD is likewise a substring of UNGUARD, so matching must compare whole strings.
         /// </summary>
         internal const string GUARD = "GUARD";
         internal const string  UNGUARD = "UNGUARD";

         internal const string ON = "ON";
         internal const string OFF = "OFF";

         /// <summary>
         /// PERSONS_BIO_SENT does not start with PERSON_BIO, because its sixth character is S, so a
         /// StartsWith test on PERSON_BIO does not catch it.
         /// </summary>
         internal const string PERSON_BIO = "PERSON_BIO";
         internal const string PERSONS_BIO_SENT = "PERSONS_BIO_SENT";
    }

}
