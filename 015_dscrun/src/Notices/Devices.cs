/*
 * Device type names for the top-level device, its partitions and its zones.
 */
namespace dsc.run.Notices
{
    internal static class Devices
    {
        internal const string DSC = "DSC";
        internal const string PARTITION = "DSC_PARTITION";
        internal const string ZONE = "DSC_ZONE";
    }
}
