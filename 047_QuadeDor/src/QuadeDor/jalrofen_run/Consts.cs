/*
 * Holds the string names of parameters and keys shared by other code, as compile-time constants
 * whose values are copied into each caller at build time.
 */
using DebugForm;
using IdentifyModule;
using ITV.Misc;
using QuadeDor.jalrofen_run.SDK;
using SharpHandlers;
using SharpUtils;
using System.Drawing.Imaging;
using ITV.Log;

namespace QuadeDor.jalrofen_run
{
    /// <summary>
    /// Parameter and key names shared across the quadedor.
    /// </summary>
    internal static class Consts
    {
        internal const string JALROFEN_EXT_ROOT = "JalrofenExtRoot";
        internal const string OPTIONS = "Options";
        /// <summary>
        /// This is the only value here that is all lower case, so any exact-match lookup must use
        /// guid, not Guid.
        /// </summary>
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
