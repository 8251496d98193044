/*
 * Holds the string keys for configuration parameters, so each key's spelling is fixed in one place
 * and a typo in a caller becomes a compile error instead of a missed lookup.
 */
namespace QuadeDor.Notices
{
    internal static class Params
    {
        internal const string ACS_DYNAMIC = "acs_dynamic";
        internal const string API_ADDR = "api_addr";
        internal const string API_ID = "api_id";
        internal const string API_FUNC = "api_func";
        internal const string API_NAME = "api_name";
        internal const string API_INFO = "api_info";
        internal const string API_ITF = "api_itf";
        /// <summary>
        /// Some constant names differ from their texts: API_USER is "api_user_name" and USER_GUID
        /// is "guid", so search by the literal when matching incoming keys.
        /// </summary>
        internal const string API_USER = "api_user_name";
        internal const string API_PASS = "api_password";
        internal const string API_KEY = "api_key";
        internal const string API_PATH = "api_path";
        internal const string PUSH_USER = "push_user_name";
        internal const string PUSH_PASS = "push_password";
        internal const string PUSH_PATH = "push_path";
        internal const string USER_GUID = "guid";
    }
}
