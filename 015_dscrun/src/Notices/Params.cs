/*
 * Lowercase key names for parameter values; unlike the event and reaction names, these values
 * differ from their constant names.
 */
namespace dsc.run.Notices
{
    internal static class Params
    {
        internal const string OPERATOR = "operator";
        internal const string PORT = "port";
        internal const string PASSWORD = "password";
        internal const string FIRMWARE_VERSION = "firmware_version";
        internal const string FILE_NAME = "filename";
        internal const string PARTITION_NUMBER = "partition_number";
        internal const string ZONE_NUMBER = "zone_number";
    }
}
