// Stands in for the vendor HID library WCLHidDevice (HIDDev, HIDInfo, HIDBrowse, FindIM1100U): the only
// "attached" device is Im1100UReader, a simulated IM-1100U Mifare reader/writer (VID 0x0483, PID 0x5751).
// It takes 64-byte reports [0x01, len, ASCII command] and queues replies [0x02, len, ASCII reply]:
// "s" select, "l"+sector+AA|BB+key+CR login, "r"+block+CR read, "w"+block+32 hex+CR write, "oc"+mode+value+CR
// LED/beep; replies end with CR LF, failures are "N".
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace WCLHidDevice
{
    public static class FindIM1100U
    {
        public static bool doGetHID(ref HID.HIDInfo info)
        {
            var found = HID.HIDBrowse.Browse().FirstOrDefault(i => i.Vid == 0x0483 && i.Pid == 0x5751);
            if (found == null) return false;
            info = found;
            return true;
        }
    }
}

namespace WCLHidDevice.HID
{
    public class HIDInfo
    {
        public HIDInfo(string product, string manufacturer, string serialNumber, string path, int vid, int pid)
        { Product = product; Vid = vid; Pid = pid; }
        public string Product { get; }
        public int Vid { get; }
        public int Pid { get; }
    }

    public static class HIDBrowse
    {
        public static IEnumerable<HIDInfo> Browse()
        {
            if (Im1100UReader.Attached) yield return new HIDInfo("IM-1100U", "", "", "sim:im1100u", 0x0483, 0x5751);
        }
    }

    public class HIDDev
    {
        public bool IsOpen { get; private set; }
        public bool Open(HIDInfo info)
        {
            IsOpen = Im1100UReader.Attached && info != null && info.Vid == 0x0483 && info.Pid == 0x5751;
            return IsOpen;
        }
        public void Close() { IsOpen = false; }
        public bool Write(byte[] report) { return IsOpen && Im1100UReader.Receive(report); }
        public int Read(byte[] buffer) { return IsOpen ? Im1100UReader.Take(buffer) : 0; }
    }

    /// <summary>A Mifare Classic 1K card: 64 blocks of 16 bytes, block 4n+3 the trailer (key A, access bits, key B).</summary>
    public class MifareCard
    {
        public byte[] Uid;
        public byte[][] Blocks = new byte[64][];
        public MifareCard(byte[] uid)
        {
            Uid = uid;
            for (int b = 0; b < 64; b++)
                Blocks[b] = b % 4 == 3 ? Hex("FFFFFFFFFFFFFF078069FFFFFFFFFFFF") : new byte[16];
        }
        internal static byte[] Hex(string s) => Enumerable.Range(0, s.Length / 2).Select(i => Convert.ToByte(s.Substring(i * 2, 2), 16)).ToArray();
    }

    public static class Im1100UReader
    {
        public static bool Attached = true;
        public static MifareCard Card = new MifareCard(new byte[] { 0xBD, 0xB3, 0xE0, 0x03 });
        public static string Led = "", Beep = "";
        static readonly Queue<byte[]> replies = new Queue<byte[]>();
        static int authSector = -1;

        internal static bool Receive(byte[] r)
        {
            if (r.Length < 2 || r[0] != 1 || r[1] > r.Length - 2) return false;
            string reply = Execute(Encoding.ASCII.GetString(r, 2, r[1])) + "\r\n";
            var rep = new byte[64];
            rep[0] = 2; rep[1] = (byte)reply.Length;
            Encoding.ASCII.GetBytes(reply, 0, reply.Length, rep, 2);
            lock (replies) replies.Enqueue(rep);
            return true;
        }

        internal static int Take(byte[] buffer)
        {
            byte[] rep;
            lock (replies) { if (replies.Count == 0) return 0; rep = replies.Dequeue(); }
            int n = Math.Min(buffer.Length, rep.Length);
            Array.Copy(rep, buffer, n);
            return n;
        }

        static string Execute(string cmd)
        {
            var card = Card;
            if (card == null) { authSector = -1; return "N"; }
            string uid = BitConverter.ToString(card.Uid).Replace("-", "");
            try
            {
                if (cmd == "s") { authSector = -1; return uid; }
                int p = cmd.StartsWith("oc") ? 2 : 1, n = Convert.ToInt32(cmd.Substring(p, 2), 16);
                string arg = cmd.Substring(p + 2).TrimEnd('\r');
                switch (cmd[0])
                {
                    case 'l':
                        authSector = -1;
                        byte[] t = card.Blocks[n * 4 + 3];
                        byte[] key = MifareCard.Hex(arg.Substring(2, 12));
                        bool ok = arg.Length == 14 && (arg.StartsWith("AA") && key.SequenceEqual(t.Take(6)) || arg.StartsWith("BB") && key.SequenceEqual(t.Skip(10)));
                        authSector = ok ? n : -1;
                        return ok ? "L" : "N";
                    case 'w':
                        // One successful login for the sector allows reading and writing every
                        // block in it, trailer included. A real card limits each read and write by
                        // the access bits in the sector trailer.
                        if (n / 4 != authSector || arg.Length != 32) return "N";
                        card.Blocks[n] = MifareCard.Hex(arg);
                        return "W" + n.ToString("X2") + Data(card, n);
                    case 'r':
                        return n / 4 == authSector ? "R" + n.ToString("X2") + Data(card, n) : "N";
                    case 'o':
                        if (n == 0) Led = arg; else if (n == 1) Beep = arg;
                        return uid;
                }
            }
            catch (Exception) { }
            return "N";
        }

        // Key A never reads back (zeros), as on a real card.
        static string Data(MifareCard card, int b) =>
            (b % 4 == 3 ? "000000000000" : "") + BitConverter.ToString(card.Blocks[b].Skip(b % 4 == 3 ? 6 : 0).ToArray()).Replace("-", "");
    }
}
