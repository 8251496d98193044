/*
 * Parameter keys written as lowercase snake case, matching the constant names in lower case.
 */
namespace QuadeDor
{
    internal static class Params
    {
        internal const string IP = "ip";
        internal const string PORT = "port";
        internal const string ADDRESS = "address";
        internal const string PING = "ping";
        internal const string START_POSITION = "start_position";
        internal const string END_POSITION = "end_position";
    }
}
