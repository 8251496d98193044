/*
 * Builds and parses the framed packets exchanged with a device. GetBytes turns the address, Seq
 * and command bytes into an escaped, checksummed frame, and TryParse reverses this by checking the
 * end markers, the escapes and the XOR checksum. The subclasses only choose the command bytes; the
 * memory commands use Join to add a 24-bit memory address. Seq is not a constructor argument, so a
 * caller sets it before GetBytes, while TryParse fills it from the frame.
 */
namespace NoderEw2.NoderEw2Run.Packets
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Frame: E1, address, seq, command bytes, xor of address/seq/command, E2. Inside the frame a byte
    /// E1..E4 goes out as E3 followed by (byte - E0), so E1 and E2 only ever mark the frame ends.
    /// </summary>
    internal class Packet
    {
        /// <summary>
        /// The command array is kept by reference, so a later change to it shows up in the next
        /// GetBytes call; with no extra arguments it is empty.
        /// </summary>
        internal Packet(byte address, params byte[] command)
        {
            Address = address;
            Command = command;
        }

        internal byte Seq { get; set; }

        internal byte Address { get; }

        internal byte[] Command { get; }

        internal byte[] GetBytes()
        {
            var body = new List<byte> { Address, Seq };
            body.AddRange(Command);
            // The checksum is added before escaping, so it is itself escaped when it falls in
            // E1..E4. Example: address 01, seq 02, command 03 gives 01^02^03 = 00.
            body.Add(body.Aggregate((byte)0, (x, b) => (byte)(x ^ b)));
            var res = new List<byte> { 0xE1 };
            foreach (var b in body)
            {
                // Example: body byte E2 is sent as E3 02 and E3 as E3 03, so each escaped byte
                // makes the frame one byte longer.
                if (b >= 0xE1 && b <= 0xE4) res.AddRange(new[] { (byte)0xE3, (byte)(b - 0xE0) });
                else res.Add(b);
            }
            res.Add(0xE2);
            return res.ToArray();
        }

        internal string GetBytesAsString() => BitConverter.ToString(GetBytes());

        public override string ToString() => string.Format("Address: {0} Seq: {1} Command: {2}", Address, Seq, BitConverter.ToString(Command));

        internal static bool TryParse(byte[] data, out Packet packet)
        {
            packet = null;
            // Five bytes is the shortest possible frame: two markers plus address, seq and
            // checksum with an empty command.
            if (data.Length < 5 || data[0] != 0xE1 || data[data.Length - 1] != 0xE2) return false;
            var body = new List<byte>();
            for (var i = 1; i < data.Length - 1; i++)
            {
                // Only 1..4 may follow an E3, and it must come before the closing marker; any
                // other byte, or an E3 right before E2, rejects the frame.
                if (data[i] != 0xE3) body.Add(data[i]);
                else if (++i < data.Length - 1 && data[i] >= 1 && data[i] <= 4) body.Add((byte)(data[i] + 0xE0));
                else return false;
            }
            // The check runs on the unescaped body, so the last byte must equal the XOR of all
            // bytes before it; a body of exactly 3 bytes means an empty command.
            if (body.Count < 3 || body.Take(body.Count - 1).Aggregate((byte)0, (x, b) => (byte)(x ^ b)) != body[body.Count - 1]) return false;
            // The command is the body.Count - 3 bytes that sit between seq and the checksum.
            packet = new Packet(body[0], body.Skip(2).Take(body.Count - 3).ToArray()) { Seq = body[1] };
            return true;
        }

        /// <summary>
        /// Example: memoryAddress 0x012345 gives code, 01, 23, 45; the byte casts drop any bits
        /// above the low 24.
        /// </summary>
        protected static byte[] Join(byte code, int memoryAddress, params byte[] tail) =>
            new[] { code, (byte)(memoryAddress >> 16), (byte)(memoryAddress >> 8), (byte)memoryAddress }.Concat(tail).ToArray();
    }

    internal class PingPacket : Packet
    {
        internal PingPacket(byte address) : base(address, (byte)CommandCode.PING) { }
    }

    internal class AsyncModePacket : Packet
    {
        internal AsyncModePacket(byte address, int options, int p1, int p2, int p3, int p4)
            : base(address, 0x1B, (byte)options, (byte)p1, (byte)p2, (byte)p3, (byte)p4) { }
    }

    internal class ReadLogPacket : Packet
    {
        internal ReadLogPacket(byte address) : base(address, 0x22) { }
    }

    internal class MarkLogAsReadPacket : Packet
    {
        internal MarkLogAsReadPacket(byte address) : base(address, 0x23) { }
    }

    internal class RemoveAllEventsPacket : Packet
    {
        internal RemoveAllEventsPacket(byte address) : base(address, 0x24) { }
    }

    /// <summary>Seconds, minutes, hours, day, month, year - 2000, day of week (1 = Monday).</summary>
    internal class SetTimePacket : Packet
    {
        internal SetTimePacket(byte address, DateTime dt)
            : base(address, 0x1C, (byte)dt.Second, (byte)dt.Minute, (byte)dt.Hour, (byte)dt.Day, (byte)dt.Month,
                   (byte)(dt.Year - 2000), (byte)(dt.DayOfWeek == 0 ? 7 : (int)dt.DayOfWeek)) { }
    }

    /// <summary>Code, 3-byte address (high first), count; the reply carries the bytes read.</summary>
    internal class ReadFromMemoryPacket : Packet
    {
        internal ReadFromMemoryPacket(byte address, int memoryAddress, int count)
            : base(address, Join((byte)CommandCode.READ_FROM_MEMORY, memoryAddress, (byte)count)) { }
    }

    /// <summary>Code, 3-byte address (high first), count, data.</summary>
    internal class WriteInMemoryPacket : Packet
    {
        internal WriteInMemoryPacket(byte address, int memoryAddress, byte[] data)
            : base(address, Join((byte)CommandCode.WRITE_IN_MEMORY, memoryAddress, new[] { (byte)data.Length }.Concat(data).ToArray())) { }
    }
}
