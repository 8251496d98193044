/*
 * Maps a device type reported by the library to the driver class that handles it, passing the
 * library handle and device handle through unchanged. Each call builds a new driver object, so two
 * calls for the same handle give two separate instances. The PVWTC type and any type without a
 * case give null, which callers have to check before use. For the PVWM, PalmJet, PalmJet 2, OSDP
 * and RM-21 drivers, the constructor itself calls dsdk_get_serial on the handles, so creating them
 * already talks to the library.
 */
using System;

namespace TorlaRel
{
    /// <summary>
    /// Фабрика создает экземпляры объектов для работы с контроллерами.
    /// </summary>
    public class DeviceFactory
    {
        /// <summary>
        /// Создание архитектурно-специфичного устройства по его типу
        /// </summary>
        /// <param name="type">Тип устройства</param>
        /// <param name="hlib"></param>
        /// <param name="hdev"></param>
        static public AbstractDevice CreateDevice(DeviceSDK.DSDKTypes type, IntPtr hlib, UInt32 hdev)
        {
            // Each case returns at once, so nothing falls through; a type that matches no case
            // drops out to the null return after the switch.
            switch (type)
            {
                case DeviceSDK.DSDKTypes.DSDK_Type_Torlarel_4:
                    return new DeviceBS4(hlib, hdev);
                case DeviceSDK.DSDKTypes.DSDK_Type_Torlarel_5M:
                    return new DeviceBS5M(hlib, hdev);
                case DeviceSDK.DSDKTypes.DSDK_Type_Torlarel_ProxE:
                    return new DeviceProxE(hlib, hdev);
                // PVWTC is matched by name yet yields the same null as an unknown type, so no
                // driver object exists for it.
                case DeviceSDK.DSDKTypes.DSDK_Type_Torlarel_PVWTC:
                    return null;
                case DeviceSDK.DSDKTypes.DSDK_Type_Torlarel_PVWTC2:
                    return new DevicePVWTC2(hlib, hdev);
                case DeviceSDK.DSDKTypes.DSDK_Type_Torlarel_Quasar:
                    return new DeviceQuasar(hlib, hdev);
                case DeviceSDK.DSDKTypes.DSDK_Type_Torlarel_UniPass2:
                    return new DeviceUniPass2(hlib, hdev);
                case DeviceSDK.DSDKTypes.DSDK_Type_Torlarel_WTC2:
                    return new DeviceWTC2(hlib, hdev);
                case DeviceSDK.DSDKTypes.DSDK_Type_Torlarel_IS:
                    return new DeviceBIS(hlib, hdev);
                case DeviceSDK.DSDKTypes.DSDK_Type_Torlarel_UniPass_Pro:
                    return new DeviceUniPassPro(hlib, hdev);
                case DeviceSDK.DSDKTypes.DSDK_Type_Torlarel_Quasar_7:
                    return new DeviceQuasar7(hlib, hdev);
                case DeviceSDK.DSDKTypes.DSDK_Type_Torlarel_UniPass_Pro_2:
                    return new DeviceUniPassPro2(hlib, hdev);
                case DeviceSDK.DSDKTypes.DSDK_Type_Torlarel_KeyPass:
                    return new DeviceKeyPass(hlib, hdev);
                case DeviceSDK.DSDKTypes.DSDK_Type_Torlarel_Mini:
                    return new DeviceMini(hlib, hdev);
                case DeviceSDK.DSDKTypes.DSDK_Type_Torlarel_RFID:
                    return new DeviceRFID(hlib, hdev);
                case DeviceSDK.DSDKTypes.DSDK_Type_Torlarel_PVWM:
                    return new DevicePVWM(hlib, hdev);
                case DeviceSDK.DSDKTypes.DSDK_Type_Torlarel_PJ:
                    return new DevicePalmJet(hlib, hdev);
                case DeviceSDK.DSDKTypes.DSDK_Type_Torlarel_PJ_2:
                    return new DevicePalmJet2(hlib, hdev);
                case DeviceSDK.DSDKTypes.DSDK_Type_Torlarel_OSDP:
                    return new DeviceOSDP(hlib, hdev);
                case DeviceSDK.DSDKTypes.DSDK_Type_Torlarel_RM_21:
                    return new DeviceRM21(hlib, hdev);
            }
            // Reached for any DSDKTypes value not handled above, including integers cast to the
            // enum.
            return null;
        }
    }
}
