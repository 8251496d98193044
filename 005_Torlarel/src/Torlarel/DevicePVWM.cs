/*
 * Describes the PVWM reader: it is marked connected as soon as it is built, reads its serial from
 * the library through dsdk_get_serial, and reports a feature set of logs, parameter reading,
 * relay, and card and biometric scanning.
 */
using System;
using System.Collections.Generic;

namespace TorlaRel
{
    internal class DevicePVWM : AbstractDevice
    {
        public DevicePVWM(IntPtr hlib, UInt32 hdevice) : base(hlib, hdevice)
        {
            // Set on creation; HasFeature lists no Connect, and the Disconnect override below does
            // nothing but return true, so it never resets this flag.
            IsConnected = true;
            uint serial = 0;
            DeviceSDK.dsdk_get_serial(hlib, hdevice, out serial);
            Serial = serial;
        }

        public override bool Disconnect()
        {
            return true;
        }

        public override bool HasFeature( Features feature)
        {
            switch( feature)
            {
                case Features.Logs:
                case Features.GetSysParams:
                case Features.Relay:
                case Features.ScanCard:
                case Features.ScanBiometric:
                case Features.IdentifyCard:
                    return true;
            }
            return false;
        }

        public override DeviceSDK.DSDKTypes Type { get { return DeviceSDK.DSDKTypes.DSDK_Type_Torlarel_PVWM; } }

        protected override String DeviceName()
        {
            String baseName = "TorlaRel PVWM";
            // The name carries the serial only when Address is not empty, e.g. "TorlaRel PVWM
            // (1234)".
            return (Address == string.Empty) ? baseName : baseName + string.Format(" ({0})", Serial);
        }

        public override List<int> SupportedTemplFormatList()
        {
            var list = new List<int>();
            // Only the raw format value 2 is offered.
            list.Add(2);
            return list;
        }

        /// <summary>
        /// Fixed at 45, lower than the 50 or 65 the other drivers here return.
        /// </summary>
        public override int EnrollMinTemplateQuality()
        {
            return 45;
        }

        /// <summary>
        /// Fixed at 2 templates per enrollment.
        /// </summary>
        public override int EnrollTemplateCount()
        {
            return 2;
        }
    }
}
