/*
 * Describes the TorlaRel Quasar terminal: type, features, firmware pattern, display name and
 * enrollment settings, plus the metadata for editing its system parameters. The four Sys methods
 * key on the same parameter codes. SysParamName gives a label, SysParamValues gives the allowed
 * value and label pairs, SysRanges gives bounds for exactly the codes that have no pairs, and
 * SysIsReadOnly marks the one code that may not be changed. A code unknown to all four gets an
 * empty name, an empty list, null bounds and a writable flag.
 */
using System;
using System.Collections.Generic;

namespace TorlaRel
{
    internal class DeviceQuasar : AbstractDevice
    {
        public override DeviceSDK.DSDKTypes Type { get { return DeviceSDK.DSDKTypes.DSDK_Type_Torlarel_Quasar; } }

        public DeviceQuasar(IntPtr hlib, UInt32 hdevice) : base(hlib, hdevice)
        {
            // The capture group keeps the name and x.y.z version without the suffix, e.g.
            // "torlarel-quasar-2.0.1-full.bin" gives "torlarel-quasar-2.0.1".
            FirmwarePattern = "(torlarel-quasar-\\d+\\.\\d+\\.\\d+).*\\.bin";
        }

        /// <summary>
        /// GetSysParams and SetSysParams are listed, and the Sys methods below describe those
        /// parameters; features not listed, such as Diagnostic, ScanCard or SearchChildren, return
        /// false.
        /// </summary>
        public override bool HasFeature(Features feature)
        {
            switch (feature)
            {
                case Features.Connect:
                case Features.Init:
                case Features.Firmware:
                case Features.SetTime:
                case Features.Logs:
                case Features.GetSysParams:
                case Features.SetSysParams:
                case Features.Reset:
                case Features.LogCache:
                case Features.Schedule:
                case Features.User:
                case Features.BlockUser:
                case Features.GetNetworkConfig:
                case Features.SetNetworkConfig:
                case Features.Relay:
                case Features.ScanBiometric:
                case Features.SetIdentMode:
                case Features.UpdateFirmwareUrl:
                case Features.LocalChanges:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Fixed at 4 templates, where the PalmJet drivers use 6 and PVWM uses 2.
        /// </summary>
        public override int EnrollTemplateCount()
        {
            return 4;
        }

        protected override String DeviceName()
        {
            String baseName = "TorlaRel Quasar";
            // Only an exactly empty Address drops the suffix; Address "gate", Port 5005, Serial 77
            // gives "TorlaRel Quasar (gate:5005 sn:77)", and a null Address still takes the
            // formatted branch.
            return (Address == string.Empty) ? baseName : baseName + string.Format(" ({0}:{1} sn:{2})", Address, Port, Serial);
        }

        /// <summary>
        /// WSQ and the two facial formats only; Iris, which Quasar 7 also offers, is not in this
        /// list.
        /// </summary>
        public override List<int> SupportedTemplFormatList()
        {
            var list = new List<int>();

            list.Add((int)DeviceSDK.DeviceTemplates.DSDK_Template_WSQ);
            list.Add((int)DeviceSDK.DeviceTemplates.DSDK_Template_Facial);
            list.Add((int)DeviceSDK.DeviceTemplates.DSDK_Template_Facial_Ext);

            return list;
        }

        /// <summary>
        /// Returns 50, the same value as Quasar 7.
        /// </summary>
        public override int EnrollMinTemplateQuality()
        {
            return 50;
        }

        /// <summary>
        /// Only Search_Ident_Mode is read-only, yet SysParamValues still returns its value pairs,
        /// and every other code is writable.
        /// </summary>
        public override bool SysIsReadOnly(uint id)
        {
            switch (id)
            {
                case (uint)DeviceSDK.SysParamCodes.DSDK_SysParam_Search_Ident_Mode:
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Labels are mostly Russian and the Wiegand ones English; any code without a case gives
        /// string.Empty. Wiegand_Mode is labelled as channel 0 and Wiegand_Mode_2 as channel 1,
        /// while the other Wiegand codes end in _0 and _1, so keep this pairing when adding cases.
        /// </summary>
        public override string SysParamName(uint id)
        {
            switch (id)
            {
                case (uint)DeviceSDK.SysParamCodes.DSDK_SysParam_Reader_Mode:
                    return ("Режим работы");
                case (uint)DeviceSDK.SysParamCodes.DSDK_SysParam_Reader_Pincode_Length:
                    return ("Длина пин-кода");
                case (uint)DeviceSDK.SysParamCodes.DSDK_SysParam_Reader_Pincode:
                    return ("Пин-код");
                case (uint)DeviceSDK.SysParamCodes.DSDK_SysParam_Identification_Strictness:
                    return ("Уровень строгости идентификации");
                case (uint)DeviceSDK.SysParamCodes.DSDK_SysParam_Wiegand_Direction_0:
                    return ("Wiegand0 direction");
                case (uint)DeviceSDK.SysParamCodes.DSDK_SysParam_Wiegand_Mode:
                    return ("Wiegand0 mode");
                case (uint)DeviceSDK.SysParamCodes.DSDK_SysParam_Wiegand_Pulse_0:
                    return ("Wiegand0 pulse");
                case (uint)DeviceSDK.SysParamCodes.DSDK_SysParam_Wiegand_Interval_0:
                    return ("Wiegand0 interval");
                case (uint)DeviceSDK.SysParamCodes.DSDK_SysParam_Wiegand_Type_0:
                    return ("Wiegand0 type");
                case (uint)DeviceSDK.SysParamCodes.DSDK_SysParam_Wiegand_Direction_1:
                    return ("Wiegand1 direction");
                case (uint)DeviceSDK.SysParamCodes.DSDK_SysParam_Wiegand_Mode_2:
                    return ("Wiegand1 mode");
                case (uint)DeviceSDK.SysParamCodes.DSDK_SysParam_Wiegand_Pulse_1:
                    return ("Wiegand1 pulse");
                case (uint)DeviceSDK.SysParamCodes.DSDK_SysParam_Wiegand_Interval_1:
                    return ("Wiegand1 interval");
                case (uint)DeviceSDK.SysParamCodes.DSDK_SysParam_Wiegand_Type_1:
                    return ("Wiegand1 type");
                case (uint)DeviceSDK.SysParamCodes.DSDK_SysParam_Switch_Multiplexer:
                    return ("Номер реле");
                case (uint)DeviceSDK.SysParamCodes.DSDK_SysParam_Switch_Time:
                    return ("Время сработки реле");
                case (uint)DeviceSDK.SysParamCodes.DSDK_SysParam_Search_Ident_Mode:
                    return ("Режим идентификации");
                case (uint)DeviceSDK.SysParamCodes.DSDK_SysParam_Search_Ident_Direction:
                    return ("Направление прохода");
                case (uint)DeviceSDK.SysParamCodes.DSDK_SysParam_OpMath_Mode:
                    return ("Тип математики");
            }
            return string.Empty;
        }

        /// <summary>
        /// Builds a new list on each call. The codes with empty cases (pin-code length, pin-code,
        /// Wiegand pulse and interval, relay time) return an empty list, and exactly these have
        /// bounds in SysRanges; codes with no case also return an empty list but get no bounds.
        /// </summary>
        public override List<Tuple<int, string>> SysParamValues(uint id)
        {
            var list = new List<Tuple<int, string>>();
            switch (id)
            {
                // Values 0 to 6 run in sequence, then jump to 256 for the buttons-plus-office
                // mode; the stored value is that integer, not the entry's position in the list.
                case (uint)DeviceSDK.SysParamCodes.DSDK_SysParam_Reader_Mode:
                    {
                        list.Add(new Tuple<int, string>(0, "Идентификация по лицу"));
                        list.Add(new Tuple<int, string>(1, "Вход/выход по кнопкам"));
                        list.Add(new Tuple<int, string>(2, "RTLab"));
                        list.Add(new Tuple<int, string>(3, "Карта + лицо"));
                        list.Add(new Tuple<int, string>(4, "Rest"));
                        list.Add(new Tuple<int, string>(5, "Rest RT"));
                        list.Add(new Tuple<int, string>(6, "Rest BF"));
                        list.Add(new Tuple<int, string>(256, "Вход/выход по кнопкам + кабинет"));
                        break;
                    }
                case (uint)DeviceSDK.SysParamCodes.DSDK_SysParam_Reader_Pincode_Length:
                    {
                        break;
                    }
                case (uint)DeviceSDK.SysParamCodes.DSDK_SysParam_Reader_Pincode:
                    {
                        break;
                    }
                // The pairs are not ordered by strictness: 0 is medium, 1 raised, 2 high, 3
                // lowered and 4 low, so value order and strength order differ.
                case (uint)DeviceSDK.SysParamCodes.DSDK_SysParam_Identification_Strictness:
                    {
                        list.Add(new Tuple<int, string>(0, "Средний"));
                        list.Add(new Tuple<int, string>(1, "Повышенный"));
                        list.Add(new Tuple<int, string>(2, "Высокий"));
                        list.Add(new Tuple<int, string>(3, "Пониженный"));
                        list.Add(new Tuple<int, string>(4, "Низкий"));
                        break;
                    }
                // Both Wiegand channels share one list: 0 unset, 1 Out, 2 In.
                case (uint)DeviceSDK.SysParamCodes.DSDK_SysParam_Wiegand_Direction_0:
                case (uint)DeviceSDK.SysParamCodes.DSDK_SysParam_Wiegand_Direction_1:
                    {
                        list.Add(new Tuple<int, string>(0, "Не задан"));
                        list.Add(new Tuple<int, string>(1, "Out"));
                        list.Add(new Tuple<int, string>(2, "In"));
                        break;
                    }
                // Shared by both channels. Values are not in bit-length order: 8 is WIEGAND64 and
                // is added last, after 9, 10 and 11, so in insertion order 64 comes at the end
                // while its stored value is 8.
                case (uint)DeviceSDK.SysParamCodes.DSDK_SysParam_Wiegand_Mode:
                case (uint)DeviceSDK.SysParamCodes.DSDK_SysParam_Wiegand_Mode_2:
                    {
                        list.Add(new Tuple<int, string>(0, "Не задан"));
                        list.Add(new Tuple<int, string>(1, "WIEGAND26"));
                        list.Add(new Tuple<int, string>(2, "WIEGAND32"));
                        list.Add(new Tuple<int, string>(3, "WIEGAND34"));
                        list.Add(new Tuple<int, string>(4, "WIEGAND37"));
                        list.Add(new Tuple<int, string>(5, "WIEGAND40"));
                        list.Add(new Tuple<int, string>(6, "WIEGAND42"));
                        list.Add(new Tuple<int, string>(7, "WIEGAND48"));
                        list.Add(new Tuple<int, string>(9, "WIEGAND50"));
                        list.Add(new Tuple<int, string>(10, "WIEGAND56"));
                        list.Add(new Tuple<int, string>(11, "WIEGAND58"));
                        list.Add(new Tuple<int, string>(8, "WIEGAND64"));
                        break;
                    }
                case (uint)DeviceSDK.SysParamCodes.DSDK_SysParam_Wiegand_Pulse_0:
                case (uint)DeviceSDK.SysParamCodes.DSDK_SysParam_Wiegand_Pulse_1:
                    {
                        break;
                    }
                case (uint)DeviceSDK.SysParamCodes.DSDK_SysParam_Wiegand_Interval_0:
                case (uint)DeviceSDK.SysParamCodes.DSDK_SysParam_Wiegand_Interval_1:
                    {
                        break;
                    }
                case (uint)DeviceSDK.SysParamCodes.DSDK_SysParam_Wiegand_Type_0:
                case (uint)DeviceSDK.SysParamCodes.DSDK_SysParam_Wiegand_Type_1:
                    {
                        list.Add(new Tuple<int, string>(0, "CARD"));
                        list.Add(new Tuple<int, string>(1, "Torlarel ID"));
                        break;
                    }
                // 0 leaves the relay unset; 1 and 2 pick Relay1 or Relay2.
                case (uint)DeviceSDK.SysParamCodes.DSDK_SysParam_Switch_Multiplexer:
                    {
                        list.Add(new Tuple<int, string>(0, "Не задан"));
                        list.Add(new Tuple<int, string>(1, "Relay1"));
                        list.Add(new Tuple<int, string>(2, "Relay2"));
                        break;
                    }
                case (uint)DeviceSDK.SysParamCodes.DSDK_SysParam_Switch_Time:
                    {
                        break;
                    }
                // SysIsReadOnly marks this code read-only; the pairs still map 0 to local and 1 to
                // server.
                case (uint)DeviceSDK.SysParamCodes.DSDK_SysParam_Search_Ident_Mode:
                    {
                        list.Add(new Tuple<int, string>(0, "локальная"));
                        list.Add(new Tuple<int, string>(1, "серверная"));
                        break;
                    }
                case (uint)DeviceSDK.SysParamCodes.DSDK_SysParam_Search_Ident_Direction:
                    {
                        list.Add(new Tuple<int, string>(0, "не задано"));
                        list.Add(new Tuple<int, string>(1, "Вход"));
                        list.Add(new Tuple<int, string>(2, "Выход"));
                        break;
                    }
                case (uint)DeviceSDK.SysParamCodes.DSDK_SysParam_OpMath_Mode:
                    {
                        list.Add(new Tuple<int, string>(0, "TorlaRel"));
                        list.Add(new Tuple<int, string>(1, "3DiVi"));
                        break;
                    }
            }
            return list;
        }

        /// <summary>
        /// Returns a (minimum, maximum) pair only for the codes whose SysParamValues list is empty;
        /// for example, pin-code length takes 4 to 10 and the pin-code itself 0 to 99999999, which
        /// is at most eight digits.
        /// </summary>
        public override Tuple<int, int> SysRanges(uint id)
        {
            switch (id)
            {
                case (uint)DeviceSDK.SysParamCodes.DSDK_SysParam_Reader_Pincode_Length:
                    return new Tuple<int, int>(4, 10);
                case (uint)DeviceSDK.SysParamCodes.DSDK_SysParam_Reader_Pincode:
                    return new Tuple<int, int>(0, 99999999);
                // Pulse and interval of both Wiegand channels, and relay time, all share the range
                // 0 to 100000.
                case (uint)DeviceSDK.SysParamCodes.DSDK_SysParam_Wiegand_Pulse_0:
                case (uint)DeviceSDK.SysParamCodes.DSDK_SysParam_Wiegand_Pulse_1:
                    return new Tuple<int, int>(0, 100000);
                case (uint)DeviceSDK.SysParamCodes.DSDK_SysParam_Wiegand_Interval_0:
                case (uint)DeviceSDK.SysParamCodes.DSDK_SysParam_Wiegand_Interval_1:
                    return new Tuple<int, int>(0, 100000);
                case (uint)DeviceSDK.SysParamCodes.DSDK_SysParam_Switch_Time:
                    return new Tuple<int, int>(0, 100000);
            }
            // Every other code gets null, including all codes that have a value list.
            return null;
        }
    }
}
