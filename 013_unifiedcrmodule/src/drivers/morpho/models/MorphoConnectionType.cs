/*
 * Connection kinds for a Morpho device, fixed as int 0 and 1.
 */
namespace unifiedcr.module.drivers.morpho.models
{
    internal enum MorphoConnectionType : int
    {
        Usb = 0,
        Ethernet = 1,
    }
}
