/*
 * Numeric codes shared with the extension protocol: SupremaRealscan casts capture_mode to the
 * first enum and sends finger_type.N as values of the second.
 */
using System;

namespace SupremaAmExtension.Fingerprints.Intellect
{
    internal enum FingerprintIntellectCaptureMode : Int32
    {
        OneFinger = 0,
        TwoFingers = 1,
        TwoThumbFingers = 2,
        LeftFourFingers = 3,
        RightFourFingers = 4,
        TenFingers = 5,
        /// <summary>
        /// Palm modes have no case in capture, so they are answered as not supported.
        /// </summary>
        LeftPalm = 6,
        RightPalm = 7,
        OneRollFinger = 8,
    }

    internal enum FingerprintIntellectFingerTypes : Int32
    {
        Undefined = 0,
        LeftThumb = 1,
        LeftIndexFinger = 2,
        LeftMiddleFinger = 3,
        LeftRingFinder = 4,
        LeftLittleFinger = 5,
        RightThumb = 6,
        RightIndexFinger = 7,
        RightMiddleFinger = 8,
        RightRingFinder = 9,
        RightLittleFinger = 10
    }
}
