/*
 * Names the parameter keys shared by request handlers as string constants.
 */
namespace SharpHandlers {
    /// <summary>
    /// Параметры обработчика запросов
    /// </summary>
    public static class ExtentionConsts {
        // Общие параметры для обработчиков запросов
        public const string PEXT_ACTION = "pext_action";
        public const string PEXT_SRC_TYPE = "pext_src_type";
        public const string PEXT_SRC_ID = "pext_src_id";
        public const string PEXT_SESSION_GUID = "pext_session_guid";

        public const string PEXT_REDIRECT = "pext_redirect";

        /// <summary>
        /// Unlike the lowercase pext_ keys above, these values are uppercase, so the two groups
        /// differ in case as well as in name; keep the text exactly as written.
        /// </summary>
        public const string PEXT_AM_REACT = "PEXT_AM_REACT";
        public const string PEXT_RUN_EVENT = "PEXT_RUN_EVENT";
        public const string PEXT_RUN_REACT = "PEXT_RUN_REACT";

        public const string PEXT_SESSION_STARTED = "PEXT_SESSION_STARTED";
        public const string PEXT_SESSION_ENDED = "PEXT_SESSION_ENDED";
    }
}
