namespace unifiedcr.module.drivers.morpho.models;

/// <summary>Common reader options: the device picked by name or by serial number.</summary>
public class MagneticReaderOptions
{
    public string DeviceName { get; set; } = string.Empty;
    public string SerialNumber { get; set; } = string.Empty;
}

public record MorphoActiveDevice(string Device);
