/*
 * Holds the string vocabulary of the Zalrifen module: object type names, command and result action
 * names, event names raised from device callbacks, state names, and registry and parameter keys.
 * Every member except Registry is a compile-time constant, so callers embed the values.
 * Program.treeFactory matches the OBJ_ values by exact string in a switch, and Program.Main feeds
 * the user-parameter keys to SprParser. Several values coincide across groups, so a string alone
 * does not always tell an action from a state.
 */
using System;
using ITV.Misc;

namespace QuadeDor.zalrifen_run {
    internal static class Suprema {
        #region object types
        /// <summary>
        /// OBJ_ZALRIFEN has no case in Program.treeFactory, so a child message of this type reaches
        /// the default branch and throws. Each of the other five OBJ_ values maps there to exactly
        /// one class.
        /// </summary>
        internal const String OBJ_ZALRIFEN = "ZALRIFEN";
        internal const String OBJ_HOST = "ZALRIFEN_HOST";
        internal const String OBJ_READER = "ZALRIFEN_READER";
        internal const String OBJ_SLAVE = "ZALRIFEN_SLAVE";
        /// <summary>
        /// Besides its case in treeFactory, OBJ_DOOR is the only type Program.Main passes to
        /// SprParser.InitReaderTypes.
        /// </summary>
        internal const String OBJ_DOOR = "ZALRIFEN_DOOR";
        internal const String OBJ_LOCK_UNLOCK_ZONE = "ZALRIFEN_LOCK_UNLOCK_ZONE";
        #endregion

        #region actions
        /// <summary>
        /// The values from here to ACT_CHECK_TREE carry no result suffix. Many of the _SUCCESS and
        /// _FAIL constants further down reuse one of these stems. For example, "SET_TIME" pairs
        /// with "SET_TIME_SUCCESS" and "SET_TIME_FAIL".
        /// </summary>
        internal const String ACT_SYSTEM_MESSAGE = "SYSTEM_MESSAGE";
        internal const String ACT_WRITE_USERS = "WRITE_USERS";
        internal const String ACT_SET_TIME = "SET_TIME";
        /// <summary>
        /// This holds the same string as ACT_INNER_MODULE_ERROR further down, so the two constants
        /// compare equal wherever either is used.
        /// </summary>
        internal const String ACT_INEER_MODULE_ERROR = "INNER_MODULE_ERROR";
        internal const String ACT_BEGIN_READ_CARD = "BEGIN_READ_CARD";
        internal const String ACT_SCAN_CARD_SUCCESS = "SCAN_CARD_SUCCESS";
        internal const String ACT_SCAN_CARD_FAIL = "SCAN_CARD_FAIL";
        internal const String ACT_TREE_READY = "TREE_READY";
        internal const String ACT_READ_OPTIONS = "READ_OPTIONS";
        internal const String ACT_SYNCH_TREE = "SYNCH_TREE";
        /// <summary>
        /// ACT_LOCK, ACT_UNLOCK and ACT_OPEN have the same values as ST_LOCK, ST_UNLOCK and
        /// ST_OPEN. A string equal to one of them also equals the other, so the context must say
        /// whether it is an action or a state.
        /// </summary>
        internal const String ACT_LOCK = "LOCK";
        internal const String ACT_UNLOCK = "UNLOCK";
        internal const String ACT_OPEN = "OPEN";
        internal const String ACT_RELEASE = "RELEASE";
        internal const String ACT_RESET_ALARMS = "RESET_ALARMS";
        internal const String ACT_CLEAR_LOG = "CLEAR_LOG";
        internal const String ACT_CHECK_TREE = "CHECK_TREE";

        /// <summary>
        /// ACT_CONNECTED and ACT_DISCONNECTED likewise equal ST_CONNECTED and ST_DISCONNECTED.
        /// </summary>
        internal const String ACT_CONNECTED = "CONNECTED";
        internal const String ACT_DISCONNECTED = "DISCONNECTED";
        internal const String ACT_WRITE_USERS_SUCCESS = "WRITE_USERS_SUCCESS";
        internal const String ACT_WRITE_USERS_FAIL = "WRITE_USERS_FAIL";
        internal const String ACT_SET_TIME_SUCCESS = "SET_TIME_SUCCESS";
        internal const String ACT_SET_TIME_FAIL = "SET_TIME_FAIL";
        /// <summary>
        /// Holidays, time zones, access levels, single users and operators have only their outcomes
        /// named here. This class declares no plain command constant for them, unlike SET_TIME or
        /// WRITE_USERS.
        /// </summary>
        internal const String ACT_SET_HOLIDAYS_SUCCESS = "SET_HOLIDAYS_SUCCESS";
        internal const String ACT_SET_HOLIDAYS_FAIL = "SET_HOLIDAYS_FAIL";
        internal const String ACT_ADD_TIME_ZONE_SUCCESS = "ADD_TIME_ZONE_SUCCESS";
        internal const String ACT_ADD_TIME_ZONE_FAIL = "ADD_TIME_ZONE_FAIL";
        internal const String ACT_DELETE_TIME_ZONE_SUCCESS = "DELETE_TIME_ZONE_SUCCESS";
        internal const String ACT_DELETE_TIME_ZONE_FAIL = "DELETE_TIME_ZONE_FAIL";
        internal const String ACT_UPDATE_TIME_ZONE_SUCCESS = "UPDATE_TIME_ZONE_SUCCESS";
        internal const String ACT_UPDATE_TIME_ZONE_FAIL = "UPDATE_TIME_ZONE_FAIL";
        internal const String ACT_ADD_ACCESS_LEVEL_SUCCESS = "ADD_ACCESS_LEVEL_SUCCESS";
        internal const String ACT_ADD_ACCESS_LEVEL_FAIL = "ADD_ACCESS_LEVEL_FAIL";
        internal const String ACT_DELETE_ACCESS_LEVEL_SUCCESS = "DELETE_ACCESS_LEVEL_SUCCESS";
        internal const String ACT_DELETE_ACCESS_LEVEL_FAIL = "DELETE_ACCESS_LEVEL_FAIL";
        internal const String ACT_UPDATE_ACCESS_LEVEL_SUCCESS = "UPDATE_ACCESS_LEVEL_SUCCESS";
        internal const String ACT_UPDATE_ACCESS_LEVEL_FAIL = "UPDATE_ACCESS_LEVEL_FAIL";
        internal const String ACT_ADD_USER_SUCCESS = "ADD_USER_SUCCESS";
        internal const String ACT_ADD_USER_FAIL = "ADD_USER_FAIL";
        internal const String ACT_DELETE_USER_SUCCESS = "DELETE_USER_SUCCESS";
        internal const String ACT_DELETE_USER_FAIL = "DELETE_USER_FAIL";
        internal const String ACT_UPDATE_USER_SUCCESS = "UPDATE_USER_SUCCESS";
        internal const String ACT_UPDATE_USER_FAIL = "UPDATE_USER_FAIL";
        internal const String ACT_PHOTO_PROCESSING_ERROR = "PHOTO_PROCESSING_ERROR";
        internal const String ACT_UPDATE_OPERATORS_SUCCESS = "UPDATE_OPERATORS_SUCCESS";
        internal const String ACT_UPDATE_OPERATORS_FAIL = "UPDATE_OPERATORS_FAIL";
        internal const String ACT_READ_OPTIONS_SUCCESS = "READ_OPTIONS_SUCCESS";
        internal const String ACT_READ_OPTIONS_FAIL = "READ_OPTIONS_FAIL";
        internal const String ACT_SYNCH_TREE_SUCCESS = "SYNCH_TREE_SUCCESS";
        internal const String ACT_SYNCH_TREE_FAIL = "SYNCH_TREE_FAIL";
        /// <summary>
        /// Same value as ACT_INEER_MODULE_ERROR above. Changing only one of the two strings would
        /// make them stop matching each other.
        /// </summary>
        internal const String ACT_INNER_MODULE_ERROR = "INNER_MODULE_ERROR";
        internal const String ACT_CLEAR_LOG_SUCCESS = "CLEAR_LOG_SUCCESS";
        internal const String ACT_CLEAR_LOG_FAIL = "CLEAR_LOG_FAIL";

        // CALLBACK_BS_LogCallback
        internal const String ACT_BS_UNHANDLED_EVENT = "BS_UNHANDLED_EVENT";
        // CALLBACK_BS_AccessRelayUnlockCallback
        internal const String ACT_LOCK_SUCCESS = "LOCK_SUCCESS";
        /// <summary>
        /// Each command from ACT_LOCK to ACT_RESET_ALARMS gets a result value in this group, built
        /// as the command value plus _SUCCESS or _FAIL. For example, "RESET_ALARMS" gives
        /// "RESET_ALARMS_SUCCESS" and "RESET_ALARMS_FAIL".
        /// </summary>
        internal const String ACT_LOCK_FAIL = "LOCK_FAIL";
        internal const String ACT_UNLOCK_SUCCESS = "UNLOCK_SUCCESS";
        internal const String ACT_UNLOCK_FAIL = "UNLOCK_FAIL";
        internal const String ACT_OPEN_SUCCESS = "OPEN_SUCCESS";
        internal const String ACT_OPEN_FAIL = "OPEN_FAIL";
        internal const String ACT_RELEASE_SUCCESS = "RELEASE_SUCCESS";
        internal const String ACT_RELEASE_FAIL = "RELEASE_FAIL";
        internal const String ACT_RESET_ALARMS_SUCCESS = "RESET_ALARMS_SUCCESS";
        internal const String ACT_RESET_ALARMS_FAIL = "RESET_ALARMS_FAIL";

        // CALLBACK_BS_AccessRequestCallback
        internal const String ACT_BS_VERIFY_SUCCESS = "BS_VERIFY_SUCCESS";
        /// <summary>
        /// In this class, only the callback event values begin with "BS_". No command, result,
        /// state or parameter string does.
        /// </summary>
        internal const String ACT_BS_VERIFY_FAIL = "BS_VERIFY_FAIL";
        internal const String ACT_BS_VERIFY_DURESS = "BS_VERIFY_DURESS";
        internal const String ACT_BS_IDENTIFY_SUCCESS = "BS_IDENTIFY_SUCCESS";
        internal const String ACT_BS_IDENTIFY_FAIL = "BS_IDENTIFY_FAIL";
        internal const String ACT_BS_IDENTIFY_DURESS = "BS_IDENTIFY_DURESS";
        internal const String ACT_BS_DUAL_AUTH_SUCCESS = "BS_DUAL_AUTH_SUCCESS";
        internal const String ACT_BS_DUAL_AUTH_FAIL = "BS_DUAL_AUTH_FAIL";
        internal const String ACT_BS_AUTH_FAILED = "BS_AUTH_FAILED";
        internal const String ACT_BS_ACCESS_DENIED = "BS_ACCESS_DENIED";
        internal const String ACT_BS_FAKE_FINGER_DETECTED = "BS_FAKE_FINGER_DETECTED";
        internal const String ACT_BS_BYPASS_SUCCESS = "BS_BYPASS_SUCCESS";
        internal const String ACT_BS_BYPASS_FAIL = "BS_BYPASS_FAIL";
        internal const String ACT_BS_ABNORMAL_TEMP_DETECTED = "BS_ABNORMAL_TEMP_DETECTED"; //70366
        internal const String ACT_BS_UNMASKED_FACE_DETECTED = "BS_UNMASKED_FACE_DETECTED"; //70366

        // CALLBACK_BS_DeviceEventCallback
        internal const String ACT_BS_USER_ENROLL_SUCCESS = "BS_USER_ENROLL_SUCCESS";
        internal const String ACT_BS_USER_ENROLL_FAIL = "BS_USER_ENROLL_FAIL";
        /// <summary>
        /// Enroll, update, delete and partial update each have a success and a fail value.
        /// </summary>
        internal const String ACT_BS_USER_UPDATE_SUCCESS = "BS_USER_UPDATE_SUCCESS";
        internal const String ACT_BS_USER_UPDATE_FAIL = "BS_USER_UPDATE_FAIL";
        internal const String ACT_BS_USER_DELETE_SUCCESS = "BS_USER_DELETE_SUCCESS";
        internal const String ACT_BS_USER_DELETE_FAIL = "BS_USER_DELETE_FAIL";
        /// <summary>
        /// Delete-all has only a success value here, with no _FAIL counterpart.
        /// </summary>
        internal const String ACT_BS_USER_DELETE_ALL_SUCCESS = "BS_USER_DELETE_ALL_SUCCESS";
        internal const String ACT_BS_USER_ISSUE_AOC_SUCCESS = "BS_USER_ISSUE_AOC_SUCCESS";
        internal const String ACT_BS_USER_DUPLICATE_CRED = "BS_USER_DUPLICATE_CRED";
        internal const String ACT_BS_USER_UPDATE_PART_SUCCESS = "BS_USER_UPDATE_PART_SUCCESS";
        internal const String ACT_BS_USER_UPDATE_PART_FAIL = "BS_USER_UPDATE_PART_FAIL";
        /// <summary>
        /// Values from here to the end of the group report device conditions without a success or
        /// fail pairing. Some of them come as on/off pairs, for example UI_LOCKED and UI_UNLOCKED,
        /// or TAMPER_OFF and TAMPER_ON.
        /// </summary>
        internal const String ACT_BS_USER_RELOADED = "BS_USER_RELOADED";
        internal const String ACT_BS_DEVICE_SYSTEM_RESET = "BS_DEVICE_SYSTEM_RESET";
        internal const String ACT_BS_DEVICE_SYSTEM_STARTED = "BS_DEVICE_SYSTEM_STARTED";
        internal const String ACT_BS_DEVICE_TIME_SET = "BS_DEVICE_TIME_SET";
        internal const String ACT_BS_DEVICE_TIMEZONE_SET = "BS_DEVICE_TIMEZONE_SET";
        internal const String ACT_BS_DEVICE_LINK_CONNECTED = "BS_DEVICE_LINK_CONNECTED";
        internal const String ACT_BS_DEVICE_LINK_DISCONNETED = "BS_DEVICE_LINK_DISCONNETED";
        internal const String ACT_BS_DEVICE_DHCP_SUCCESS = "BS_DEVICE_DHCP_SUCCESS";
        internal const String ACT_BS_DEVICE_ADMIN_MENU = "BS_DEVICE_ADMIN_MENU";
        internal const String ACT_BS_DEVICE_UI_LOCKED = "BS_DEVICE_UI_LOCKED";
        internal const String ACT_BS_DEVICE_UI_UNLOCKED = "BS_DEVICE_UI_UNLOCKED";
        internal const String ACT_BS_DEVICE_COMM_LOCKED = "BS_DEVICE_COMM_LOCKED";
        internal const String ACT_BS_DEVICE_COMM_UNLOCKED = "BS_DEVICE_COMM_UNLOCKED";
        internal const String ACT_BS_DEVICE_TCP_CONNECTED = "BS_DEVICE_TCP_CONNECTED";
        /// <summary>
        /// Each connected value is matched by its exact string. The code tests the string as
        /// written and does not fix its spelling.
        /// </summary>
        internal const String ACT_BS_DEVICE_TCP_DISCONNECTED = "BS_DEVICE_TCP_DISCONNECTED";
        internal const String ACT_BS_DEVICE_RS485_CONNECTED = "BS_DEVICE_RS485_CONNECTED";
        internal const String ACT_BS_DEVICE_RS485_DISCONNCTED = "BS_DEVICE_RS485_DISCONNCTED";
        internal const String ACT_BS_DEVICE_INPUT_DETECTED = "BS_DEVICE_INPUT_DETECTED";
        internal const String ACT_BS_DEVICE_TAMPER_OFF = "BS_DEVICE_TAMPER_OFF";
        internal const String ACT_BS_DEVICE_TAMPER_ON = "BS_DEVICE_TAMPER_ON";
        internal const String ACT_BS_DEVICE_EVENT_LOG_CLEARED = "BS_DEVICE_EVENT_LOG_CLEARED";
        internal const String ACT_BS_DEVICE_FIRMWARE_UPGRADED = "BS_DEVICE_FIRMWARE_UPGRADED";
        internal const String ACT_BS_DEVICE_RESOURCE_UPGRADED = "BS_DEVICE_RESOURCE_UPGRADED";
        internal const String ACT_BS_DEVICE_CONFIG_RESET = "BS_DEVICE_CONFIG_RESET";
        internal const String ACT_BS_SUPERVISED_INPUT_OPEN = "BS_SUPERVISED_INPUT_OPEN";
        internal const String ACT_BS_SUPERVISED_INPUT_SHORT = "BS_SUPERVISED_INPUT_SHORT";
        internal const String ACT_BS_LICENSE_ENABLE_SUCCESS = "BS_LICENSE_ENABLE_SUCCESS";
        //70374 new Device Event For (new product "Secure Key")
        internal const String ACT_BS_DEVICE_AC_FAIL = "BS_DEVICE_AC_FAIL";			// AC power failed.
        /// <summary>
        /// This pairs with ACT_BS_DEVICE_AC_FAIL above, and the two values differ only in their
        /// suffix.
        /// </summary>
        internal const String ACT_BS_DEVICE_AC_SUCCESS = "BS_DEVICE_AC_SUCCESS";        // AC power succeeded.

        // CALLBACK_BS_DoorEventCallback
        internal const String ACT_BS_DOOR_UNLOCKED = "BS_DOOR_UNLOCKED";
        internal const String ACT_BS_DOOR_LOCKED = "BS_DOOR_LOCKED";
        internal const String ACT_BS_DOOR_OPENED = "BS_DOOR_OPENED";
        internal const String ACT_BS_DOOR_CLOSED = "BS_DOOR_CLOSED";
        internal const String ACT_BS_DOOR_FORCED_OPEN = "BS_DOOR_FORCED_OPEN";
        internal const String ACT_BS_DOOR_HELD_OPEN = "BS_DOOR_HELD_OPEN";
        /// <summary>
        /// Each door alarm value has a _CLEAR value formed by appending _CLEAR, as in
        /// "BS_DOOR_HELD_OPEN_ALARM" and "BS_DOOR_HELD_OPEN_ALARM_CLEAR".
        /// </summary>
        internal const String ACT_BS_DOOR_FORCED_OPEN_ALARM = "BS_DOOR_FORCED_OPEN_ALARM";
        internal const String ACT_BS_DOOR_FORCED_OPEN_ALARM_CLEAR = "BS_DOOR_FORCED_OPEN_ALARM_CLEAR";
        internal const String ACT_BS_DOOR_HELD_OPEN_ALARM = "BS_DOOR_HELD_OPEN_ALARM";
        internal const String ACT_BS_DOOR_HELD_OPEN_ALARM_CLEAR = "BS_DOOR_HELD_OPEN_ALARM_CLEAR";
        internal const String ACT_BS_DOOR_APB_ALARM = "BS_DOOR_APB_ALARM";
        internal const String ACT_BS_DOOR_APB_ALARM_CLEAR = "BS_DOOR_APB_ALARM_CLEAR";
        /// <summary>
        /// These present-tense forms are separate strings from the past-tense BS_DOOR_UNLOCKED and
        /// BS_DOOR_LOCKED above. A check for one form does not match the other.
        /// </summary>
        internal const String ACT_BS_DOOR_RELEASE = "BS_DOOR_RELEASE";
        internal const String ACT_BS_DOOR_LOCK = "BS_DOOR_LOCK";
        internal const String ACT_BS_DOOR_UNLOCK = "BS_DOOR_UNLOCK";

        // CALLBACK_BS_FloorEventCallback
        internal const String ACT_BS_FLOOR_ACTIVATED = "BS_FLOOR_ACTIVATED";
        internal const String ACT_BS_FLOOR_DEACTIVATED = "BS_FLOOR_DEACTIVATED";
        internal const String ACT_BS_FLOOR_RELEASE = "BS_FLOOR_RELEASE";
        /// <summary>
        /// Floors have past-tense forms (ACTIVATED, DEACTIVATED) and present-tense ones (ACTIVATE,
        /// DEACTIVATE), which are again distinct strings.
        /// </summary>
        internal const String ACT_BS_FLOOR_ACTIVATE = "BS_FLOOR_ACTIVATE";
        internal const String ACT_BS_FLOOR_DEACTIVATE = "BS_FLOOR_DEACTIVATE";
        internal const String ACT_BS_LIFT_ALARM = "BS_LIFT_ALARM";
        internal const String ACT_BS_LIFT_ALARM_CLEAR = "BS_LIFT_ALARM_CLEAR";
        internal const String ACT_BS_LIFT_ALARM_INPUT = "BS_LIFT_ALARM_INPUT";
        /// <summary>
        /// Unlike single floors, the all-floor values exist only in the past-tense form.
        /// </summary>
        internal const String ACT_BS_ALL_FLOOR_ACTIVATED = "BS_ALL_FLOOR_ACTIVATED";
        internal const String ACT_BS_ALL_FLOOR_DEACTIVATED = "BS_ALL_FLOOR_DEACTIVATED";

        // CALLBACK_BS_ZoneEventCallback
        internal const String ACT_BS_ZONE_FIRE_ALARM_INPUT = "BS_ZONE_FIRE_ALARM_INPUT";
        /// <summary>
        /// Most zone values in this group follow the pattern of event, ALARM and ALARM_CLEAR for
        /// each zone feature. For example, fire has "BS_ZONE_FIRE_ALARM_INPUT",
        /// "BS_ZONE_FIRE_ALARM" and "BS_ZONE_FIRE_ALARM_CLEAR".
        /// </summary>
        internal const String ACT_BS_ZONE_FIRE_ALARM = "BS_ZONE_FIRE_ALARM";			// Fire alarm.
        internal const String ACT_BS_ZONE_FIRE_ALARM_CLEAR = "BS_ZONE_FIRE_ALARM_CLEAR";		// Fire alarm cleared.
        internal const String ACT_BS_ZONE_APB_VIOLATION = "BS_ZONE_APB_VIOLATION";		// Zone APB violated.
        internal const String ACT_BS_ZONE_APB_ALARM = "BS_ZONE_APB_ALARM";			// Zone APB alarm triggered.
        internal const String ACT_BS_ZONE_APB_ALARM_CLEAR = "BS_ZONE_APB_ALARM_CLEAR";		// Zone APB alarm cleared.
        internal const String ACT_BS_ZONE_TIMED_APB_VIOLATION = "BS_ZONE_TIMED_APB_VIOLATION";	// Zone timed APB violated.
        internal const String ACT_BS_ZONE_TIMED_APB_ALARM = "BS_ZONE_TIMED_APB_ALARM";	// Zone timed APB alarm triggered.
        internal const String ACT_BS_ZONE_TIMED_APB_ALARM_CLEAR = "BS_ZONE_TIMED_APB_ALARM_CLEAR";	// Zone timed APB alarm cleared.
        internal const String ACT_BS_ZONE_SCHEDULED_LOCK_VIOLATION = "BS_ZONE_SCHEDULED_LOCK_VIOLATION";	// Zone scheduled lock violated.
        internal const String ACT_BS_ZONE_SCHEDULED_LOCK_START = "BS_ZONE_SCHEDULED_LOCK_START";	// Zone scheduled lock started.
        internal const String ACT_BS_ZONE_SCHEDULED_LOCK_END = "BS_ZONE_SCHEDULED_LOCK_END";	// Zone scheduled lock ended.
        internal const String ACT_BS_ZONE_SCHEDULED_UNLOCK_START = "BS_ZONE_SCHEDULED_UNLOCK_START";	// Zone scheduled unlock started.
        internal const String ACT_BS_ZONE_SCHEDULED_UNLOCK_END = "BS_ZONE_SCHEDULED_UNLOCK_END";	// Zone scheduled unlock ended.
        internal const String ACT_BS_ZONE_SCHEDULED_LOCK_ALARM = "BS_ZONE_SCHEDULED_LOCK_ALARM";	// Zone scheduled lock alarm triggered.
        internal const String ACT_BS_ZONE_SCHEDULED_LOCK_ALARM_CLEAR = "BS_ZONE_SCHEDULED_LOCK_ALARM_CLEAR";	// Zone scheduled lock alarm cleared.
        internal const String ACT_BS_EXIT_BUTTON = "BS_EXIT_BUTTON";			// Exit button requested.
        internal const String ACT_BS_SIMULATED_EXIT_BUTTON = "BS_SIMULATED_EXIT_BUTTON";	// Simulated exit button requested.
        internal const String ACT_BS_OPERATOR_OPEN = "BS_OPERATOR_OPEN";		// Operator open.
        internal const String ACT_BS_VOIP_OPEN = "BS_VOIP_OPEN";			// VOIP open.
        internal const String ACT_BS_GLOBAL_APB_EXCUSED = "BS_GLOBAL_APB_EXCUSED";		// Global APB excused.
        internal const String ACT_BS_DEV_ZONE_ENTR_LIM_VIOLATION = "BS_DEV_ZONE_ENTR_LIM_VIOLATION";	// Device zone entrance limit violated.
        internal const String ACT_BS_DEV_ZONE_ENTR_LIM_ALARM = "BS_DEV_ZONE_ENTR_LIM_ALARM";	// Device zone entrance limit alarm triggered.
        internal const String ACT_BS_DEV_ZONE_ENTR_LIM_ALARM_CLEAR = "BS_DEV_ZONE_ENTR_LIM_ALARM_CLEAR";	// Device zone entrance limit alarm cleared.
        /// <summary>
        /// From here on, several values shorten words (INTRUS, ALRM, DARM, ILCK, DROPEN). The
        /// string then no longer equals the constant name minus ACT_, so matching must use the
        /// value. For example, ACT_BS_ZONE_INTRUSION_ALARM_DISARM_GRANTED is
        /// "BS_ZONE_INTRUS_ALRM_DARM_GRANTED".
        /// </summary>
        internal const String ACT_BS_ZONE_INTRUSION_ALARM_VIOLATION = "BS_ZONE_INTRUSION_ALRM_VIOLATION";	// Zone intrusion alarm violated.
        internal const String ACT_BS_ZONE_INTRUSION_ALARM_ARM_GRANTED = "BS_ZONE_INTRUS_ALRM_ARM_GRANTED";	// Zone intrusion alarm arming granted.
        internal const String ACT_BS_ZONE_INTRUSION_ALARM_ARM_SUCCESS = "BS_ZONE_INTRUS_ALRM_ARM_SUCCESS";	// Zone intrusion alarm arming success.
        internal const String ACT_BS_ZONE_INTRUSION_ALARM_ARM_FAIL = "BS_ZONE_INTRUS_ALRM_ARM_FAIL";	// Zone intrusion alarm arming failed.
        internal const String ACT_BS_ZONE_INTRUSION_ALARM_DISARM_GRANTED = "BS_ZONE_INTRUS_ALRM_DARM_GRANTED";	// Zone intrusion alarm disarming granted.
        internal const String ACT_BS_ZONE_INTRUSION_ALARM_DISARM_SUCCESS = "BS_ZONE_INTRUS_ALRM_DARM_SUCCESS";	// Zone intrusion alarm disarming success.
        internal const String ACT_BS_ZONE_INTRUSION_ALARM_DISARM_FAIL = "BS_ZONE_INTRUS_ALRM_DARM_FAIL";	// Zone intrusion alarm disarming failed.
        /// <summary>
        /// These two intrusion values keep the full words INTRUSION and ALARM, so not every
        /// intrusion string is shortened.
        /// </summary>
        internal const String ACT_BS_ZONE_INTRUSION_ALARM = "BS_ZONE_INTRUSION_ALARM";		// Zone intrusion alarm triggered.
        internal const String ACT_BS_ZONE_INTRUSION_ALARM_CLEAR = "BS_ZONE_INTRUSION_ALARM_CLEAR";	// Zone intrusion alarm cleared.
        internal const String ACT_BS_ZONE_INTRUSION_ALARM_ARM_DENIED = "BS_ZONE_INTRUS_ALRM_ARM_DENIED";	// Zone intrusion alarm arming denied.
        internal const String ACT_BS_ZONE_INTRUSION_ALARM_DISARM_DENIED = "BS_ZONE_INTRUS_ALRM_DARM_DENIED";	// Zone intrusion alarm disarming denied.
        /// <summary>
        /// All five interlock values share the prefix "BS_ZONE_ILCK_", not "BS_ZONE_INTERLOCK_".
        /// </summary>
        internal const String ACT_BS_ZONE_INTERLOCK_VIOLATION = "BS_ZONE_ILCK_VIOLATION";		// Zone interlock violated.
        internal const String ACT_BS_ZONE_INTERLOCK_ALARM = "BS_ZONE_ILCK_ALARM";		// Zone interlock alarm triggered.
        internal const String ACT_BS_ZONE_INTERLOCK_ALARM_DOOR_OPEN_DENIED = "BS_ZONE_ILCK_ALARM_DROPEN_DENIED";	// Zone interlock alarm door open denied.
        internal const String ACT_BS_ZONE_INTERLOCK_ALARM_INDOOR_DENIED = "BS_ZONE_ILCK_ALARM_INDOOR_DENIED";	// Zone interlock alarm indoor denied.
        internal const String ACT_BS_ZONE_INTERLOCK_ALARM_CLEAR = "BS_ZONE_ILCK_ALARM_CLEAR";	// Zone interlock alarm cleared.
        /// <summary>
        /// These two keep their own strings, distinct from "BS_ZONE_APB_VIOLATION" and
        /// "BS_GLOBAL_APB_EXCUSED". A message carrying one form does not equal a constant holding
        /// the other.
        /// </summary>
        internal const String ACT_BS_ZONE_AUTH_LIMIT_VIOLATION = "BS_ZONE_AUTH_LIMIT_VIOLATION";	// Zone APB violated. (deprecate : changed to BS_ZONE_APB_VIOLATION)
        internal const String ACT_BS_GLOBAL_AUTH_LIMIT_EXCUSED = "BS_GLOBAL_AUTH_LIMIT_EXCUSED";	// Global APB excused. (deprecate : changed to BS_GLOBAL_APB_EXCUSED)
        internal const String ACT_BS_ZONE_MUSTER_VIOLATION = "BS_ZONE_MUSTER_VIOLATION";	// Zone muster zone violated.
        internal const String ACT_BS_ZONE_MUSTER_ALARM = "BS_ZONE_MUSTER_ALARM";		// Zone muster zone alarm triggered.
        internal const String ACT_BS_ZONE_MUSTER_ALARM_CLEAR = "BS_ZONE_MUSTER_ALARM_CLEAR";	// Zone muster zone alarm cleared.
        /// <summary>
        /// The lift-lock values repeat the scheduled-lock pattern above with LIFT in place of
        /// SCHEDULED: violation, lock and unlock start and end, alarm and clear.
        /// </summary>
        internal const String ACT_BS_ZONE_LIFT_LOCK_VIOLATION = "BS_ZONE_LIFT_LOCK_VIOLATION";	// Zone lift lock violated.
        internal const String ACT_BS_ZONE_LIFT_LOCK_START = "BS_ZONE_LIFT_LOCK_START";	// Zone lift lock started.
        internal const String ACT_BS_ZONE_LIFT_LOCK_END = "BS_ZONE_LIFT_LOCK_END";		// Zone lift lock ended.
        internal const String ACT_BS_ZONE_LIFT_UNLOCK_START = "BS_ZONE_LIFT_UNLOCK_START";	// Zone lift unlock started.
        internal const String ACT_BS_ZONE_LIFT_UNLOCK_END = "BS_ZONE_LIFT_UNLOCK_END";	// Zone lift unlock ended.
        internal const String ACT_BS_ZONE_LIFT_LOCK_ALARM = "BS_ZONE_LIFT_LOCK_ALARM";	// Zone lift lock alarm triggered.
        internal const String ACT_BS_ZONE_LIFT_LOCK_ALARM_CLEAR = "BS_ZONE_LIFT_LOCK_ALARM_CLEAR";	// Zone lift lock alarm cleared.

        // CALLBACK_BS_UserEventCallback
        internal const String ACT_BS_DEVICE_USER_SYNC_TO_SERVER_FAIL = "BS_DEV_USR_SYNC_TO_SRV_FAIL";   //70374 new User Event For (new product "Secure Key")

        // CALLBACK_BS_AuthEventCallback
        internal const String ACT_BS_BREAK_GLASS = "BS_BREAK_GLASS";              //70374 new Auth Event For (new product "Secure Key")
        internal const String ACT_BS_MEMORY_FULL_MIGRATION = "BS_MEMORY_FULL_MIGRATION";          //70374 new Auth Event For (new product "Secure Key")

        // CALLBACK_BS_AuxInputEventCallback
        internal const String ACT_BS_RELAY_ACTION_ON = "BS_RELAY_ACTION_ON";          //70374 new Aux Input Event For (new product "Secure Key")
        internal const String ACT_BS_RELAY_ACTION_OFF = "BS_RELAY_ACTION_OFF";         //70374 new Aux Input Event For (new product "Secure Key")
        internal const String ACT_BS_RELAY_ACTION_KEEP = "BS_RELAY_ACTION_KEEP";         //70374 new Aux Input Event For (new product "Secure Key")
        #endregion

        #region states
        /// <summary>
        /// CONNECTED_UNSYNCHRONIZED begins with "CONNECTED", so a prefix or substring test for
        /// ST_CONNECTED also matches it. Only an exact comparison tells the two apart.
        /// </summary>
        internal const String ST_CONNECTED = "CONNECTED";
        internal const String ST_CONNECTED_UNSYNCHRONIZED = "CONNECTED_UNSYNCHRONIZED";
        internal const String ST_DISCONNECTED = "DISCONNECTED";
        internal const String ST_UNKNOWN = "UNKNOWN";

        /// <summary>
        /// Lock and unlock states each come in plain, _SCHEDULED, _EMERGENCY and _OPERATOR forms.
        /// Because "UNLOCK" contains "LOCK", a substring test for ST_LOCK would also match
        /// "UNLOCK_OPERATOR".
        /// </summary>
        internal const String ST_LOCK = "LOCK";
        internal const String ST_LOCK_SCHEDULED = "LOCK_SCHEDULED";
        internal const String ST_LOCK_EMERGENCY = "LOCK_EMERGENCY";
        internal const String ST_LOCK_OPERATOR = "LOCK_OPERATOR";

        internal const String ST_UNLOCK = "UNLOCK";
        internal const String ST_UNLOCK_SCHEDULED = "UNLOCK_SCHEDULED";
        internal const String ST_UNLOCK_EMERGENCY = "UNLOCK_EMERGENCY";
        internal const String ST_UNLOCK_OPERATOR = "UNLOCK_OPERATOR";

        /// <summary>
        /// ST_OPEN equals ACT_OPEN, while "CLOSE" and "HELD_OPEN" equal no action value in this
        /// class.
        /// </summary>
        internal const String ST_CLOSE = "CLOSE";
        internal const String ST_OPEN = "OPEN";
        internal const String ST_HELD_OPEN = "HELD_OPEN";

        /// <summary>
        /// Every alarm state starts with "ALARM_", which no action value here does.
        /// </summary>
        internal const String ST_ALARM_HELD_OPEN = "ALARM_HELD_OPEN";
        internal const String ST_ALARM_FORCED_OPEN = "ALARM_FORCED_OPEN";
        internal const String ST_ALARM_APB = "ALARM_APB";
        #endregion

        #region Registry parameters
        /// <summary>
        /// Built when the class is initialized, by appending the Zalrifen subkey to
        /// ITVRegInfo.ITVRegKey. Unlike the constants, this is a static field, so callers read it
        /// at run time and do not inline it.
        /// </summary>
        internal static String Registry = ITV.Misc.ITVRegInfo.ITVRegKey + @"\Zalrifen";
        /// <summary>
        /// Program.Main passes this value to the DebugForm constructor. No other use appears in
        /// these files.
        /// </summary>
        internal const Int32 PORT = 2328;

        /// <summary>
        /// None of the keys from PRM_ID to PRM_TYPE appear in the dynamic parameter table built in
        /// Program.Main; only the user parameters further down do.
        /// </summary>
        internal const String PRM_ID = "_id";
        internal const String PRM_SWAP_PASS_GRANT = "_swp_pass_grnt";
        internal const String PRM_DYNAMIC = "_dynamic";
        internal const String PRM_KEEP_ALIVE_TIMEOUT = "_keep_alive_timeout";
        internal const String PRM_ADDRESS = "_address";
        internal const String PRM_PORT = "_port";
        /// <summary>
        /// The five _support_ keys are separate names for PIN, card, fingerprint, face and the EX
        /// variant. Each must be looked up under its own string.
        /// </summary>
        internal const String PRM_SUPPORT_PIN = "_support_pin";
        internal const String PRM_SUPPORT_CARD = "_support_card";
        internal const String PRM_SUPPORT_FINGERPRINT = "_support_fingerprint";
        internal const String PRM_SUPPORT_FACE = "_support_face";
        internal const String PRM_SUPPORT_EX = "_support_ex";
        internal const String PRM_TYPE = "_type";

        /// <summary>
        /// PRM_LUZ_ID_FMT is a String.Format pattern. For example, String.Format(PRM_LUZ_ID_FMT, 2)
        /// yields "DOORS.id.2", while the count sits under the fixed key "DOORS.id.count".
        /// </summary>
        internal const String PRM_LUZ_COUNT = "DOORS.id.count";
        internal const String PRM_LUZ_ID_FMT = "DOORS.id.{0}";
        /// <summary>
        /// The lock and unlock time-zone keys share the underscore style of the keys above, not the
        /// "DOORS.id." prefix.
        /// </summary>
        internal const String PRM_LUZ_LOCK_TZ_ID = "_lock_time_zone_id";
        internal const String PRM_LUZ_UNLOCK_TZ_ID = "_unlock_time_zone_id";

        // user params
        internal const String PRM_SUPREMA_FINGERPRINTS = "suprema_fingerprints";
        /// <summary>
        /// The two _COUNT keys are not in Program.Main's dynamic table, while
        /// PRM_SUPREMA_FINGERPRINTS (index 2) and PRM_ZALRIFEN_FACES (index 7) are.
        /// </summary>
        internal const String PRM_SUPREMA_FINGERPRINTS_COUNT = "suprema_fingerprints_count";
        internal const String PRM_ZALRIFEN_FACES = "zalrifen_faces";
        internal const String PRM_ZALRIFEN_FACES_COUNT = "zalrifen_faces_count";
        /// <summary>
        /// Registered in Program.Main at index 3, between fingerprints and the ID auth mode.
        /// </summary>
        internal const String PRM_SUPREMA_SECURITY_LEVEL = "suprema_security_level";

        /// <summary>
        /// The ID, card and finger auth modes take indices 4, 5 and 6 in Program.Main's table, in
        /// that order.
        /// </summary>
        internal const String PRM_ZALRIFEN_ID_AUTH_MODE = "zalrifen_id_auth_mode";
        internal const String PRM_ZALRIFEN_CARD_AUTH_MODE = "zalrifen_card_auth_mode";
        internal const String PRM_ZALRIFEN_FINGER_AUTH_MODE = "zalrifen_finger_auth_mode";

        /// <summary>
        /// Operator level is index 8 and the QR code is index 13, the last Suprema key in that
        /// table before "external_id" at 14.
        /// </summary>
        internal const String PRM_ZALRIFEN_OPERATOR_LEVEL = "zalrifen_operator_level";
        internal const String PRM_ZALRIFEN_QR_CODE = "zalrifen_qr_code";

        //70366
        internal const String PRM_ZALRIFEN_EX_FACE_AUTH_MODE = "zalrifen_ex_face_auth_mode";
        /// <summary>
        /// Together with PRM_ZALRIFEN_EX_FACE_AUTH_MODE, the EX modes occupy indices 9 to 12 in the
        /// order face, finger, card, ID. That is not the ID, card, finger order of the plain modes
        /// at 4 to 6.
        /// </summary>
        internal const String PRM_ZALRIFEN_EX_FINGER_AUTH_MODE = "zalrifen_ex_finger_auth_mode";
        internal const String PRM_ZALRIFEN_EX_CARD_AUTH_MODE = "zalrifen_ex_card_auth_mode";
        internal const String PRM_ZALRIFEN_EX_ID_AUTH_MODE = "zalrifen_ex_id_auth_mode";
        #endregion
    }

}
