/*
 * Event names, each value spelled exactly like its constant name, so received or stored text can
 * be compared with them directly. Several come in opposite pairs, such as CONNECT and DISCONNECT,
 * ENABLE and DISABLE, and TAMPER_SENSOR_OPEN and TAMPER_SENSOR_CLOSE.
 */
namespace QuadeDor
{
    internal static class Events
    {
        internal const string SYSTEM_MESSAGE = "SYSTEM_MESSAGE";
        internal const string SET_ALARM_POINT = "SET_ALARM_POINT";
        internal const string DEL_ALARM_POINT = "DEL_ALARM_POINT";
        /// <summary>
        /// Unlike SET_ALARM_POINT and DEL_ALARM_POINT, this name and its value are both
        /// abbreviated.
        /// </summary>
        internal const string DEL_ALL_AP      = "DEL_ALL_AP";
        internal const string OPEN = "OPEN";
        internal const string NORM = "NORM";
        internal const string CONNECT = "CONNECT";
        internal const string DISCONNECT = "DISCONNECT";
        internal const string FAIL = "FAIL";
        internal const string ALARM_PROC = "ALARM_PROC";
        internal const string TAMPER_SENSOR_OPEN = "TAMPER_SENSOR_OPEN";
        internal const string TAMPER_SENSOR_CLOSE = "TAMPER_SENSOR_CLOSE";
        internal const string VOLTAGE_LEVEL_ERROR = "VOLTAGE_LEVEL_ERROR";
        internal const string REQUEST_FOR_ACTIVE_MESSAGES = "REQUEST_FOR_ACTIVE_MESSAGES";
        internal const string WEATHER_MODE_ON = "WEATHER_MODE_ON";
        internal const string WEATHER_MODE_OFF = "WEATHER_MODE_OFF";
        /// <summary>
        /// The error and its recovery differ only by the _ERR suffix.
        /// </summary>
        internal const string COMM_WITH_MAIN_CNR_ERR = "COMM_WITH_MAIN_CNR_ERR";
        internal const string COMM_WITH_MAIN_CNR = "COMM_WITH_MAIN_CNR";
        /// <summary>
        /// The error and recovery events differ only in their last word.
        /// </summary>
        internal const string SENSOR_LINE_CHECK_ERROR = "SENSOR_LINE_CHECK_ERROR";
        internal const string SENSOR_LINE_CHECK_NORM = "SENSOR_LINE_CHECK_NORM";
        internal const string ENABLE = "ENABLE";
        internal const string DISABLE = "DISABLE";
        internal const string ALARM = "ALARM";
    }
}
