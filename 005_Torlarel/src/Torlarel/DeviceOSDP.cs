using System;
using System.Collections.Generic;

namespace TorlaRel
{
    /// <summary>
    /// Driver for the OSDP reader, addressed by serial and with a single configurable setting.
    /// </summary>
    internal class DeviceOSDP : AbstractDevice
    {
        public override DeviceSDK.DSDKTypes Type { get { return DeviceSDK.DSDKTypes.DSDK_Type_Torlarel_OSDP; } }

        public DeviceOSDP(IntPtr hlib, UInt32 hdevice) : base(hlib, hdevice)
        {
            uint serial = 0;
            // The SDK result is ignored; if it fails, Serial stays 0 and the name has no serial.
            DeviceSDK.dsdk_get_serial(hlib, hdevice, out serial);
            Serial = serial;
        }

        public override bool HasFeature(Features feature)
        {
            switch (feature)
            {
                case Features.Firmware:
                case Features.GetSysParams:
                case Features.SetSysParams:
                case Features.Relay:
                case Features.ScanCard:
                    return true;
            }
            return false;
        }


        protected override String DeviceName()
        {
            String baseName = "TorlaRel OSDP";
            // A zero serial is treated as unknown and left out of the name.
            return (Serial != 0) ? baseName + " sn:" + Serial : baseName;
        }

        /// <summary>
        /// Только для чтения параметры, в интерфейсе будет показано значение, но без возможности его возможности поменять
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public override bool SysIsReadOnly(uint id)
        {
            // Every parameter of this model may be edited.
            return false;
        }

        /// <summary>
        /// Возвращает имя параметра в удобочитаемом формате
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public override string SysParamName(uint id)
        {
            // The Pincode_Length code is used here for the pass direction, so the label and
            // choices describe direction, not PIN length.
            switch (id)
            {
                // This case uses an int cast where the other files use uint; the value compared is
                // the same.
                case (int)DeviceSDK.SysParamCodes.DSDK_SysParam_Reader_Pincode_Length:
                    return ("Направление прохода");
            }
            return string.Empty;
        }


        /// <summary>
        /// Возвращает список значений для параметра
        /// Если вернет пустоту - интерфейс выведет TextBox для ввода вручную. 
        /// Если вернет список строк - будет комбобокс с вариантами выбора
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public override List<Tuple<int, string>> SysParamValues(uint id)
        {
            var list = new List<Tuple<int, string>>();
            switch (id)
            {
                // 0 means unset, 1 means entry and 2 means exit.
                case (uint)DeviceSDK.SysParamCodes.DSDK_SysParam_Reader_Pincode_Length:
                    {
                        list.Add(new Tuple<int, string>(0, "Не назначено"));
                        list.Add(new Tuple<int, string>(1, "Вход"));
                        list.Add(new Tuple<int, string>(2, "Выход"));
                        break;
                    }
            }
            return list;
        }
        /// <summary>
        /// Возвращает диапазон для внесения значений в TextBox
        /// Работает, только если SysParamValues вернет пустоту (не будет выпадающего списка)
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public override Tuple<int, int> SysRanges(uint id)
        {
            // No ranges, so no parameter of this model is bounded when typed in.
            return null;
        }
    }
}
