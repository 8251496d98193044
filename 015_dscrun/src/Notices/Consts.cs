/*
 * Program-wide constants; PARTITION_QUANTITY bounds the config tree, and PORT_NAME_FORMAT turns 3
 * into "COM3".
 */
namespace dsc.run.Notices
{
    internal static class Consts
    {
        internal const int MAX_DEVICE_SIZE = 64;

        internal const int PARTITION_QUANTITY = 8;

        internal const int PORT = 2292;

        internal const string PORT_NAME_FORMAT = "COM{0}";

        internal const string TIME_MASK = "HHmmMMddyy";
    }
}
