/*
 * Finger position codes. RSNetSlapInfo casts the native fingerType straight to this enum and casts
 * it back to int, so a native code not listed here becomes an unnamed value rather than an error.
 */
namespace RSNet
{
    public enum RSNetFingerPosition
    {
        Unknown = 0,
        RightThumb = 1,
        RightIndex = 2,
        RightMiddle = 3,
        RightRing = 4,
        RightLittle = 5,
        LeftThumb = 6,
        LeftIndex = 7,
        LeftMiddle = 8,
        LeftRing = 9,
        LeftLittle = 10,
        PlainRightThumb = 11,
        PlainLeftThumb = 12,
        PlainRightFour = 13,
        PlainLeftFour = 14,
        PlainTwoThumbs = 15,
        EjiOrTip = 16,

        // The names 042_QuadeDor (the consumer) uses for the same codes.
        RSNetFingerUnknown = Unknown,
        /// <summary>
        /// Each alias shares its value, so ToString on that code may return either name.
        /// </summary>
        RSNetFingerRightThumb = RightThumb,
        RSNetFingerRightIndex = RightIndex,
        RSNetFingerRightMiddle = RightMiddle,
        RSNetFingerRightRing = RightRing,
        RSNetFingerRightLittle = RightLittle,
        RSNetFingerLeftThumb = LeftThumb,
        RSNetFingerLeftIndex = LeftIndex,
        RSNetFingerLeftMiddle = LeftMiddle,
        RSNetFingerLeftRing = LeftRing,
        RSNetFingerLeftLittle = LeftLittle
    }
}
