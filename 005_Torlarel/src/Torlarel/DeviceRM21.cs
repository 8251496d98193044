/*
 *
 * Данные об устройствах, с которыями работает библиотека.
 *
 */

using System;

namespace TorlaRel
{
    /// <summary>
    /// Терминалы RM-21
    /// </summary>
    internal class DeviceRM21 : AbstractDevice
    {
        public override DeviceSDK.DSDKTypes Type { get { return DeviceSDK.DSDKTypes.DSDK_Type_Torlarel_RM_21; } }

        /// <summary>
        /// The serial is read once through dsdk_get_serial and kept for DeviceName.
        /// </summary>
        public DeviceRM21(System.IntPtr hlib, uint hdevice) : base(hlib, hdevice)
        {
            uint serial = 0;
            DeviceSDK.dsdk_get_serial(hlib, hdevice, out serial);
            Serial = serial;
        }

        /// <summary>
        /// Reports no feature at all, whatever is asked.
        /// </summary>
        public override bool HasFeature(Features feature)
        {
            return false;
        }
        
        protected override String DeviceName()
        {
            String baseName = "TorlaRel RM-21";
            // Serial 0 gives just "TorlaRel RM-21"; serial 512 gives "TorlaRel RM-21 sn:512".
            return (Serial != 0) ? baseName + " sn:" + Serial : baseName;
        }
    }

}
