/*
 * Colors as red, green and blue channel values joined by colons, so gray is "128:128:128".
 */
namespace QuadeDor
{
    internal static class ColorPointRGB
    {
        internal const string RGB_RED = "255:0:0";
        internal const string RGB_BLUE = "0:0:255";
        internal const string RGB_GRAY = "128:128:128";
        internal const string RGB_YELLOW = "255:255:0";
    }
}
