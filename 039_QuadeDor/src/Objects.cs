/*
 * Holds object-type name strings: public AP, server and output names sharing one prefix, plus
 * internal person, levels and time-zone names.
 */
namespace QuadeDor
{
    abstract class Objects
    {
        public const string AP = @"SPHINX_AP";
        public const string SERVER = @"SPHINX_SRV";
        public const string OUTPUT = @"SPHINX_OUTPUT";

        internal const string OBJ_PERSON = @"PERSON";
        internal const string EX_LEVELS = @"LEVELS";
        internal const string TIME_ZONE = @"TIME_ZONE";
    }
}
