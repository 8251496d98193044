/*
 * Describes the TorlaRel Quasar 7 terminal: a fixed type, features, firmware pattern, display name
 * and enrollment settings. Unlike the Quasar driver it reports no system parameter, schedule or
 * network features and overrides none of the Sys methods, but it adds card scanning and card
 * identification and accepts Iris templates as well.
 */
using System;
using System.Collections.Generic;

namespace TorlaRel
{
    internal class DeviceQuasar7 : AbstractDevice
    {
        public override DeviceSDK.DSDKTypes Type { get { return DeviceSDK.DSDKTypes.DSDK_Type_Torlarel_Quasar_7; } }

        public DeviceQuasar7(IntPtr hlib, UInt32 hdevice) : base(hlib, hdevice)
        {
            // The pattern needs "quasar-lite-", so plain Quasar files do not match, e.g.
            // "torlarel-quasar-lite-1.4.0.bin" gives "torlarel-quasar-lite-1.4.0".
            FirmwarePattern = "(torlarel-quasar-lite-\\d+\\.\\d+\\.\\d+).*\\.bin";
        }

        public override bool HasFeature(Features feature)
        {
            switch (feature)
            {
                case Features.Connect:
                case Features.Init:
                case Features.Firmware:
                case Features.SetTime:
                case Features.Logs:
                case Features.Reset:
                case Features.LogCache:
                case Features.User:
                case Features.BlockUser:
                case Features.Diagnostic:
                case Features.ScanCard:
                case Features.IdentifyCard:
                    return true;
                default:
                    return false;
            }
        }

        protected override String DeviceName()
        {
            String baseName = "TorlaRel Quasar 7";
            // Only an exactly empty Address drops the suffix; Address "gate", Port 5005, Serial 77
            // gives "TorlaRel Quasar 7 (gate:5005 sn:77)".
            return (Address == string.Empty) ? baseName : baseName + string.Format(" ({0}:{1} sn:{2})", Address, Port, Serial);
        }

        /// <summary>
        /// Iris first, then WSQ and both facial formats, in a new list on each call.
        /// </summary>
        public override List<int> SupportedTemplFormatList()
        {
            var list = new List<int>();

            list.Add((int)DeviceSDK.DeviceTemplates.DSDK_Template_Torlarel_Iris);
            list.Add((int)DeviceSDK.DeviceTemplates.DSDK_Template_WSQ);
            list.Add((int)DeviceSDK.DeviceTemplates.DSDK_Template_Facial);
            list.Add((int)DeviceSDK.DeviceTemplates.DSDK_Template_Facial_Ext);

            return list;
        }

        /// <summary>
        /// Returns 50 like Quasar; EnrollTemplateCount is not overridden here.
        /// </summary>
        public override int EnrollMinTemplateQuality()
        {
            return 50;
        }
    }
}
