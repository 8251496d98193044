/*
 * Parses a framed, byte-stuffed device reply back into address, command, result code and payload,
 * reversing the framing that DeviceRequest.GetRawData produces. TryParse strips the start and end
 * markers and removes escapes, then checks the CRC16 over everything before the last two bytes. It
 * then slices the unescaped body by fixed offsets: address in bytes 0–3, command at 4, an optional
 * result byte at 5, then payload, then two CRC bytes.
 */
using ExtentionLib;
using System.Collections.Generic;
using System.Linq;

namespace QuadeDor
{
    internal class DeviceAnswer : DeviceRequest
    {
        internal readonly ResultCodes ResultCode;

        private DeviceAnswer(uint address, DeviceCommands command, ResultCodes resultCode, params byte[] data)
            : base(address, command, data)
        {
            ResultCode = resultCode;
        }

        internal static bool TryParse(List<byte> raw, out DeviceAnswer packet)
        {
            packet = null;

            if (raw == null || raw.Count < 9 || raw.First() != START_BYTE || raw.Last() != END_BYTE)
            {
                return false;
            }

            var rawPacket = new List<byte>();

            // Index 0 and the last index are the start and end markers; an escape byte is dropped
            // and the byte after it is copied as data.
            for (int i = 1; i < raw.Count - 1; i++ )
            {
                if (raw[i] == ESC_BYTE)
                {
                    i++;
                }
                rawPacket.Add(raw[i]);
            }
            if (rawPacket.Count < 8)
            {
                return false;
            }
            var calcedCrc = Crc16.ComputeChecksum(rawPacket.ToArray(), 0, rawPacket.Count - 2);
            var revievedCrc = System.BitConverter.ToUInt16(rawPacket.ToArray(), rawPacket.Count - 2);

            if (calcedCrc != revievedCrc)
            {
                return false;
            }

            DeviceCommands cmd = (DeviceCommands)rawPacket[4];
            bool isConstainsResultField = ProtocolUtils.IsCommandHasResult(cmd);
            ResultCodes resultCode;
            if (!isConstainsResultField)
            {
                resultCode = ResultCodes.SUCCESS;
            }
            else if(rawPacket[5] >= 6 && rawPacket[5] <= 169)
            {
                // Any raw result value from 6 to 169 is folded into SPECIFIC_FIRST; the exact
                // value is not kept.
                resultCode = ResultCodes.SPECIFIC_FIRST;
            }
            else if (System.Enum.IsDefined(typeof(ResultCodes), rawPacket[5]))
            {
                resultCode = (ResultCodes)rawPacket[5];
            }
            else
            {
                resultCode = ResultCodes.UNSUPPORTED;
            }

            if (!System.Enum.IsDefined(typeof(DeviceCommands), rawPacket[4]))
            {
                return false;
            }

            if (cmd == DeviceCommands.BS4_IDENT_CARD)
            {
                if (rawPacket.Count < 9)
                {
                    return false;
                }
                // For this command the address is only the two bytes at 2–3, and the four bytes
                // from index 5 are kept as data whether or not a result field applies.
                var remoteAddress = System.BitConverter.ToUInt16(rawPacket.GetRange(2, 2).ToArray(), 0);
                packet = new DeviceAnswer(remoteAddress, cmd, resultCode, rawPacket.GetRange(5, 4).ToArray());
            }
            else
            {
                // Payload length is the body minus 4 address bytes, 1 command byte, 2 CRC bytes
                // and the result byte when present. For a 10-byte body with a result field, the
                // data is indices 6–7 and the CRC is 8–9.
                packet = new DeviceAnswer(System.BitConverter.ToUInt32(rawPacket.ToArray(), 0), cmd, resultCode, 
                    rawPacket.GetRange(isConstainsResultField ? 6 : 5, rawPacket.Count - (isConstainsResultField ? 8 : 7 )).ToArray());
            }
            return true;
        }
    }
}
