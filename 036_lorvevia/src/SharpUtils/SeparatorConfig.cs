/*
 * Holds single control-character delimiters, \x01 through \x05, under the CII_ names. SEPARATOR1
 * to SEPARATOR3 reuse the values of the first three, so both sets split text on the same
 * characters.
 */
namespace SharpUtils
{
    internal static class SeparatorConfig
    {
        internal static readonly char CII_TYPE_DELIM = '\x01';
        internal static readonly char CII_PARAM_NAME_DELIM = '\x02';
        internal static readonly char CII_PARAM_NAMES_DELIM = '\x03';
        internal static readonly char CII_PARAM_DELIM = '\x04';
        internal static readonly char CII_INSTANCE_DELIM = '\x05';

        internal static readonly char SEPARATOR1 = '\x01';
        internal static readonly char SEPARATOR2 = '\x02';
        internal static readonly char SEPARATOR3 = '\x03';
    }
}
