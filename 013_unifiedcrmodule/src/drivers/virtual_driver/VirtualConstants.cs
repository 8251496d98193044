/*
 * Section name constants for the virtual driver, grouped in a nested Sections class.
 */
namespace unifiedcr.module.drivers.virtual_driver;

internal static class VirtualConstants
{
    internal static class Sections
    {
        public const string MORPHO_SECTION = "Virtual";
    }
}
