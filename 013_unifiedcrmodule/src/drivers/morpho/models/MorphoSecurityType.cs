/*
 * Security modes for a Morpho link: None is 0, Ssl is 1.
 */
namespace unifiedcr.module.drivers.morpho.models
{
    internal enum MorphoSecurityType : int
    {
        None = 0,
        Ssl = 1,
    }
}
