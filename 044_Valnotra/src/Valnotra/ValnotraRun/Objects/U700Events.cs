/*
 * Event name strings in three groups: common link and error events, a reader's operator request,
 * and U700 card and unknown-source events. Each value equals its constant's name.
 */
namespace Valnotra.ValnotraRun.Objects
{
    internal static class CommonValnotraEvents
    {
        internal const string LINK_LOST = "LINK_LOST";
        internal const string LINK_SET = "LINK_SET";
        internal const string ERROR = "ERROR";
    }

    internal static class ReaderEvents
    {
        internal const string REQUEST_OPERATOR = "REQUEST_OPERATOR";
    }

    internal static class U700Events
    {
        internal const string CARD_ADDED = "CARD_ADDED";
        internal const string CARD_REMOVED = "CARD_REMOVED";
        internal const string UNKNOWN_SOURCE = "UNKNOWN_SOURCE";
    }
}
