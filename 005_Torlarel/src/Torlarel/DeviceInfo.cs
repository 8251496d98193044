/*
 * Wraps one DSDK_DEVICE record, such as those DeviceManager.Search collects, and turns it into a
 * one-line description for display. The record is set once in the constructor and only read
 * afterwards. ToString joins a readable type label with the record's address, port and serial.
 */
using System;

namespace TorlaRel
{
    /// <summary>
    /// Данные об устройстве. Как правило о контроллере...
    /// </summary>
    public class DeviceInfo
    {
        public DeviceSDK.DSDK_DEVICE Device { get; private set; }

        public DeviceInfo(DeviceSDK.DSDK_DEVICE device)
        {
            Device = device;
        }

        public override string ToString()
        {
            // A Quasar at addr "gate", port 5005, serial 77 prints "Torlarel Quasar gate:5005
            // sn:77".
            return string.Format("{0} {1}:{2} sn:{3}", TypeToString(Device.type), Device.addr, Device.port, Device.serial);
        }

        /// <summary>
        /// Returns the label as object, which string.Format accepts directly. Types without a case
        /// here, such as OSDP, PalmJet 2 and RM-21, fall through to "Unknown".
        /// </summary>
        private object TypeToString(DeviceSDK.DSDKTypes type)
        {
            switch (type)
            {
                case DeviceSDK.DSDKTypes.DSDK_Type_Torlarel_4:
                    return "Torlarel 4";
                case DeviceSDK.DSDKTypes.DSDK_Type_Torlarel_5M:
                    return "Torlarel 5M";
                case DeviceSDK.DSDKTypes.DSDK_Type_Torlarel_IS:
                    return "Torlarel IS";
                case DeviceSDK.DSDKTypes.DSDK_Type_Torlarel_Mini:
                    return "Torlarel Mini";
                case DeviceSDK.DSDKTypes.DSDK_Type_Torlarel_ProxE:
                    return "Torlarel ProxE";
                case DeviceSDK.DSDKTypes.DSDK_Type_Torlarel_PVWM:
                    return "Torlarel PV-WM";
                // PV-WTC still gets a label, marked obsolete, while DeviceFactory returns no
                // driver for this type.
                case DeviceSDK.DSDKTypes.DSDK_Type_Torlarel_PVWTC:
                    return "Torlarel PV-WTC (Obsolete)";
                case DeviceSDK.DSDKTypes.DSDK_Type_Torlarel_PVWTC2:
                    return "Torlarel PV-WTC2";
                case DeviceSDK.DSDKTypes.DSDK_Type_Torlarel_Quasar:
                    return "Torlarel Quasar";
                case DeviceSDK.DSDKTypes.DSDK_Type_Torlarel_RFID:
                    return "Torlarel RFID";
                case DeviceSDK.DSDKTypes.DSDK_Type_Torlarel_UniPass2:
                    return "Torlarel UniPass2";
                case DeviceSDK.DSDKTypes.DSDK_Type_Torlarel_WTC2:
                    return "Torlarel WTC2";
                case DeviceSDK.DSDKTypes.DSDK_Type_Torlarel_UniPass_Pro:
                    return "Torlarel UniPass Pro";
                case DeviceSDK.DSDKTypes.DSDK_Type_Torlarel_PJ:
                    return "Torlarel PalmJet";
                case DeviceSDK.DSDKTypes.DSDK_Type_Torlarel_Quasar_7:
                    return "Torlarel Quasar 7";
                case DeviceSDK.DSDKTypes.DSDK_Type_Torlarel_UniPass_Pro_2:
                    return "Torlarel UniPass Pro 2";
                case DeviceSDK.DSDKTypes.DSDK_Type_Torlarel_KeyPass:
                    return "Torlarel KeyPass";
            }
            return "Unknown";
        }
    }
}
