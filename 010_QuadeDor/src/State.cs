/*
 * State names, each equal to its constant name. Some of these strings also appear in Events, such
 * as ALARM, FAIL, NORM, OPEN and ENABLE, so the text alone does not show which set a value came
 * from. DISABLED is different from Events.DISABLE.
 */
namespace QuadeDor
{
    internal static class State
    {
        internal const string CONNECTED = "CONNECTED";
        internal const string DISCONNECTED = "DISCONNECTED";
        internal const string ENABLE = "ENABLE";
        internal const string DISABLED = "DISABLED";
        internal const string VOLTAGE_LEVEL_ERROR = "VOLTAGE_LEVEL_ERROR";
        internal const string SENSOR_LINE_CHECK_ERROR = "SENSOR_LINE_CHECK_ERROR";
        internal const string COMM_WITH_MAIN_CNR_ERR = "COMM_WITH_MAIN_CNR_ERR";
        internal const string WEATHER_MODE = "WEATHER_MODE";
        internal const string TAMPER_SENSOR = "TAMPER_SENSOR";
        internal const string ALARM = "ALARM";
        internal const string FAIL = "FAIL";
        internal const string NORM = "NORM";
        internal const string OPEN = "OPEN";
    }
}
