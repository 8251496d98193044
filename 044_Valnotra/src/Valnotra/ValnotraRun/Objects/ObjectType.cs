/*
 * Object type names as strings; the U700 names nest by prefix down to
 * VALNOTRA_U700_MODULE_ACP_READER.
 */
namespace Valnotra.ValnotraRun.Objects
{
    internal static class ObjectType
    {
        internal const string VALNOTRA = "VALNOTRA";
        internal const string ELEVATOR = "VALNOTRA_ELEVATOR";
        internal const string FLOOR = "VALNOTRA_FLOOR";
        internal const string ZONE = "VALNOTRA_ZONE";
        internal const string U700 = "VALNOTRA_U700";
        internal const string MODULE = "VALNOTRA_U700_MODULE";
        internal const string ACP = "VALNOTRA_U700_MODULE_ACP";
        internal const string READER = "VALNOTRA_U700_MODULE_ACP_READER";
    }
}
