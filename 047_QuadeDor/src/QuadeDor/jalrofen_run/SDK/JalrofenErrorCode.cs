/*
 * Turns numeric UCSAPI error codes into localized text. It looks up the resource key
 * "UCSAPI_Error_" followed by the code and falls back to the formatted Unknown message when no
 * such key exists. SUCCESS (0) and NO_RESPONSE (99999) are codes callers can compare against.
 */
using QuadeDor.jalrofen_run.Properties;
using System.Resources;

namespace QuadeDor.jalrofen_run.SDK
{
    static class JalrofenErrorCode
    {
        private static ResourceManager _resourceManager;

        internal const int SUCCESS = 0;
        internal const int NO_RESPONSE = 99999;

        public static string GetMessage(int errorCode)
        {
			// The resource manager is fetched once, on the first call, and cached in the static
			// field for later calls.
			if (_resourceManager == null)
			{
                _resourceManager = global::ITV.LocalizationForm.UILocalizer.Get().GetResourceManager(typeof(Resources));
			}
			string text = _resourceManager.GetString(string.Format("UCSAPI_Error_{0}", errorCode));
            // GetString returns null for a missing key, so code 42 with no "UCSAPI_Error_42" entry
            // produces the Unknown message with 42 inserted.
            return text ?? string.Format(Resources.UCSAPI_Error_Unknown, errorCode);
        }
    }
}
