using ITV.Misc;

namespace SharpUtils
{
    /// <summary>
    /// Класс для работы с данными расширенных параметров (например WorkSchedule) в плановых компонентах
    /// (Порядок создания таков: GetInfoFromMessage -> из указанного Msg пытается достать информацию о кол-ве параметров
    ///     (если её нет - значит передался неправильный Msg или устаревшая версия MDL файла -> ArgumentException)
    /// </summary>
    internal class ExtendedParamsDataInfo
    {
        /// <summary>
        /// Number of extended parameters read from the "&lt;base&gt;_ex_params_count" entry of the
        /// message.
        /// </summary>
        internal readonly int ExParamsCount;

        protected ExtendedParamsDataInfo(int exParamsCount)
        {
            ExParamsCount = exParamsCount;
        }

        /// <param name="message">Plan desc Msg</param>
        /// <param name="baseParamName">'s look for 'base_param_name' name of params in Msg</param>
        internal static ExtendedParamsDataInfo GetInfoFromMessage(Msg message, string baseParamName)
        {
            // For a base name of "WorkSchedule", this looks up "WorkSchedule_ex_params_count".
            string exParamsCountParam = string.Format("{0}_ex_params_count", baseParamName);
            // A missing count entry means the MDL parser is too old, and this is reported as
            // ArgumentException instead of a zero count.
            if (!message.IsExists(exParamsCountParam))
            {
                throw new System.ArgumentException("MDL parser version too old!");
            }

            return new ExtendedParamsDataInfo(message.GetParamAsInt32(exParamsCountParam));
        }
    }

    /// <summary>
    /// Класс для работы с данными фиксированных  (например PermTypesCountParams) и расширенных (например WorkSchedule) параметров в плановых компонентах
    /// (Порядок создания таков: GetInfoFromMessage -> из указанного Msg пытается достать информацию о кол-ве параметров)
    ///     (если её нет - значит передался неправильный Msg или устаревшая версия MDL файла -> ArgumentException)
    /// </summary>
    internal sealed class FixedParamsDataInfo : ExtendedParamsDataInfo
    {
        internal readonly int FixedParamsCount;

        private FixedParamsDataInfo(int fixedParamsCount, int exParamsCount) : base(exParamsCount)
        {
            FixedParamsCount = fixedParamsCount;
        }

        /// <param name="message">Plan desc Msg</param>
        /// <param name="baseParamName">'s look for *base_param_name* & (*base_param_name*_exParamsCountSuffix) names of params in Msg</param>       
        internal static FixedParamsDataInfo GetInfoFromMessage(Msg message, string baseParamName)
        {
            // Only "<base>_params_count" is checked for presence; the "_ex_params_count" entry is
            // read without a check, so its absence is not reported as ArgumentException.
            string paramsCountParam = string.Format("{0}_params_count", baseParamName);
            if (!message.IsExists(paramsCountParam))
            {
                throw new System.ArgumentException("MDL parser version too old!");
            }

            return new FixedParamsDataInfo(message.GetParamAsInt32(paramsCountParam), 
                                           message.GetParamAsInt32(string.Format("{0}_ex_params_count", baseParamName)));
        }
    }


    /// <summary>
    /// These control characters split fields in the text stored in TreeNodes and in Msg parameters,
    /// so values must not contain characters 1 to 5.
    /// </summary>
    internal static class SeparatorConfig
    {
        //Как могут быть записаны в TreeNodes помимо специальных символов, обозначают разделение вида: Тип-Данные об устройстве-Имена таблиц 
        internal static readonly char CII_TYPE_DELIM = (char)1;

        //Разделяет имя параметра и его значение
        internal static readonly char CII_PARAM_NAME_DELIM = (char)2;
        //Разделяет имена нескольких параметров или отдельные части значения при записи в Msg.
        internal static readonly char CII_PARAM_NAMES_DELIM = (char)3;
        //Разделяет разные параметры
        internal static readonly char CII_PARAM_DELIM = (char)4;
        //Разделяет разные экземпляры параметров одного имени
        internal static readonly char CII_INSTANCE_DELIM = (char)5;

        /// <summary>
        /// SEPARATOR1 to SEPARATOR3 hold the same characters as CII_TYPE_DELIM,
        /// CII_PARAM_NAME_DELIM and CII_PARAM_NAMES_DELIM, so changing one set without the other
        /// makes them differ.
        /// </summary>
        internal static readonly char SEPARATOR1 = (char)1;
        internal static readonly char SEPARATOR2 = (char)2;
        internal static readonly char SEPARATOR3 = (char)3;
    }
}
