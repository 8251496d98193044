/*
 * Parses received bytes into IntrepidPacket objects and provides the checksum and big-endian
 * helpers that both packing and parsing use. ParsePacket treats a buffer as exactly one frame and
 * checks its checksum. ParsePackets scans a buffer for any number of frames without checking
 * checksums.
 */
using System;
using System.Collections.Generic;
using QuadeDor.intrepid3_run.Properties;

namespace QuadeDor
{
    internal static class IntrepidUtils
    {
        internal class BadParseData : Exception
        {
            public BadParseData(string text)
                : base(text)
            { }
        }

        internal static int MinimalFrameLength = 13;

        internal static void log(IntrepidBaseObj obj, string action)
        {
        }

        /// <summary>
        /// The length field is at bytes 7-8 and data starts at byte 11. The checksum is read from
        /// the buffer's last two bytes, so the buffer must end where the frame ends.
        /// </summary>
        internal static IntrepidPacket ParsePacket(ref byte[] frame)
        {
            if (frame.Length < MinimalFrameLength)
            {
                throw new BadParseData(Resources.CrcInvalOutLength);
            }

            ushort dataLength = BytePairToShort(frame[7], frame[8]);
            if (dataLength < 8 || (dataLength - 8 + 11) > frame.Length)
            {
                throw new BadParseData(Resources.CrcInvalOutLength);
            }
            var userData = new byte[dataLength - 8];
            for (int i = 11; i < (userData.Length + 11); i++)
            {
                userData[i - 11] = frame[i];
            }

            if (!isValidCrc(ref frame))
            {
                throw new BadParseData(Resources.BadCrc);
            }

            return IntrepidPacket.CreateInPacket(BytePairToShort(frame[9], frame[10]), frame[6], ref userData);
        }

        /// <summary>
        /// On finding a header at p, i moves to p+5, and the loop step puts it on the source byte
        /// at p+6. After a block, i += data length + 6, plus the step, lands just past the checksum
        /// at p+13+L. A length below 8 abandons the block and resumes scanning. Data bytes past the
        /// buffer end stay zero.
        /// </summary>
        internal static List<IntrepidPacket> ParsePackets(ref byte[] frame)
        {
            var result = new List<IntrepidPacket>();
            bool blockComplete = false;
            for (int i = 0; i < frame.Length; i++)
            {
                if (blockComplete)
                {
                    ushort dataLength = BytePairToShort(frame[i + 1], frame[i + 2]);
                    if (dataLength < 8)
                    {
                        blockComplete = false;
                        continue;
                    }
                    var userData = new byte[dataLength - 8];

                    for (int j = 0; j < userData.Length; j++)
                    {
                        if ((i + 5 + j) < frame.Length)
                            userData[j] = frame[i + 5 + j];
                    }

                    result.Add(IntrepidPacket.CreateInPacket(BytePairToShort(frame[i + 3], frame[i + 4]), frame[i],
                        ref userData));

                    i += (userData.Length + 6);
                    blockComplete = false;
                }
                else
                {
                    if (IntrepidPacket.isValidFrame(ref frame, i))
                    {
                        blockComplete = true;
                        i += 5;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Adds up every byte from index 5 onward into a uint and appends the complement's low 16
        /// bits, big-endian. It requires at least the 11 bytes before the data.
        /// </summary>
        internal static void AppendCrc(List<byte> frame)
        {
            if (frame.Count < MinimalFrameLength - 2)
            {
                throw new BadParseData(Resources.CrcInvalInLength);
            }

            uint crc = frame[5];

            for (int i = 6; i < frame.Count; i++)
            {
                crc += frame[i];
            }

            AppendUShort(frame, (ushort)(~crc));
        }

        /// <summary>
        /// Big-endian: 0x0102 becomes 0x01 then 0x02.
        /// </summary>
        internal static void AppendUShort(List<byte> dst, ushort src)
        {
            dst.Add((byte)(src >> 8));
            dst.Add((byte)(src & 0xFF));
        }

        internal static int BytesToInt(byte high, byte byte2, byte byte3, byte low)
        {
            return (high << 24) + (byte2 << 16) + (byte3 << 8) + low;
        }

        internal static UInt16 BytePairToShort(byte high, byte low)
        {
            return (UInt16)((high << 8) + low);
        }

        /// <summary>
        /// Uses the same sum as AppendCrc over all bytes except the last two, then compares the
        /// result with those two bytes.
        /// </summary>
        private static bool isValidCrc(ref byte[] frame)
        {
            uint crc = frame[5];

            for (int i = 6; i < (frame.Length - 2); i++)
            {
                crc += frame[i];
            }

            return BytePairToShort(frame[frame.Length - 2], frame[frame.Length - 1]) == (UInt16)(~crc);
        }
    }

    internal static class BitArrayExtension
    {
        /// <summary>
        /// Writes bits in index order as "1" or "0". A null array returns null.
        /// </summary>
        internal static string Print(this System.Collections.BitArray array)
        {
            if (array == null)
            {
                return null;
            }
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            foreach (bool state in array)
            {
                sb.Append(state ? "1" : "0");
            }
            return sb.ToString();
        }
    }
}
