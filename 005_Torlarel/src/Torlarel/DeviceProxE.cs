/*
 * Describes the TorlaRel Prox-E: its SDK type, firmware file-name pattern, feature whitelist,
 * display name and I/O event and output names from ProxEParams. The constructor gives it an empty
 * Children list, and SearchChildren is in its whitelist. User, ScanCard and ScanBiometric are not
 * in the whitelist, and the template and settings members are inherited from AbstractDevice.
 */
using System;
using System.Collections.Generic;

namespace TorlaRel {
    class DeviceProxE : AbstractDevice {
        public override DeviceSDK.DSDKTypes Type { get { return DeviceSDK.DSDKTypes.DSDK_Type_Torlarel_ProxE; } }

        public DeviceProxE(IntPtr hlib, uint hdevice) : base(hlib, hdevice) {
            // Both parts after "TORLARELE_" are word characters, letters, digits or underscores, so
            // the pattern also accepts non-numeric versions.
            FirmwarePattern = @"(TORLARELE_\w+_\w+).*\.bin";
            // The list starts empty, and no code in this class adds to it, so any child devices
            // are added elsewhere.
            Children = new List<AbstractDevice>();
        }

        /// <summary>
        /// The only features reported are those listed; everything else, including User and Relay,
        /// falls to false.
        /// </summary>
        public override bool HasFeature(Features feature) {
            switch (feature) {
                case Features.Connect: return true;
                case Features.Init: return true;
                case Features.Firmware: return true;
                case Features.SetTime: return true;
                case Features.Logs: return true;
                case Features.GetSysParams: return true;
                case Features.SetSysParams: return true;
                case Features.Reset: return true;
                case Features.IOConfig: return true;
                case Features.LogCache: return true;
                case Features.Schedule: return true;
                case Features.UpdateFirmware: return true;
                case Features.GetNetworkConfig: return true;
                case Features.SetNetworkConfig: return true;
                case Features.SetIdentMode: return true;
                case Features.SearchChildren: return true;


                default: return false;
            }
        }

        /// <summary>
        /// With Address A, Port P and Serial S, the name is "TorlaRel Prox-E (A:P sn:S)"; an empty
        /// Address gives the bare model name.
        /// </summary>
        protected override string DeviceName() {
            string fullName = (Address == string.Empty
                ? "TorlaRel Prox-E"
                : string.Format("TorlaRel Prox-E ({0}:{1} sn:{2})", Address, Port, this.Serial)
            );
            return fullName;
        }

        /// <summary>
        /// Built from ProxEParams.SupportedIOEvents; a repeated event overwrites the same int key.
        /// </summary>
        public override Dictionary<int, string> GetIOEventsDictionary() {
            var result = new Dictionary<int, string>();
            foreach (DeviceSDK.IOEvent e in ProxEParams.SupportedIOEvents()) {
                result[(int)e] = IOUtil.EventName(e);
            }
            return result;
        }

        public override Dictionary<int, string> GetIOOutsDictionary() {
            var result = new Dictionary<int, string>();
            foreach (DeviceSDK.IOOut o in ProxEParams.SupportedIOOutputs()) {
                result[(int)o] = IOUtil.OutName(o);
            }
            return result;
        }
    }
}
