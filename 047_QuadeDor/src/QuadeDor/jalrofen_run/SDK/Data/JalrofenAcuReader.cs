/*
 * Describes a reader as an id byte, a type byte and a nested version block.
 */
using System.Runtime.InteropServices;

namespace QuadeDor.jalrofen_run.SDK.Data {
    /// <summary>
    /// Sequential layout keeps this field order when the struct is marshalled.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    struct JalrofenAcuReader {
        internal byte Id;
        internal byte ReaderType;
        internal JalrofenAcuReaderVersion Version;
    }
}
