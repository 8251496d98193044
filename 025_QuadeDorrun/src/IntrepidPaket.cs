/*
 * Holds one exchange frame as a command code plus a list of data bytes. GetPackedBytes builds the
 * wire form, high byte first: the seven start bytes, a two-byte length equal to the data count
 * plus 8, the two-byte command, the data and a two-byte checksum. isValidFrame is used by
 * IntrepidUtils.ParsePackets to find where a frame starts in received bytes.
 */
using System.Collections.Generic;
using QuadeDor.run.Properties;

namespace QuadeDor.run
{
    internal class IntrepidPaket
    {
        private static byte[] FrameBeginBytes = new byte[] { 0xFF, 0xFF, 0xFF, 0xFF, 0xFE, 0x02, 0xFF };
        
        private ushort _cmd; // пакет команды
        private List<byte> _data; // массив данных

        private IntrepidPaket()
        {
        }

        /// <summary>
        /// Returns false when fewer than 13 bytes remain from beginIndex; otherwise it compares
        /// only the first five start bytes.
        /// </summary>
        public static bool isValidFrame(ref byte[] frame, int beginIndex)
        {
            if (frame.Length - beginIndex < IntrepidUtils.MinimalFrameLength)
            {
                return false;
            }

            for (int i = beginIndex; i < 5 + beginIndex; i++)
            {
                if (frame[i] != FrameBeginBytes[i - beginIndex])
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Конструктор для создания пустого пакета.
        /// </summary>
        /// <param name="command">Код запрашиваемой команды.</param>
        public IntrepidPaket(ushort command)
        {
            _cmd = command;
            _data = new List<byte>();
        }

        /// <summary>
        /// Конструктор для создания непустого пакета.
        /// </summary>
        /// <param name="command">код запрашиваемой команды.</param>
        /// <param name="dataArray">массив данных</param>
        public IntrepidPaket(ushort command, ref byte[] dataArray)
        {
            _cmd = command;
            // The array is copied into a new list, so later changes to the array do not affect the
            // packet.
            _data = new List<byte>(dataArray);
        }

        /// <summary>
        /// Формирует бинарный массив для формирования пакета обмена.
        /// </summary>
        /// <returns></returns>
        public byte[] GetPackedBytes()
        {
            List<byte> frame = new List<byte>(FrameBeginBytes);
            // An empty poll request gives length 8 and a 13-byte frame in total.
            IntrepidUtils.AppendUShort(frame, (ushort) (_data.Count + 8));
            IntrepidUtils.AppendUShort(frame, _cmd);
            frame.AddRange(_data);
            IntrepidUtils.AppendCrc(frame);

            return frame.ToArray();
        }

        /// <summary>
        /// Возвращает значение запрашиваемой пользователем команды.
        /// </summary>
        public ushort PacketCommand
        {
            get { return _cmd; }
        }

        /// <summary>
        /// Возвращает массив данных пользователя.
        /// </summary>
        public List<byte> PacketUserData
        {
            get { return _data; }
        }
    }
}
