using System.ComponentModel.DataAnnotations;

namespace unifiedcr.module.drivers.morpho.models;

/// <summary>
/// Defines configurable options for the driver module.
/// </summary>
public partial class MorphoMsoOptions
{
    /// <summary>
    /// List of Morpho device IDs or serial numbers to use for testing or specific operations.
    /// </summary>
    public string[] TestDevices { get; init; } = [];
}
