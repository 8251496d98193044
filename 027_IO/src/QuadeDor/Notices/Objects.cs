/*
 * Holds object-kind names. Each constant after ROOT spells out ROOT's text plus a suffix as a
 * separate literal, so editing ROOT leaves the others unchanged.
 */
namespace QuadeDor.Notices
{
    internal static class Objects
    {
        internal const string ROOT = "VELRENO";

        internal const string SERVER = "VELRENO_SERVER";
        internal const string PORT = "VELRENO_PORT";
        internal const string SUBSTAT = "VELRENO_SUBSTAT";
        internal const string SUBDEVICE = "VELRENO_SUBDEVICE";
        internal const string PASSAGEWAY = "VELRENO_PASSAGEWAY";
        internal const string REGUNIT = "VELRENO_REGUNIT";
        internal const string BININPUT = "VELRENO_BININPUT";
        internal const string BINOUTPUT = "VELRENO_BINOUTPUT";
    }
}
