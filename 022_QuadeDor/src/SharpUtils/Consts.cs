/*
 * Bit values for camera display, menu, button and callback options, combined with bitwise OR.
 */
using System;

namespace SharpUtils
{
    [Flags]
    public enum CamShowFlags
    {
        ShowVideo = 0x1,
        UnpackFullSize = 0x2,
        /// <summary>
        /// SetFPS covers the whole high nibble 0xF0 rather than a single bit, so it acts as a 4-bit
        /// field next to the two single-bit flags.
        /// </summary>
        SetFPS = 0xF0
    }

    /// <summary>
    /// These values are powers of two but the type has no Flags attribute, so a combined value
    /// prints as a number.
    /// </summary>
    public enum CamMenuOptions
    {
        MenuEnabled = 0x1,
        ArmEnabled = 0x2,
        RecEnabled = 0x4,
        CamsEnabled = 0x8,
        TitlesEnabled = 0x10,
        ProcessingEnabled = 0x20,
        ExportEnabled = 0x40
    }

    public enum CamButtonsOptions
    {
        ArchEnabled = 0x1,
        TimeEnabled = 0x2,
        NameEnabled = 0x4,
        MenuEnabled = 0x8,
        RaysEnabled = 0x10,
        MicsEnabled = 0x20
    }

    public enum CamCallbackOptions
    {
        /// <summary>
        /// Zero sets no bit, so a test with HasFlag for this member is true for any value.
        /// </summary>
        WithoutVideoFrame = 0x0,
        WithVideoFrame = 0x1,
        WithExtendedParams = 0x2,
        WithInformationLayout = 0x4,
        WithCompressedData = 0x8,
        WithoutDecode = 0x10
    }
}
