/*
 * A protocol frame. Parse unwraps a received frame, unstuffs it, verifies its checksum and splits
 * it into fields. GetRawData does the reverse, adding the header, a 16-bit byte-sum checksum,
 * stuffing and 0xfe delimiters. GetAckPacket builds the acknowledgement for a received frame.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace QuadeDor
{
    internal class Packet
    {
        internal byte NodeFrom { get; private set; }
        
        internal byte NodeTo { get; private set; }
        
        internal byte RxNumber { get; private set; }
        
        internal byte TxNumber { get; private set; }
        
        internal PacketType Type { get; private set; }
        
        internal bool IsReq { get; private set; }
        
        internal bool HasData { get; private set; }
        
        internal byte Command { get; private set; }

        internal List<byte> Data { get; private set; }

        internal bool NeedsReply
        {
            get 
            {
                // && binds tighter than ||, so this is two ranges: commands 7 to 13 and 24 to 34.
                return Command >= 0x7 && Command <= 0xD || Command >= 24 && Command <= 34;
            }
        }
        
        private Packet()
        {            
        }

        /// <summary>
        /// The acknowledgement goes back to the sender and echoes its TxNumber as RxNumber, with no
        /// command or data.
        /// </summary>
        internal Packet GetAckPacket()
        {
            Packet packet = new Packet 
            { 
                Type = PacketType.ACK,
                TxNumber = 0,
                RxNumber = this.TxNumber,
                NodeFrom = this.NodeTo,
                NodeTo = this.NodeFrom,
                Command = 0, 
                IsReq = false,
                HasData = false,
                Data = new List<byte>()
            };
            return packet;
        }

        internal static Packet CreateNetPacket(byte command, byte nodeFrom, byte nodeTo)
        {
            // The constructor takes nodeTo before nodeFrom, so the arguments are passed in that
            // order to match.
            Packet packet = new Packet(command, nodeTo, nodeFrom);
            packet.Type = PacketType.NET;
            return packet;
        }

        internal Packet(byte command, byte nodeTo, byte nodeFrom, bool isReq = false)
        {
            Command = command;
            NodeTo = nodeTo;
            NodeFrom = nodeFrom;
            Data = new List<byte>();
            // Packets built here always carry a command byte when serialized, even when Data is
            // empty.
            HasData = true;
            IsReq = isReq;
        }
        
        /// <summary>
        /// The caller supplies tx and rx; TxNumber and RxNumber are not written. The header holds
        /// the type in the top two bits with tx below it, then rx in six bits, then NodeTo and
        /// NodeFrom.
        /// </summary>
        internal List<byte> GetRawData(byte tx, byte rx)
        {
            List<byte> rawData = new List<byte>();
            rawData.Add((byte)(((byte)this.Type & 0x3) << 6 | tx));
            rawData.Add((byte)(rx & 0x3f));
            rawData.Add(this.NodeTo);
            // A tx of 127 puts the fixed value 7 in place of NodeFrom.
            if (tx == 127)
                rawData.Add(7);
            else
                rawData.Add(this.NodeFrom);
            if (this.HasData)
            {
                rawData.Add((byte)(this.Command & 0x7f | (this.IsReq ? 128 : 0)));
                rawData.AddRange(Data);
            }
            // The checksum is the byte sum kept in 16 bits and written high byte first, so bytes
            // summing to 0x146 add 0x01, 0x46. Stuffing comes after it, so the checksum is escaped
            // too.
            ushort calcCrc = 0;
            rawData.ForEach(x => calcCrc += x);
            rawData.Add((byte)(calcCrc >> 8));
            rawData.Add((byte)calcCrc);
            FenvabexUtils.StaffData(rawData);
            rawData.Insert(0, 0xfe);
            rawData.Add(0xfe);
            return rawData;
        }

        internal static Packet Parse(List<byte> staffed)
        {
            Packet packet = new Packet();
            if (staffed.First() != 0xfe || staffed.Last() != 0xfe) return null;
            List<byte> raw = staffed.GetRange(1, staffed.Count - 2);
            FenvabexUtils.UnstaffData(raw);
            // A frame needs at least four header bytes and two checksum bytes.
            if (raw.Count < 6) return null;
            ushort crc = (ushort)((raw[raw.Count - 2] << 8) | raw[raw.Count - 1]);
            raw.RemoveRange(raw.Count - 2, 2);
            ushort calcCrc = 0;
            raw.ForEach(x => calcCrc += x);
            if (calcCrc != crc) return null;
            packet.Type = (PacketType)(raw[0] >> 6);
            packet.TxNumber = (byte)(raw[0] & 0x3f);
            packet.RxNumber = (byte)(raw[1] & 0x3f);
            packet.NodeTo = raw[2];
            packet.NodeFrom = raw[3];
            // Only a frame longer than the four header bytes has a command byte, whose top bit is
            // the request flag, with data after it.
            bool hasData = raw.Count > 4;
            packet.HasData = hasData;
            packet.IsReq = hasData ? (raw[4] & 128) != 0 : false;
            packet.Command = hasData ? (byte)(raw[4] & 0x7f) : (byte)0;
            packet.Data = new List<byte>();
            if (hasData)
                packet.Data.AddRange(raw.GetRange(5, raw.Count - 5));
            return packet;
        }
    }
}
