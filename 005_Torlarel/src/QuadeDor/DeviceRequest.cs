/*
 * Holds an outgoing device command and serializes it into a framed packet. The 4-byte address, the
 * command byte, the payload and a CRC16 over them are byte-stuffed and wrapped in start and end
 * markers. DeviceAnswer extends this class and parses the same framing in reverse.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace QuadeDor
{
	internal class DeviceRequest
	{
        protected const byte START_BYTE = 0x81;
        protected const byte END_BYTE = 0x82;
        protected const byte ESC_BYTE = 0x83;

        internal readonly uint Address;
        internal readonly DeviceCommands Command;
        internal readonly ReadOnlyCollection<byte> Data;

        internal DeviceRequest(uint address, DeviceCommands command)
        {
            Address = address;
            Command = command;
            Data = new ReadOnlyCollection<byte>(new List<byte>());
        }

        internal DeviceRequest(uint address, DeviceCommands command, List<byte> data)
        {
            Address = address;
            Command = command;
            // ReadOnlyCollection wraps the given list rather than copying it, so later changes to
            // that list show through Data.
            Data = new ReadOnlyCollection<byte>(data);
        }

        internal DeviceRequest(uint dstAddress, DeviceCommands command, params byte[] dataBytes)
        {
            Address = dstAddress;
            Command = command;
            Data = new ReadOnlyCollection<byte>(dataBytes);
        }

        internal List<byte> GetRawData()
        {
            var rawPacket = new List<byte>();
            
            rawPacket.AddRange(System.BitConverter.GetBytes(Address));
            rawPacket.Add((byte)Command);
            rawPacket.AddRange(Data);
            // The CRC is taken before escaping, so a receiver must unescape first and then check
            // it.
            rawPacket.AddRange(Crc16.ComputeChecksumBytes(rawPacket.ToArray(), 0, rawPacket.Count));

            var message = new List<byte>() { START_BYTE };
            foreach (byte rawByte in rawPacket)
            {
                // A payload or CRC byte equal to any marker gets an escape byte in front, e.g.
                // 0x82 goes out as 0x83 0x82.
                switch (rawByte)
                {
                    case START_BYTE:
                    case END_BYTE:
                    case ESC_BYTE:
                        message.Add(ESC_BYTE);
                        break;
                    default:
                        break;
                }
                message.Add(rawByte);
            }
            message.Add(END_BYTE);
            return message;
        }
    }
}
