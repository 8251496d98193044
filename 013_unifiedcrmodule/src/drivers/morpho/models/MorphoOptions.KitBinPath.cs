using System.ComponentModel.DataAnnotations;

namespace unifiedcr.module.drivers.morpho.models;

/// <summary>
/// Defines configurable options for the driver module.
/// </summary>
public record MorphoOptions
{
    /// <summary>
    /// The absolute or relative path to the morpho_kit_bin binary.
    /// </summary>
    public string MorphoKitBinPath { get; init; } = "";
}
