/*
 * Holds Morpho settings, including where the kit binaries live.
 */
namespace unifiedcr.module.drivers.morpho.models
{
    public class MorphoOptions : MagneticReaderOptions
    {
        public int ActiveDevice { get; set; } = 0;
        public string MorphoKitBinPath { get; set; } = string.Empty;
        /// <summary>
        /// ActiveDevice 0 selects by DeviceName, any other value by SerialNumber; each read creates
        /// a new instance.
        /// </summary>
        public MorphoActiveDevice MorphoInstance => ActiveDevice == 0 ? new MorphoActiveDevice(DeviceName) : new MorphoActiveDevice(SerialNumber);
    }
}
