/*
 * Finger numbers 1 to 10, right thumb to little finger as 1 to 5 and left hand likewise as 6 to
 * 10; the default value 0 names no finger.
 */
namespace unifiedcr.module.drivers.morpho.models
{
    internal enum MorphoFingerNumber : int
    {
        RightThumb = 1,
        RightIndex = 2,
        RightMiddle = 3,
        RightRing = 4,
        RightLittle = 5,

        LeftThumb = 6,
        LeftIndex = 7,
        LeftMiddle = 8,
        LeftRing = 9,
        LeftLittle = 10
    }
}
