/*
 * Defines enums for a device kind and for individual fingers.
 */
using ITV.Misc;

namespace QuadeDor.MorphoLite_run
{
    public enum SigmaType { MORPHOWAVE, MASIGMA }
    public enum Finger
    {
        /// <summary>
        /// Numbering starts at 1, so default(Finger), which is zero, names no finger; left hand
        /// takes 1 to 5, right hand 6 to 10.
        /// </summary>
        LeftLittle = 1,
        LeftRing = 2,
        LeftMiddle = 3,
        LeftIndex = 4,
        LeftThumb = 5,
        RightThumb = 6,
        RightIndex = 7,
        RightMiddle = 8,
        RightRing = 9,
        RightLittle = 10
    }

}
