/*
 * Describes the TorlaRel WTC2 model on top of AbstractDevice in the same shape as the BS4 class:
 * fixed type, firmware file pattern, feature set, template format, enrollment quality, IO maps and
 * a system parameter catalog keyed by numeric id. Its ids do not line up with BS4. For example,
 * the scanner type is id 4 here and id 2 there, so a value must never be carried across models by
 * id alone. The catalog covers ids 0 to 43 and 45 to 47. For each named id, either SysParamValues
 * gives a non-empty list or SysRanges gives a range, never both. The static import lets IOEvent
 * and IOOut be written without the DeviceSDK prefix.
 */
using static TorlaRel.DeviceSDK;
using System;
using System.Collections.Generic;

namespace TorlaRel
{
    /// <summary>
    /// Holds no fields of its own. Every answer is rebuilt from constants on each call, and
    /// Address, Port and Serial are inherited.
    /// </summary>
    class DeviceWTC2 : AbstractDevice
    {
        public override DeviceSDK.DSDKTypes Type
        {
            get { return DeviceSDK.DSDKTypes.DSDK_Type_Torlarel_WTC2; }
        }

        /// <summary>
        /// Passes both handles unchanged to the base constructor, then assigns FirmwarePattern, so
        /// the pattern is set only after base construction.
        /// </summary>
        public DeviceWTC2(IntPtr hlib, uint hdevice) : base(hlib,  hdevice)
        {
	        // Unlike BS4, this pattern requires a "V" before the first number. For
	        // "TORLAREL_WTC2_V3_04.bin", group 1 is "TORLAREL_WTC2_V3_04". A file with the BS4 name
	        // does not match here.
	        FirmwarePattern = @"(TORLAREL_WTC2_V\d+_\d+[a-zA-Z]*).*\.bin";
        }
        
        /// <summary>
        /// Has 23 cases returning true: the same 21 as the BS4 model plus Diagnostic and
        /// LocalChanges. Any other feature reaches default and returns false.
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
                case Features.Diagnostic:
                case Features.ScanCard:
                case Features.ScanBiometric:
                case Features.SetIdentMode:
                case Features.FreePassMode:
                case Features.LocalChanges:
                    return true;
                
                default:
                    break;
            }

            return false;
        }

        /// <summary>
        /// With Address "A", Port 4000 and Serial 17, this returns "TorlaRel WTC2 (A:4000 sn:17)".
        /// With Address equal to string.Empty, only the model name is returned.
        /// </summary>
        protected override string DeviceName()
        {
            string deviceName = "TorlaRel WTC2";
            if(Address != string.Empty)
                deviceName += String.Format(" ({0}:{1} sn:{2})", Address, Port, Serial);
            return deviceName;
        }

        /// <summary>
        /// Builds a new single-entry list (format id 2001) on each call, so callers may modify it
        /// freely.
        /// </summary>
        public override System.Collections.Generic.List<Int32> SupportedTemplFormatList()
        {
            List<int> supportedTemplMethods = new List<int>();
            supportedTemplMethods.Add(2001);

            return supportedTemplMethods;
        }

        /// <summary>
        /// Returns the constant 75, the same value as the BS4 model.
        /// </summary>
        public override Int32 EnrollMinTemplateQuality()
        {
            return 75;
        }
        /// <summary>
        /// Maps each event's integer value to the name from IOUtil.EventName, taking the events
        /// from WTC2Params.SupportedIOEvents. Because the indexer is used, a repeated event
        /// overwrites its entry instead of throwing.
        /// </summary>
        public override Dictionary<Int32, String> GetIOEventsDictionary()
        {
            Dictionary<int, string> dictionary = new Dictionary<int, string>();

            foreach (IOEvent evt in WTC2Params.SupportedIOEvents())
                dictionary[(int)evt] = IOUtil.EventName(evt);

            return dictionary;
        }

        /// <summary>
        /// Does the same for outputs from WTC2Params.SupportedIOOutputs, named by IOUtil.OutName. A
        /// duplicate output keeps its last name.
        /// </summary>
        public override Dictionary<Int32, String> GetIOOutsDictionary()
        {
            Dictionary<int, string> dictionary = new Dictionary<int, string>();

            foreach (IOOut output in WTC2Params.SupportedIOOutputs())
                dictionary[(int)output] = IOUtil.OutName(output);

            return dictionary;
        }

        /// <summary>
        /// Only id 1 returns true. Unlike BS4, the scanner type (id 4 here) is not marked
        /// read-only. Every other id, including unknown ones, returns false.
        /// </summary>
        public override bool SysIsReadOnly(UInt32 id)
        {
            switch (id)
            {
                case 1:
                    return true;

                default:
                    break;
            }

            return false;
        }

        /// <summary>
        /// Returns the Russian label for ids 0 to 43 and 45 to 47. Id 44 has no case, so it gets
        /// string.Empty, just like any id above 47.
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
                    return "Вход/выход по кнопкам";

                case 3:
                    return "Подтверждение идентификации из мониторинга";

                case 4:
                    return "Тип сканера";

                case 5:
                    return "Точность распознавания (FAR)";

                case 6:
                    return "Допустимый угол поворота отпечатка";

                case 7:
                    return "Скорость распознавания";

                case 8:
                    return "Чувствительность сенсора отпечатков";

                case 9:
                    return "Попыток взлома";

                case 10:
                    return "Таймаут блокировки при взломе";

                case 11:
                    return "Контроль вскрытия корпуса";

                case 12:
                    return "Встроенный считыватель карт, режим работы";

                case 13:
                    return "Направление прохода";

                case 14:
                    return "Пароль администратора";

                case 15:
                    return "Длина номера карты со встроенного считывателя";

                case 16:
                    return "Пропускать пользователей без отпечатков";

                case 17:
                    return "Время ожидания подтверждения из мониторинга, сек";

                case 18:
                    return "Ручная блокировка модуля";

                case 19:
                    return "Блокировать при отсутствии связи с хостом";

                case 20:
                    return "Дополнительное оборудование";

                case 21:
                    return "Wiegand выход";

                case 22:
                    return "Режим bypass";

                case 23:
                    return "Таймер bypass";

                case 24:
                    return "Адрес для работы с БУР";

                case 25:
                    return "Выходное реле/Реле";

                case 26:
                    return "Выходное реле/Таймер, мс";

                case 27:
                    return "Выходное реле/Режим триггера";

                case 28:
                    return "Выходное реле/Режим блокировки из мониторинга";

                case 29:
                    return "Кнопка управления реле/Вход";

                case 30:
                    return "Кнопка управления реле/Реле";

                case 31:
                    return "Кнопка управления реле/Таймер, мс";

                case 32:
                    return "Датчик прохода/Вход";

                case 33:
                    return "Датчик прохода/Активное состояние";

                case 34:
                    return "Датчик прохода/Режим разблокировки выходного реле";

                case 35:
                    return "Датчик прохода/Учитывать факт прохода";

                case 36:
                    return "Датчик прохода/Учитывать взлом двери";

                case 37:
                    return "Язык интерфейса экрана";

                case 38:
                    return "Блокировка клавиатуры";

                case 39:
                    return "Фон рабочего стола";

                case 40:
                    return "Режим простоя/Таймер отключе-ния экрана, мин";

                case 41:
                    return "Режим простоя/Включение экрана по времени";

                case 42:
                    return "Режим простоя/Время включения экрана";

                case 43:
                    return "Выводить на рабочий стол серийный номер";

                // Case 46 comes before case 45, but the order of case labels does not affect the
                // lookup.
                case 46:
                    return "Тип данных Wiegand";

                case 45:
                    return "Адрес ID в памяти карты";

                case 47:
		            return "Доступ в режиме отпечаток на карте";

                default:
                    break;
            }

            return string.Empty;
        }

        /// <summary>
        /// Возвращает список значений для параметра
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public override List<Tuple<int, string>> SysParamValues(uint id)
        {
            // Returns pairs of (raw device value, label). Ids that take a free number, such as 9,
            // 10, 14 and 17, get an empty list and are bounded by SysRanges instead.
            List<Tuple<int, string>> dictionary = new List<Tuple<int, string>>();

            switch (id)
            {
                // Offers five raw values, 0, 1, 2, 4 and 5; 3 has no entry. BS4 offers only 0, 1
                // and 4 for its identifier type.
                case 0:
                    dictionary.Add(new Tuple<int, string>(0, "Отпечаток или карта"));
                    dictionary.Add(new Tuple<int, string>(1, "Карта + отпечаток"));
                    dictionary.Add(new Tuple<int, string>(2, "Код + отпечаток"));
                    dictionary.Add(new Tuple<int, string>(4, "Отпечаток на карте"));
                    dictionary.Add(new Tuple<int, string>(5, "Код или отпечаток"));
                    break;

                // Uses raw values 0 and 1 for the operating mode, while BS4 uses 1 and 2 for the
                // same label. A raw mode value therefore means different things on the two models.
                case 1:
                    dictionary.Add(new Tuple<int, string>(0, "Автономный"));
                    dictionary.Add(new Tuple<int, string>(1, "Серверная идентификация"));
                    break;

                // Case 8 is written before case 2, which does not change the lookup. It uses the
                // same 48, 52 and 55 codes as the BS4 sensor sensitivity, id 12.
                case 8:
                    dictionary.Add(new Tuple<int, string>(48, "Низкая"));
                    dictionary.Add(new Tuple<int, string>(52, "Средняя"));
                    dictionary.Add(new Tuple<int, string>(55, "Высокая"));
                    break;

                case 2:
                    dictionary.Add(new Tuple<int, string>(0, "Откл."));
                    dictionary.Add(new Tuple<int, string>(1, "Вкл."));
                    break;

                case 3:
                    dictionary.Add(new Tuple<int, string>(0, "Откл."));
                    dictionary.Add(new Tuple<int, string>(1, "Вкл."));
                    break;

                case 4:
                    dictionary.Add(new Tuple<int, string>(0, "Сканер не определен"));
                    dictionary.Add(new Tuple<int, string>(1, "Емкостной"));
                    dictionary.Add(new Tuple<int, string>(2, "Оптический"));
                    break;

                // Has the same two groups as the BS4 accuracy parameter: 51 to 55, then 80 to 82,
                // with nothing in between.
                case 5:
                    dictionary.Add(new Tuple<int, string>(51, "1/10,000"));
                    dictionary.Add(new Tuple<int, string>(52, "1/100,000"));
                    dictionary.Add(new Tuple<int, string>(53, "1/1,000,000"));
                    dictionary.Add(new Tuple<int, string>(54, "1/10,000,000"));
                    dictionary.Add(new Tuple<int, string>(55, "1/100,000,000"));

                    dictionary.Add(new Tuple<int, string>(80, "Авто. Нормальный режим"));
                    dictionary.Add(new Tuple<int, string>(81, "Авто. Строгий режим"));
                    dictionary.Add(new Tuple<int, string>(82, "Авто. Строжайший режим"));
                    break;

                // Offers only the codes 49 to 51, where BS4 goes up to 54.
                case 6:
                    dictionary.Add(new Tuple<int, string>(49, "15°"));
                    dictionary.Add(new Tuple<int, string>(50, "30°"));
                    dictionary.Add(new Tuple<int, string>(51, "45°"));
                    break;

                case 7:
                    dictionary.Add(new Tuple<int, string>(48, "Normal"));
                    dictionary.Add(new Tuple<int, string>(49, "Fast Mode 1"));
                    dictionary.Add(new Tuple<int, string>(50, "Fast Mode 2"));
                    dictionary.Add(new Tuple<int, string>(51, "Fast Mode 3"));
                    dictionary.Add(new Tuple<int, string>(52, "Fast Mode 4"));
                    dictionary.Add(new Tuple<int, string>(53, "Fast Mode 5 (Fastest)"));
                    dictionary.Add(new Tuple<int, string>(54, "Auto"));
                    break;

                // Ids 9 and 10 are free numbers bounded by SysRanges to 0 through 255.
                case 9:
                    break;

                case 10:
                    break;

                case 11:
                    dictionary.Add(new Tuple<int, string>(0, "Откл."));
                    dictionary.Add(new Tuple<int, string>(1, "Вкл."));
                    break;

                // "Откл." (off) is raw value 1 here, not 0. Raw value 0 selects reading the card
                // ID.
                case 12:
                    dictionary.Add(new Tuple<int, string>(0, "Чтение ID карты"));
                    dictionary.Add(new Tuple<int, string>(1, "Откл."));
                    dictionary.Add(new Tuple<int, string>(2, "Чтение SYMELOR UID"));
                    break;

                case 13:
                    dictionary.Add(new Tuple<int, string>(0, "Не определено"));
                    dictionary.Add(new Tuple<int, string>(1, "Вход"));
                    dictionary.Add(new Tuple<int, string>(2, "Выход"));
                    break;

                // The admin password, id 14, has no choices. SysRanges bounds it from 0 up to
                // int.MaxValue.
                case 14:
                    break;

                // The larger length comes first: 0 selects 32 bits and 1 selects 24 bits.
                case 15:
                    dictionary.Add(new Tuple<int, string>(0, "32 бита"));
                    dictionary.Add(new Tuple<int, string>(1, "24 бита"));
                    break;

                case 16:
                    dictionary.Add(new Tuple<int, string>(0, "Нет"));
                    dictionary.Add(new Tuple<int, string>(1, "Да"));
                    break;

                case 17:
                    break;

                case 18:
                    dictionary.Add(new Tuple<int, string>(0, "Нет"));
                    dictionary.Add(new Tuple<int, string>(1, "Да"));
                    break;

                // The "yes" choice here, raw value 1, carries a fixed 24-hour delay in its label.
                case 19:
                    dictionary.Add(new Tuple<int, string>(0, "Нет"));
                    dictionary.Add(new Tuple<int, string>(1, "Да, через 24 часа"));
                    break;

                case 20:
                    dictionary.Add(new Tuple<int, string>(0, "Нет"));
                    dictionary.Add(new Tuple<int, string>(1, "TorlaRel БУР"));
                    dictionary.Add(new Tuple<int, string>(2, "Кронверк"));
                    dictionary.Add(new Tuple<int, string>(3, "Perco"));
                    dictionary.Add(new Tuple<int, string>(4, "TorlaRel BOX"));
                    dictionary.Add(new Tuple<int, string>(5, "Ключница"));
                    dictionary.Add(new Tuple<int, string>(6, "Алкотестер Динго В-02"));
                    break;

                case 21:
                    dictionary.Add(new Tuple<int, string>(0, "Не используется"));
                    dictionary.Add(new Tuple<int, string>(1, "Wiegand-26 (W/P)"));
                    dictionary.Add(new Tuple<int, string>(2, "Wiegand-32"));
                    break;

                case 22:
                    dictionary.Add(new Tuple<int, string>(0, "Выкл."));
                    dictionary.Add(new Tuple<int, string>(1, "Вкл."));
                    break;

                // Ids 23 and 24 are free numbers. Id 23 ranges up to 65535, and id 24 only from 0
                // to 3.
                case 23:
                    break;

                case 24:
                    break;

                case 25:
                    dictionary.Add(new Tuple<int, string>(0, "Реле бортовое"));
                    dictionary.Add(new Tuple<int, string>(1, "Реле №1 БУР"));
                    dictionary.Add(new Tuple<int, string>(2, "Реле №2 БУР"));
                    break;

                case 26:
                    break;

                case 27:
                    dictionary.Add(new Tuple<int, string>(0, "Откл."));
                    dictionary.Add(new Tuple<int, string>(1, "Вкл."));
                    break;

                case 28:
                    dictionary.Add(new Tuple<int, string>(0, "По таймеру"));
                    dictionary.Add(new Tuple<int, string>(1, "Ручной"));
                    break;

                case 29:
                    dictionary.Add(new Tuple<int, string>(0, "Нет"));
                    dictionary.Add(new Tuple<int, string>(1, "Вход бортовой"));
                    dictionary.Add(new Tuple<int, string>(2, "Вход №1 БУР"));
                    dictionary.Add(new Tuple<int, string>(3, "Вход №2 БУР"));
                    dictionary.Add(new Tuple<int, string>(4, "Вход №3 БУР"));
                    dictionary.Add(new Tuple<int, string>(5, "Вход №4 БУР"));
                    break;

                case 30:
                    dictionary.Add(new Tuple<int, string>(0, "Реле бортовое"));
                    dictionary.Add(new Tuple<int, string>(1, "Реле №1 БУР"));
                    dictionary.Add(new Tuple<int, string>(2, "Реле №2 БУР"));
                    break;

                case 31:
                    break;

                case 32:
                    dictionary.Add(new Tuple<int, string>(0, "Нет"));
                    dictionary.Add(new Tuple<int, string>(1, "Вход бортовой"));
                    dictionary.Add(new Tuple<int, string>(2, "Вход №1 БУР"));
                    dictionary.Add(new Tuple<int, string>(3, "Вход №2 БУР"));
                    dictionary.Add(new Tuple<int, string>(4, "Вход №3 БУР"));
                    dictionary.Add(new Tuple<int, string>(5, "Вход №4 БУР"));
                    break;

                case 33:
                    dictionary.Add(new Tuple<int, string>(0, "Высокий уровень"));
                    dictionary.Add(new Tuple<int, string>(1, "Низкий уровень"));
                    break;

                case 34:
                    dictionary.Add(new Tuple<int, string>(0, "По открыванию двери"));
                    dictionary.Add(new Tuple<int, string>(1, "По закрыванию двери"));
                    break;

                case 35:
                    dictionary.Add(new Tuple<int, string>(0, "Нет"));
                    dictionary.Add(new Tuple<int, string>(1, "Да"));
                    break;

                case 36:
                    dictionary.Add(new Tuple<int, string>(0, "Нет"));
                    dictionary.Add(new Tuple<int, string>(1, "Да"));
                    break;

                case 37:
                    dictionary.Add(new Tuple<int, string>(0, "Русский"));
                    dictionary.Add(new Tuple<int, string>(1, "Английский"));
                    break;

                case 38:
                    dictionary.Add(new Tuple<int, string>(0, "Выкл."));
                    dictionary.Add(new Tuple<int, string>(1, "Вкл."));
                    break;

                case 39:
                    dictionary.Add(new Tuple<int, string>(0, "Стандартный, постоянный"));
                    dictionary.Add(new Tuple<int, string>(1, "Стандартный, по направлению прохода"));
                    dictionary.Add(new Tuple<int, string>(2, "Пользовательский, постоянный"));
                    dictionary.Add(new Tuple<int, string>(3, "Пользовательский, по направлению прохода"));
                    break;

                case 40:
                    break;

                case 41:
                    dictionary.Add(new Tuple<int, string>(0, "Нет"));
                    dictionary.Add(new Tuple<int, string>(1, "Да"));
                    break;

                case 42:
                    break;

                // The mapping is reversed here: 0 is "Да" (yes) and 1 is "Нет" (no), unlike ids
                // such as 41 and 47.
                case 43:
                    dictionary.Add(new Tuple<int, string>(0, "Да"));
                    dictionary.Add(new Tuple<int, string>(1, "Нет"));
                    break;

                // Offers three raw values, 0 to 2, for what the Wiegand output carries.
                case 46:
                    dictionary.Add(new Tuple<int, string>(0, "ID сотрудника"));
                    dictionary.Add(new Tuple<int, string>(1, "ID сотрудника или ID карты"));
                    dictionary.Add(new Tuple<int, string>(2, "ID карты"));
                    break;

                case 47:
                    dictionary.Add(new Tuple<int, string>(0, "Нет"));
                    dictionary.Add(new Tuple<int, string>(1, "Да"));
                    break;

                // Id 44, id 45 and ids outside the catalog come here and get an empty list. Id 45
                // still has a range in SysRanges.
                default:
                    break;
            }

            return dictionary;
        }

        /// <summary>
        /// Returns a (minimum, maximum) pair, or null when the id has no numeric bound, so callers
        /// must check for null. For example, id 24 gives Item1 = 0 and Item2 = 3.
        /// </summary>
        public override Tuple<int, int> SysRanges(uint id)
        {
            switch (id)
            {
                case 9:
                    return new Tuple<int, int>(0, 255);

                case 10:
                    return new Tuple<int, int>(0, 255);

                // Id 14 is the only range whose upper bound is int.MaxValue rather than a fixed
                // small number.
                case 14:
                    return new Tuple<int, int>(0, int.MaxValue);

                case 17:
                    return new Tuple<int, int>(0, 65535);

                case 23:
                    return new Tuple<int, int>(0, 65535);

                case 26:
                    return new Tuple<int, int>(0, 65535);

                // Id 24 is the narrowest range here, allowing only 0, 1, 2 or 3.
                case 24:
                    return new Tuple<int, int>(0, 3);

                case 31:
                    return new Tuple<int, int>(0, 65535);

                // Ids 40 and 42 share the span 0 to 255. The label of id 40 gives minutes as its
                // unit.
                case 40:
                    return new Tuple<int, int>(0, 255);

                case 42:
                    return new Tuple<int, int>(0, 255);
                    
                // Id 45 has no value list and no name conflict, so this range is its only
                // constraint.
                case 45:
                    return new Tuple<int, int>(0, 65535);

                // Ids with a value list, id 44 and unknown ids all return null.
                default:
                    return null;
            }
        }
    }
}
