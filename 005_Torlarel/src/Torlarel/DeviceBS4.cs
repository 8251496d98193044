/*
 * Describes the TorlaRel 4 model on top of AbstractDevice by answering the base class's questions
 * with constants: device type, firmware file name pattern, supported features, template format,
 * minimum enrollment quality and the IO event and output name maps. The system parameter methods
 * share one numeric id space. SysParamName gives the label, SysParamValues the allowed choices,
 * SysRanges the numeric bounds and SysIsReadOnly whether the choices may be written. For every
 * named id from 0 to 37, exactly one of SysParamValues and SysRanges gives data; the other gives
 * an empty list or null. Unknown ids yield string.Empty, an empty list, null and false
 * respectively.
 */
using System;
using System.Collections.Generic;

namespace TorlaRel
{
    /// <summary>
    /// Declares no fields of its own. Every answer is rebuilt from constants on each call, and
    /// Address, Port and Serial are inherited rather than declared here.
    /// </summary>
    class DeviceBS4 : AbstractDevice
    {
        /// <summary>
        /// Passes both handles unchanged to the base constructor. FirmwarePattern is assigned only
        /// after that constructor has run.
        /// </summary>
        public DeviceBS4(IntPtr hlib, uint hdevice) : base(hlib,  hdevice)
        {
	        // Group 1 of the pattern captures the firmware name without the trailing text and the
	        // .bin extension. For "TORLAREL4_2_15b_full.bin", group 1 is "TORLAREL4_2_15b". Both
	        // numeric parts need at least one digit, so a file named without the second number
	        // does not match.
	        FirmwarePattern = @"(TORLAREL4_\d+_\d+[a-zA-Z]*).*\.bin";
        }

        /// <summary>
        /// Returns the same enum value for every instance, regardless of the handles given at
        /// construction.
        /// </summary>
        public override DeviceSDK.DSDKTypes Type
        {
            get { return DeviceSDK.DSDKTypes.DSDK_Type_Torlarel_4; }
        }

        /// <summary>
        /// With Address "A", Port 4000 and Serial 17, this returns "TorlaRel 4 (A:4000 sn:17)".
        /// With Address equal to string.Empty, it returns just "TorlaRel 4".
        /// </summary>
        protected override string DeviceName()
        {
            string deviceName = "TorlaRel 4";
            // The suffix is added whenever Address is not exactly string.Empty.
            if (Address != string.Empty)
                deviceName += String.Format(" ({0}:{1} sn:{2})", Address, Port, Serial);
            return deviceName;
        }

        /// <summary>
        /// Exactly 21 feature values share the single return true below. Any other value reaches
        /// default and returns false. To enable a feature, add its case label to that group.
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
                case Features.IOConfig:
                case Features.LogCache:
                case Features.Schedule:
                case Features.User:
                case Features.BlockUser:
                case Features.UpdateFirmware:
                case Features.GetNetworkConfig:
                case Features.SetNetworkConfig:
                case Features.Relay:
                case Features.ScanCard:
                case Features.ScanBiometric:
                case Features.SetIdentMode:
                case Features.FreePassMode:
                    return true;

                default:
                    break;
            }

            return false;
        }

        /// <summary>
        /// Builds a new list on each call, so a caller can change the returned list without
        /// affecting later calls. The list holds the single format id 2001, the same as the WTC2
        /// model.
        /// </summary>
        public override List<int> SupportedTemplFormatList()
        {
            List<int> supportedTemplMethods = new List<int>();
            supportedTemplMethods.Add(2001);

            return supportedTemplMethods;
        }

        /// <summary>
        /// Returns the constant 75, the same value the WTC2 model uses.
        /// </summary>
        public override int EnrollMinTemplateQuality()
        {
            return 75;
        }

        /// <summary>
        /// Maps each event's integer value to its display name. The order and set of events come
        /// from BS4Params.SupportedIOEvents, and the names come from IOUtil.EventName.
        /// </summary>
        public override Dictionary<int, string> GetIOEventsDictionary()
        {
            Dictionary<int, string> dictionary = new Dictionary<int, string>();

            // Uses the indexer rather than Add, so an event listed twice overwrites its entry
            // instead of throwing.
            foreach (DeviceSDK.IOEvent evt in BS4Params.SupportedIOEvents())
                dictionary[(int)evt] = IOUtil.EventName(evt);

            return dictionary;
        }

        /// <summary>
        /// Works like GetIOEventsDictionary, but for outputs from BS4Params.SupportedIOOutputs
        /// named by IOUtil.OutName. A repeated output also overwrites its entry.
        /// </summary>
        public override Dictionary<int, string> GetIOOutsDictionary()
        {
            Dictionary<int, string> dictionary = new Dictionary<int, string>();

            foreach (DeviceSDK.IOOut output in BS4Params.SupportedIOOutputs())
                dictionary[(int)output] = IOUtil.OutName(output);

            return dictionary;
        }

        /// <summary>
        /// Returns the Russian display label for ids 0 through 37. Any other id falls to default
        /// and gets string.Empty, which a caller can test to see that the id is not a parameter of
        /// this model.
        /// </summary>
        public override string SysParamName(uint id)
        {
            switch (id)
            {
                case 0:
                    return "Тип идентификатора";

                case 1:
                    return "Режим работы";

                case 2:
                    return "Тип сканера";

                case 3:
                    return "Точность распознавания";

                case 4:
                    return "Допустимый угол поворота пальца";

                case 5:
                    return "Скорость распознавания";

                case 6:
                    return "Количество попыток взлома";

                case 7:
                    return "Таймер блокировки при взломе";

                case 8:
                    return "Контроль вскрытия корпуса";

                case 9:
                    return "Встроенный считыватель карт";

                case 10:
                    return "Подтверждение идентификации из мониторинга";

                case 11:
                    return "Направление прохода";

                case 12:
                    return "Чувствительность сенсора";

                case 13:
                    return "Доп. оборудование";

                case 14:
                    return "Режим Wiegand выхода";

                case 15:
                    return "Режим Wiegand входа";

                case 16:
                    return "Режим bypass";

                case 17:
                    return "Таймер bypass";

                case 18:
                    return "Выходное реле";

                case 19:
                    return "Таймер выходного реле";

                case 20:
                    return "Режим триггера";

                case 21:
                    return "Режим блокировки из мониторинга";

                case 22:
                    return "Вход";

                case 23:
                    return "Реле";

                case 24:
                    return "Таймер кнопки реле";

                case 25:
                    return "Датчик прохода";

                case 26:
                    return "Активное состояние";

                case 27:
                    return "Режим разблокировки выходного реле";

                case 28:
                    return "Учет рабочего времени по датчику";

                case 29:
                    return "Генерация события \"Взлом двери\"";

                case 30:
                    return "Таймер ожидания прохода";

                case 31:
                    return "Тип данных Wiegand";

                case 32:
                    return "Длительность импульса, мкс";

                case 33:
                    return "Период следования импульсов, мкс";

                case 34:
                    return "Проход без биометрической информации";

                case 35:
			        return "Доступ в режиме отпечаток на карте";

                case 36:
                    return "Facility code";

                case 37:
                    return "Вход датчика тревоги";

                default:
                    break;
            }

            return string.Empty;
        }

        /// <summary>
        /// Each tuple pairs the raw value the device uses with its label. The raw values are not
        /// contiguous, so a selection must be mapped through Item1, not through its position in the
        /// list. Ids that take a free number get an empty list here and a range from SysRanges
        /// instead.
        /// </summary>
        public override List<Tuple<int, string>> SysParamValues(uint id)
        {
            List<Tuple<int, string>> dictionary = new List<Tuple<int, string>>();

            switch (id)
            {
                // Offers raw values 0, 1 and 4 only; 2 and 3 have no entry for this model.
                case 0:
                    dictionary.Add( new Tuple<int, string>(0, "Отпечаток или карта"));
                    dictionary.Add( new Tuple<int, string>(1, "Карта + отпечаток"));
                    dictionary.Add( new Tuple<int, string>(4, "Отпечаток на карте"));
                    break;

                case 1:
                    dictionary.Add( new Tuple<int, string>(1, "Автономный режим"));
                    dictionary.Add( new Tuple<int, string>(2, "Серверная идентификация"));
                    break;

                case 2:
                    dictionary.Add( new Tuple<int, string>(0, "Сканер не определен"));
                    dictionary.Add( new Tuple<int, string>(1, "Емкостной"));
                    dictionary.Add( new Tuple<int, string>(2, "Оптический"));
                    break;

                // Holds two groups with a gap between them: 51 to 55 for fixed rates and 80 to 82
                // for automatic modes. No value from 56 to 79 is offered.
                case 3:
                    dictionary.Add( new Tuple<int, string>(51, "1/10,000"));
                    dictionary.Add( new Tuple<int, string>(52, "1/100,000"));
                    dictionary.Add( new Tuple<int, string>(53, "1/1,000,000"));
                    dictionary.Add( new Tuple<int, string>(54, "1/10,000,000"));
                    dictionary.Add( new Tuple<int, string>(55, "1/100,000,000"));

                    dictionary.Add( new Tuple<int, string>(80, "Авто. Нормальный режим"));
                    dictionary.Add( new Tuple<int, string>(81, "Авто. Строгий режим"));
                    dictionary.Add( new Tuple<int, string>(82, "Авто. Строжайший режим"));
                    break;

                // Offers six codes, 49 to 54. The WTC2 model offers only 49 to 51 for its
                // corresponding parameter.
                case 4:
                    dictionary.Add( new Tuple<int, string>(49, "15°"));
                    dictionary.Add( new Tuple<int, string>(50, "30°"));
                    dictionary.Add( new Tuple<int, string>(51, "45°"));
                    dictionary.Add( new Tuple<int, string>(52, "60°"));
                    dictionary.Add( new Tuple<int, string>(53, "75°"));
                    dictionary.Add( new Tuple<int, string>(54, "90°"));
                    break;

                case 5:
                    dictionary.Add( new Tuple<int, string>(48, "Normal"));
                    dictionary.Add( new Tuple<int, string>(49, "Fast Mode 1"));
                    dictionary.Add( new Tuple<int, string>(50, "Fast Mode 2"));
                    dictionary.Add( new Tuple<int, string>(51, "Fast Mode 3"));
                    dictionary.Add( new Tuple<int, string>(52, "Fast Mode 4"));
                    dictionary.Add( new Tuple<int, string>(53, "Fast Mode 5"));
                    dictionary.Add( new Tuple<int, string>(54, "Auto"));
                    break;

                // Ids 6 and 7 are free numbers bounded by SysRanges (0 to 255), so they return an
                // empty list.
                case 6:
                    break;

                case 7:
                    break;

                case 8:
                    dictionary.Add( new Tuple<int, string>(0, "Откл."));
                    dictionary.Add( new Tuple<int, string>(1, "Вкл."));
                    break;

                // The mapping here is reversed compared with ids 8 and 10: 0 is "Вкл." (on) and 1
                // is "Откл." (off).
                case 9:
                    dictionary.Add( new Tuple<int, string>(0, "Вкл."));
                    dictionary.Add( new Tuple<int, string>(1, "Откл."));
                    break;

                case 11:
                    dictionary.Add( new Tuple<int, string>(0, "Не назначено"));
                    dictionary.Add( new Tuple<int, string>(1, "Вход"));
                    dictionary.Add( new Tuple<int, string>(2, "Выход"));
                    break;

                // Case 10 sits after case 11, but the order of case labels does not change which
                // block runs.
                case 10:
                    dictionary.Add( new Tuple<int, string>(0, "Откл."));
                    dictionary.Add( new Tuple<int, string>(1, "Вкл."));
                    dictionary.Add( new Tuple<int, string>(2, "Вкл. только по карте"));
                    break;

                // Offers three codes, 48, 52 and 55. The values between them are not offered.
                case 12:
                    dictionary.Add( new Tuple<int, string>(48, "Низкая"));
                    dictionary.Add( new Tuple<int, string>(52, "Средняя"));
                    dictionary.Add( new Tuple<int, string>(55, "Высокая"));
                    break;

                case 13:
                    dictionary.Add( new Tuple<int, string>(0, "Нет"));
                    dictionary.Add( new Tuple<int, string>(1, "TorlaRel БУР"));
                    dictionary.Add( new Tuple<int, string>(2, "СК-24"));
                    dictionary.Add( new Tuple<int, string>(3, "Кронверк"));
                    dictionary.Add( new Tuple<int, string>(4, "TorlaRel BOX"));
                    dictionary.Add( new Tuple<int, string>(5, "Perco"));
                    break;

                case 14:
                    dictionary.Add( new Tuple<int, string>(0, "Не используется"));
                    dictionary.Add( new Tuple<int, string>(1, "Wiegand-26 (W/P)"));
                    dictionary.Add( new Tuple<int, string>(2, "Wiegand-32"));
                    break;

                case 15:
                    dictionary.Add( new Tuple<int, string>(0, "Не используется"));
                    dictionary.Add( new Tuple<int, string>(1, "Wiegand-26"));
                    dictionary.Add( new Tuple<int, string>(2, "Wiegand-26 (W/P)"));
                    dictionary.Add( new Tuple<int, string>(3, "Wiegand-32"));
                    break;

                case 16:
                    dictionary.Add( new Tuple<int, string>(0, "Выкл."));
                    dictionary.Add( new Tuple<int, string>(1, "Вкл."));
                    break;

                // Ids 17, 19 and 24 are free numbers with a range of 0 to 65535 in SysRanges.
                case 17:
                    break;

                case 18:
                    dictionary.Add( new Tuple<int, string>(0, "Реле бортовое"));
                    dictionary.Add( new Tuple<int, string>(1, "Реле №1 БУР"));
                    dictionary.Add( new Tuple<int, string>(2, "Реле №2 БУР"));
                    break;

                case 19:
                    break;

                case 20:
                    dictionary.Add( new Tuple<int, string>(0, "Откл."));
                    dictionary.Add( new Tuple<int, string>(1, "Вкл."));
                    break;

                case 21:
                    dictionary.Add( new Tuple<int, string>(0, "По таймеру"));
                    dictionary.Add( new Tuple<int, string>(1, "Ручной"));
                    break;

                case 22:
                    dictionary.Add( new Tuple<int, string>(0, "Нет"));
                    dictionary.Add( new Tuple<int, string>(1, "Вход бортовой"));
                    dictionary.Add( new Tuple<int, string>(2, "Вход №1 БУР"));
                    dictionary.Add( new Tuple<int, string>(3, "Вход №2 БУР"));
                    dictionary.Add( new Tuple<int, string>(4, "Вход №3 БУР"));
                    dictionary.Add( new Tuple<int, string>(5, "Вход №4 БУР"));
                    break;

                case 23:
                    dictionary.Add( new Tuple<int, string>(0, "Реле бортовое"));
                    dictionary.Add( new Tuple<int, string>(1, "Реле №1 БУР"));
                    dictionary.Add( new Tuple<int, string>(2, "Реле №2 БУР"));
                    break;

                case 24:
                    break;

                case 25:
                    dictionary.Add( new Tuple<int, string>(0, "Нет"));
                    dictionary.Add( new Tuple<int, string>(1, "Вход бортовой"));
                    dictionary.Add( new Tuple<int, string>(2, "Вход №1 БУР"));
                    dictionary.Add( new Tuple<int, string>(3, "Вход №2 БУР"));
                    dictionary.Add( new Tuple<int, string>(4, "Вход №3 БУР"));
                    dictionary.Add( new Tuple<int, string>(5, "Вход №4 БУР"));
                    break;

                case 26:
                    dictionary.Add( new Tuple<int, string>(0, "Высокий уровень"));
                    dictionary.Add( new Tuple<int, string>(1, "Низкий уровень"));
                    break;

                case 27:
                    dictionary.Add( new Tuple<int, string>(0, "По открыванию двери"));
                    dictionary.Add( new Tuple<int, string>(1, "По закрыванию двери"));
                    break;

                case 28:
                    dictionary.Add( new Tuple<int, string>(0, "Нет"));
                    dictionary.Add( new Tuple<int, string>(1, "Да"));
                    break;

                case 29:
                    dictionary.Add( new Tuple<int, string>(0, "Нет"));
                    dictionary.Add( new Tuple<int, string>(1, "Да"));
                    break;

                // Ids 30, 32, 33 and 36 have no case here and reach default, giving an empty list.
                // They are the remaining ids that SysRanges bounds.
                case 31:
                    dictionary.Add( new Tuple<int, string>(0, "UID"));
                    dictionary.Add( new Tuple<int, string>(1, "UID/Card ID"));
                    break;

                case 34:
                    dictionary.Add( new Tuple<int, string>(0, "Нет"));
                    dictionary.Add( new Tuple<int, string>(1, "Да"));
                    break;

                case 35:
			        dictionary.Add( new Tuple<int, string>(0, "Не назначен"));
                    dictionary.Add(new Tuple<int, string>(1, "Назначен"));
                    break;

                case 37:
                    dictionary.Add( new Tuple<int, string>(0, "Нет"));
                    dictionary.Add( new Tuple<int, string>(1, "Вход бортовой"));
                    dictionary.Add( new Tuple<int, string>(2, "Вход №1 БУР"));
                    dictionary.Add( new Tuple<int, string>(3, "Вход №2 БУР"));
                    dictionary.Add( new Tuple<int, string>(4, "Вход №3 БУР"));
                    dictionary.Add( new Tuple<int, string>(5, "Вход №4 БУР"));
                    break;

                default:
                    break;
            }

            return dictionary;
        }

        //для параметров, в которых имеется список предопределенных значений, 
        //указывает, что нельзя выбирать значения для записи в устройство, только из него можно считывать
        public override bool SysIsReadOnly(uint id)
        {
            // There is no default branch. Every id other than 1 and 2, including unknown ids,
            // falls through to return false.
            switch (id)
            {
                case 1:
                    return true;

                case 2:
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Returns a (minimum, maximum) pair in Item1 and Item2, or null when the id has no numeric
        /// bound. Callers must check for null before reading the items. For example, id 32 gives
        /// Item1 = 20 and Item2 = 200.
        /// </summary>
        public override Tuple<int, int> SysRanges(uint id)
        {
            switch (id)
            {
                // Ids 6, 7 and 36 share the span 0 to 255.
                case 6:
                    return new Tuple<int, int>(0, 255);

                case 7:
                    return new Tuple<int, int>(0, 255);

                // Ids 17, 19, 24 and 30 share the span 0 to 65535.
                case 17:
                    return new Tuple<int, int>(0, 65535);

                case 19:
                    return new Tuple<int, int>(0, 65535);

                case 24:
                    return new Tuple<int, int>(0, 65535);

                case 30:
                    return new Tuple<int, int>(0, 65535);

                // Ids 32 and 33 are the only ranges that do not start at 0. Their labels give the
                // units as microseconds: pulse length 20 to 200 and pulse period 300 to 3000. A
                // value of 0 is below both minimums.
                case 32:
                    return new Tuple<int, int>(20, 200);

                case 33:
                    return new Tuple<int, int>(300, 3000);

                case 36:
                    return new Tuple<int, int>(0, 255);
                
                // Ids that have a value list, and unknown ids, return null here.
                default:
                    return null;
            }
        }
    }
}
