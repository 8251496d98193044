/*
 * Names shared by the extension layer: lower-case parameter keys for action, source and session,
 * and upper-case names of extension events and reactions.
 */
namespace SharpHandlers
{
    public static class ExtentionConsts
    {
        /// <summary>
        /// Parameter keys, all in lower case, unlike the event and reaction names below them.
        /// </summary>
        public const string PEXT_ACTION = "pext_action";
        public const string PEXT_SRC_TYPE = "pext_src_type";
        public const string PEXT_SRC_ID = "pext_src_id";
        public const string PEXT_SESSION_GUID = "pext_session_guid";
        public const string PEXT_REDIRECT = "pext_redirect";

        public const string PEXT_AM_REACT = "PEXT_AM_REACT";
        public const string PEXT_RUN_EVENT = "PEXT_RUN_EVENT";
        public const string PEXT_RUN_REACT = "PEXT_RUN_REACT";

        /// <summary>
        /// This pair marks the start and the end of one card pass operation, matched through the
        /// session id key.
        /// </summary>
        public const string PEXT_SESSION_STARTED = "PEXT_SESSION_STARTED"; // Начата операция пропуска по карте
        public const string PEXT_SESSION_ENDED = "PEXT_SESSION_ENDED"; // Завершена операция пропуска по карте
    }
}
