/*
 * Human-readable setting labels. Each label sits under the same field name as its snake-case key
 * in Params, so a field name links a key to its label. The processor groups follow the pattern
 * "Proc N ..." and "Processor N". The first four fields have no Params key.
 */
namespace QuadeDor.run.Consts
{
    public static class Settings
    {
        #region Constants
        /// <summary>
        /// A value name and two state words, not setting labels.
        /// </summary>
        public const string CURRENT_VALUE = "CurrentValue";
        public const string ENABLED = "Enabled";
        public const string DISABLED = "Disabled";

        /// <summary>
        /// Unit-wide and channel labels. FAULT has no Params key.
        /// </summary>
        public const string GAIN = "Gain";
        public const string FAULT = "Fault Relay";
        public const string DEVICE_NAME = "Device Name";
        public const string CHANNEL_NAME = "Name";

        public const string WIND_REJECTION = "Wind Processing";
        public const string WIND_REJECTION_VALUE = "Wind Reject Factor";
        public const string SENSOR_LOCATION = "Sensor on Fence";
        public const string USER_RELAY_MODE = "Enable User Controlled Relay Mode";
        public const string SENSITIVITY_FACTOR = "Sensitivity";
        public const string XML_REPORT_INTERVAL = "XML report interval";
        public const string COMB_REJECT_FILTER = "Comb Reject Filter";

        /// <summary>
        /// Processor 1 labels. Each one lines up by field name with the bare Params key.
        /// </summary>
        public const string ENABLE_1 = "Processor 1";
        public const string LEVEL_SIGNAL_1 = "Proc 1 Level of Signal";
        public const string LOWEST_FREQUENCY_1 = "Proc 1 Low Freq Limit";
        public const string HIGHEST_FREQUENCY_1 = "Proc 1 High Freq Limit";
        public const string DURATION_SIGNAL_1 = "Proc 1 Duration of Signal";
        public const string LOW_LEVEL_TOLERANCE_1 = "Proc 1 Low Level Tolerance";
        public const string EVENT_COUNT_1 = "Proc 1 Event Count";
        public const string EVENT_WINDOW_1 = "Proc 1 Event Window";
        public const string EVENT_MASK_TIME_1 = "Proc 1 Event Mask";

        /// <summary>
        /// Processor 2 labels. Each one lines up by field name with the Params key that ends in
        /// "_second".
        /// </summary>
        public const string ENABLE_2 = "Processor 2";
        public const string LEVEL_SIGNAL_2 = "Proc 2 Level of Signal";
        public const string LOWEST_FREQUENCY_2 = "Proc 2 Low Freq Limit";
        public const string HIGHEST_FREQUENCY_2 = "Proc 2 High Freq Limit";
        public const string DURATION_SIGNAL_2 = "Proc 2 Duration of Signal";
        public const string LOW_LEVEL_TOLERANCE_2 = "Proc 2 Low Level Tolerance";
        public const string EVENT_COUNT_2 = "Proc 2 Event Count";
        public const string EVENT_WINDOW_2 = "Proc 2 Event Window";
        public const string EVENT_MASK_TIME_2 = "Proc 2 Event Mask";

        #endregion
    }
}
