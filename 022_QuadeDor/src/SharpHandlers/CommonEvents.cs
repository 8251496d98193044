/*
 * Event names for commands, configuration polling, connection state and access decisions, kept as
 * const strings so that all code compares against the same text. Lookups go by the value, not by
 * the member name.
 */
namespace SharpHandlers
{
    /// <summary>
    /// Command and configuration events share the suffixes START, DONE, FAIL and BREAK; only the
    /// CMD_ or CFG_ prefix tells them apart.
    /// </summary>
    public static class CommonEvents
    {
        public const string COMMAND_START = "CMD_START";
        public const string COMMAND_DONE = "CMD_DONE";
        public const string COMMAND_FAIL = "CMD_FAIL";
        public const string COMMAND_BREAK = "CMD_BREAK";

        // Опрос конфигурации
        public const string CONFIG_START = "CFG_START";
        public const string CONFIG_DONE = "CFG_DONE";
        public const string CONFIG_FAIL = "CFG_FAIL";
        public const string CONFIG_BREAK = "CFG_BREAK";

        // Подключение
        public const string OPEN_PORT_FAILED = "OPEN_PORT_FAILED";
        /// <summary>
        /// Port and link events: opening the port, its closing, and loss or return of the device
        /// connection.
        /// </summary>
        public const string PORT_OPENED = "PORT_OPENED";
        public const string PORT_CLOSED = "PORT_CLOSED";
        public const string NOT_RESPONDING = "NOT_RESPONDING";
        public const string OPENED = "OPENED";
        public const string CLOSED = "CLOSED";
        public const string CONNECTED = "CONNECTED";
        public const string DISCONNECTED = "DISCONNECTED";

        // События
        public const string UNK_CARD = "UNK_CARD";
        /// <summary>
        /// Card and PIN events sent for rejected or expired credentials, anti-passback, a wrong
        /// level or time zone, and allowed or abandoned passes.
        /// </summary>
        public const string UNK_PIN = "UNK_PIN";
        public const string BLOCKED_CARD = "BLOCKED_CARD";
        public const string BLOCKED_PIN = "BLOCKED_PIN";
        public const string EXPIRED_CARD = "EXPIRED_CARD";
        public const string EXPIRED_PIN = "EXPIRED_PIN";
        public const string APB = "APB";
        public const string INVALID_LEVEL = "INVALID_LEVEL";
        public const string INVALID_TZ = "INVALID_TZ";
        public const string ALLOWED_ACCESS = "ALLOWED_ACCESS";
        /// <summary>
        /// The value here is "NOT_ALLOWED", not the member name, so code that matches the incoming
        /// text must use this value.
        /// </summary>
        public const string NOT_ALLOWED_ACCESS = "NOT_ALLOWED";
        public const string ABANDONED = "ABANDONED";
        // Для зон
        public const string ACCESS_IN = "ACCESS_IN";
        /// <summary>
        /// Zone events for entry (ACCESS_IN) and exit (ACCESS_OUT1).
        /// </summary>
        public const string ACCESS_OUT1 = "ACCESS_OUT1";

        /// <summary>
        /// Names of events that carry analog values and progress values.
        /// </summary>
        public const string ANALOG_PARAMS = "ANALOG_PARAMS";
        public const string PROGRESS_PARAMS = "PROGRESS_PARAMS";
    }
}
