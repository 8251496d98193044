/*
 * Defines action names as compile-time string constants in one static class, so callers share a
 * single spelling; the values mix upper- and lower-case forms and must be used exactly as written.
 */
namespace dralaria.brivirio.module.consts;

internal static class CommonActions
{
    internal const string DISCOVERY = "DISCOVERY";
    internal const string UPLOAD_CONFIG = "upload_config";
    internal const string UPLOAD_DATA = "upload_data";
    /// <summary>
    /// The value is WRITE_TIME, which differs from the constant's own name.
    /// </summary>
    internal const string UPLOAD_TIME = "WRITE_TIME";
    internal const string DOWNLOAD_DATA = "DOWNLOAD_DATA";
    internal const string DOWNLOAD_CONFIG = "download_config";
    internal const string DOWNLOAD_CONFIG_FROM_DEVICE = "download_config_from_device";
    internal const string IMPORT_DATA = "import_data";
    internal const string SETUP_STATES = "SETUP_STATES";
    internal const string VERIFICATION_ALLOWED = "VERIFICATION_ALLOWED";
    internal const string VERIFICATION_DENIED = "VERIFICATION_DENIED";
}
