/*
 * Bound from the "MorphoMso" section, these defaults apply to any key the configuration leaves
 * out.
 */
using System.Collections.Generic;

namespace unifiedcr.module.drivers.morpho.models;

public class BioOption
{
    public bool UseFP { get; set; } = true;
    public bool UseIris { get; set; } = false;
    public bool UseFacial { get; set; } = false;
    public bool UseFV { get; set; } = false;
}

public partial class MorphoMsoOptions : MagneticReaderOptions
{
    public int MinScore { get; set; } = 200;
    public int MoreAccurate { get; set; } = 1;
    public int MatchingTimeout { get; set; } = 15000;
    public int AcquisitionTimeout { get; set; } = 20000;
    public int ExtractionTimeout { get; set; } = 10000;
    
    /// <summary>
    /// The default list holds one BioOption, which is fingerprint-only: UseFP is true and the other
    /// three are false.
    /// </summary>
    public List<BioOption> Bios { get; set; } = new List<BioOption>() { new() };
}
