/*
 * String keys naming system-message, read, error and card-information events.
 */
namespace QuadeDor.Consts {
    static class DEvents {
        internal const string SYS_MSG="SYSTEM_MSG";

        internal const string ONREAD="ONREAD";
        internal const string ERROR="ERROR_MSG";

        internal const string CARD_EVENT="CARD_INFO";
    }
}
