/*
 * Snake-case parameter keys, matched as exact strings. Each field has a namesake in Settings that
 * holds a display label, except ADDRESS, PORT and DYNAMIC_CONFIG. Settings in turn has
 * CURRENT_VALUE, ENABLED, DISABLED and FAULT, which have no key here.
 */
namespace QuadeDor.Consts
{
    public static class Params
    {
        #region Constants

        /// <summary>
        /// Connection keys; they have no Settings counterpart.
        /// </summary>
        public const string ADDRESS = "address";
        public const string PORT = "port";
        public const string DYNAMIC_CONFIG = "dynamic_read_cnfg";

        /// <summary>
        /// Unit-wide and channel-wide keys, paired by field name with the Settings labels.
        /// </summary>
        public const string GAIN = "gain";
        public const string DEVICE_NAME = "device_name";
        public const string CHANNEL_NAME = "channel_name";

        public const string WIND_REJECTION = "wind_rejection";
        public const string WIND_REJECTION_VALUE = "wind_rejection_value";
        public const string SENSOR_LOCATION = "sensor_location";
        public const string USER_RELAY_MODE = "user_relay_mode";
        public const string SENSITIVITY_FACTOR = "sensitivity_factor";
        public const string XML_REPORT_INTERVAL = "xml_report_interval";
        public const string COMB_REJECT_FILTER = "comb_reject_filter";

        /// <summary>
        /// The processor 1 set uses the bare key. Its strings must stay exactly as written, because
        /// matching is by exact string.
        /// </summary>
        public const string ENABLE_1 = "enable";
        public const string LEVEL_SIGNAL_1 = "level_signal";
        public const string LOWEST_FREQUENCY_1 = "lowest_frequancy";
        public const string HIGHEST_FREQUENCY_1 = "highest_frequancy";
        public const string DURATION_SIGNAL_1 = "duration_signal";
        public const string LOW_LEVEL_TOLERANCE_1 = "low_level_tolerance";
        public const string EVENT_COUNT_1 = "event_count";
        public const string EVENT_WINDOW_1 = "event_window";
        public const string EVENT_MASK_TIME_1 = "event_mask_time";

        /// <summary>
        /// The processor 2 set repeats the processor 1 fields with a "_second" suffix, so each key
        /// here equals its processor 1 key plus that suffix.
        /// </summary>
        public const string ENABLE_2 = "enable_second";
        public const string LEVEL_SIGNAL_2 = "level_signal_second";
        public const string LOWEST_FREQUENCY_2 = "lowest_frequancy_second";
        public const string HIGHEST_FREQUENCY_2 = "highest_frequancy_second";
        public const string DURATION_SIGNAL_2 = "duration_signal_second";
        public const string LOW_LEVEL_TOLERANCE_2 = "low_level_tolerance_second";
        public const string EVENT_COUNT_2 = "event_count_second";
        public const string EVENT_WINDOW_2 = "event_window_second";
        public const string EVENT_MASK_TIME_2 = "event_mask_time_second";
        #endregion
    }
}
