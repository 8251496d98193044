/*
 * Describes the TorlaRel IS controller to the generic device layer: a fixed device type, the
 * features it supports, a display name and the template formats it accepts. It keeps no state of
 * its own, and DeviceFactory creates it for the IS type with the library and device handles, which
 * go straight to the base constructor.
 */
using System;
using System.Collections.Generic;

namespace TorlaRel
{
    /// <summary>
    /// Драйвер TorlaRel IS
    /// </summary>
    internal class DeviceBIS : AbstractDevice
    {
        public override DeviceSDK.DSDKTypes Type { get { return DeviceSDK.DSDKTypes.DSDK_Type_Torlarel_IS; } }

        public DeviceBIS(IntPtr hlib, UInt32 hdevice) : base(hlib, hdevice) 
        { 
        }

        /// <summary>
        /// Any feature without a case, including values added to Features later, falls to default
        /// and is reported as unsupported.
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
                case Features.Schedule:
                case Features.User:
                case Features.BlockUser:
                case Features.GetNetworkConfig:
                    return true;
                default:
                    return false;
            }
        }

        protected override String DeviceName()
        {
            String baseName = "TorlaRel IS";
            // Only an exactly empty Address gives the bare name; Address "gate", Port 5005, Serial
            // 77 gives "TorlaRel IS (gate:5005 sn:77)".
            return (Address == string.Empty) ? baseName : baseName + string.Format(" ({0}:{1} sn:{2})", Address, Port, Serial);
        }

        /// <summary>
        /// A new list is built on each call, in the order shown, with the raw value 2 placed
        /// between the named template constants.
        /// </summary>
        public override List<int> SupportedTemplFormatList()
        {
            var list = new List<int>();

            list.Add((int)DeviceSDK.DeviceTemplates.DSDK_Template_BayOrSqip);
            list.Add(2);
            list.Add((int)DeviceSDK.DeviceTemplates.DSDK_Template_Torlarel_Iris);
            list.Add((int)DeviceSDK.DeviceTemplates.DSDK_Template_WSQ);
            return list;
        }

    }
}
