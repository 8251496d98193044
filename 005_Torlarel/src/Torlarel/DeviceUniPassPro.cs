/*
 * Describes the TorlaRel UniPass Pro controller: a fixed type, a broad feature set, the firmware
 * file pattern, a display name, Iris-only templates with minimum quality 65, and metadata for one
 * system parameter. The constructor starts an empty Children list to go with the SearchChildren
 * feature. The Sys methods all key on the Reader_Pincode_Length code, which is labelled as card
 * bit width and offered as a choice of 24, 32 or 64; every code stays writable and none has a
 * numeric range.
 */
using System;
using System.Collections.Generic;

namespace TorlaRel
{
    internal class DeviceUniPassPro : AbstractDevice
    {
        public override DeviceSDK.DSDKTypes Type { get { return DeviceSDK.DSDKTypes.DSDK_Type_Torlarel_UniPass_Pro; } }

        public DeviceUniPassPro(IntPtr hlib, UInt32 hdevice) : base(hlib, hdevice)
        {
            // Firmware files must match this pattern; the capture group keeps the name and x.y.z
            // version without the suffix, e.g. "torlarel-unipass-pro-1.2.3-rc.bin" gives
            // "torlarel-unipass-pro-1.2.3".
            FirmwarePattern = "(torlarel-unipass-pro-\\d+\\.\\d+\\.\\d+).*\\.bin";
            Children = new List<AbstractDevice>();
        }

        /// <summary>
        /// Features not listed, such as ScanCard or ScanBiometric, return false.
        /// </summary>
        public override bool HasFeature(Features feature)
        {
            switch (feature)
            {
                case Features.Connect:
                case Features.Init:
                case Features.Firmware:
                case Features.SetTime:
                case Features.Logs:
                case Features.GetSysParams:
                case Features.SetSysParams:
                case Features.Reset:
                case Features.LogCache:
                case Features.Schedule:
                case Features.User:
                case Features.BlockUser:
                case Features.GetNetworkConfig:
                case Features.SetNetworkConfig:
                case Features.Relay:
                case Features.Diagnostic:
                case Features.SetIdentMode:
                case Features.SearchChildren:
                case Features.FreePassMode:
                case Features.BlockPassMode:
                case Features.UpdateFirmwareUrl:
                    return true;
                default:
                    return false;
            }
        }

        protected override String DeviceName()
        {
            String baseName = "TorlaRel UniPass Pro";
            // Only an exactly empty Address drops the suffix; Address "gate", Port 5005, Serial 77
            // gives "TorlaRel UniPass Pro (gate:5005 sn:77)".
            return (Address == string.Empty) ? baseName : baseName + string.Format(" ({0}:{1} sn:{2})", Address, Port, Serial);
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

        /// <summary>
        /// Every code is writable here, including codes with no label.
        /// </summary>
        public override bool SysIsReadOnly(uint id)
        {
            return false;
        }

        public override string SysParamName(uint id)
        {
            switch (id)
            {
                case (uint)DeviceSDK.SysParamCodes.DSDK_SysParam_Reader_Pincode_Length:
                    return ("Битность карты");
            }
            return string.Empty;
        }

        /// <summary>
        /// The stored value is the bit count itself, so choosing "32-bit" stores 32; any other code
        /// gets an empty list.
        /// </summary>
        public override List<Tuple<int, string>> SysParamValues(uint id)
        {
            var list = new List<Tuple<int, string>>();
            switch (id)
            {
                case (uint)DeviceSDK.SysParamCodes.DSDK_SysParam_Reader_Pincode_Length:
                    {
                        list.Add(new Tuple<int, string>(24, "24-bit"));
                        list.Add(new Tuple<int, string>(32, "32-bit"));
                        list.Add(new Tuple<int, string>(64, "64-bit"));
                        break;
                    }
            }
            return list;
        }

        /// <summary>
        /// No code has bounds; the one labelled code uses its value list instead, and null is
        /// returned for all codes.
        /// </summary>
        public override Tuple<int, int> SysRanges(uint id)
        {
            return null;
        }
    }
}
