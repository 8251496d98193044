/*
 * Holds the control characters U+0001 to U+0005 used as delimiters; SEPARATOR1 to SEPARATOR3
 * repeat the values of the first three delimiters.
 */
namespace SharpUtils
{
    internal static class SeparatorConfig
    {
        internal static readonly char CII_TYPE_DELIM = '\u0001';
        internal static readonly char CII_PARAM_NAME_DELIM = '\u0002';
        internal static readonly char CII_PARAM_NAMES_DELIM = '\u0003';
        internal static readonly char CII_PARAM_DELIM = '\u0004';
        internal static readonly char CII_INSTANCE_DELIM = '\u0005';
        internal static readonly char SEPARATOR1 = '\u0001';
        internal static readonly char SEPARATOR2 = '\u0002';
        internal static readonly char SEPARATOR3 = '\u0003';
    }
}
