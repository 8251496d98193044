/*
 * Defines event names as public string constants, so code raises or checks an event by comparing
 * against these exact texts; const values are copied into calling assemblies at compile time, so
 * callers need rebuilding after a value changes.
 */
namespace SharpHandlers {
    /// <summary>
    /// Common Events for all Core
    /// </summary>
    public static class CommonEvents {
        // Commands
        public const string COMMAND_START = "CMD_START";
        /// <summary>
        /// Commands and configuration share one lifecycle of start, done, fail and break, told
        /// apart only by the CMD_ or CFG_ prefix.
        /// </summary>
        public const string COMMAND_DONE = "CMD_DONE";
        public const string COMMAND_FAIL = "CMD_FAIL";
        public const string COMMAND_BREAK = "CMD_BREAK";

        public const string CONFIG_START = "CFG_START";
        public const string CONFIG_DONE = "CFG_DONE";
        public const string CONFIG_FAIL = "CFG_FAIL";
        public const string CONFIG_BREAK = "CFG_BREAK";

        /// <summary>
        /// Port and connection states come in opened/closed and connected/disconnected pairs.
        /// </summary>
        public const string OPEN_PORT_FAILED = "OPEN_PORT_FAILED";
        public const string PORT_OPENED = "PORT_OPENED";
        public const string PORT_CLOSED = "PORT_CLOSED";
        public const string NOT_RESPONDING = "NOT_RESPONDING";
        public const string OPENED = "OPENED";
        public const string CLOSED = "CLOSED";
        public const string CONNECTED = "CONNECTED";
        public const string DISCONNECTED = "DISCONNECTED";

        public const string UNK_CARD = "UNK_CARD";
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
        /// The value here is NOT_ALLOWED, shorter than the field name, so searching event data for
        /// NOT_ALLOWED_ACCESS finds nothing.
        /// </summary>
        public const string NOT_ALLOWED_ACCESS = "NOT_ALLOWED";
        public const string ABANDONED = "ABANDONED";
        public const string ACCESS_IN = "ACCESS_IN";
        public const string ACCESS_OUT1 = "ACCESS_OUT1";

        public const string ANALOG_PARAMS = "ANALOG_PARAMS";
        public const string PROGRESS_PARAMS = "PROGRESS_PARAMS";
    }
}
