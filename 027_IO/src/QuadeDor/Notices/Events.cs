/*
 * Holds event-name strings; SYSTEM_MESSAGE's text is "SYS_MSG" rather than its own name, unlike
 * the other constants.
 */
namespace QuadeDor.Notices
{
    internal static class Events
    {
        internal const string DISCONNECTED = "DISCONNECTED";
        internal const string CONNECTED = "CONNECTED";
        internal const string SET_TIME = "SET_TIME";
        internal const string GET_TIME = "GET_TIME";
        internal const string SYSTEM_MESSAGE = "SYS_MSG";
    }
}
