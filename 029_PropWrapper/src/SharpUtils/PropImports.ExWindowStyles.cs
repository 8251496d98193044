namespace SharpUtils
{
    /// <summary>The extended window style the Modbus panels give the host window (completes 046's PropImports).</summary>
    internal static partial class PropImports
    {
        internal enum ExWindowStyles : uint
        {
            WS_EX_CONTROLPARENT = 0x00010000
        }
    }
}
