/*
 * Single control characters used as delimiters in serialized text.
 */
namespace SharpUtils
{
    internal static class SeparatorConfig
    {
        internal static readonly char CII_TYPE_DELIM = '\x0001';
        internal static readonly char CII_PARAM_NAME_DELIM = '\x0002';
        internal static readonly char CII_PARAM_NAMES_DELIM = '\x0003';
        internal static readonly char CII_PARAM_DELIM = '\x0004';
        internal static readonly char CII_INSTANCE_DELIM = '\x0005';

        /// <summary>
        /// SEPARATOR1 to SEPARATOR3 have the same values as the first three CII delimiters, so the
        /// two sets cannot be told apart in text.
        /// </summary>
        internal static readonly char SEPARATOR1 = '\x0001';
        internal static readonly char SEPARATOR2 = '\x0002';
        internal static readonly char SEPARATOR3 = '\x0003';
    }
}
