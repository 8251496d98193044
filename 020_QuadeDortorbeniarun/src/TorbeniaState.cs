/*
 * Object state names as strings; ENABLE_PR, DISABLE_PR and OUT_OF_SERVICE equal TorbeniaEvent
 * values.
 */
namespace QuadeDor.torbenia_run
{
    /// <summary>
    /// Состояния объекта
    /// </summary>
    abstract class TorbeniaState
    {
        internal const string OFFLINE = "OFFLINE";
        internal const string ONLINE = "ONLINE";
        /// <summary>
        /// CLOSE and OPEN equal the TorbeniaReact binary output commands of the same name.
        /// </summary>
        internal const string CLOSE = "CLOSE";
        internal const string OPEN = "OPEN";
        internal const string ERROR = "ERROR";
        internal const string INACTIVE = "INACTIVE";
        internal const string ACTIVE = "ACTIVE";
        internal const string FAULT = "FAULT";
        internal const string ALARM = "ALARM";
        internal const string NORMAL = "NORMAL";
        /// <summary>
        /// A format string: string.Format(CUSTOM_STATE, 3) gives STATE3.
        /// </summary>
        internal const string CUSTOM_STATE = "STATE{0}";
        internal const string ENABLE_PR = "ENABLE_PR";
        internal const string DISABLE_PR = "DISABLE_PR";

        internal const string OUT_OF_SERVICE = "OUT_OF_SERVICE";
    }
}
