using System.Text.Json.Serialization;

namespace unifiedcr.module.drivers.morpho.models;

/// <summary>
/// Represents a fingerprint template with metadata about its format, type, and finger number.
/// </summary>
/// <param name="FingerprintTemplate">The binary fingerprint template data</param>
/// <param name="FingerprintNumber">The finger number using ISO standard (1-10)</param>
/// <param name="TemplateNumber">Whether this is a template number (true) or actual fingerprint data (false)</param>
/// <param name="BioStatus">Biometric status: 0=Primary, 1=Secondary, 2=WithoutFinger, 3=WithoutPicture</param>
/// <param name="TemplateType">Template format: 0=ISO, 1=ANSI, 2=PKMat, 3=PKComp, 4=PKLite, 5=PKFF</param>
public readonly record struct Template(
    [property: JsonPropertyName("fingerprinttemplate")] byte[] FingerprintTemplate,
    [property: JsonPropertyName("fingerprintnumber")] int FingerprintNumber,
    [property: JsonPropertyName("templatenumber")] bool TemplateNumber,
    [property: JsonPropertyName("biostatus")] int BioStatus,
    [property: JsonPropertyName("templatetype")] int TemplateType
);
