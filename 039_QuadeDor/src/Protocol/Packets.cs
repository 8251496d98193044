using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using QuadeDor.BitUtils;

namespace QuadeDor
{
    /// <summary>A payload that goes out as a request (or reply) packet of the controller protocol.</summary>
    internal interface ISphinxRequestData : ISerializable<IEnumerable<byte>>, IPacketType
    {
    }

    internal enum RuleType : byte
    {
        RULE_TYPE_WIEGAND_INTERNATIONAL = 1,
        RULE_TYPE_UNIVERSAL = 2,
    }

    internal enum EntryType : byte
    {
        ENTRY_IN = 1,
        ENTRY_OUT = 2,
    }

    /// <summary>
    /// Payload of the outgoing packets: big-endian ints and zero-terminated UTF-8 strings, in the
    /// order of the constructor arguments.
    /// </summary>
    internal abstract class PktBase : ISphinxRequestData
    {
        private readonly List<byte> _data = new List<byte>();

        protected PktBase(byte command, PacketType type = PacketType.Async)
        {
            Command = command;
            Type = type;
        }

        public byte Command { get; private set; }
        public PacketType Type { get; private set; }
        public int Lenght { get { return _data.Count; } }
        public IEnumerable<byte> Serialize() { return _data; }

        protected void add(params int[] values)
        {
            foreach (int v in values) _data.AddRange(v.ToByteArray(true));
        }

        protected void add(params byte[] values) { _data.AddRange(values); }

        protected void add(string text) { _data.AddRange(Encoding.UTF8.GetBytes((text ?? "") + "\0")); }
    }

    internal class PktHello : PktBase
    {
        internal PktHello(int protocolVersion) : base(0x69, PacketType.Request) { add(protocolVersion); }
    }

    internal class PktPing : PktBase
    {
        internal PktPing() : base(0x50, PacketType.Request) { }
    }

    /// <summary>Login variant 14 answers with the database credentials, variant 3 without them.</summary>
    internal class PktLogin : PktBase
    {
        internal PktLogin(string login, string pass, int dbVer, int variant) : base(0x6B, PacketType.Request)
        {
            add(variant, dbVer);
            add(login);
            add(pass);
        }

        /// <summary>
        /// Reply: result code (0 = logged in), result text, then for variant 14 the database host
        /// (empty = the server's address), port, login and password. Variant 3 logs in to the
        /// database with the server login itself.
        /// </summary>
        internal static LoginData Parse(SphinxPacket packet, string pass, int variant)
        {
            List<byte> data = packet.UserData;
            int pos = 4;
            LoginData result = new LoginData { IsValid = data.Count >= 4 && data.ToInt(0, true) == 0, Port = 3306, DBPass = pass };
            result.Result = readString(data, ref pos);
            if (variant >= 14 && pos + 4 <= data.Count)
            {
                string host = readString(data, ref pos);
                result.Host = host.Length == 0 ? null : host;
                result.Port = data.ToInt(pos, true);
                pos += 4;
                result.DBLogin = readString(data, ref pos);
                result.DBPass = readString(data, ref pos);
            }
            return result;
        }

        private static string readString(List<byte> data, ref int pos)
        {
            int start = Math.Min(pos, data.Count);
            int end = data.IndexOf(0, start);
            if (end < 0) end = data.Count;
            pos = end + 1;
            return Encoding.UTF8.GetString(data.GetRange(start, end - start).ToArray());
        }
    }

    internal class LoginData
    {
        internal string Host { get; set; }
        internal int Port { get; set; }
        internal string DBLogin { get; set; }
        internal string DBPass { get; set; }
        internal string Result { get; set; }
        internal bool IsValid { get; set; }
    }

    internal class PktAllStateRequest : PktBase
    {
        internal PktAllStateRequest() : base(0x54) { }
    }

    internal class PktSubscribe : PktBase
    {
        internal PktSubscribe(WorkMode mode = WorkMode.Full) : base(0x6E) { add((int)mode); }
    }

    /// <summary>Asks for the logged events after lastId (command 0xE5 stream).</summary>
    internal class PktSubscribe2 : PktBase
    {
        internal PktSubscribe2(int lastId, WorkMode mode) : base(0xE6) { add(lastId, (int)mode); }
    }

    internal class PktRequestLastId : PktBase
    {
        internal PktRequestLastId() : base(0xE3) { }
    }

    internal class PktDelegation : PktBase
    {
        internal PktDelegation(bool enable) : base(0x98) { add(enable ? (byte)1 : (byte)0); }
    }

    /// <summary>Answer to an access request (command 0x99) with the same request id.</summary>
    internal class PktPolicyReply : PktBase
    {
        internal PktPolicyReply(int requestId, byte reason, byte opDirection, byte reserved1, byte ruleFlags, byte reserved2)
            : base(0x9A, PacketType.Reply)
        {
            add(requestId);
            add(reason, opDirection, reserved1, ruleFlags, reserved2);
        }
    }

    internal class PktOpReply : PktBase
    {
        internal PktOpReply(ushort apId, byte allow) : base(0x9B) { add(apId); add(allow); }
    }

    internal class PktChangeMode : PktBase
    {
        internal PktChangeMode(int mode, ushort apId) : base(0x60) { add(apId, mode); }
    }

    internal class PktResetDevice : PktBase
    {
        internal PktResetDevice(ushort apId) : base(0x61) { add(apId); }
    }

    internal class PktOpenDirectionRequest : PktBase
    {
        internal PktOpenDirectionRequest(ushort apId, byte direction) : base(0x62) { add(apId); add(direction); }
    }

    /// <summary>Asks a device for one variable group; the answer is command 0x5A.</summary>
    internal class PktRequestDeviceVariable : PktBase
    {
        internal PktRequestDeviceVariable(int group, ushort apId) : base(0x59) { add(apId, group); }
    }

    internal class PktSyncRequest : PktBase
    {
        internal PktSyncRequest() : base(0x88, PacketType.Request) { }
    }

    /// <summary>The same database sync request, as a value (callers send default(PktSyncDb)).</summary>
    internal struct PktSyncDb : ISphinxRequestData
    {
        public byte Command { get { return 0x88; } }
        public int Lenght { get { return 0; } }
        public PacketType Type { get { return PacketType.Request; } }
        public IEnumerable<byte> Serialize() { return new byte[0]; }
    }

    /// <summary>A received packet: the header fields and the payload after them.</summary>
    internal class RawData : ISerializable<IEnumerable<byte>>, IPacketType
    {
        private List<byte> _data;

        public byte Command { get; private set; }
        public int Lenght { get { return _data.Count; } }
        public PacketType Type { get; private set; }
        internal int TransactionID { get; private set; }
        public IEnumerable<byte> Serialize() { return _data; }

        /// <summary>Reads the first packet of the buffer: length, type, transaction id, command, payload.</summary>
        internal static RawData Deserelialize(List<byte> fullData)
        {
            int length = fullData.ToInt(0, true);
            return new RawData
            {
                Type = (PacketType)fullData.ToInt(4, true),
                TransactionID = fullData.ToInt(8, true),
                Command = (byte)fullData.ToInt(12, true),
                _data = fullData.GetRange(16, length - 16)
            };
        }

        /// <summary>A logged event (0xE5) is its event number then a standard event: drops the number.</summary>
        internal void ToStandartEvent()
        {
            _data.RemoveRange(0, Math.Min(4, _data.Count));
        }

        public override string ToString()
        {
            return string.Join(" ", _data.Select(b => b.ToString("X2")));
        }
    }

    internal class UserException : Exception
    {
        internal UserException(string message, string userId) : base(message) { UserId = userId; }

        internal string UserId { get; private set; }

        public override string ToString() { return string.Format("{0}: {1}", UserId, Message); }
    }
}
