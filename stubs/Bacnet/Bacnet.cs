// Stands in for the BACnet/IP stack (System.IO.Bacnet) with the extended signatures the 020 driver calls
// (routing destination and hop count, device password). The client binds an ephemeral UDP port on its local
// address; Who-Is goes to that subnet's broadcast address at the BACnet port, other requests to the device's
// address, and wait for the answer (Timeout ms). Devices are reached directly, so routing is not needed.
// Datagrams are tab-separated text (stubs/BacnetDevice answers them): "invokeId SERVICE args", answered
// "invokeId ACK values" or "invokeId ERR"; a value is "tag:text", a list joins values with ';'.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace System.IO.Bacnet
{
    public enum BacnetObjectTypes : uint
    {
        OBJECT_ANALOG_VALUE = 2, OBJECT_BINARY_INPUT = 3, OBJECT_BINARY_OUTPUT = 4, OBJECT_BINARY_VALUE = 5,
        OBJECT_DEVICE = 8, OBJECT_PROGRAM = 16, OBJECT_INTEGER_VALUE = 45
    }

    public enum BacnetPropertyIds : uint
    {
        PROP_ACTIVE_TEXT = 4, PROP_APDU_SEGMENT_TIMEOUT = 10, PROP_APDU_TIMEOUT = 11, PROP_APPLICATION_SOFTWARE_VERSION = 12,
        PROP_DESCRIPTION = 28, PROP_DEVICE_TYPE = 31, PROP_EVENT_STATE = 36, PROP_FIRMWARE_REVISION = 44, PROP_INACTIVE_TEXT = 46,
        PROP_LOCAL_DATE = 56, PROP_LOCAL_TIME = 57, PROP_LOCATION = 58, PROP_MAX_APDU_LENGTH_ACCEPTED = 62, PROP_MAX_INFO_FRAMES = 63,
        PROP_MAX_MASTER = 64, PROP_MODEL_NAME = 70, PROP_NUMBER_OF_APDU_RETRIES = 73, PROP_OBJECT_IDENTIFIER = 75,
        PROP_OBJECT_LIST = 76, PROP_OBJECT_NAME = 77, PROP_OUT_OF_SERVICE = 81, PROP_POLARITY = 84, PROP_PRESENT_VALUE = 85,
        PROP_PROGRAM_CHANGE = 90, PROP_PROGRAM_STATE = 92, PROP_PROTOCOL_OBJECT_TYPES_SUPPORTED = 96,
        PROP_PROTOCOL_SERVICES_SUPPORTED = 97, PROP_RELIABILITY = 103, PROP_SEGMENTATION_SUPPORTED = 107,
        PROP_STATUS_FLAGS = 111, PROP_SYSTEM_STATUS = 112, PROP_UNITS = 117, PROP_VENDOR_IDENTIFIER = 120,
        PROP_VENDOR_NAME = 121, PROP_MAX_SEGMENTS_ACCEPTED = 167
    }

    public enum BacnetApplicationTags
    {
        BACNET_APPLICATION_TAG_NULL = 0, BACNET_APPLICATION_TAG_BOOLEAN = 1, BACNET_APPLICATION_TAG_UNSIGNED_INT = 2,
        BACNET_APPLICATION_TAG_SIGNED_INT = 3, BACNET_APPLICATION_TAG_REAL = 4, BACNET_APPLICATION_TAG_DOUBLE = 5,
        BACNET_APPLICATION_TAG_CHARACTER_STRING = 7, BACNET_APPLICATION_TAG_BIT_STRING = 8,
        BACNET_APPLICATION_TAG_ENUMERATED = 9, BACNET_APPLICATION_TAG_OBJECT_ID = 12
    }

    public enum BacnetSegmentations { SEGMENTATION_BOTH, SEGMENTATION_TRANSMIT, SEGMENTATION_RECEIVE, SEGMENTATION_NONE }

    /// <summary>The vendor's service mode (beyond the standard's reinitialized states).</summary>
    public enum BacnetReinitializedStates { BACNET_REINIT_SERVICE_MODE = 7 }

    public enum BacnetAddressTypes { None, IP }

    public struct BacnetObjectId
    {
        public BacnetObjectTypes type;
        public uint instance;

        public BacnetObjectId(BacnetObjectTypes type, uint instance)
        {
            this.type = type;
            this.instance = instance;
        }

        public override string ToString() { return type + ":" + instance; }
    }

    public struct BacnetValue
    {
        public BacnetApplicationTags Tag;
        public object Value;

        public BacnetValue(BacnetApplicationTags tag, object value)
        {
            Tag = tag;
            Value = value;
        }

        public BacnetValue(object value)
            : this(value == null ? BacnetApplicationTags.BACNET_APPLICATION_TAG_NULL
                : value is bool ? BacnetApplicationTags.BACNET_APPLICATION_TAG_BOOLEAN
                : value is uint ? BacnetApplicationTags.BACNET_APPLICATION_TAG_UNSIGNED_INT
                : value is int ? BacnetApplicationTags.BACNET_APPLICATION_TAG_SIGNED_INT
                : value is float ? BacnetApplicationTags.BACNET_APPLICATION_TAG_REAL
                : value is double ? BacnetApplicationTags.BACNET_APPLICATION_TAG_DOUBLE
                : value is BacnetObjectId ? BacnetApplicationTags.BACNET_APPLICATION_TAG_OBJECT_ID
                : value is Enum ? BacnetApplicationTags.BACNET_APPLICATION_TAG_ENUMERATED
                : BacnetApplicationTags.BACNET_APPLICATION_TAG_CHARACTER_STRING, value) { }

        public override string ToString() { return Convert.ToString(Value); }

        /// <summary>The datagram form "tag:text".</summary>
        public string Encode()
        {
            string text = Value is BacnetObjectId ? (uint)((BacnetObjectId)Value).type + "." + ((BacnetObjectId)Value).instance
                : Tag == BacnetApplicationTags.BACNET_APPLICATION_TAG_ENUMERATED ? Convert.ToUInt32(Value).ToString()
                : Convert.ToString(Value, CultureInfo.InvariantCulture);
            return (int)Tag + ":" + text;
        }

        public static BacnetValue Decode(string text)
        {
            string[] p = text.Split(new[] { ':' }, 2);
            var tag = (BacnetApplicationTags)int.Parse(p[0]);
            var c = CultureInfo.InvariantCulture;
            switch (tag)
            {
                case BacnetApplicationTags.BACNET_APPLICATION_TAG_NULL: return new BacnetValue(tag, null);
                case BacnetApplicationTags.BACNET_APPLICATION_TAG_BOOLEAN: return new BacnetValue(tag, bool.Parse(p[1]));
                case BacnetApplicationTags.BACNET_APPLICATION_TAG_UNSIGNED_INT:
                case BacnetApplicationTags.BACNET_APPLICATION_TAG_ENUMERATED: return new BacnetValue(tag, uint.Parse(p[1], c));
                case BacnetApplicationTags.BACNET_APPLICATION_TAG_SIGNED_INT: return new BacnetValue(tag, int.Parse(p[1], c));
                case BacnetApplicationTags.BACNET_APPLICATION_TAG_REAL: return new BacnetValue(tag, float.Parse(p[1], c));
                case BacnetApplicationTags.BACNET_APPLICATION_TAG_DOUBLE: return new BacnetValue(tag, double.Parse(p[1], c));
                case BacnetApplicationTags.BACNET_APPLICATION_TAG_OBJECT_ID:
                    string[] o = p[1].Split('.');
                    return new BacnetValue(tag, new BacnetObjectId((BacnetObjectTypes)uint.Parse(o[0]), uint.Parse(o[1])));
                // Tags without a case, such as the bit string, stay plain text here, where the
                // library decodes a bit string into its BacnetBitString type.
                default: return new BacnetValue(tag, p[1]);
            }
        }

        public static List<BacnetValue> DecodeList(string text)
        {
            return text.Length == 0 ? new List<BacnetValue>() : text.Split(';').Select(Decode).ToList();
        }
    }

    public struct BacnetPropertyReference
    {
        public uint propertyIdentifier;
        public uint propertyArrayIndex;

        public BacnetPropertyReference(uint id, uint arrayIndex)
        {
            propertyIdentifier = id;
            propertyArrayIndex = arrayIndex;
        }

        /// <summary>The property's name, or its number when it is a vendor's (e.g. "512").</summary>
        public override string ToString() { return ((BacnetPropertyIds)propertyIdentifier).ToString(); }
    }

    public struct BacnetPropertyValue
    {
        public BacnetPropertyReference property;
        public IList<BacnetValue> value;
    }

    public struct BacnetReadAccessResult
    {
        public BacnetObjectId objectIdentifier;
        public IList<BacnetPropertyValue> values;
    }

    /// <summary>A BACnet/IP address: the 4 IP bytes and the port (big-endian), on network net (0: local).</summary>
    public class BacnetAddress
    {
        public BacnetAddressTypes type;
        public ushort net;
        public byte[] adr;

        public BacnetAddress(BacnetAddressTypes addressType, ushort network, byte[] address)
        {
            type = addressType;
            net = network;
            adr = address;
        }

        public BacnetAddress(string ip, int port)
            : this(BacnetAddressTypes.IP, 0, IPAddress.Parse(ip).GetAddressBytes().Concat(new[] { (byte)(port >> 8), (byte)port }).ToArray()) { }

        public string IpAddress { get { return new IPAddress(adr.Take(4).ToArray()).ToString(); } }
        public string IpPort { get { return ((adr[4] << 8) | adr[5]).ToString(); } }

        public override bool Equals(object obj)
        {
            var other = obj as BacnetAddress;
            return other != null && other.type == type && other.net == net && (other.adr ?? new byte[0]).SequenceEqual(adr ?? new byte[0]);
        }

        public override int GetHashCode() { return net ^ (adr == null ? 0 : adr.Sum(b => b)); }
    }

    public delegate void IamHandler(BacnetClient sender, BacnetAddress adr, uint deviceId, uint maxApdu,
        BacnetSegmentations segmentation, ushort vendorId, BacnetAddress destination, BacnetAddress source, byte hopCount);

    public class BacnetClient : IDisposable
    {
        private readonly string _mask;
        private readonly int _port;
        private readonly Dictionary<int, string[]> _answers = new Dictionary<int, string[]>();
        private Socket _socket;
        private volatile bool _closed;
        private int _invokeId;

        /// <summary>A client on the interface localIp (subnet mask), for BACnet/IP on UDP port.</summary>
        public BacnetClient(string localIp, string mask, int port = 0xBAC0)
        {
            LocalEndPoint = localIp;
            _mask = mask;
            _port = port;
            Timeout = 1000;
        }

        public string LocalEndPoint { get; private set; }
        public int Timeout { get; set; }
        public event IamHandler OnIam;

        public void Start()
        {
            _socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp) { EnableBroadcast = true };
            _socket.Bind(new IPEndPoint(IPAddress.Parse(LocalEndPoint), 0));
            new Thread(receive) { IsBackground = true }.Start();
        }

        public void WhoIs(int lowLimit = -1, int highLimit = -1)
        {
            byte[] ip = IPAddress.Parse(LocalEndPoint).GetAddressBytes(), mask = IPAddress.Parse(_mask).GetAddressBytes();
            for (int i = 0; i < 4; i++) ip[i] |= (byte)~mask[i];
            send("0\tWHOIS\t" + lowLimit + "\t" + highLimit, new IPEndPoint(new IPAddress(ip), _port));
        }

        public bool ReadPropertyRequest(BacnetAddress adr, BacnetObjectId objectId, BacnetPropertyIds propertyId,
            BacnetAddress destination, byte hopCount, out IList<BacnetValue> valueList)
        {
            string[] a = request(adr, "RP", oid(objectId), (uint)propertyId);
            valueList = a == null ? null : BacnetValue.DecodeList(a[2]);
            return a != null;
        }

        /// <summary>
        /// Only the property ids reach the device: each reference's propertyArrayIndex is dropped,
        /// and every result comes back with array index uint.MaxValue (the whole array), whereas a
        /// BACnet ReadPropertyMultiple request carries the requested index and is answered for that
        /// index.
        /// </summary>
        public bool ReadPropertyMultipleRequest(BacnetAddress adr, BacnetObjectId objectId, IList<BacnetPropertyReference> properties,
            BacnetAddress destination, byte hopCount, out IList<BacnetReadAccessResult> values)
        {
            string[] a = request(adr, "RPM", oid(objectId), string.Join(",", properties.Select(p => p.propertyIdentifier)));
            values = a == null ? null : new List<BacnetReadAccessResult>
            {
                new BacnetReadAccessResult
                {
                    objectIdentifier = objectId,
                    values = a.Skip(2).Select(p => p.Split(new[] { '=' }, 2)).Select(p => new BacnetPropertyValue
                    {
                        property = new BacnetPropertyReference(uint.Parse(p[0]), uint.MaxValue),
                        value = BacnetValue.DecodeList(p[1])
                    }).ToList()
                }
            };
            return a != null;
        }

        public bool WritePropertyRequest(BacnetAddress adr, BacnetObjectId objectId, BacnetPropertyIds propertyId,
            IEnumerable<BacnetValue> valueList, BacnetAddress destination, byte hopCount, uint priority)
        {
            return request(adr, "WP", oid(objectId), (uint)propertyId, priority,
                string.Join(";", (valueList ?? new BacnetValue[0]).Select(v => v.Encode()))) != null;
        }

        public bool ReinitializeRequest(BacnetAddress adr, BacnetReinitializedStates state, string password)
        {
            return request(adr, "REINIT", (int)state, password) != null;
        }

        public void Dispose()
        {
            _closed = true;
            if (_socket != null) _socket.Close();
        }

        private static string oid(BacnetObjectId id) { return (uint)id.type + "." + id.instance; }

        private void send(string text, IPEndPoint to)
        {
            _socket.SendTo(Encoding.UTF8.GetBytes(text), to);
        }

        /// <summary>The answer's fields when the device acknowledged, else null (refused or no answer in time).</summary>
        private string[] request(BacnetAddress adr, params object[] fields)
        {
            // Each request is sent once and waited on for a single Timeout with no resend, whereas
            // the library's client resends a request up to its Retries count before reporting
            // failure.
            int id = Interlocked.Increment(ref _invokeId);
            send(id + "\t" + string.Join("\t", fields), new IPEndPoint(IPAddress.Parse(adr.IpAddress), int.Parse(adr.IpPort)));
            DateTime end = DateTime.Now.AddMilliseconds(Timeout);
            lock (_answers)
            {
                string[] answer;
                while (!_answers.TryGetValue(id, out answer))
                {
                    TimeSpan left = end - DateTime.Now;
                    if (left <= TimeSpan.Zero) return null;
                    Monitor.Wait(_answers, left);
                }
                _answers.Remove(id);
                return answer[1] == "ACK" ? answer : null;
            }
        }

        private void receive()
        {
            var buffer = new byte[65536];
            while (!_closed)
            {
                try
                {
                    EndPoint from = new IPEndPoint(IPAddress.Any, 0);
                    string[] f = Encoding.UTF8.GetString(buffer, 0, _socket.ReceiveFrom(buffer, ref from)).Split('\t');
                    if (f[1] == "IAM")
                    {
                        var ep = (IPEndPoint)from;
                        var handler = OnIam;
                        if (handler != null)
                            handler(this, new BacnetAddress(ep.Address.ToString(), ep.Port), uint.Parse(f[2]), uint.Parse(f[3]),
                                (BacnetSegmentations)int.Parse(f[4]), ushort.Parse(f[5]), null, null, 255);
                    }
                    else
                        lock (_answers)
                        {
                            _answers[int.Parse(f[0])] = f;
                            Monitor.PulseAll(_answers);
                        }
                }
                catch (Exception e)
                {
                    if (!_closed) System.Diagnostics.Trace.WriteLine("BACnet receive: " + e.Message);
                }
            }
        }
    }
}
