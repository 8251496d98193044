namespace SharpUtils
{
    /// <summary>The window message the PIN page watches (completes 046's PropImports).</summary>
    internal static partial class PropImports
    {
        internal const int WM_PAINT = 0x000F;
    }
}
