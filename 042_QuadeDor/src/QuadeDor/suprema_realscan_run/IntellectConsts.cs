// suprema_RealScan 1.0 clr quadedor intellect constants

namespace QuadeDor.suprema_realscan_run
{
    // class with constants
    internal static class IntellectConsts
    {
        internal static class Consts
        {
            /// <summary>
            /// Port number used by this quadedor.
            /// </summary>
            internal const int PORT = 2333;
        }

        internal static class Objects
        {
            internal const string SUPREMA_REALSCAN = "SUPREMA_REALSCAN";
        }

        internal static class Params
        {
            // tree parameters
            internal const string AUTOMATIC_CALIBRATE = "_automatic_calibrate";
            /// <summary>
            /// Tree parameter holding a value from 0 to 3; see the sensitivity table in
            /// SupremaRealscan.
            /// </summary>
            internal const string SENSITIVITY_LEVEL = "_sensitivity_level";
            internal const string SECURITY_LEVEL = "_security_level";
        }
    }
}
