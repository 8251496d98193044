/*
 * Morpho fingerprint template formats with explicit numeric values, grouped by tens: 0-3, 10-11,
 * then 20-23.
 */
namespace unifiedcr.module.drivers.morpho.models;

internal enum MorphoTemplateType
{
    Morpho_CFV = 0,
    Morpho_PkMat = 1,
    Morpho_PkCompV2 = 2,
    Morpho_PkLite = 3,
    ANSI_378 = 10,
    ANSI_378_2009 = 11,
    ISO_19794_2 = 20,
    ISO_19794_2_CF_NS = 21,
    ISO_19794_2_CF_CS = 22,
    ISO_19794_2_2011 = 23
}
