/*
 * String constants grouped into three static classes: Params, whose values are lower-case
 * snake_case keys, and Events and Reacts, whose values repeat their own identifiers. Nothing here
 * holds state or logic. Because the members are const, the compiler copies each value into every
 * place in the assembly that uses it, so a renamed value takes effect only after a rebuild of the
 * code that references it.
 */
namespace QuadeDor
{
	/// <summary>
	/// Key strings. The block comments split them into a general group, a device-parameter group
	/// and a newer group, and the string value is what the code sees, not the block it sits in.
	/// </summary>
	internal static class Params
	{
		internal const string ACS_DYNAMIC = "acs_dynamic";
		internal const string COUNT_USERS = "count_users";
		internal const string IP = "ip";
		internal const string PORT = "port";

		/* MPMSC PARAMS  */
		internal const string ENABLE_TAMPER = "enable_tamper";
		internal const string ERASE_SECURITY_DATA = "erase_security_data";
		internal const string ERASE_BIOMETRIC_DATA = "erase_biometric_data";
		internal const string DISABLE_BIOMETRIC = "disable_biometric";
		internal const string PLAY_MMI = "play_mmi";
		internal const string ALARM_INTERVAL = "alarm_interval";
		internal const string ENABLE_GENERAL_PURPOSE = "enable_general_purpose";
		/// <summary>
		/// The numbered inputs and outputs come in pairs with index 0 and 1, and each output has
		/// its own default-state key. Code that builds a key from an index depends on this exact
		/// suffix spelling.
		/// </summary>
		internal const string GPI0 = "gpi0";
		internal const string GPI1 = "gpi1";
		internal const string MIN_DURATION = "min_duration";
		internal const string TRIGGER_ON = "trigger_on";
		internal const string GPO0 = "gpo0";
		internal const string DEFAULT_STATE_GPO0 = "default_state_gpo0";
		internal const string GPO1 = "gpo1";
		internal const string DEFAULT_STATE_GPO1 = "default_state_gpo1";
		internal const string DOOR_UNLOCK_DURATION = "door_unlock_duration";
		internal const string DOOR_HELD_OPEN_DURATION = "door_held_open_duration";
		internal const string REQUEST_TO_EXIT_MODE = "request_to_exit_mode";
		internal const string TYPE_DOOR = "type_door";

		/* MPALC PARAMS END */

		/* NEW MORPHO DEVICE PARAMS */
		internal const string EGRESS_TIMEOUT = "egress_timeout";
		/// <summary>
		/// Enabling a mode and its timeout are separate keys, so a consumer must read both to know
		/// whether the timeout applies.
		/// </summary>
		internal const string ENABLE_TIME_OVERRIDE_MODE = "enable_time_override_mode";
		internal const string TIME_OVERRIDE_MODE_TIMEOUT = "time_override_mode_timeout";

		internal const string TIMEOUT_OPEN_DOOR = "timeout_open_door";
		internal const string CHECK_EXPIRY_DATE = "check_expiry_date";
		internal const string ENABLE_TIMED_ANTI_PASSBACK = "enable_timed_anti_passback";
		internal const string TIMED_ANTI_PASSBACK_TIMEOUT = "timed_anti_passback_timeout";
		internal const string MORPHO_TYPE = "morpho_type";
		internal const string CHECK_CLEAR_LOG = "check_clear_log";
		/* NEW MORPHO DEVICE PARAMS END */
	}

	/// <summary>
	/// Event names. Each value is identical to its identifier, so a value can be matched against
	/// the constant's name when searching the code.
	/// </summary>
	internal static class Events
	{
		internal const string SYSTEM_MESSAGE = "SYSTEM_MESSAGE";
		internal const string LOGS_ALL_DELETE = "LOGS_ALL_DELETE";

		/* NEW MORPHO DEVICE EVENTS */
		internal const string BIOMETRIC_MISMATCH = "BIOMETRIC_MISMATCH";
		internal const string REJECTED_BY_SCHEDULE = "REJECTED_BY_SCHEDULE";
		internal const string DOOR_FORCED_OPEN = "DOOR_FORCED_OPEN";
		internal const string DOOR_OPENED_FOR_TOO_LONG = "DOOR_OPENED_FOR_TOO_LONG";
		internal const string DOOR_CLOSED_AFTER_ALARM = "DOOR_CLOSED_AFTER_ALARM";
		internal const string USR_TIMED_ANTI_PASSBACK = "USR_TIMED_ANTI_PASSBACK";
		internal const string TEMP_VALIDITY_EXPIRED = "TEMP_VALIDITY_EXPIRED";
		/* NEW MORPHO DEVICE EVENTS END */

		/* MPALC DEVICE EVENTS */
		internal const string WAD_ERROR = "WAD_ERROR";
		internal const string USER_WRITE_ERROR = "USER_WRITE_ERROR";
		/* MPALC DEVICE EVENTS END */
	}

	/// <summary>
	/// Reaction names, in the same upper-case form as Events. Several of them name read and write
	/// counterparts, such as the configuration pair.
	/// </summary>
	internal static class Reacts
	{
		internal const string READ_USER = "READ_USER";
		
		internal const string READ_CFG = "READ_CFG";
		internal const string WRITE_CFG = "WRITE_CFG";

		internal const string WRITE_SPR = "WRITE_SPR";
		internal const string SYNC_TIME = "SYNC_TIME";

		internal const string PROCESS_ALARM = "PROCESS_ALARM";
		internal const string OPEN_DOOR = "OPEN_DOOR";
		internal const string OPEN_DOOR_LONG = "OPEN_DOOR_LONG";
		internal const string NORMAL_MODE = "NORMAL_MODE";
	}
}
