/*
 * Holds a reader's version as six single-byte fields followed by reserved bytes.
 */
using System.Runtime.InteropServices;

namespace QuadeDor.jalrofen_run.SDK.Data {
    [StructLayout(LayoutKind.Sequential)]
    struct JalrofenAcuReaderVersion {
        public byte Hw;
        public byte Major;
        public byte Minor;
        public byte Custom1;
        public byte Custom2;
        public byte Order;
        /// <summary>
        /// ByValArray with SizeConst 2 marshals Reserved inline as exactly two bytes, so the
        /// marshalled struct takes eight bytes.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        byte[] Reserved;
    }
}
