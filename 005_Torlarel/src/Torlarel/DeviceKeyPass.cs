/*
 * Describes the TorlaRel KeyPass controller: its type, supported features, display name and
 * firmware file name pattern. The constructor sets the pattern and starts an empty Children list,
 * which goes with the SearchChildren feature it reports.
 */
using System;
using System.Collections.Generic;

namespace TorlaRel
{
    internal class DeviceKeyPass : AbstractDevice
    {
        public override DeviceSDK.DSDKTypes Type { get { return DeviceSDK.DSDKTypes.DSDK_Type_Torlarel_KeyPass; } }

        public DeviceKeyPass(IntPtr hlib, UInt32 hdevice) : base (hlib, hdevice)
        {
            FirmwarePattern = "(bs_[a-zA-Z]*[_]*keypass_\\d+\\.\\d+\\.\\d+.\\d+).*\\.bin";
            Children = new List<AbstractDevice>();
        }

        /// <summary>
        /// Features not listed, such as GetSysParams or Relay, return false.
        /// </summary>
        public override bool HasFeature(Features feature)
        {
            switch( feature)
            {
                case Features.Connect:
                case Features.Init:
                case Features.Firmware:

                case Features.SetTime:
                case Features.Logs:
                case Features.Reset:
                case Features.LogCache:

                case Features.Schedule:
                case Features.User:
                case Features.BlockUser:

                case Features.GetNetworkConfig:
                case Features.SetNetworkConfig:

                case Features.Diagnostic:
                case Features.SetIdentMode:
                case Features.SearchChildren:
                case Features.UpdateFirmwareUrl:
                case Features.DeviceAction:
                    return true;
                default:
                    return false;
            }
        }

        protected override String DeviceName()
        {
            String baseName = "TorlaRel KeyPass";
            return (Address == string.Empty) ? baseName : baseName + string.Format(" ({0}:{1} sn:{2})", Address, Port, Serial);
        }
    }
}
