/*
 * Declares two internal string constants whose values equal their names, and an internal enum of
 * nine interpretation kinds.
 */
namespace ExtentionLib
{
    internal static class ExtConsts
    {
        internal const string GET_PERSON_FINGERS = "GET_PERSON_FINGERS";
        internal const string GET_PERSON_FACES = "GET_PERSON_FACES";
    }
    internal enum Interpretations
    {
        HEX_3_BYTES,
        HEX_4_BYTES,
        HEX_5_BYTES,
        HEX_6_BYTES,
        HEX_7_BYTES,
        SDEC_W26,
        SDEC_W32,
        W26,
        W32
    }
}
