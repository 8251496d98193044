/*
 * Describes the TorlaRel PalmJet reader. Its serial is read from the library once at construction,
 * and it reports firmware, log cache, relay, biometric scan and free and blocked pass modes as
 * features. Enrollment values are fixed: six templates, minimum quality 65 and only the Iris
 * template format.
 */
using System;
using System.Collections.Generic;

namespace TorlaRel
{
    internal class DevicePalmJet : AbstractDevice
    {
        public override DeviceSDK.DSDKTypes Type { get { return DeviceSDK.DSDKTypes.DSDK_Type_Torlarel_PJ; } }

        /// <summary>
        /// The serial is fetched once here; DeviceName uses the stored value and does not query the
        /// library again.
        /// </summary>
        public DevicePalmJet(IntPtr hlib, UInt32 hdevice) : base(hlib, hdevice)
        {
            uint serial = 0;
            DeviceSDK.dsdk_get_serial(hlib, hdevice, out serial);
            Serial = serial;
        }

        /// <summary>
        /// Connect and Init are not listed, so this reader reports them as unsupported.
        /// </summary>
        public override bool HasFeature(Features feature)
        {
            switch (feature)
            {
                case Features.Firmware:
                case Features.LogCache:
                case Features.Relay:
                case Features.ScanBiometric:
                case Features.FreePassMode:
                case Features.BlockPassMode:
                    return true;
            }
            return false;
        }

        protected override String DeviceName()
        {
            String baseName = "TorlaRel PalmJet";
            // A zero serial is treated as unknown and left out of the name, e.g. 345 gives
            // "TorlaRel PalmJet sn:345".
            return (Serial != 0)? baseName + " sn:" + Serial : baseName;
        }

        public override int EnrollTemplateCount()
        {
            return 6;
        }
        
        public override List<int> SupportedTemplFormatList()
        {
            var list = new List<int>();
            list.Add((int)DeviceSDK.DeviceTemplates.DSDK_Template_Torlarel_Iris);
            return list;
        }

        public override int EnrollMinTemplateQuality()
        {
            return 65;
        }
    }
}
