/*
 * Describes the TorlaRel UniPass 2 palm device: its SDK type, firmware pattern, feature whitelist,
 * display name, template format PREC_PVW with minimum quality 45, and a small settings table keyed
 * mostly by SysParam members. The constructor creates an empty Children list, matching the
 * SearchChildren feature. SysIsReadOnly, SysParamName, SysParamValues and SysRanges are looked up
 * by the same id. For example, DSDK_PARAM_USED_TEMPLATES has a label, no choices and the range (0,
 * 10).
 */
using System;
using System.Collections.Generic;

namespace TorlaRel {
    class DeviceUniPass2 : AbstractDevice {
        public override DeviceSDK.DSDKTypes Type { get { return DeviceSDK.DSDKTypes.DSDK_Type_Torlarel_UniPass2; } }
        public DeviceUniPass2(IntPtr hlib, uint hdevice) : base(hlib, hdevice) {
            // The "." after "v" matches any single character and no space comes before the digits,
            // unlike the PV-WTC2 pattern. So both "v.1.2.3" and "v 1.2.3" match.
            FirmwarePattern = @"(TORLAREL UNIPASS 2 v.\d+\.\d+\.\d+).*\.bin";
            // Starts empty; nothing in this class fills it.
            Children = new List<AbstractDevice>();
        }

        /// <summary>
        /// Diagnostic appears only in this class's whitelist among these files, while IOConfig,
        /// Relay and the scan features are absent.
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
                case Features.User: return true;
                case Features.BlockUser: return true;
                case Features.UpdateFirmware: return true;
                case Features.GetNetworkConfig: return true;
                case Features.SetNetworkConfig: return true;
                case Features.Diagnostic: return true;
                case Features.SetIdentMode: return true;
                case Features.SearchChildren: return true;
                case Features.FreePassMode: return true;
                case Features.BlockPassMode: return true;
                case Features.WorkModels: return true;

                default: return false;
            }
        }

        protected override string DeviceName() {
            string fullName = (Address == string.Empty
                ? "TorlaRel UniPass"
                : string.Format("TorlaRel UniPass ({0}:{1} sn:{2})", Address, Port, this.Serial)
            );
            return fullName;
        }

        /// <summary>
        /// Все поддерживаемые форматы шаблонов.
        /// Первый элемент: формат рекомендуемый для сохранения.
        /// </summary>
        public override List<int> SupportedTemplFormatList() {
            // A single format, PREC_PVW, which is also the one recommended for saving.
            return new List<int> { (int)DeviceSDK.TemplateType.PREC_PVW };
        }

        public override int EnrollMinTemplateQuality() {
            return 45;
        }


        /// <summary>
        ///  Параметры доступные только для чтения
        /// </summary>
        public override bool SysIsReadOnly(uint id) {
            // Five ids share one true result through fall-through. DSDK_PARAM_TEMPLATES is
            // read-only but has no label in SysParamName, so it displays with an empty name.
            switch (id) {
                case (uint)SysParam.DSDK_PARAM_USERS:   /* Max count of used users */
                case (uint)SysParam.DSDK_PARAM_TEMPLATES: /* Max count of used templates */
                case (uint)SysParam.DSDK_PARAM_USED_USERS: /* User count */
                case (uint)SysParam.DSDK_PARAM_MATH_OPTIONS: /* Math Option Flags */
                case (uint)SysParam.DSDK_PARAM_IDENT_MODE:
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Названия параметров устройства для вывода на экран.
        /// Специфичные параметры. Берутся из SettingsForm.cs
        /// </summary>
        public override string SysParamName(uint id) {
            
            // Labels cover eight ids. Any id not listed, including DSDK_PARAM_TEMPLATES, returns
            // an empty string.
            switch (id) {
                case (uint)SysParam.DSDK_PARAM_USERS: return "Максимальное количество пользователей";   /* Max count of used users */ 
                case (uint)SysParam.DSDK_PARAM_USED_USERS: return "Количество пользователей";              /* User count */ 
                case (uint)SysParam.DSDK_PARAM_USED_TEMPLATES: return "Количество шаблонов для пользователя";        /* Templates per user */ 
                case (uint)SysParam.DSDK_PARAM_SESSION_TIMEOUT: return "Таймаут соединения со студией";       /* Session timeout */ 
                case (uint)SysParam.DSDK_PARAM_WORK_MODEL: return "Номер выбранной рабочей модели";             /* Number of current work model */ 
                case (uint)SysParam.DSDK_PARAM_MATH_OPTIONS: return "Опции математики";            /* Math Option Flags */ 
                case (uint)SysParam.DSDK_PARAM_IDENT_MODE: return "Режим работы";            /* Mode */ 
                case (uint)SysParam.DSDK_PARAM_DEBUG_MODE: return "Отладочная информация";       /* DEBUG MODE */ 
            }
            return string.Empty;
        }
        /// <summary>
        /// USERS, USED_TEMPLATES and SESSION_TIMEOUT return an empty list; only the latter two have
        /// bounds in SysRanges.
        /// </summary>
        public override List<Tuple<int, string>> SysParamValues(uint id) {
            var li = new List<Tuple<int, string>>();
            switch (id) {
                case (uint)SysParam.DSDK_PARAM_USERS:
                    break;
                case (uint)SysParam.DSDK_PARAM_USED_TEMPLATES:
                    break;
                case (uint)SysParam.DSDK_PARAM_SESSION_TIMEOUT:
                    break;
                // Six work models; the stored value is the UniPassWorkModel member cast to int.
                case (uint)SysParam.DSDK_PARAM_WORK_MODEL:
                    li.Add(new Tuple<int, string>((int)UniPassWorkModel.WiegandIrCurtain, "Ладонь или карта"));
                    li.Add(new Tuple<int, string>((int)UniPassWorkModel.WiegandIrCurtainAndOut, "Турникет упрощенный"));
                    li.Add(new Tuple<int, string>((int)UniPassWorkModel.WiegandWithPassageSensor, "Турникет с датчиками прохода"));
                    li.Add(new Tuple<int, string>((int)UniPassWorkModel.WiegandCardAndPalm, "Карта + ладонь"));
                    li.Add(new Tuple<int, string>((int)UniPassWorkModel.CardContainsTemplate, "Шаблон на карте"));
                    li.Add(new Tuple<int, string>((int)UniPassWorkModel.WiegandCardAndPalmOut, "Карта + ладонь + Wiegand Out"));
                    break;
                // Raw id 8 sits among SysParam cases. C# rejects duplicate case labels, so no
                // SysParam member named in this switch has the value 8.
                case 8u:
                    li.Add(new Tuple<int, string>(0, "Не назначено"));
                    li.Add(new Tuple<int, string>(1, "Вход"));
                    li.Add(new Tuple<int, string>(2, "Выход"));
                    break;
                // These choices label a value that SysIsReadOnly marks as fixed.
                case (uint)SysParam.DSDK_PARAM_IDENT_MODE:
                    li.Add(new Tuple<int, string>(0, "Сетевой режим"));
                    li.Add(new Tuple<int, string>(1, "Локальный режим"));
                    li.Add(new Tuple<int, string>(2, "Серверная идентификация"));
                    break;
                case (uint)SysParam.DSDK_PARAM_DEBUG_MODE: // DEBUG_MODE
                    li.Add(new Tuple<int, string>((int)TypeOffOn.OFF, "Откл."));
                    li.Add(new Tuple<int, string>((int)TypeOffOn.ON, "Вкл."));
                    break;
            }
            return li;
        }

        /// <summary>
        /// Диапазоны параметров для некоторых параметров (если их максимальное значение можно определить)
        /// </summary>
        public override Tuple<int, int> SysRanges(uint id) {
            // Only two ids have bounds: USED_TEMPLATES (0, 10) and SESSION_TIMEOUT (0, 255).
            switch (id) {
                case (uint)SysParam.DSDK_PARAM_USED_TEMPLATES:
                    // DSDK_PARAM_USED_TEMPLATES [0..10]
                    return new Tuple<int, int>(0, 10);
                case (uint)SysParam.DSDK_PARAM_SESSION_TIMEOUT:
                    // DSDK_PARAM_SESSION_TIMEOUT [0..255]
                    return new Tuple<int, int>(0, 255);
            }
            // All other ids, including those with choice lists, get null.
            return null;
        }
    }
}
