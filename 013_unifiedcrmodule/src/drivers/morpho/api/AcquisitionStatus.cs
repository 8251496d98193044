namespace unifiedcr.module.drivers.morpho.api;

/// <summary>
/// Represents the status during fingerprint acquisition
/// </summary>
/// <param name="Quality">Current image quality (0-100)</param>
/// <param name="Step">Current step in the acquisition process</param>
/// <param name="Finger">Expected finger description</param>
/// <param name="Status">Current finger detection status</param>
internal record struct AcquisitionStatus(byte Quality, int Step, string Finger, string Status)
{
    /// <inheritdoc/>
    public override string ToString() => $"Quality: {Quality,3}. Step: {Step}/4. Finger: {Finger,12}. Status: {Status}";
}
