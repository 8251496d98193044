/*
 * Frame helpers for the packet class and the receive path. ParsePacket decodes one complete frame,
 * ParsePackets scans a received buffer for any number of frames, and AppendCrc and isValidCrc
 * create and check the checksum. Multi-byte values are big-endian throughout. The checksum is the
 * 16-bit complement of the sum of every byte from index 5 up to the checksum.
 */
using System;
using System.Collections.Generic;
using QuadeDor.run.Properties;

namespace QuadeDor.run
{
    /// <summary>
    /// Вспомогательные методы работы с пакетом обмена
    /// </summary>
    static class IntrepidUtils
    {
        /// <summary>
        /// Smallest frame: 7 start bytes, 2 length bytes, 2 command bytes and 2 checksum bytes,
        /// with no data.
        /// </summary>
        public static int MinimalFrameLength = 13;

        public class BadParseData : Exception
        {
            public BadParseData(String text) : base(text) { }
        }

        /// <summary>
        /// Разбирает массив данных и возвращает на его основе пакет обмена с Интрепидом
        /// </summary>
        /// <param name="frame">массив байт</param>
        /// <returns>пакет обмена</returns>
        public static IntrepidPaket ParsePacket(ref byte[] frame)
        {
            if (frame.Length < MinimalFrameLength)
            {
                throw new BadParseData(Resources.CrcInvalOutLength);
            }

            // The declared length is the data byte count plus 8, so 8 means an empty packet.
            ushort dataDeclCount = BytePairToShort(frame[7], frame[8]); // объявленная длина

            // A length below 8 would give a negative data size; the frame must also hold the 11
            // header bytes plus the data.
            if (dataDeclCount < 8 || frame.Length < dataDeclCount - 8 + 11)
            {
                throw new BadParseData(Resources.CrcInvalOutLength);
            }

            byte[] userData = new byte[dataDeclCount - 8];
            for (int i = 11; i < userData.Length + 11; i++)
            {
                userData[i - 11] = frame[i];
            }

            // проверка контрольной суммы
            if (!isValidCrc(ref frame))
            {
                throw new BadParseData(Resources.BadCrc);
            }

            return new IntrepidPaket(BytePairToShort(frame[9], frame[10]), ref userData);
        }

        public static List<IntrepidPaket> ParsePackets(ref byte[] frame)
        {
            List<IntrepidPaket> rslList = new List<IntrepidPaket>();

            bool isOnFrameBegin = false;

            // Scans byte by byte for a start sequence, then reads the header relative to it and
            // jumps past that frame.
            for (int i = 0; i < frame.Length; i++)
            {
                if (!isOnFrameBegin)
                {
                    if (IntrepidPaket.isValidFrame(ref frame, i))
                    {
                        isOnFrameBegin = true;
                        // With the loop increment, i lands on the seventh start byte: the length
                        // is at i+1 and i+2, the command at i+3 and i+4, and the data from i+5.
                        i += 5;
                    } 
                } 
                else
                {
                    ushort allFrameLength = BytePairToShort(frame[i + 1],frame[i + 2]);
                    ushort cmd = BytePairToShort(frame[i + 3], frame[i + 4]);
                    // A length below 8 cannot be a frame, so scanning resumes at the next byte.
                    if (allFrameLength < 8)
                    {
                        isOnFrameBegin = false;
                        continue;
                    }
                    byte[] userData = new byte[allFrameLength - 8];
                    for (int j = 0; j < userData.Length; j++)
                    {
                        // Data that runs past the end of the buffer is left as zero bytes instead
                        // of failing, and no checksum is checked here.
                        if (i + 5 + j < frame.Length)
                        {
                            userData[j] = frame[i + 5 + j];
                        }
                    }
                    rslList.Add(new IntrepidPaket(BytePairToShort(frame[i + 3], frame[i + 4]), ref userData));
                    // With the loop increment, i moves ahead by the data length plus 7, past the
                    // data and checksum to the next frame start; e.g. an empty frame at 0 leaves i
                    // at 13.
                    i += userData.Length + 6;
                    isOnFrameBegin = false;
                }
            }
            return rslList;
        }

        /// <summary>
        /// Формирует последние 2 байта контрольной суммы и добавляет их в конец массива frame.
        /// </summary>
        /// <param name="frame">исходный список байтов.</param>
        public static void AppendCrc(List<byte> frame)
        {
            // At least the start bytes, length and command (11 bytes) must already be present.
            if (frame.Count < MinimalFrameLength - 2)
            {
                throw new BadParseData(Resources.CrcInvalInLength);
            }

            // Summing starts at index 5, inside the start sequence, and runs to the end; the
            // complemented sum's low 16 bits are appended, high byte first.
            uint crcSum = frame[5];
            for (int i = 6; i < frame.Count; i++)
            {
                crcSum += frame[i];
            }

            AppendUShort(frame, (ushort)(~crcSum & 0xFFFF));
        }

        public static void AppendUShort(List<byte> dst, ushort src)
        {
            dst.Add((byte)(src >> 8));
            dst.Add((byte)src);
        }

        public static int BytesToInt(byte high, byte byte2, byte byte3, byte low)
        {
            return (high << 24) + (byte2 << 16) + (byte3 << 8) + low;
        }

        /// <summary>
        /// Combines bytes high byte first, e.g. 0x01 and 0x2C give 300.
        /// </summary>
        public static ushort BytePairToShort(byte high, byte low)
        {
            return (ushort)((high << 8) + low);
        }

        /// <summary>
        /// Проверка корректности контрольной суммы
        /// </summary>
        /// <param name="frame">массив байт</param>
        /// <returns>true- корректна, false - не корректна</returns>
        private static bool isValidCrc(ref byte[] frame)
        {
            uint crcSum = frame[5];
            for (int i = 6; i < frame.Length - 2; i++)
            {
                crcSum += frame[i];
            }

            // The last two bytes must equal the complemented sum of bytes 5 through the byte just
            // before them.
            return BytePairToShort(frame[frame.Length - 2], frame[frame.Length - 1]) == (ushort)(~crcSum);
        }
    }
}
