/*
 * Holds the fixed strings this code uses, with attribute key names in Params and device type
 * identifiers in Devices. All are static readonly fields set once when each class is first used
 * and only read afterwards.
 */
namespace PropWrapper
{
    // useful static class for prop attribute names
    internal static class Params
    {
        /// <summary>
        /// These are static readonly fields rather than const, so code that reads them gets the
        /// value from this class at run time instead of a copy baked in when it is compiled.
        /// </summary>
        internal static readonly string VTYPE = "vtype";
        internal static readonly string CHECK_APB = "check_apb";
        internal static readonly string CHECK_BEGIN = "check_begin";
        internal static readonly string CHECK_EXPIRE = "check_expire";
        internal static readonly string CHECK_MASK = "check_mask";
        internal static readonly string CHECK_TEMP = "check_temp";
        internal static readonly string CHECK_TEMP_MIN = "check_temp_min";
        internal static readonly string CHECK_TEMP_MAX = "check_temp_max";
        internal static readonly string RTYPE = "rtype";
        internal static readonly string R_TIMEOUT = "r_timeout";
        internal static readonly string LOCK_BY_TEMP = "lock_by_temp";
        internal static readonly string CHECK_LIVENESS = "check_liveness";
        internal static readonly string APB_TIMEOUT = "apb_timeout";
    }

    // useful static class for device type (target prop target device type)
    internal static class Devices
    {
        /// <summary>
        /// Each value is a full upper-case identifier, unlike the lower-case attribute keys in
        /// Params.
        /// </summary>
        internal static readonly string SERVER = "VIRTUAL_ACS_SERVER";
        internal static readonly string FACE_AP = "VIRTUAL_FACE_AP";
        internal static readonly string AUTO_AP = "VIRTUAL_AUTO_AP";
        internal static readonly string FACE_VF = "VIRTUAL_FACE_VF";
    }
}
