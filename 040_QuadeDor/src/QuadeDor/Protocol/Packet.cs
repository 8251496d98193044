/*
 * Frames and unframes controller commands. A frame is address, command byte, payload, a 0x00 byte,
 * then CR LF. GetData builds outgoing frames, and TryParse checks the tail and command byte of
 * incoming ones before taking the payload.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace QuadeDor.Protocol
{
	class Packet
	{
		internal static readonly byte BROADCAST_ADDRESS = 0xAB;

		internal readonly Commands Command;
		internal readonly IReadOnlyList<byte> Data;

		private static readonly byte CR = 0x0D;
		private static readonly byte LF = 0x0A;

		internal Packet(Commands command)
		{
			Command = command;
			Data = new List<byte>();
		}

		internal Packet(Commands command, byte data)
		{
			Command = command;
			Data = new List<byte>() { data };
		}

		private Packet(Commands command, IEnumerable<byte> data)
		{
			Command = command;
			Data = data.ToList();
		}

		internal byte[] GetData(byte ctrlAddress)
		{
			// The payload is inserted before the 0x00, so address 5 with payload [20] becomes 5,
			// command, 20, 0x00, 0x0D, 0x0A.
			List<byte> ret = new List<byte> { ctrlAddress, (byte)Command, 0x00, CR, LF };
			ret.InsertRange(2, Data);
			return ret.ToArray();
		}

		internal static bool TryParse(List<byte> source, out Packet result, out byte address)
		{
			result = null;
			address = 0;
			// A frame needs at least 6 bytes ending in CR LF; otherwise it is rejected and traced.
			if (source.Count < 6 || source[source.Count - 1] != LF || source[source.Count - 2] != CR)
			{
				Trace.WriteLine(string.Format("stx: TryParse failed: {0}, srcLen {1}, l-1 {2}, l-2 {3}", "bad bounds", source.Count, source.LastOrDefault(), source.Count > 1 ? source[source.Count - 2] : (byte)0));
				return false;
			}
			address = source.First();
			if (!Enum.IsDefined(typeof(Commands), source[1]))
			{
				Trace.WriteLine(string.Format("stx: TryParse failed: {0} src1 {1}", "unknown cmd answer", source[1]));
				return false;
			}
			// The payload skips address and command and drops the last three bytes, so an 8-byte
			// frame yields 3 bytes.
			result = new Packet((Commands)source[1], source.Skip(2).Take(source.Count - 5));
			return true;
		}
	}
}
