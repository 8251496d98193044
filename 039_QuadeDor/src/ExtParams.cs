/*
 * String keys and values for extended parameters; the W-prefixed names parallel the members of
 * CardType.
 */
namespace QuadeDor
{
    internal static class ExtParams
    {
        internal const string NORRINIX_WIEGAND = "norrinix_wtype";
        internal const string COMMON = "Common";
        internal const string W26 = "W26";
        internal const string W34 = "W34";
        internal const string W58 = "W58";
        internal const string W58DEC = "W58DEC";
    }
}
