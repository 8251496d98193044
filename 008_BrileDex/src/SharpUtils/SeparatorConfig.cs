/*
 * Delimiter characters 0x01 to 0x05, named for object type, parameter names, parameters and
 * instances. SEPARATOR1 to SEPARATOR3 hold the same characters as the first three CII delimiters.
 */
using System;

namespace SharpUtils
{
    static class SeparatorConfig
    {
        internal static readonly Char CII_TYPE_DELIM = '\x01';
        internal static readonly Char CII_PARAM_NAME_DELIM = '\x02';
        internal static readonly Char CII_PARAM_NAMES_DELIM = '\x03';
        internal static readonly Char CII_PARAM_DELIM = '\x04';
        internal static readonly Char CII_INSTANCE_DELIM = '\x05';

        internal static readonly Char SEPARATOR1 = '\x01';   // type of object
        internal static readonly Char SEPARATOR2 = '\x02';   // parameter name
        internal static readonly Char SEPARATOR3 = '\x03';   // parameter list of the object
    }
}
