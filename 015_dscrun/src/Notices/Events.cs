/*
 * String names of the events the program can raise. They cover its own checks, configuration and
 * link conditions, and the panel's broadcasts, troubles, partition states and zone changes. Every
 * value equals its constant's name, so the text can be compared or logged as it stands. Where a
 * name has a panel counterpart, the groups follow the code ranges in InputCommands.
 */
namespace dsc.run.Notices
{
    internal static class Events
    {
        /// <summary>
        /// Of this group, only ACKNOWLEDGED and SYSTEM_ERROR have a like-named InputCommands code
        /// (500 and 502); the other names have no panel code.
        /// </summary>
        internal const string CHECK_INITS = "CHECK_INITS";
        internal const string CHECK_CONFIG = "CHECK_CONFIG";
        internal const string ACKNOWLEDGED = "ACKNOWLEDGED";
        internal const string SYSTEM_MESSAGE = "SYSTEM_MESSAGE";
        internal const string CONNECTION_LOSS = "CONNECTION_LOSS";
        internal const string CONNECTION_RESTORED = "CONNECTION_RESTORED";
        internal const string CONFIG_FILE_FAIL = "CONFIG_FILE_FAIL";
        internal const string CONFIG_FILE_LOADED = "CONFIG_FILE_LOADED";
        internal const string SYSTEM_ERROR = "SYSTEM_ERROR";
        /// <summary>
        /// These match InputCommands 550 and 560–563. The panel-side name is spelled
        /// TIME_DATA_BROADCAST, so a text search for one spelling misses the other.
        /// </summary>
        internal const string TIME_DATE_BROADCAST = "TIME_DATE_BROADCAST";
        internal const string RING_DETECTED = "RING_DETECTED";
        internal const string INDOOR_TEMPERATURE = "INDOOR_TEMPERATURE";
        internal const string OUTDOOR_TEMPERATURE = "OUTDOOR_TEMPERATURE";
        internal const string THERMOSTAT_SET_POINTS = "THERMOSTAT_SET_POINTS";
        /// <summary>
        /// Keypad F, A and P alarms and the auxiliary input alarm. InputCommands gives each of them
        /// an alarm code and a restore code (621–626 and 631–632), while here there is one name per
        /// condition.
        /// </summary>
        internal const string KEY_F_ALARM = "KEY_F_ALARM";
        internal const string KEY_A_ALARM = "KEY_A_ALARM";
        internal const string KEY_P_ALARM = "KEY_P_ALARM";
        internal const string AUX_INPUT_ALARM = "AUX_INPUT_ALARM";
        /// <summary>
        /// Trouble names from the InputCommands 800–843 range. Again there is one name per
        /// condition, where the panel has both a trouble code and a restore code.
        /// </summary>
        internal const string PANEL_BAT_TROUBLE = "PANEL_BAT_TROUBLE";
        internal const string PANEL_AC_TROUBLE = "PANEL_AC_TROUBLE";
        internal const string SYS_BELL_TROUBLE = "SYS_BELL_TROUBLE";
        internal const string TLM_LINE_1_TROUBLE = "TLM_LINE_1_TROUBLE";
        internal const string TLM_LINE_2_TROUBLE = "TLM_LINE_2_TROUBLE";
        internal const string FTC_TROUBLE = "FTC_TROUBLE";
        internal const string BUFFER_NEAR_FULL = "BUFFER_NEAR_FULL";
        internal const string WKEY_LOW_BAT_TROUBLE = "WKEY_LOW_BAT_TROUBLE";
        internal const string HKEY_LOW_BAT_TROUBLE = "HKEY_LOW_BAT_TROUBLE";
        internal const string GEN_SYS_TAMPER = "GEN_SYS_TAMPER";
        internal const string HOME_AUTO_TROUBLE = "HOME_AUTO_TROUBLE";
        internal const string FIRE_TROUBLE_ALARM = "FIRE_TROUBLE_ALARM";
        /// <summary>
        /// Partition status names matching InputCommands 650–673; BUSY matches PARTITION_BUSY, and
        /// KEY_BLANCKING matches KEYPAD_BLANKING.
        /// </summary>
        internal const string READY = "READY";
        internal const string NOT_READY = "NOT_READY";
        internal const string ARMED = "ARMED";
        internal const string IN_READY_TO_FORCE_ARM = "IN_READY_TO_FORCE_ARM";
        internal const string IN_ALARM = "IN_ALARM";
        internal const string DISARMED = "DISARMED";
        internal const string EXIT_DELAY_IN_PROGRESS = "EXIT_DELAY_IN_PROGRESS";
        internal const string ENTRY_DELAY_IN_PROGRESS = "ENTRY_DELAY_IN_PROGRESS";
        internal const string KEY_LOCK_OUT = "KEY_LOCK_OUT";
        internal const string KEY_BLANCKING = "KEY_BLANCKING";
        internal const string COMMAND_OUTPUT_IN_PROGRESS = "COMMAND_OUTPUT_IN_PROGRESS";
        internal const string INVALID_ACCESS_CODE = "INVALID_ACCESS_CODE";
        internal const string FUNC_NOT_AVAILABLE = "FUNC_NOT_AVAILABLE";
        internal const string FAIL_TO_ARM = "FAIL_TO_ARM";
        internal const string BUSY = "BUSY";
        /// <summary>
        /// Closing and opening names matching InputCommands 700–702 and 750–751.
        /// </summary>
        internal const string USER_CLOSING = "USER_CLOSING";
        internal const string SPECIAL_CLOSING = "SPECIAL_CLOSING";
        internal const string PARTIAL_CLOSING = "PARTIAL_CLOSING";
        internal const string USER_OPENING = "USER_OPENING";
        internal const string SPECIAL_OPENING = "SPECIAL_OPENING";
        internal const string TROUBLE_STATUS = "TROUBLE_STATUS";
        /// <summary>
        /// Zone condition names matching InputCommands 601, 603, 605, 609 and 610.
        /// </summary>
        internal const string ALARM = "ALARM";
        internal const string TAMPER = "TAMPER";
        internal const string FAULT = "FAULT";
        internal const string OPENED = "OPENED";
        internal const string RESTORED = "RESTORED";
        /// <summary>
        /// These match InputCommands 620 and 821.
        /// </summary>
        internal const string DURESS_ALARM = "DURESS_ALARM";
        internal const string GEN_DEV_LOW_BAT = "GEN_DEV_LOW_BAT";
    }
}
