/*
 * Holds string keys for device settings, each written as section.name; referencing a constant
 * instead of repeating the literal keeps one spelling per key.
 */
namespace QuadeDor
{
    #pragma warning disable CS1591
    /// <summary>
    /// Keys are grouped by prefix (ucc, tamper, gpio and auth_param), and the ucc keys are split
    /// between the top and near the end.
    /// </summary>
    internal static class SettingsMorpho
    {
        internal const string UCC_CHECK_ACCESS_SCHEDULE = "ucc.check_access_schedule";
        /// <summary>
        /// The tamper keys share one section: state first, then the action keys, then the alarm
        /// interval.
        /// </summary>
        internal const string TAMPER_STATE = "tamper.state";
        internal const string TAMPER_ACTION_ERASE_SECURITY_DATA = "tamper.action_erase_security_data";
        internal const string TAMPER_ACTION_ERASE_BIOMETRICS = "tamper.action_erase_biometrics";
        internal const string TAMPER_ACTION_AUTH_IDEN = "tamper.action_auth_iden";
        internal const string TAMPER_ACTION_PLAY_MMI = "tamper.action_play_mmi";
        internal const string TAMPER_ALARM_INTERVAL = "tamper.alarm_interval";
        /// <summary>
        /// The gpio keys start with a mode key, then two input table entries indexed 0 and 1, then
        /// input duration and active level.
        /// </summary>
        internal const string GPIO_FUNC_MODE = "gpio.func_mode";
        internal const string GPIO_GPI_TABLE_GPI_0 = "gpio.gpi_table_gpi_0";
        internal const string GPIO_GPI_TABLE_GPI_1 = "gpio.gpi_table_gpi_1";
        internal const string GPIO_GPI_DURATION = "gpio.gpi_duration";
        internal const string GPIO_GPI_ACTIVE_LEVEL = "gpio.gpi_active_level";
        /// <summary>
        /// Output keys come in pairs for outputs 0 and 1; the duration keys write gpo_0 with an
        /// underscore while the default-state keys write gpo0 without, so copy each spelling
        /// exactly.
        /// </summary>
        internal const string GPIO_GPO_0_DURATION = "gpio.gpo_0_duration";
        internal const string GPIO_GPO_1_DURATION = "gpio.gpo_1_duration";
        internal const string GPIO_GPO0_DEFAULT_STATE = "gpio.gpo0_default_state";
        internal const string GPIO_GPO1_DEFAULT_STATE = "gpio.gpo1_default_state";
        /// <summary>
        /// The sdac_ keys stay inside the gpio section.
        /// </summary>
        internal const string GPIO_SDAC_DOOR_UNLOCK_DUR = "gpio.sdac_door_unlock_dur";
        internal const string GPIO_SDAC_MAX_DOOR_HELD_OPEN_DUR = "gpio.sdac_max_door_held_open_dur";
        internal const string GPIO_SDAC_RTE_MODE = "gpio.sdac_rte_mode";
        internal const string GPIO_SDAC_PUSH_BTN_MODE = "gpio.sdac_push_btn_mode";
        internal const string GPIO_SDAC_RTE_EGRESS_TIMEOUT = "gpio.sdac_rte_egress_timeout";
        internal const string GPIO_TOM_MODE = "gpio.tom_mode";
        internal const string GPIO_TOM_DURATION = "gpio.tom_duration";
        internal const string UCC_CHECK_EXPIRY_DATE = "ucc.check_expiry_date";
        internal const string UCC_ENABLE_TIMED_ANTI_PASSBACK = "ucc.enable_timed_anti_passback";
        /// <summary>
        /// Only this key uses the auth_param section prefix.
        /// </summary>
        internal const string AUTH_PARAM_TIMED_ANTI_PASSBACK_SAME_USER_TIMEOUT = "auth_param.timed_anti_passback_same_user_timeout";
    }
}
