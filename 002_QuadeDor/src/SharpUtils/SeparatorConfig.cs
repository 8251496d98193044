/*
 * Control characters used as delimiters in serialized strings. SEPARATOR1 to SEPARATOR3 equal the
 * first three CII delimiters, so splitting on either set breaks at the same characters.
 */
namespace SharpUtils
{
    internal static class SeparatorConfig
    {
        internal static readonly char CII_TYPE_DELIM = '\x1';
        internal static readonly char CII_PARAM_NAME_DELIM = '\x2';
        internal static readonly char CII_PARAM_NAMES_DELIM = '\x3';

        internal static readonly char CII_PARAM_DELIM = '\x4';

        internal static readonly char CII_INSTANCE_DELIM = '\x5';

        internal static readonly char SEPARATOR1 = '\x1';

        internal static readonly char SEPARATOR2 = '\x2';
        internal static readonly char SEPARATOR3 = '\x3';
    }
}
