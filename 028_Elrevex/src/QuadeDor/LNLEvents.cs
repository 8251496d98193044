/*
 * Event code strings; LINK_LOST and LINK_OK equal the same-named values in LNLStates.
 */
namespace QuadeDor
{
    static class LNLEvents
    {
        internal const string SYSTEM_MESSAGE = "SYSTEM_MESSAGE";
        internal const string CHECK_IMPORT = "CHECK_IMPORT";
        internal const string LINK_LOST = "LINK_LOST";
        internal const string LINK_OK = "LINK_OK";
    }
}
