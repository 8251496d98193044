using System;
using unifiedcr.module.drivers.morpho.models;
using Sagem.MorphoKit;

namespace unifiedcr.module.drivers.morpho.extensions;

/// <summary>
/// Every mapping here throws InvalidOperationException for a value it does not list, so a new kit
/// enum member fails loudly instead of reaching the driver as a wrong code. Finger numbers run left
/// little 1 up to left thumb 5, then right thumb 6 out to right little 10. Template format codes
/// are not in enum order: PK_MAT, PK_COMP_V2 and PK_LITE take 12 to 14 while PK_FF, ANSI_378 and
/// MINEX take 3 to 5. Serial checks are case sensitive substring matches.
/// </summary>
internal static class ModelExtensions
{
    /// <summary>
    /// Determines whether the device with the given serial number is a newer Morpho model.
    /// </summary>
    /// <param name="serialNumber">Device serial number</param>
    public static bool IsNewMorpho(string serialNumber) =>
        serialNumber.Contains("TOPSLIM") || serialNumber.Contains("MORPHOTOP") || serialNumber.Contains("MTOP2020");

    /// <summary>
    /// Converts a MorphoKit FingerStatus to the format expected by the SGIBIO driver.
    /// Maps: Wrong -> 0 (nBFP_STATUS_WRONG_FINGER), Right -> 1 (nBFP_STATUS_RIGHT_FINGER), Undetected -> 2 (nBFP_STATUS_WITHOUT_FINGER)
    /// </summary>
    /// <param name="fingerStatus">Finger status to convert</param>
    public static int ToDriverFingerStatus(this FingerStatus fingerStatus) => fingerStatus switch
    {
        FingerStatus.Wrong => 0,     // nBFP_STATUS_WRONG_FINGER
        FingerStatus.Right => 1,     // nBFP_STATUS_RIGHT_FINGER
        FingerStatus.Undetected => 2, // nBFP_STATUS_WITHOUT_FINGER
        _ => throw new InvalidOperationException("Unknown finger status")
    };

    /// <summary>
    /// Converts a MorphoKit TemplateFormat to the format expected by the SGIBIO driver.
    /// </summary>
    /// <param name="templateFormat">Template format to convert</param>
    public static int ToDriverTemplateFormat(this TemplateFormat templateFormat) => templateFormat switch
    {
        TemplateFormat.ISO => 0,      // nFORMAT_ISO
        TemplateFormat.ANSI => 1,     // nFORMAT_ANSI
        TemplateFormat.PK_COMP => 2,  // nFORMAT_PK_COMP
        TemplateFormat.PK_MAT => 12,  // nFORMAT_PK_MAT
        TemplateFormat.PK_COMP_V2 => 13, // nFORMAT_PK_COMP_V2 
        TemplateFormat.PK_LITE => 14, // nFORMAT_PK_LITE
        TemplateFormat.PK_FF => 3,    // nFORMAT_PK_FF
        TemplateFormat.ANSI_378 => 4, // nFORMAT_ANSI378
        TemplateFormat.MINEX => 5,    // nFORMAT_MINEX
        _ => throw new InvalidOperationException("Unknown template format")
    };

    /// <summary>
    /// Converts a MorphoFingerNumber to the format expected by the SGIBIO driver.
    /// </summary>
    /// <param name="morphoFingerNumber">Morpho finger number to convert</param>
    public static int ToDriverFingerNumber(this MorphoFingerNumber morphoFingerNumber) => morphoFingerNumber switch
    {
        MorphoFingerNumber.RightThumb => 6,    // ZSG_RIGHT_THUMB
        MorphoFingerNumber.RightIndex => 7,    // ZSG_RIGHT_INDEX
        MorphoFingerNumber.RightMiddle => 8,   // ZSG_RIGHT_MIDDLE
        MorphoFingerNumber.RightRing => 9,     // ZSG_RIGHT_RING
        MorphoFingerNumber.RightLittle => 10,  // ZSG_RIGHT_LITTLE
        MorphoFingerNumber.LeftThumb => 5,     // ZSG_LEFT_THUMB
        MorphoFingerNumber.LeftIndex => 4,     // ZSG_LEFT_INDEX
        MorphoFingerNumber.LeftMiddle => 3,    // ZSG_LEFT_MIDDLE
        MorphoFingerNumber.LeftRing => 2,      // ZSG_LEFT_RING
        MorphoFingerNumber.LeftLittle => 1,    // ZSG_LEFT_LITTLE
        _ => throw new InvalidOperationException("Unknown finger number")
    };
}
