// Stands in for dralaria.lib.pcsc (apdu, marshall, reader): PC/SC calls into winscard (Windows ABI, 32-bit DWORD),
// served here by stubs/WinSCard's libwinscard.so.
using System.Runtime.InteropServices;
using dralaria.lib.pcsc.apdu;
using dralaria.lib.pcsc.marshall;

namespace dralaria.lib.pcsc.apdu
{
    public enum CardApp { Person, Kesihatan, Asb }
}

namespace dralaria.lib.pcsc.marshall
{
    /// <summary>A PC/SC call or card answer that failed; HResult holds the PC/SC code or the status word.</summary>
    public class CExceptionHandler : Exception
    {
        public CExceptionHandler(string message, int code) : base($"{message} ({code:X})") => HResult = code;
    }

    internal static class WinSCard
    {
        [StructLayout(LayoutKind.Sequential)] internal struct IoRequest { public uint Protocol, Length; }
        [DllImport("winscard")] internal static extern int SCardEstablishContext(uint scope, IntPtr r1, IntPtr r2, out IntPtr ctx);
        [DllImport("winscard")] internal static extern int SCardReleaseContext(IntPtr ctx);
        [DllImport("winscard")] internal static extern int SCardListReadersA(IntPtr ctx, string? groups, byte[]? names, ref uint len);
        [DllImport("winscard")] internal static extern int SCardConnect(IntPtr ctx, string reader, uint share, uint protocols, out IntPtr card, out uint active);
        [DllImport("winscard")] internal static extern int SCardDisconnect(IntPtr card, uint disposition);
        [DllImport("winscard")] internal static extern int SCardTransmit(IntPtr card, ref IoRequest send, byte[] cmd, uint len, IntPtr recv, byte[] resp, ref uint respLen);

        internal static void Check(int rc, string what)
        {
            if (rc != 0) throw new CExceptionHandler(what + " failed", rc);
        }

        internal static IntPtr Context()
        {
            Check(SCardEstablishContext(0, IntPtr.Zero, IntPtr.Zero, out var ctx), "SCardEstablishContext");
            return ctx;
        }
    }
}

namespace dralaria.lib.pcsc.reader
{
    public interface IPcsc : IDisposable
    {
        byte[] GetUid();
        byte[] GetData(string key, byte block, bool keyA, int length);
        void SelectApp(CardApp app);
        /// <summary>Reads a chunk of a card file; the answer keeps its two status bytes.</summary>
        byte[] ReadData(int fileNum, int offset, byte length);
    }

    public static class Pcsc
    {
        public static string[] GetReadersName()
        {
            var ctx = WinSCard.Context();
            try
            {
                uint len = 0;
                WinSCard.Check(WinSCard.SCardListReadersA(ctx, null, null, ref len), "SCardListReaders");
                var names = new byte[len];
                WinSCard.Check(WinSCard.SCardListReadersA(ctx, null, names, ref len), "SCardListReaders");
                return System.Text.Encoding.ASCII.GetString(names, 0, (int)len).Split('\0', StringSplitOptions.RemoveEmptyEntries);
            }
            finally { WinSCard.SCardReleaseContext(ctx); }
        }

        public static IPcsc EstablishConnect(string readerName) => new Connection(readerName);

        private sealed class Connection : IPcsc
        {
            private readonly IntPtr _ctx, _card;
            private WinSCard.IoRequest _pci;

            internal Connection(string reader)
            {
                _ctx = WinSCard.Context();
                var rc = WinSCard.SCardConnect(_ctx, reader, 2, 3, out _card, out var proto);
                if (rc != 0) { WinSCard.SCardReleaseContext(_ctx); WinSCard.Check(rc, "SCardConnect " + reader); }
                _pci = new WinSCard.IoRequest { Protocol = proto, Length = 8 };
            }

            private byte[] transmit(params byte[] cmd)
            {
                var resp = new byte[258];
                uint len = (uint)resp.Length;
                WinSCard.Check(WinSCard.SCardTransmit(_card, ref _pci, cmd, (uint)cmd.Length, IntPtr.Zero, resp, ref len), "SCardTransmit");
                return resp[..(int)len];
            }

            /// <summary>Sends the APDU and returns the answer without its status word, which must be 90 00 (or 61 xx).</summary>
            private byte[] command(params byte[] cmd)
            {
                var r = transmit(cmd);
                var sw = r.Length < 2 ? 0 : r[^2] << 8 | r[^1];
                if (sw != 0x9000 && sw >> 8 != 0x61) throw new CExceptionHandler("Card answered", sw);
                return r[..^2];
            }

            public byte[] GetUid() => command(0xFF, 0xCA, 0, 0, 0);

            public byte[] GetData(string key, byte block, bool keyA, int length)
            {
                command([0xFF, 0x82, 0, 0, 6, .. Convert.FromHexString(key)]);
                command(0xFF, 0x86, 0, 0, 5, 1, 0, block, (byte)(keyA ? 0x60 : 0x61), 0);
                return command(0xFF, 0xB0, 0, block, (byte)length);
            }

            public void SelectApp(CardApp app) => command(app switch
            {
                CardApp.Person => [0x00, 0xA4, 0x04, 0x00, 0x0A, 0xA0, 0x00, 0x00, 0x00, 0x74, 0x4A, 0x50, 0x4E, 0x00, 0x10],
                _ => throw new CExceptionHandler("No application id for " + app, 0x6A82)
            });

            public byte[] ReadData(int fileNum, int offset, byte length)
            {
                command(0xC8, 0x32, 0, 0, 5, 8, 0, 0, length, 0);
                command(0xCC, 0, 0, 0, 8, 1, 0, (byte)fileNum, (byte)(fileNum >> 8), (byte)offset, (byte)(offset >> 8), length, 0);
                var r = transmit(0xCC, 0x06, 0, 0, length);
                if (r.Length < 2 || r[^2] != 0x90) throw new CExceptionHandler("Card answered", r.Length < 2 ? 0 : r[^2] << 8 | r[^1]);
                return r;
            }

            public void Dispose()
            {
                WinSCard.SCardDisconnect(_card, 0);
                WinSCard.SCardReleaseContext(_ctx);
            }
        }
    }
}
