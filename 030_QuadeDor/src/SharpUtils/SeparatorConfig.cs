/*
 * Control characters 1 to 5 separate types, parameter names, parameters and instances; SEPARATOR1
 * to SEPARATOR3 reuse codes 1, 2 and 3.
 */
using System;

namespace SharpUtils
{
    internal static class SeparatorConfig
    {
        internal static readonly Char CII_TYPE_DELIM = (Char)1;
        internal static readonly Char CII_PARAM_NAME_DELIM = (Char)2;
        internal static readonly Char CII_PARAM_NAMES_DELIM = (Char)3;
        internal static readonly Char CII_PARAM_DELIM = (Char)4;
        internal static readonly Char CII_INSTANCE_DELIM = (Char)5;

        internal static readonly Char SEPARATOR1 = (char)1;
        internal static readonly Char SEPARATOR2 = (char)2;
        internal static readonly Char SEPARATOR3 = (char)3;
    }
}
