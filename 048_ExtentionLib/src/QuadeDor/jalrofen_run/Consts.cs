/*
 * Names of the XML root element, option elements and attributes: PersonOptionsExtractor reads the
 * root, Options and guid names, while PersonOptions reads and writes the remaining names as
 * attributes.
 */
namespace QuadeDor.jalrofen_run
{
    static class Consts
    {
        internal const string JALROFEN_EXT_ROOT = "JalrofenExtRoot";
        internal const string OPTIONS = "Options";
        internal const string GUID = "guid";
        internal const string IDENTIFY = "Identify";
        internal const string IDENTIFY_FACE = "IdentifyFace";
        internal const string IS_ADMIN = "IsAdmin";
        internal const string BLACKLIST = "Blacklist";
        internal const string SECURITY_LEVEL = "SecurityLevel";
        internal const string AUTH_MODE = "AuthMode";
        internal const string SKIP_FLAG = "SkipFlag";

    }
}
