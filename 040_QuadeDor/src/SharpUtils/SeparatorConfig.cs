/*
 * Shared control characters used as delimiters; Timezone.TryParse splits its input string on
 * SEPARATOR2.
 */
using ITV.Misc;

namespace SharpUtils
{
    internal static class SeparatorConfig
    {
        internal static readonly char CII_TYPE_DELIM = (char) 0x01;
        internal static readonly char CII_PARAM_NAME_DELIM = (char) 0x02;
        internal static readonly char CII_PARAM_NAMES_DELIM = (char) 0x03;
        internal static readonly char CII_PARAM_DELIM = (char)0x04;
        internal static readonly char CII_INSTANCE_DELIM = (char)0x05;

        /// <summary>
        /// SEPARATOR1–3 use the same codes as CII_TYPE_DELIM, CII_PARAM_NAME_DELIM and
        /// CII_PARAM_NAMES_DELIM, so the two sets are indistinguishable in text.
        /// </summary>
        internal static readonly char SEPARATOR1 = (char)0x01; // Конечный сепаратор.
        internal static readonly char SEPARATOR2 = (char)0x02; // Разделитель данных инстанций сущностей
        internal static readonly char SEPARATOR3 = (char)0x03; // Разделитель внутри данных инстанций сущностей
    }
}
