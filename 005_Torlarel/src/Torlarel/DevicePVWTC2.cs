/*
 * Describes the TorlaRel PV-WTC2 palm device: its SDK type, firmware pattern, feature whitelist,
 * display name, two templates per enrollment, template format 2 and minimum quality 45. Its
 * settings table is keyed by raw numeric ids from 1u to 40u instead of SysParam members.
 * SysParamName, SysParamValues, SysRanges and SysIsReadOnly must agree on those numbers. For
 * example, id 22 has a volume-in-percent label, an empty choice list and the range (0, 100). No
 * I/O dictionaries are overridden, so those come from AbstractDevice.
 */
using System;
using System.Collections.Generic;

namespace TorlaRel {
    class DevicePVWTC2 : AbstractDevice {
        public override DeviceSDK.DSDKTypes Type { get { return DeviceSDK.DSDKTypes.DSDK_Type_Torlarel_PVWTC2; } }
        public DevicePVWTC2(IntPtr hlib, uint hdevice) : base(hlib, hdevice) {
            // The first capture group takes a three-part version such as "TORLAREL PV WTC 2 v.
            // 1.2.3"; the "." after "v" matches any character.
            FirmwarePattern = @"(TORLAREL PV WTC 2 v. \d+\.\d+\.\d+).*\.bin";
        }

        /// <summary>
        /// IOConfig is absent, while WorkModels, IdentifyCard, LocalChanges, SetIdentMode and
        /// BlockPassMode are present, which gives this device a different capability set from the
        /// 5M.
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
                case Features.LogCache: return true;
                case Features.Schedule: return true;
                case Features.User: return true;
                case Features.BlockUser: return true;
                case Features.UpdateFirmware: return true;
                case Features.GetNetworkConfig: return true;
                case Features.SetNetworkConfig: return true;
                case Features.Relay: return true;
                case Features.ScanCard: return true;
                case Features.ScanBiometric: return true;
                case Features.SetIdentMode: return true;
                case Features.FreePassMode: return true;
                case Features.BlockPassMode: return true;
                case Features.WorkModels: return true;
                case Features.IdentifyCard: return true;
                case Features.LocalChanges: return true;

                default: return false;
            }
        }

        /// <summary>
        /// Same layout as the 5M: with Address A, Port P and Serial S, the name is "TorlaRel
        /// PV-WTC2 (A:P sn:S)".
        /// </summary>
        protected override string DeviceName() {
            string fullName = (Address == string.Empty
                ? "TorlaRel PV-WTC2"
                : string.Format("TorlaRel PV-WTC2 ({0}:{1} sn:{2})", Address, Port, this.Serial)
            );
            return fullName;
        }

        /// <summary>
        /// The only class in these files that overrides the number of templates captured per
        /// enrollment, returning 2.
        /// </summary>
        public override int EnrollTemplateCount() {
            return 2;
        }

        public override List<int> SupportedTemplFormatList() {
            // The format is given as the bare number 2 rather than a TemplateType member.
            return new List<int> { 2 };
        }

        public override int EnrollMinTemplateQuality() {
            // A lower minimum quality than the 5M and Mini (75); UniPass2 uses the same 45.
            return 45;
        }

        /// <summary>
        /// A switch on uint literals does not depend on case order, so 19 after 22 and 31 after 40
        /// behave the same as sorted cases. Ids 26 and any number not listed return an empty label.
        /// </summary>
        public override string SysParamName(uint id) {
            switch (id) {
                case 1u: return "Максимальное количество пользователей";
                case 2u: return "Максимальное количество шаблонов";
                case 3u: return "Количество пользователей";
                case 6u: return "Количество шаблонов для пользователя";
                case 7u: return "Таймаут соединения со студией";
                case 8u: return "Номер выбранной рабочей модели";
                case 11u: return "Язык интерфейса экрана";
                case 12u: return "Блокировка клавиатуры";
                case 17u: return "Направление прохода";
                case 18u: return "Звуковые сигналы";
                case 20u: return "Код группы по умолчанию";
                case 22u: return "Громкость звука, %";
                case 19u: return "Режим работы";
                case 25u: return "Минимальное качество шаблона";
                case 27u: return "Антифейк";
                case 28u: return "Уровень строгости идентификации";
                case 29u: return "Отладочная информация";
                case 30u: return "Сохранять фото при идентификации";
                case 32u: return "Сохранение дополнительных шаблонов";
                case 33u: return "Время блокирования при антифейке";
                case 34u: return "Максимальное количество левых ладоней";
                case 35u: return "Максимальное количество правых ладоней";
                case 36u: return "Минимальное количество левых ладоней";
                case 37u: return "Минимальное количество правых ладоней";
                case 38u: return "Различать правую и левую руку";
                // Ids 39 and 40 cover the card reader. 39 has three choices in SysParamValues, and
                // 40 has no choices but a range of (0, int.MaxValue).
                case 39u:    // CardReaderMode	
                    return "Режим работы карточной считки";
                case 40u:    // CardUidAddress	
                    return "Адрес UID на карте";
                //
                case 31u: return "Датчик отрыва от стены";
            }
            return string.Empty;
        }
        /// <summary>
        /// Choice values for each id start at 0 and count up by one in the order listed. Ids with
        /// only a bracket note return an empty list and take their bounds from SysRanges.
        /// </summary>
        public override List<Tuple<int, string>> SysParamValues(uint id) {
            var li = new List<Tuple<int, string>>();
            switch (id) {
                case 1u:
                    break;
                case 2u:
                    break;
                case 6u:
                    // [0..10]
                    break;
                case 7u:
                    // [0..255]
                    break;
                // Sixteen work models with values 0 through 15. The chosen number is stored under
                // id 8, which has no range in SysRanges.
                case 8u:
                    li.Add(new Tuple<int, string>(0, "Ладонь или карта"));
                    li.Add(new Tuple<int, string>(1, "Карта + ладонь"));
                    li.Add(new Tuple<int, string>(2, "Ладонь или пин-код"));
                    li.Add(new Tuple<int, string>(3, "Пин-код + ладонь"));
                    li.Add(new Tuple<int, string>(4, "Кн. вх/вых + код группы + ладонь или карта"));
                    li.Add(new Tuple<int, string>(5, "Кн. вх/вых + ладонь или карта"));
                    li.Add(new Tuple<int, string>(6, "Ладонь или карта или кнопка"));
                    li.Add(new Tuple<int, string>(7, "Кн. вх/вых + обед + ладонь или карта"));
                    li.Add(new Tuple<int, string>(8, "Карта + ладонь или кнопка"));
                    li.Add(new Tuple<int, string>(9, "Вход по кнопкам + ладонь или карта"));
                    li.Add(new Tuple<int, string>(10, "Выход по кнопкам + ладонь или карта"));
                    li.Add(new Tuple<int, string>(11, "Помещение для хранения ценностей"));
                    li.Add(new Tuple<int, string>(12, "Карта или пин-код + ладонь"));
                    li.Add(new Tuple<int, string>(13, "Ладонь или карта + действие"));
                    li.Add(new Tuple<int, string>(14, "Ладонь или карта алко"));
                    li.Add(new Tuple<int, string>(15, "Кн. вх/вых + ладонь или карта + алко"));
                    break;
                // Seven interface languages with values 0 to 6, each label written in its own
                // language.
                case 11u:
                    li.Add(new Tuple<int, string>(0, "русский"));
                    li.Add(new Tuple<int, string>(1, "English"));
                    li.Add(new Tuple<int, string>(2, "čeština"));
                    li.Add(new Tuple<int, string>(3, "deutsch"));
                    li.Add(new Tuple<int, string>(4, "український"));
                    li.Add(new Tuple<int, string>(5, "български"));
                    li.Add(new Tuple<int, string>(6, "polski"));
                    break;
                case 12u:
                    li.Add(new Tuple<int, string>(0, "Разблокировано"));
                    li.Add(new Tuple<int, string>(1, "Заблокировано"));
                    break;
                case 17u:
                    li.Add(new Tuple<int, string>(0, "Не назначено"));
                    li.Add(new Tuple<int, string>(1, "Вход"));
                    li.Add(new Tuple<int, string>(2, "Выход"));
                    break;
                case 18u:
                    li.Add(new Tuple<int, string>(0, "Бипер вкл."));
                    li.Add(new Tuple<int, string>(1, "Бипер, выкл. звук кнопок"));
                    li.Add(new Tuple<int, string>(2, "Спикер вкл."));
                    li.Add(new Tuple<int, string>(3, "Спикер, выкл. звук кнопок"));
                    li.Add(new Tuple<int, string>(4, "Звук выкл."));
                    break;
                // Numeric group code bounded (0, 9999) by SysRanges.
                case 20u:
                    // [0..9999]
                    break;
                case 22u:
                    // [0..100]
                    break;
                // These three choices label a value that SysIsReadOnly marks as not editable for
                // id 19.
                case 19u:
                    li.Add(new Tuple<int, string>(0, "Сетевой режим"));
                    li.Add(new Tuple<int, string>(1, "Локальный режим"));
                    li.Add(new Tuple<int, string>(2, "Серверная идентификация"));
                    break;
                case 25u:
                    // [0..100]
                    break;
                case 27u:
                    li.Add(new Tuple<int, string>(0, "Откл."));
                    li.Add(new Tuple<int, string>(1, "Вкл."));
                    break;
                // Labels run from the strictest level at 0 down to the lowest at 5, so a larger
                // value means less strict identification.
                case 28u:
                    li.Add(new Tuple<int, string>(0, "Повышенный"));
                    li.Add(new Tuple<int, string>(1, "Высокий"));
                    li.Add(new Tuple<int, string>(2, "Средний"));
                    li.Add(new Tuple<int, string>(3, "Пониженный"));
                    li.Add(new Tuple<int, string>(4, "Низкий"));
                    li.Add(new Tuple<int, string>(5, "Очень низкий"));
                    break;
                case 29u:
                    li.Add(new Tuple<int, string>(0, "Откл."));
                    li.Add(new Tuple<int, string>(1, "Вкл."));
                    break;
                case 30u:
                    li.Add(new Tuple<int, string>(0, "Не сохранять"));
                    li.Add(new Tuple<int, string>(1, "Сохранять"));
                    break;
                case 32u:
                    li.Add(new Tuple<int, string>(0, "Не сохранять"));
                    li.Add(new Tuple<int, string>(1, "Сохранять"));
                    break;
                case 33u:
                    // [0..255]
                    break;
                // Ids 34 to 37, the left and right palm limits, each return an empty list, and
                // SysRanges bounds each of them to (0, 10).
                case 34u:
                    // [0..10]
                    break;
                case 35u:
                    // [0..10]
                    break;
                case 36u:
                    // [0..10]
                    break;
                case 37u:
                    // [0..10]
                    break;
                case 38u:
                    li.Add(new Tuple<int, string>(0, "Не различать"));
                    li.Add(new Tuple<int, string>(1, "Различать"));
                    break;
                case 39u:    // CardReaderMode	
                    li.Add(new Tuple<int, string>(0, "Считывание UID"));
                    li.Add(new Tuple<int, string>(1, "Шаблон на карте"));
                    li.Add(new Tuple<int, string>(2, "UID на карте"));
                    break;
                case 40u:    // CardUidAddress	
                    break;
                //
                case 31u:
                    // Id 31 comes after 40 in both the name and value switches; its position has
                    // no effect on matching.
                    li.Add(new Tuple<int, string>(0, "Не используется"));
                    li.Add(new Tuple<int, string>(1, "Используется"));
                    break;
            }
            return li;
        }

        /// <summary>
        /// Empty case labels fall through to one shared return. Id 26 is read-only even though
        /// SysParamName gives it no label and SysParamValues no choices.
        /// </summary>
        public override bool SysIsReadOnly(uint id) {
            switch (id) {
                case 1u: // DSDK_PARAM_USERS
                case 2u:  // DSDK_PARAM_TEMPLATES
                case 3u:  // DSDK_PARAM_USED_USERS
                case 19u:
                case 26u:
                    return true;
            }
            return false;
        }


        /// <summary>
        /// Диапазоны параметров для некоторых параметров (если их максимальное значение можно определить)
        /// </summary>
        public override Tuple<int, int> SysRanges(uint id) {
            // Only ids without choice lists get bounds here. Id 40's upper bound is int.MaxValue
            // (2147483647), the largest value a Tuple<int,int> can hold.
            switch (id) {
                case 6u: return new Tuple<int, int>(0, 10);
                    case 7u: return new Tuple<int, int>(0, 255);
                    case 20u: return new Tuple<int, int>(0, 9999);
                case 22u: return new Tuple<int, int>(0, 100);
                case 25u: return new Tuple<int, int>(0, 100);
                case 33u: return new Tuple<int, int>(0, 255);
                case 34u: return new Tuple<int, int>(0, 10);
                case 35u: return new Tuple<int, int>(0, 10);
                case 36u: return new Tuple<int, int>(0, 10);
                case 37u: return new Tuple<int, int>(0, 10);
                case 40u: return new Tuple<int, int>(0, int.MaxValue);
            }
            // Null is returned both for ids with choice lists and for ids this device does not
            // describe.
            return null;
        }
    }
}
