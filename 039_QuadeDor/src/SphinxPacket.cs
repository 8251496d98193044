/*
 * Frames protocol packets as a 16-byte header followed by the serialized user data. The header
 * holds four integer fields: total length, packet type, transaction id and command. Outgoing
 * packets take their type from their data object, and requests also take a transaction id from a
 * shared counter. Parse cuts incoming bytes into packets and rebuilds each one through RawData.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadeDor.BitUtils;

namespace QuadeDor
{
    /// <summary>
    /// Defines pkt header. Means by which data of pkt is identified
    /// </summary>
    class SphinxPacket : GenericPacket<IEnumerable<byte>>
    {
        private const int MIN_MESSAGE_DEV = 16;

        /// <summary>
        /// Shared counter for request transaction ids; it starts at 1 and is set back to 1 on
        /// reaching int.MaxValue.
        /// </summary>
        private static volatile int _trId;

        public PacketType PackType
        {
            get;
            private set;
        }

        public int TransactionId
        {
            get;
            private set;
        }

        /// <summary>
        /// Serializes Data again on each access and returns a new list.
        /// </summary>
        public List<byte> UserData
        {
            get { return Data.Serialize().ToList(); }
        }

        static SphinxPacket()
        {
            _trId = 1;
        }

        public SphinxPacket(ISerializable<IEnumerable<byte>> data) : base(data)
        {
            if (_trId == int.MaxValue) _trId = 1;
            PackType = ((IPacketType)(object)Data).Type;
            // Only requests use up a counter value; every other packet type carries 0.
            TransactionId = (PackType == PacketType.Request ? _trId++ : 0);
        }

        /// <summary>
        /// Uses the given transaction id, leaving the counter untouched apart from the wrap check.
        /// </summary>
        public SphinxPacket(ISphinxRequestData data, int transactionId) : base(data)
        {
            if (_trId == int.MaxValue) _trId = 1;

            PackType = ((IPacketType)(object)Data).Type;
                
            TransactionId = transactionId;
        }

        public SphinxPacket(RawData rawData) : base(rawData)
        {
            TransactionId = rawData.TransactionID;
            PackType = rawData.Type;
        }

        public static List<SphinxPacket> Parse(List<byte> fullData)
        {
            var list = new List<SphinxPacket>();

            // Consumes complete packets from the front of fullData, leaving a trailing partial
            // packet in the caller's list for the next call. The length includes the header, so a
            // 16-byte packet has no user data.
            while (fullData.Count >= MIN_MESSAGE_DEV)
            {
                int packLen = ProtocolUtils.ToInt(fullData, 0, true);
                // A zero length would never advance the loop, so it is treated as corrupt input.
                if (packLen == 0)
                    throw new Exception("Bad data: pkt length == 0");
                if (packLen > fullData.Count)
                    break;

                var sphinxPacket = new SphinxPacket(RawData.Deserelialize(fullData));

                list.Add(sphinxPacket);

                fullData.RemoveRange(0, packLen);
            }
            return list;
        }

        internal override IEnumerable<byte> Serialize()
        {
            var userData = Data.Serialize();
            // The length field is the user data size plus 16; for example, 8 bytes of data give
            // 24.
            var fullData = new List<byte>(ProtocolUtils.ToByteArray((userData != null ? userData.Count() : 0) + MIN_MESSAGE_DEV, true));
            fullData.AddRange(ProtocolUtils.ToByteArray((int)PackType, true));
            fullData.AddRange(ProtocolUtils.ToByteArray(TransactionId, true));
            fullData.AddRange(ProtocolUtils.ToByteArray((int)Data.Command, true));
            if (userData!=null)
                fullData.AddRange(userData);
            return fullData;
        }

        internal List<byte> GetInternalData(int startIndex, int? lenght = null)
        {
            IEnumerable<byte> data = Data.Serialize().Skip(startIndex);
            if (lenght != null)
                data = data.Take((int)lenght);

            return data.ToList();
        }

        public override string ToString()
        {
            return String.Format("sphinxdbg: Trid {0} pack type {1} {2}, data : {3}", this.TransactionId,
                this.PackType, base.ToString(), this.Data.ToString());
        }
    }
}
