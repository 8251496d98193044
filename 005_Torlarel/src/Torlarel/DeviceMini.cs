/*
 * Describes the TorlaRel Mini: its SDK type, firmware file-name pattern, feature whitelist,
 * display name, single template format, minimum quality and I/O event and output names taken from
 * MiniParams. It reads the device serial in the constructor so the display name can include it. It
 * does not override the settings members, so their behaviour comes from AbstractDevice.
 */
using System;
using System.Collections.Generic;

namespace TorlaRel {
    class DeviceMini : AbstractDevice {

        public DeviceMini(IntPtr hlib, uint hdevice)
            : base(hlib, hdevice) {
            // Matches names like "TORLARELS_<n>_<n>" followed by anything up to ".bin", and
            // captures the prefix in the first group.
            FirmwarePattern = @"(TORLARELS_\d+_\d+).*\.bin";
            uint serial;
            // This must come after the base constructor runs. The serial is read through the same
            // library and device handles, and only the out value is used.
            DeviceSDK.dsdk_get_serial(hlib, hdevice, out serial);
            this.Serial = serial;
        }

        /// <summary>
        /// Unlike the 5M, this whitelist includes Schedule and FreePassMode but leaves out the
        /// network-config features.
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
                case Features.ScanBiometric: return true;
                case Features.FreePassMode: return true;

                default: return false;
            }
        }

        public override DeviceSDK.DSDKTypes Type { get { return DeviceSDK.DSDKTypes.DSDK_Type_Torlarel_Mini; } }

        /// <summary>
        /// With a non-empty Address, only the serial is shown, with no address or port; for serial
        /// S the name is "TorlaRel Mini (sn:S)".
        /// </summary>
        protected override string DeviceName() {
            string fullName = (Address == string.Empty
                ? "TorlaRel Mini"
                : string.Format("TorlaRel Mini (sn:{0})", this.Serial)
            );
            return fullName;
        }

        /// <summary>
        /// Все поддерживаемые форматы шаблонов.
        /// Первый элемент: формат рекомендуемый для сохранения.
        /// </summary>
        public override List<int> SupportedTemplFormatList() {
            // The single entry, DSDK_T_EXT_25, is also the recommended format for saving.
            return new List<int> { (int)DeviceSDK.TemplateType.DSDK_T_EXT_25 };
        }

        public override int EnrollMinTemplateQuality() {
            return 75;
        }

        /// <summary>
        /// Duplicates in MiniParams.SupportedIOEvents overwrite the same key rather than throwing.
        /// </summary>
        public override Dictionary<int, string> GetIOEventsDictionary() {
            var result = new Dictionary<int, string>();
            foreach (DeviceSDK.IOEvent e in MiniParams.SupportedIOEvents()) {
                result[(int)e] = IOUtil.EventName(e);
            }
            return result;
        }

        public override Dictionary<int, string> GetIOOutsDictionary() {
            var result = new Dictionary<int, string>();
            foreach (DeviceSDK.IOOut o in MiniParams.SupportedIOOutputs()) {
                result[(int)o] = IOUtil.OutName(o);
            }
            return result;
        }
    }
}
