/*
 * Describes the TorlaRel RFID reader: its SDK type, firmware file-name pattern, feature whitelist,
 * display name and I/O event and output names from RFIDParams. Like DeviceMini, it reads the
 * device serial in the constructor. The template and settings members are inherited from
 * AbstractDevice.
 */
using System;
using System.Collections.Generic;

namespace TorlaRel {
    class DeviceRFID : AbstractDevice {
        public DeviceRFID(IntPtr hlib, uint hdevice)
            : base(hlib, hdevice) {
            // Matches names like "TORLARELR_<n>_<n>" followed by anything up to ".bin", and
            // captures the prefix.
            FirmwarePattern = @"(TORLARELR_\d+_\d+).*\.bin";
            uint serial;
            // The serial is read after the base constructor, using the same handles, and only the
            // out value is stored.
            DeviceSDK.dsdk_get_serial(hlib, hdevice, out serial);
            this.Serial = serial;
        }

        /// <summary>
        /// The same whitelist as DeviceMini but without ScanBiometric, so only card scanning is
        /// reported.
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
                case Features.User: return true;
                case Features.BlockUser: return true;
                case Features.UpdateFirmware: return true;
                case Features.Relay: return true;
                case Features.ScanCard: return true;
                case Features.FreePassMode: return true;

                default: return false;
            }
        }

        public override DeviceSDK.DSDKTypes Type { get { return DeviceSDK.DSDKTypes.DSDK_Type_Torlarel_RFID; } }

        /// <summary>
        /// With a non-empty Address, only the serial appears; for serial S the name is "TorlaRel
        /// RFID (sn:S)".
        /// </summary>
        protected override string DeviceName() {
            string fullName = (Address == string.Empty
                ? "TorlaRel RFID"
                : string.Format("TorlaRel RFID (sn:{0})", this.Serial)
            );
            return fullName;
        }

        /// <summary>
        /// Duplicates in RFIDParams.SupportedIOEvents overwrite rather than throw.
        /// </summary>
        public override Dictionary<int, string> GetIOEventsDictionary() {
            var result = new Dictionary<int, string>();
            foreach (DeviceSDK.IOEvent e in RFIDParams.SupportedIOEvents()) {
                result[(int)e] = IOUtil.EventName(e);
            }
            return result;
        }

        public override Dictionary<int, string> GetIOOutsDictionary() {
            var result = new Dictionary<int, string>();
            foreach (DeviceSDK.IOOut o in RFIDParams.SupportedIOOutputs()) {
                result[(int)o] = IOUtil.OutName(o);
            }
            return result;
        }
    }
}
