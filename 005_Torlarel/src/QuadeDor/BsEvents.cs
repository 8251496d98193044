/*
 * Event names as string constants, each value spelled exactly like its identifier, for use as
 * comparable names or keys.
 */
using TorlaRel.PalmVein6;

namespace QuadeDor
{
    internal static class BsEvents
    {
        internal const string SYSTEM_MESSAGE = "SYSTEM_MESSAGE";
        internal const string LINK_LOST = "LINK_LOST";
        internal const string LINK_OK = "LINK_OK";
        internal const string INFO = "INFO";
        internal const string ACTIVATED = "ACTIVATED";
        internal const string DEACTIVATED = "DEACTIVATED";
        internal const string TEMPL_EXTRACT_FAIL = "TEMPL_EXTRACT_FAIL";
    }

} //  QuadeDor
