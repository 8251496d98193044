/*
 * Describes the TorlaRel 5M device to the rest of the program by overriding AbstractDevice
 * members: its SDK type tag, firmware file-name pattern, feature whitelist, display name, template
 * format and quality, I/O event and output names, and per-parameter settings metadata. The four
 * settings members work as one table keyed by the same parameter id. SysParamName gives the label,
 * SysParamValues the selectable (value, label) pairs, SysRanges a numeric (lower, upper) pair, and
 * SysIsReadOnly whether the value may be changed. For a numeric parameter such as
 * DSDK_PARAM_LOCK_DURATION, SysParamValues returns an empty list and SysRanges returns (0, 255).
 * An id matched by none of the switches gets an empty label, an empty list, a null range and is
 * writable.
 */
using System;
using System.Collections.Generic;

namespace TorlaRel {
    /// <summary>
    /// Every override builds and returns a new object on each call; the only state the class sets
    /// itself is FirmwarePattern, assigned once in the constructor.
    /// </summary>
    class DeviceBS5M : AbstractDevice {
        /// <summary>
        /// A fixed tag for this class; it is returned without querying the connected hardware.
        /// </summary>
        public override DeviceSDK.DSDKTypes Type { get { return DeviceSDK.DSDKTypes.DSDK_Type_Torlarel_5M; } }
        /// <summary>
        /// Both handles go straight to the base constructor; unlike DeviceMini and DeviceRFID, this
        /// constructor does not read the serial number from the device.
        /// </summary>
        public DeviceBS5M(IntPtr hlib, uint hdevice)
            : base(hlib, hdevice) {
            // The first capture group takes the "TORLAREL_5M_V<major>.<minor>" prefix of a firmware
            // file name; anything may follow it up to the ".bin" extension.
            FirmwarePattern = @"(TORLAREL_5M_V\d+\.\d+).*\.bin";
        }

        /// <summary>
        /// A whitelist: any feature not named here, for example Schedule, FreePassMode or
        /// SearchChildren, falls to the default branch and is reported as unsupported.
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
                case Features.User: return true;
                case Features.BlockUser: return true;
                case Features.UpdateFirmware: return true;
                case Features.GetNetworkConfig: return true;
                case Features.SetNetworkConfig: return true;
                case Features.Relay: return true;
                case Features.ScanCard: return true;
                case Features.ScanBiometric: return true;

                default: return false;
            }
        }

        /// <summary>
        /// The comparison is against string.Empty, so only an empty Address gives the short name;
        /// with Address A, Port P and Serial S the result is "TorlaRel 5M (A:P sn:S)", and a null
        /// Address also takes the formatted branch.
        /// </summary>
        protected override string DeviceName() {
            string fullName = (Address == string.Empty
                ? "TorlaRel 5M"
                : string.Format("TorlaRel 5M ({0}:{1} sn:{2})", Address, Port, this.Serial)
            );
            return fullName;
        }

        /// <summary>
        /// Все поддерживаемые форматы шаблонов.
        /// Первый элемент: формат рекомендуемый для сохранения.
        /// </summary>
        public override List<int> SupportedTemplFormatList() {
            // The list holds exactly one entry, so 2001 is both the only accepted format and the
            // one recommended for saving.
            var list = new List<int>();
            list.Add(2001);
            return list;
        }

        public override int EnrollMinTemplateQuality() {
            // Minimum quality 75, the same as DeviceMini; the palm devices in this namespace use
            // 45.
            return 75;
        }
        /// <summary>
        /// Keys are the IOEvent values cast to int, and names come from IOUtil.EventName; the
        /// indexer assignment means a repeated event in the sequence overwrites its entry instead
        /// of throwing as Add would.
        /// </summary>
        public override Dictionary<int, string> GetIOEventsDictionary() {
            var result = new Dictionary<int, string>();
            foreach (DeviceSDK.IOEvent e in BS5MParams.SupportedIOEvents()) {
                result[(int)e] = IOUtil.EventName(e);
            }
            return result;
        }

        /// <summary>
        /// Built the same way as the event dictionary, from BS5MParams.SupportedIOOutputs and
        /// IOUtil.OutName, so a repeated output also just overwrites its key.
        /// </summary>
        public override Dictionary<int, string> GetIOOutsDictionary() {
            var result = new Dictionary<int, string>();
            foreach (DeviceSDK.IOOut o in BS5MParams.SupportedIOOutputs()) {
                result[(int)o] = IOUtil.OutName(o);
            }
            return result;
        }

        /// <summary>
        ///  Параметры доступные только для чтения
        /// </summary>
        public override bool SysIsReadOnly(uint id) {
            // Only DSDK_PARAM_SCAN_MODE is fixed. This matches SysParamValues, which lists a
            // single OFFLINE entry for that id; every other id, known or not, reports false.
            switch (id) {
                case (uint)SysParam.DSDK_PARAM_SCAN_MODE: return true;
            }
            return false;
        }

        /// <summary>
        /// Названия параметров устройства для вывода на экран.
        /// Специфичные параметры. Берутся из SettingsForm.cs
        /// </summary>
        public override string SysParamName(uint id) {
            // The label text is what identifies a parameter for display; ids are compared after
            // casting each SysParam member to uint, so the id passed in must use the same
            // numbering as the SysParam enum.
            switch (id) {
                case (uint)SysParam.DSDK_PARAM_TEST_MODE: return "Тип идентификатора";
                case (uint)SysParam.DSDK_PARAM_SCAN_MODE: return "Режим работы";
                case (uint)SysParam.DSDK_PARAM_SENSOR_TYPE: return "Тип сканера";
                case (uint)SysParam.DSDK_PARAM_BIO_LEVEL: return "Точность распознавания";
                case (uint)SysParam.DSDK_PARAM_TURN_ANGLE: return "Допустимый угол поворота пальца";
                case (uint)SysParam.DSDK_PARAM_MATH_MODE: return "Скорость распознавания";
                case (uint)SysParam.DSDK_PARAM_NO_OF_TRIES_BEF_LOCK: return "Количество попыток взлома";
                case (uint)SysParam.DSDK_PARAM_LOCK_DURATION: return "Таймер блокировки при взломе";
                case (uint)SysParam.DSDK_PARAM_DETECT_TAMPERING: return "Контроль вскрытия корпуса";
                case (uint)SysParam.DSDK_PARAM_CARD_MODE: return "Встроенный считыватель карт";

                case (uint)SysParam.DSDK_PARAM_MONITORING_ACCESS: return "Подтверждение идентификации из мониторинга";
                case (uint)SysParam.DSDK_PARAM_INOUT: return "Направление прохода";
                case (uint)SysParam.DSDK_PARAM_SENSOR_SENSE: return "Чувствительность сенсора";
                case (uint)SysParam.DSDK_PARAM_WIEGAND_MODE: return "Режим Wiegand выхода";
                case (uint)SysParam.DSDK_PARAM_BYPASS_MODE: return "Режим bypass";
                case (uint)SysParam.DSDK_PARAM_POWER_SAVE_WAIT: return "Таймер выходного реле";
                case (uint)SysParam.DSDK_PARAM_TRIGGER_MODE: return "Режим триггера";
                case (uint)SysParam.DSDK_PARAM_ALARM_MODE: return "Режим блокировки из мониторинга";

                // NCF2
                case (uint)SysParam.DSDK_PARAM_RELAY: return "Реле";
                // DSDK_PARAM_RELAY_TIMEOUT has a label here but no choices in SysParamValues; its
                // bounds come only from SysRanges, which gives (0, 65535).
                case (uint)SysParam.DSDK_PARAM_RELAY_TIMEOUT: return "Таймер кнопки реле";
                case (uint)SysParam.DSDK_PARAM_ACTIVE_STATE: return "Активное состояние";
                case (uint)SysParam.DSDK_PARAM_RELAY_UNLOCK_MODE: return "Режим разблокировки выходного реле";
                case (uint)SysParam.DSDK_PARAM_TIME_SENSOR: return "Учет рабочего времени по датчику";
                case (uint)SysParam.DSDK_PARAM_ALARM: return "Генерация события \"Взлом двери\"";

                // Нестандартная характеристика: доступ по карте
                case (uint)SysParam.DSDK_PARAM_CARD_ID_LENGTH: return "Длина номера карты";
                // The card-address and card-code parameters are entered as numbers.
                // CARD_ID_ADDRESS has range (0, 65535), while CARD_CODE has neither choices nor a
                // range.
                case (uint)SysParam.DSDK_PARAM_CARD_ID_ADDRESS: return "Адрес ID в памяти карты";
                case (uint)SysParam.DSDK_PARAM_CARD_CODE: return "Код авторизации карты";
                case (uint)SysParam.DSDK_PARAM_ACCESS_WITHOUT_FINGER: return "Пропускать пользователей без отпечатков";
                // Экраны
                case (uint)SysParam.DSDK_PARAM_ADMIN_PASSWORD: return "Пароль администратора";
                case (uint)SysParam.DSDK_PARAM_DINPUT_MODE: return "Режим работы дискретного входа";
                case (uint)SysParam.DSDK_PARAM_WAITING_TIMEOUT: return "Время ожидания подтверждения";
                // The DSDK_PARAM_SDK_VER_MAJOR and DSDK_PARAM_SDK_VER_MINOR ids carry the
                // data-representation and inversion labels here. Their choice lists in
                // SysParamValues match these labels (BigEndian/LittleEndian and off/on).
                case (uint)SysParam.DSDK_PARAM_SDK_VER_MAJOR: return "Представление данных";
                case (uint)SysParam.DSDK_PARAM_SDK_VER_MINOR: return "Инверсия";
            }
            // Unknown ids yield an empty label rather than an exception, so callers must treat an
            // empty string as "no name".
            return string.Empty;
        }
        /// <summary>
        /// Each pair holds the enum member cast to int as the stored value and a display label, in
        /// the order added. An empty list means the id has no fixed choices: either a numeric
        /// parameter bounded by SysRanges or an id this class does not handle.
        /// </summary>
        public override List<Tuple<int, string>> SysParamValues(uint id) {
            var li = new List<Tuple<int, string>>();
            switch (id) {
                case (uint)SysParam.DSDK_PARAM_TEST_MODE:
                    li.Add(new Tuple<int, string>((int)IdentifyMode.PASShandOrCARD, "Отпечаток или карта"));
                    li.Add(new Tuple<int, string>((int)IdentifyMode.PASShandAndCARD, "Карта + отпечаток"));
                    break;
                // A single choice is offered, consistent with SysIsReadOnly reporting this id as
                // not editable.
                case (uint)SysParam.DSDK_PARAM_SCAN_MODE:
                    li.Add(new Tuple<int, string>((int)Workmodel.OFFLINE, "Автономный режим"));
                    break;
                case (uint)SysParam.DSDK_PARAM_SENSOR_TYPE:
                    li.Add(new Tuple<int, string>((int)ScannerType.AS_UNKNOWT, "Сканер не определен"));
                    li.Add(new Tuple<int, string>((int)ScannerType.AS_CAPACITY, "Емкостной"));
                    li.Add(new Tuple<int, string>((int)ScannerType.AS_OPTICAL, "Оптический"));
                    break;
                case (uint)SysParam.DSDK_PARAM_BIO_LEVEL:
                    // Five fixed ratio settings run from 1/10,000 to 1/100,000,000, followed by
                    // three automatic modes labelled normal, strict and strictest.
                    li.Add(new Tuple<int, string>((int)BioLevel.FAR_1by10K, "1/10,000"));
                    li.Add(new Tuple<int, string>((int)BioLevel.FAR_1by100K, "1/100,000"));
                    li.Add(new Tuple<int, string>((int)BioLevel.FAR_1by1M, "1/1,000,000"));
                    li.Add(new Tuple<int, string>((int)BioLevel.FAR_1by10M, "1/10,000,000"));
                    li.Add(new Tuple<int, string>((int)BioLevel.FAR_1by100M, "1/100,000,000"));
                    li.Add(new Tuple<int, string>((int)BioLevel.Auto0, "Авто. Нормальный режим"));
                    li.Add(new Tuple<int, string>((int)BioLevel.Auto1, "Авто. Строгий режим"));
                    li.Add(new Tuple<int, string>((int)BioLevel.Auto2, "Авто. Строжайший режим"));
                    break;
                case (uint)SysParam.DSDK_PARAM_TURN_ANGLE:
                    // The enum member names do not match the labels: ANGLE_90 is shown as 15°, and
                    // each following member adds 15°, up to ANGLE_540 shown as 90°.
                    li.Add(new Tuple<int, string>((int)RotateSensitivy.ANGLE_90, "15°"));
                    li.Add(new Tuple<int, string>((int)RotateSensitivy.ANGLE_180, "30°"));
                    li.Add(new Tuple<int, string>((int)RotateSensitivy.ANGLE_270, "45°"));
                    li.Add(new Tuple<int, string>((int)RotateSensitivy.ANGLE_360, "60°"));
                    li.Add(new Tuple<int, string>((int)RotateSensitivy.ANGLE_450, "75°"));
                    li.Add(new Tuple<int, string>((int)RotateSensitivy.ANGLE_540, "90°"));
                    break;
                case (uint)SysParam.DSDK_PARAM_MATH_MODE:
                    li.Add(new Tuple<int, string>((int)MathMode.USE_NORMAL, "Normal"));
                    li.Add(new Tuple<int, string>((int)MathMode.USE_FAST_1, "Fast Mode 1"));
                    li.Add(new Tuple<int, string>((int)MathMode.USE_FAST_2, "Fast Mode 2"));
                    li.Add(new Tuple<int, string>((int)MathMode.USE_FAST_3, "Fast Mode 3"));
                    li.Add(new Tuple<int, string>((int)MathMode.USE_FAST_4, "Fast Mode 4"));
                    li.Add(new Tuple<int, string>((int)MathMode.USE_FAST_5, "Fast Mode 5"));
                    li.Add(new Tuple<int, string>((int)MathMode.USE_AUTO, "Auto"));
                    break;
                // No choice list; SysRanges bounds this id to (0, 255), as does the bracket note.
                case (uint)SysParam.DSDK_PARAM_NO_OF_TRIES_BEF_LOCK:
                    // [0..255]
                    break;
                // Also numeric with bounds (0, 255) from SysRanges.
                case (uint)SysParam.DSDK_PARAM_LOCK_DURATION:
                    // [0..255]
                    break;
                case (uint)SysParam.DSDK_PARAM_DETECT_TAMPERING:
                    li.Add(new Tuple<int, string>((int)TypeYesNo.NO, "Откл."));
                    li.Add(new Tuple<int, string>((int)TypeYesNo.YES, "Вкл."));
                    break;
                case (uint)SysParam.DSDK_PARAM_CARD_MODE:
                    li.Add(new Tuple<int, string>((int)CardMode.CARD_EM_HID, "Чтение ID карты"));
                    li.Add(new Tuple<int, string>((int)CardMode.CARD_OFF, "Отключен"));
                    li.Add(new Tuple<int, string>((int)CardMode.CARD_MF_UID, "Чтение КАВА UID"));
                    li.Add(new Tuple<int, string>((int)CardMode.CARD_ID, "Чтение ID из памяти"));
                    li.Add(new Tuple<int, string>((int)CardMode.CARD_DATA, "Чтение данных из памяти"));
                    break;
                case (uint)SysParam.DSDK_PARAM_MONITORING_ACCESS:
                    li.Add(new Tuple<int, string>((int)TypeYesNo.NO, "Откл."));
                    li.Add(new Tuple<int, string>((int)TypeYesNo.YES, "Вкл."));
                    break;
                case (uint)SysParam.DSDK_PARAM_INOUT:
                    li.Add(new Tuple<int, string>((int)DIOMode.NODIRECTION, "Не назначено"));
                    li.Add(new Tuple<int, string>((int)DIOMode.DIN1_Passage, "Вход"));
                    li.Add(new Tuple<int, string>((int)DIOMode.DIN2_Passage, "Выход"));
                    break;
                case (uint)SysParam.DSDK_PARAM_SENSOR_SENSE:
                    li.Add(new Tuple<int, string>((int)IrLevel.ONE, "Низкая"));
                    li.Add(new Tuple<int, string>((int)IrLevel.TWO, "Средняя"));
                    li.Add(new Tuple<int, string>((int)IrLevel.THREE, "Высокая"));
                    break;
                case (uint)SysParam.DSDK_PARAM_WIEGAND_MODE:
                    li.Add(new Tuple<int, string>((int)WiegandMode.NONE_INTERFACE, "Не используется"));
                    li.Add(new Tuple<int, string>((int)WiegandMode.WGND26, "Wiegand-26 (W/P)"));
                    li.Add(new Tuple<int, string>((int)WiegandMode.WGND32, "Wiegand-32"));
                    li.Add(new Tuple<int, string>((int)WiegandMode.WGND58, "Wiegand-58"));
                    break;
                case (uint)SysParam.DSDK_PARAM_BYPASS_MODE:
                    li.Add(new Tuple<int, string>((int)TypeOffOn.OFF, "Выкл."));
                    li.Add(new Tuple<int, string>((int)TypeOffOn.ON, "Вкл."));
                    break;
                // No choice list; SysRanges bounds this id to (0, 65535).
                case (uint)SysParam.DSDK_PARAM_POWER_SAVE_WAIT:
                    break;
                case (uint)SysParam.DSDK_PARAM_TRIGGER_MODE:
                    li.Add(new Tuple<int, string>((int)TypeYesNo.NO, "Откл."));
                    li.Add(new Tuple<int, string>((int)TypeYesNo.YES, "Вкл."));
                    break;
                case (uint)SysParam.DSDK_PARAM_ALARM_MODE:
                    li.Add(new Tuple<int, string>((int)AlarmMode.ALARM_AUTO, "По таймеру"));
                    li.Add(new Tuple<int, string>((int)AlarmMode.ALARM_HAND, "Ручной"));
                    break;
                case (uint)SysParam.DSDK_PARAM_RELAY:
                    li.Add(new Tuple<int, string>((int)RelayNo.ONBOARD, "Реле бортовое"));
                    li.Add(new Tuple<int, string>((int)RelayNo.RELAY1, "Реле №1 БУР"));
                    li.Add(new Tuple<int, string>((int)RelayNo.RELAY2, "Реле №2 БУР"));
                    break;
                // Numeric, bounded (0, 65535) by SysRanges.
                case (uint)SysParam.DSDK_PARAM_RELAY_TIMEOUT:
                    break;
                case (uint)SysParam.DSDK_PARAM_ACTIVE_STATE:
                    li.Add(new Tuple<int, string>((int)ActiveState.HIGH_LEVEL, "Высокий уровень"));
                    li.Add(new Tuple<int, string>((int)ActiveState.LOW_LEVEL, "Низкий уровень"));
                    break;
                case (uint)SysParam.DSDK_PARAM_RELAY_UNLOCK_MODE:
                    li.Add(new Tuple<int, string>((int)RelayUnlockMode.ON_OPEN_DOOR, "По открыванию двери"));
                    li.Add(new Tuple<int, string>((int)RelayUnlockMode.ON_CLOSE_DOOR, "По закрыванию двери"));
                    break;
                case (uint)SysParam.DSDK_PARAM_TIME_SENSOR:
                    li.Add(new Tuple<int, string>((int)TypeYesNo.NO, "Нет"));
                    li.Add(new Tuple<int, string>((int)TypeYesNo.YES, "Да"));
                    break;
                case (uint)SysParam.DSDK_PARAM_ALARM:
                    li.Add(new Tuple<int, string>((int)TypeYesNo.NO, "Нет"));
                    li.Add(new Tuple<int, string>((int)TypeYesNo.YES, "Да"));
                    break;
                case (uint)SysParam.DSDK_PARAM_CARD_ID_LENGTH:
                    li.Add(new Tuple<int, string>((int)CardIdLength.LEN_32, "32 бита"));
                    li.Add(new Tuple<int, string>((int)CardIdLength.LEN_24, "24 бита"));
                    break;
                // Both ids return an empty list; only CARD_ID_ADDRESS gets a range from SysRanges.
                case (uint)SysParam.DSDK_PARAM_CARD_ID_ADDRESS: break;
                case (uint)SysParam.DSDK_PARAM_CARD_CODE: break;
                case (uint)SysParam.DSDK_PARAM_ACCESS_WITHOUT_FINGER:
                    li.Add(new Tuple<int, string>((int)AccessWoFinger.NO, "Нет"));
                    li.Add(new Tuple<int, string>((int)AccessWoFinger.YES, "Да"));
                    break;
                // The password is numeric, with SysRanges giving (0, 999999999), a nine-digit
                // maximum that still fits in an int.
                case (uint)SysParam.DSDK_PARAM_ADMIN_PASSWORD: break;
                case (uint)SysParam.DSDK_PARAM_DINPUT_MODE:
                    li.Add(new Tuple<int, string>((int)DInputMode.OFF, "Отключен"));
                    li.Add(new Tuple<int, string>((int)DInputMode.BUTTON_OPEN_DOOR, "Кнопка управления реле"));
                    li.Add(new Tuple<int, string>((int)DInputMode.PASSAGE_SENSOR, "Датчик прохода"));
                    li.Add(new Tuple<int, string>((int)DInputMode.ALARM_SENSOR, "Датчик тревоги"));
                    break;
                // Numeric, bounded (0, 65535) by SysRanges.
                case (uint)SysParam.DSDK_PARAM_WAITING_TIMEOUT: break;
                // The value stored for this id is a DataRepresentation member, not a version
                // number.
                case (uint)SysParam.DSDK_PARAM_SDK_VER_MAJOR:
                    li.Add(new Tuple<int, string>((int)DataRepresentation.BigEndian, "BigEndian"));
                    li.Add(new Tuple<int, string>((int)DataRepresentation.LittleEndian, "LittleEndian"));
                    break;
                case (uint)SysParam.DSDK_PARAM_SDK_VER_MINOR:
                    li.Add(new Tuple<int, string>((int)TypeOffOn.OFF, "Откл."));
                    li.Add(new Tuple<int, string>((int)TypeOffOn.ON, "Вкл."));
                    break;
            }
            // Ids not listed in the switch also reach this line and return an empty list.
            return li;
        }

        /// <summary>
        /// Returns a (lower, upper) pair only for ids taking a free number. Ids with choice lists
        /// and unknown ids get null. For example, DSDK_PARAM_LOCK_DURATION gives (0, 255).
        /// </summary>
        public override Tuple<int, int> SysRanges(uint id) {
            switch (id) {
                case (uint)SysParam.DSDK_PARAM_NO_OF_TRIES_BEF_LOCK: return new Tuple<int, int>(0, 255);
                case (uint)SysParam.DSDK_PARAM_LOCK_DURATION: return new Tuple<int, int>(0, 255);

                // NCF2
                case (uint)SysParam.DSDK_PARAM_POWER_SAVE_WAIT: return new Tuple<int, int>(0, 65535);
                case (uint)SysParam.DSDK_PARAM_RELAY_TIMEOUT: return new Tuple<int, int>(0, 65535);

                // Нестандартная характеристика: доступ по карте
                case (uint)SysParam.DSDK_PARAM_CARD_ID_ADDRESS: return new Tuple<int, int>(0, 65535);
                // CARD_CODE breaks out of the switch and so returns null like an unknown id,
                // leaving it with no choices and no bounds.
                case (uint)SysParam.DSDK_PARAM_CARD_CODE: break;
                // Экраны
                case (uint)SysParam.DSDK_PARAM_ADMIN_PASSWORD: return new Tuple<int, int>(0, 999999999);
                // The same upper bound of 65535 as the other timer-like ids POWER_SAVE_WAIT and
                // RELAY_TIMEOUT.
                case (uint)SysParam.DSDK_PARAM_WAITING_TIMEOUT: return new Tuple<int, int>(0, 65535);
            }
            // A null result means no range is defined for this id on this device.
            return null;
        }
    }
}
