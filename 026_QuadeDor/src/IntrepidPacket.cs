/*
 * Represents one frame: command, destination, source and user data. It also builds the wire bytes.
 * Packets are made only through the factory methods, which put 254 as the destination of incoming
 * packets and as the source of outgoing ones.
 */
using System.Collections.Generic;

namespace QuadeDor
{
	internal class IntrepidPacket
	{
		private static readonly byte[] FrameBeginBytes = new byte[] { 255, 255, 255, 255, 254, 0, 254};

		internal ushort PacketCommand { get; private set; }
		internal List<byte> PacketUserData { get; private set; }
        internal byte PacketDest {get; private set;}
		internal byte PacketSource { get; private set; }

		/// <summary>
		/// Needs at least MinimalFrameLength bytes from beginIndex. It compares only the first five
		/// header bytes, so bytes 5 and 6 may hold any address.
		/// </summary>
		internal static bool isValidFrame(ref byte[] frame, int beginIndex)
		{
			if ((frame.Length - beginIndex) < IntrepidUtils.MinimalFrameLength)
			{
				return false;
			}

			for (int i = beginIndex; i < (5 + beginIndex); i++)
			{
                if (frame[i] != FrameBeginBytes[i - beginIndex]) return false;
			}

			return true;
		}

		internal static IntrepidPacket CreateInPacket(ushort command, byte source)
		{
			return new IntrepidPacket(command, 254, source);
		}

		internal static IntrepidPacket CreateInPacket(ushort command, byte source, ref byte[] dataArray)
		{
			return new IntrepidPacket(command, 254, source, ref dataArray);
		}

		internal static IntrepidPacket CreateOutPacket(ushort command, byte destination)
		{
            return new IntrepidPacket(command, destination, 254);
		}

		internal static IntrepidPacket CreateOutPacket(ushort command, byte destination, ref byte[] dataArray)
		{
            return new IntrepidPacket(command, destination, 254, ref dataArray);
		}

		/// <summary>
		/// The list is copied to an array before the packet is built.
		/// </summary>
		internal static IntrepidPacket CreateOutPacket(ushort command, byte destination, ref List<byte> dataArray)
		{
			byte[] arr = dataArray.ToArray();
            return new IntrepidPacket(command, destination, 254, ref arr);
		}

        private IntrepidPacket(ushort command, byte destination, byte source)
        {
            PacketCommand = command;
            PacketSource = source;
            PacketDest = destination;
            PacketUserData = new List<byte>();
        }

		private IntrepidPacket(ushort command, byte destination, byte source, ref byte[] dataArray)
		{
			PacketCommand = command;
			PacketSource = source;
            PacketDest = destination;
			PacketUserData = new List<byte>(dataArray);
		}

        /// <summary>
        /// Layout: the 7-byte header with byte 5 set to the destination, then a big-endian length
        /// equal to the data count plus 8, the command, the data and a 2-byte checksum. With no
        /// data, the frame is 7+2+2+0+2 = 13 bytes and the length field reads 8.
        /// </summary>
        internal byte[] GetPackedBytes()
        {
            var result = new List<byte>(FrameBeginBytes);
            result[5] = PacketDest;
            IntrepidUtils.AppendUShort(result, (ushort)(PacketUserData.Count + 8));
            IntrepidUtils.AppendUShort(result, PacketCommand);
            result.AddRange(PacketUserData);
            IntrepidUtils.AppendCrc(result);
            return result.ToArray();
        }
	}
}
