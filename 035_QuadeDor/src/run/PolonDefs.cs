/*
 * Serial protocol layer: event codes and their names, configuration parameter names, object type
 * names with per-type line shifts, a packet class that parses and builds frames, and the port
 * class that runs the link. A frame is STX, payload, ETX, then two hex characters holding the XOR
 * of payload and ETX. PolonComPort keeps one transfer state shared by its receive handler and
 * three timers: 5 s of silence sends ENQ, no reply within 4 s drops the link, and a state request
 * is resent every 500 ms while still awaited. Valid event frames are raised through
 * ReceivedPacket, and each valid frame is answered with ACK.
 */
namespace QuadeDor.run
{
    #region protocol
    /// <summary>
    /// Raw event codes as carried in the two-hex-character event field of a frame; Utils maps each
    /// of them to an event name.
    /// </summary>
    abstract class ProtocolEvents
    {
        public const byte NoFireI                = 0x08;
        public const byte FireI                  = 0x09;
        public const byte NoActivate             = 0x0A;
        public const byte Activate               = 0x0B;
        public const byte NoTest                 = 0x0C;
        public const byte Test                   = 0x0D;
        public const byte Unlock                 = 0x0E;
        public const byte Lock                   = 0x0F;
        public const byte NoTechAlarm            = 0x10;
        public const byte TechAlarm              = 0x11;
        public const byte NoDefect               = 0x12;
        public const byte Defect                 = 0x13;
        public const byte NoUnmaskedDefect       = 0x14;
        public const byte UnmaskedDefect         = 0x15;
        public const byte FireII                 = 0xD2;
        public const byte Discard                = 0xD6;
        public const byte Approve                = 0xD7;
    }
    #endregion

    public static class Utils
    {
        /// <summary>
        /// Returned by GetPmInt for a missing parameter; a part equal to 0 fails the &gt; 0 tests
        /// in PolonAddress.IsEqual.
        /// </summary>
        public const int InvAddr = 0;

        /// <summary>
        /// The type initializer fills both lookup tables once, before Utils is first used.
        /// Dictionary.Add throws on a repeated key, which would make every later use of Utils fail,
        /// so each code and each type name must appear only once.
        /// </summary>
        static Utils()
        {
            m_relativeMap = new System.Collections.Generic.Dictionary<byte, string>();
            m_relativeMap.Add(ProtocolEvents.NoFireI,          PolonEvents.NoFire);
            m_relativeMap.Add(ProtocolEvents.FireI,            PolonEvents.Fire);
            m_relativeMap.Add(ProtocolEvents.NoActivate,       PolonEvents.NotActivated);
            m_relativeMap.Add(ProtocolEvents.Activate,         PolonEvents.Activated);
            m_relativeMap.Add(ProtocolEvents.NoTest,           PolonEvents.NoTest);
            m_relativeMap.Add(ProtocolEvents.Test,             PolonEvents.Test);
            m_relativeMap.Add(ProtocolEvents.Unlock,           PolonEvents.Unblock);
            m_relativeMap.Add(ProtocolEvents.Lock,             PolonEvents.Block);
            m_relativeMap.Add(ProtocolEvents.NoTechAlarm,      PolonEvents.NoTechAlarm);
            m_relativeMap.Add(ProtocolEvents.TechAlarm,        PolonEvents.TechAlarm);
            m_relativeMap.Add(ProtocolEvents.NoDefect,         PolonEvents.NoFailure);
            m_relativeMap.Add(ProtocolEvents.Defect,           PolonEvents.Failure);
            m_relativeMap.Add(ProtocolEvents.NoUnmaskedDefect, PolonEvents.NoUnmaskAlarm);
            m_relativeMap.Add(ProtocolEvents.UnmaskedDefect,   PolonEvents.UnmaskAlarm);
            m_relativeMap.Add(ProtocolEvents.FireII,           PolonEvents.FireII);
            m_relativeMap.Add(ProtocolEvents.Discard,          PolonEvents.Discard);
            m_relativeMap.Add(ProtocolEvents.Approve,          PolonEvents.Approve);

            m_shiftMap = new System.Collections.Generic.Dictionary<string, short>();
            m_shiftMap.Add(PolonObjects.PPK4500,    1);
            m_shiftMap.Add(PolonObjects.PPK4900,    1);
            m_shiftMap.Add(PolonObjects.TSR4500,    3032);
            m_shiftMap.Add(PolonObjects.TSR4900,    3032);
            m_shiftMap.Add(PolonObjects.CIN4500,    22000);
            m_shiftMap.Add(PolonObjects.POUT4500,   21000);
            m_shiftMap.Add(PolonObjects.Relay4500,  20000);
            m_shiftMap.Add(PolonObjects.CIN4900,    22000);
            m_shiftMap.Add(PolonObjects.POUT4900,   21000);
            m_shiftMap.Add(PolonObjects.Relay4900,  20000);
            m_shiftMap.Add(PolonObjects.Line4500,   30000);
            m_shiftMap.Add(PolonObjects.Zone4500,   30000);
            m_shiftMap.Add(PolonObjects.Detector4500,   1000);
            m_shiftMap.Add(PolonObjects.ROP4500,    1000);
            m_shiftMap.Add(PolonObjects.EKS4500,    3000);
            m_shiftMap.Add(PolonObjects.EKS4500In,  3000);
            m_shiftMap.Add(PolonObjects.EWK4500,    3000);
            m_shiftMap.Add(PolonObjects.EWK4500In,  3000);
            m_shiftMap.Add(PolonObjects.EWS4500,    3000);
            m_shiftMap.Add(PolonObjects.EWS4500Out, 3000);
            m_shiftMap.Add(PolonObjects.SAL4500,    3000);
            m_shiftMap.Add(PolonObjects.Line4900,   0);
            m_shiftMap.Add(PolonObjects.Zone4900,   0);
            m_shiftMap.Add(PolonObjects.Detector4900,   1000);
            m_shiftMap.Add(PolonObjects.ROP4900,    1000);
            m_shiftMap.Add(PolonObjects.UCS4900,    3000);
            m_shiftMap.Add(PolonObjects.UCS4900Out, 3000);
            m_shiftMap.Add(PolonObjects.EKS4900,    3000);
            m_shiftMap.Add(PolonObjects.EKS4900In,  3000);
            m_shiftMap.Add(PolonObjects.EWK4900,    3000);
            m_shiftMap.Add(PolonObjects.EWK4900In,  3000);
            m_shiftMap.Add(PolonObjects.EWS4900,    3000);
            m_shiftMap.Add(PolonObjects.EWS4900Out, 3000);
            m_shiftMap.Add(PolonObjects.SAL4900,    3000);
        }

        /// <summary>
        /// Reads an integer parameter, or returns InvAddr (0) when the message does not contain it.
        /// </summary>
        public static int GetPmInt(ITV.Misc.Msg msg, string param)
        {
            if( !msg.ContainsParam(param))
            {
                return InvAddr;
            }
            return msg.GetParamAsInt32(param);
        }

        /// <summary>
        /// Returns the shift for a listed object type, else 0, so an unlisted type keeps its raw
        /// line_addr.
        /// </summary>
        public static short GetLineShiftByType(string type)
        {
            if( !m_shiftMap.ContainsKey(type))
            {
                return 0;
            }
            return m_shiftMap[type];
        }

        /// <summary>
        /// Maps a protocol event code to its event name. An unknown code gives an empty string,
        /// which PolonItem treats as nothing to send.
        /// </summary>
        public static string GetEventById(byte id)
        {
            if( !m_relativeMap.ContainsKey(id))
            {
                return string.Empty;
            }
            return m_relativeMap[id];
        }

        /// <summary>
        /// True only for the six CIN, POUT and RELAY type names; PolonAddress folds their device
        /// address into the line.
        /// </summary>
        public static bool IsIOObject(string type)
        {
            return type == PolonObjects.CIN4500 || type == PolonObjects.CIN4900 ||
                   type == PolonObjects.Relay4500 || type == PolonObjects.Relay4900 ||
                   type == PolonObjects.POUT4500 || type == PolonObjects.POUT4900;
        }

        private static System.Collections.Generic.Dictionary<byte, string> m_relativeMap;
        private static System.Collections.Generic.Dictionary<string, short> m_shiftMap;
    }

    #region polon
    /// <summary>
    /// Parameter names read from configuration messages: port and baud by Polon, the five address
    /// parts by PolonAddress.
    /// </summary>
    abstract class PolonParams
    {
        public const string Port = "port";
        public const string Baud = "baud";
        public const string PPKAddr = "ppk_addr";
        public const string LineAddr = "line_addr";
        public const string DevAddr = "dev_addr";
        public const string InOutAddr = "io_addr";
        public const string ZoneAddr = "zone_addr";
    }

    /// <summary>
    /// Object type names used as message source types. Root carries the port settings and is the
    /// source of failure messages, and each of the others has an entry in the line-shift table.
    /// </summary>
    abstract class PolonObjects
    {
        public const string Root         = "PL_ROOT";
        public const string PPK4500      = "PL_4500";
        public const string PPK4900      = "PL_4900";
        public const string TSR4500      = "PL_TSR4500";
        public const string TSR4900      = "PL_TSR4900";
        public const string CIN4500      = "PL_CIN4500";
        public const string POUT4500     = "PL_POUT4500";
        public const string Relay4500    = "PL_RELAY4500";
        public const string CIN4900      = "PL_CIN4900";
        public const string POUT4900     = "PL_POUT4900";
        public const string Relay4900    = "PL_RELAY4900";
        public const string Line4500     = "PL_LINE4500";
        public const string Zone4500     = "PL_ZONE4500";
        public const string Detector4500 = "PL_DETECTOR4500";
        public const string ROP4500      = "PL_ROP4500";
        public const string EKS4500      = "PL_EKS4500";
        public const string EKS4500In    = "PL_EKS4500_IN";
        public const string EWK4500      = "PL_EWK4500";
        public const string EWK4500In    = "PL_EWK4500_IN";
        public const string EWS4500      = "PL_EWS4500";
        public const string EWS4500Out   = "PL_EWS4500_OUT";
        public const string SAL4500      = "PL_SAL4500";
        public const string Line4900     = "PL_LINE4900";
        public const string Zone4900     = "PL_ZONE4900";
        public const string Detector4900 = "PL_DETECTOR4900";
        public const string ROP4900      = "PL_ROP4900";
        public const string UCS4900      = "PL_UCS4900";
        public const string UCS4900Out   = "PL_UCS4900_OUT";
        public const string EKS4900      = "PL_EKS4900";
        public const string EKS4900In    = "PL_EKS4900_IN";
        public const string EWK4900      = "PL_EWK4900";
        public const string EWK4900In    = "PL_EWK4900_IN";
        public const string EWS4900      = "PL_EWS4900";
        public const string EWS4900Out   = "PL_EWS4900_OUT";
        public const string SAL4900     = "PL_SAL4900";
    }

    /// <summary>
    /// Event names sent out: the first 17 mirror protocol codes through Utils, and the last three
    /// are produced locally for errors and link state.
    /// </summary>
    abstract class PolonEvents
    {
        public const string NoFire         = "NO_FIRE";
        public const string Fire           = "FIRE";
        public const string NotActivated   = "NOT_ACTIVATED";
        public const string Activated      = "ACTIVATED";
        public const string NoTest         = "NO_TEST";
        public const string Test           = "TEST";
        public const string Unblock        = "UNBLOCK";
        public const string Block          = "BLOCK";
        public const string NoTechAlarm    = "NO_TECH_ALARM";
        public const string TechAlarm      = "TECH_ALARM";
        public const string NoFailure      = "NO_FAILURE";
        public const string Failure        = "FAILURE";
        public const string NoUnmaskAlarm  = "NO_UNMASK_ALARM";
        public const string UnmaskAlarm    = "UNMASK_ALARM";
        public const string FireII         = "FIRE_II";
        public const string Discard        = "DISCARD";
        public const string Approve        = "APPROVE";
        public const string FailureMessage = "FAILURE_MESSAGE";
        public const string NoLink         = "NO_LINK";
        public const string LinkOk         = "LINK_OK";
    }

    abstract class PolonReacts
    {
    }

    /// <summary>
    /// Content of one frame. A state frame holds 'S' and one command byte; an event frame holds
    /// PPK, date, line, element, in/out, event code, zone and text. Parse decodes a received frame,
    /// and GetCommand builds one to send.
    /// </summary>
    public class PacketData
    {
        public PacketData()
        {
        }

        /// <summary>
        /// The result of Parse is dropped, so a frame that fails its checks leaves the properties
        /// at their defaults, with IsStatePacket false and zero numeric fields.
        /// </summary>
        public PacketData(byte[] data)
        {
            Parse(data);
        }

        /// <summary>
        /// Chooses the layout GetCommand writes, and in proccessData it keeps state frames from
        /// being raised as events.
        /// </summary>
        public bool IsStatePacket
        {
            get;
            set;
        }

        public StateCommand CmdState
        {
            get;
            set;
        }

        public byte PPK
        {
            get;
            set;
        }

        /// <summary>
        /// Set only when the decoded date is valid; otherwise it keeps its previous value.
        /// </summary>
        public System.DateTime Date
        {
            get;
            set;
        }

        public short Line
        {
            get;
            set;
        }

        public byte Element
        {
            get;
            set;
        }

        public byte LocNumInOut
        {
            get;
            set;
        }

        public byte TypeEvent
        {
            get;
            set;
        }

        public short Zone
        {
            get;
            set;
        }

        /// <summary>
        /// The setter turns carriage returns into spaces and trims trailing spaces and NULs.
        /// Example: "Zone 1\r\0\0" becomes "Zone 1 \0\0" and then "Zone 1".
        /// </summary>
        public string Text
        {
            get
            {
            	return _text;
            }
            set
            {
            	_text = value.Replace('\r', ' ');
                _text = _text.TrimEnd(' ', '\0');
            }
        }

        // [STX] + [data] + [ETX] + [LRC]
        public bool Parse(byte[] packet)
        {
            // Five bytes is the smallest frame that leaves at least one payload byte after the
            // four framing bytes are removed.
            if (packet == null || packet.Length < 5)
            {
                return false;
            }
            // Example: a 6-byte frame STX 'S' c ETX h h yields the 2-byte payload 'S' c, taken
            // from indexes 1 to Length-4.
            byte[] data = new byte[packet.Length - 4];
            System.Array.Copy(packet, 1, data, 0, packet.Length - 4);

            // State data
            if ((char)data[0] == 'S')
            {
                // A state payload must be exactly 'S' plus one command byte; any other length is
                // rejected.
                if (data.Length == 2)
                {
                    IsStatePacket = true;
                    CmdState = (StateCommand)data[1];
                    return true;
                }
                else
                {
                    return false;
                }
            }

            // Event data
            if (data.Length > 28)
            {
                // All 28 characters are checked first, so decodeFromASCII's int.Parse below cannot
                // throw on a non-hex byte.
                if (!isHexASCII(data, 0, 28))
                {
                    return false;
                }
                IsStatePacket = false;
                PPK = (byte)decodeFromASCII(data, 0, 2);
                // Each date part is two hex characters read as one byte and then as BCD: "24"
                // decodes to 0x24 = 36, which convertFromBCD turns back into 24.
                var year = convertFromBCD(decodeFromASCII(data, 2, 2));
                var month = convertFromBCD(decodeFromASCII(data, 4, 2));
                var day = convertFromBCD(decodeFromASCII(data, 6, 2));
                var hour = convertFromBCD(decodeFromASCII(data, 8, 2));
                var minute = convertFromBCD(decodeFromASCII(data, 10, 2));
                var second = convertFromBCD(decodeFromASCII(data, 12, 2));
                // Month is checked before DaysInMonth, which throws on a month outside 1 to 12, so
                // the short-circuit order matters. Example: year 24, month 2, day 30 fails because
                // February 2024 has 29 days, and Date stays unchanged.
                if (month >= 1 && month <= 12 && day >= 1 && day <= System.DateTime.DaysInMonth(year + 2000, month) &&
                    hour < 24 && minute < 60 && second < 60)
                {
                    Date = new System.DateTime(year + 2000, month, day, hour, minute, second);
                }
                // Four hex characters can reach 0xFFFF. In an unchecked context the cast to short
                // turns values above 0x7FFF negative, so "8000" gives -32768.
                Line = (short)decodeFromASCII(data, 14, 4);
                Element = (byte)decodeFromASCII(data, 18, 2);
                LocNumInOut = (byte)decodeFromASCII(data, 20, 2);
                TypeEvent = (byte)decodeFromASCII(data, 22, 2);
                Zone = (short)decodeFromASCII(data, 24, 4);
                // Everything after the 28 fixed characters is text in code page 852; the Text
                // setter then cleans it.
                Text = System.Text.Encoding.GetEncoding(852).GetString(data, 28, data.Length - 28);
            }
            return false;
        }

        /// <summary>
        /// Builds a complete frame: STX, payload, ETX, then the checksum. The initial capacity of 6
        /// matches a state frame exactly.
        /// </summary>
        public byte[] GetCommand()
        {
            var res = new System.Collections.Generic.List<byte>(6);
            // STX
            res.Add((byte)ControlSymbols.STX);
            if (IsStatePacket == true)
            {
                // The state request sent by RequestState: 'S' followed by the command byte.
                res.Add((byte)'S');
                res.Add((byte)CmdState);
            }
            else
            {
                // PPK, line, element, in/out, event and zone go out as uppercase hex of two or
                // four characters. Each date part is added as a single BCD byte, so minute 45 is
                // sent as 0x45.
                res.AddRange(encodeToASCII(PPK));
                res.Add(convertToBCD(Date.Year));
                res.Add(convertToBCD(Date.Month));
                res.Add(convertToBCD(Date.Day));
                res.Add(convertToBCD(Date.Hour));
                res.Add(convertToBCD(Date.Minute));
                res.Add(convertToBCD(Date.Second));
                res.AddRange(encodeToASCII(Line));
                res.AddRange(encodeToASCII(Element));
                res.AddRange(encodeToASCII(LocNumInOut));
                res.AddRange(encodeToASCII(TypeEvent));
                res.AddRange(encodeToASCII(Zone));
                // Text is encoded as ASCII, so characters outside ASCII are replaced by the
                // encoder's fallback '?'.
                res.AddRange(System.Text.Encoding.ASCII.GetBytes(Text));
            }
            // ETX
            res.Add((byte)ControlSymbols.ETX);
            var controlSum = CalculateCheckSum(res.ToArray());
            // Checksum written with "X2", so it is always two characters, as checkDataPacket
            // expects.
            res.AddRange(System.Text.Encoding.ASCII.GetBytes(controlSum.ToString("X2")));

            return res.ToArray();
        }

        /// <summary>
        /// XOR of every byte, skipping a leading STX, so STX..ETX and the same bytes without STX
        /// give the same sum. Example: 0x41, 0x42 gives 0x03, written as "03".
        /// </summary>
        public static byte CalculateCheckSum(byte[] data)
        {
            if (data == null)
            {
                throw new System.ArgumentNullException("'data' is null");
            }
            byte resByte = 0;
            byte[] internalData = null;
            // An empty array throws IndexOutOfRangeException at this check, and an array holding
            // only STX throws at the first read below.
            if (data[0] != (byte)ControlSymbols.STX)
            {
                internalData = data;
            }
            else
            {
                internalData = new byte[data.Length - 1];
                System.Array.Copy(data, 1, internalData, 0, data.Length - 1);
            }

            resByte = internalData[0];
            for (int i = 1; i < internalData.Length; ++i)
            {
                resByte = (byte)(resByte ^ internalData[i]);
            }

            return resByte;
        }

        /// <summary>
        /// Keeps the last two decimal digits and packs them as two nibbles: 2024 becomes 24, stored
        /// as 0x24 (36).
        /// </summary>
        private byte convertToBCD(int number)
        {
            var incData = number % 100;
            var first = incData / 10;
            var second = incData % 10;
            return (byte)(first * 16 + second);
        }

        /// <summary>
        /// Reads a packed BCD value by printing it in hex and parsing that text as decimal: 0x59
        /// gives "59" and then 59. A nibble above 9, as in 0x1A, fails the parse and yields 0.
        /// </summary>
        private int convertFromBCD(int number)
        {
            int res = 0;
            int.TryParse(number.ToString("X"), out res);
            return res;
        }

        /// <summary>
        /// Two uppercase hex characters: 26 becomes "1A".
        /// </summary>
        private byte[] encodeToASCII(byte data)
        {
            return System.Text.Encoding.ASCII.GetBytes(data.ToString("X2"));
        }

        /// <summary>
        /// Four uppercase hex characters; a negative short prints as its two's complement, so -1
        /// becomes "FFFF".
        /// </summary>
        private byte[] encodeToASCII(short data)
        {
            return System.Text.Encoding.ASCII.GetBytes(data.ToString("X4"));
        }

        /// <summary>
        /// Checks array[start] up to array[start + count - 1]; the caller must make sure the array
        /// is that long.
        /// </summary>
        private static bool isHexASCII(byte[] array, int start, int count)
        {
            for (int i = start; i < start + count; ++i)
            {
                if (!System.Uri.IsHexDigit((char)array[i]))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Reads count hex characters, where count must be even, and builds the value four bits per
        /// character, most significant first. Example: "0102" gives 0x01 after the first pair, then
        /// 0x0102 = 258. A non-hex byte makes int.Parse throw.
        /// </summary>
        private int decodeFromASCII(byte[] array, int start, int count)
        {
            int res = 0;
            for (int i = 0; i < count; i += 2)
            {
                var highByte = int.Parse(System.Text.Encoding.ASCII.GetString(new byte[] { array[start + i] }),
                                                             System.Globalization.NumberStyles.HexNumber);
                var lowByte = int.Parse(System.Text.Encoding.ASCII.GetString(new byte[] { array[start + i + 1] }),
                                                              System.Globalization.NumberStyles.HexNumber);
                res = res << 4;
                res += highByte;
                res = res << 4;
                res += lowByte;
            }
            return res;
        }

        private string _text;
    }

    public class ReceivePacketInfo : System.EventArgs
    {
        public ReceivePacketInfo(PacketData packet)
        {
            Packet = packet;
        }

        public PacketData Packet
        {
            get;
            private set;
        }
    }

    /// <summary>
    /// Drives the serial link. It opens the port, tests it with ENQ, tracks whether the link is up,
    /// requests state on link-up, reassembles frames from received chunks and acknowledges them.
    /// The timer callbacks and the receive handler run on worker threads and share m_trnState and
    /// m_buffer.
    /// </summary>
    public class PolonComPort
    {
        /// <summary>
        /// Builds an 8N1 port named "COM" plus the number, with a 100 ms read timeout; no timer
        /// runs until Open. m_isLinkOn starts true, so the first Open's switch to false raises
        /// LinkOnChange.
        /// </summary>
        public PolonComPort(int comPortNumber, int baudRate)
        {
            m_isLinkOn = true;
            m_port = new SerialEvents.SerialPort("COM" + comPortNumber.ToString());
            m_port.BaudRate = baudRate;
            m_port.DataBits = 8;
            m_port.Parity = System.IO.Ports.Parity.None;
            m_port.StopBits = System.IO.Ports.StopBits.One;
            m_port.ReadTimeout = 100;
            m_port.DataReceived += port_DataReceived;

            m_buffer = new System.Collections.Generic.List<byte>();

            // The intervals are a link test after 5 s of silence, 4 s for an answer to ENQ, and
            // 500 ms for an ACK to a state request. AutoReset stays true, so the SYN and ACK
            // handlers stop their own timers to fire only once per Start.
            m_linkTestTimer = new System.Timers.Timer(5000);
            m_linkTestTimer.Elapsed += linkTestTimer_Elapsed;
            m_timerSYN = new System.Timers.Timer(4000);
            m_timerSYN.Elapsed += timerSYN_Elapsed;
            m_timerACK = new System.Timers.Timer(500);
            m_timerACK.Elapsed += timerACK_Elapsed;
        }

        /// <summary>
        /// Drops the link, raising LinkOnChange if it was up. It then stops all timers, forgets any
        /// partial frame and closes the port, and blocks the caller for 1.5 s.
        /// </summary>
        public void Close()
        {
            IsLinkOn = false;
            m_linkTestTimer.Stop();
            m_timerACK.Stop();
            m_timerSYN.Stop();
            m_trnState = TransferState.None;
            m_buffer.Clear();
            m_port.Close();
            System.Threading.Thread.Sleep(1500);
        }

        public void Open()
        {
            // Marks the link down, then starts a link test: ENQ goes out, state TestLink waits for
            // a reply, the SYN timer bounds that wait, and the 5 s test timer starts.
            IsLinkOn = false;
            try
            {
                // If opening throws, the exception is swallowed after the link was already marked
                // down. No timer is started, so nothing retries until Open is called again.
                m_port.Open();
                sendOneSymbol(ControlSymbols.ENQ);
                m_trnState = TransferState.TestLink;
                m_timerSYN.Start();
                m_linkTestTimer.Start();
            }
            catch( System.Exception )
            { }
        }

        public bool IsLinkOn
        {
            get { return m_isLinkOn; }
            // Acts only on a real change. It raises LinkOnChange first; on link-up it then records
            // WasLinked and sends a state request. Both run on the thread that set the value.
            private set
            {
                if (m_isLinkOn != value)
                {
                    m_isLinkOn = value;
                    if (LinkOnChange != null)
                    {
                        LinkOnChange(this, new System.EventArgs());
                    }
                    if (m_isLinkOn == true)
                    {
                        WasLinked = true;
                        RequestState();
                    }
                }
            }
        }

        /// <summary>
        /// True once the link has been up at least once; nothing shown resets it.
        /// </summary>
        public bool WasLinked
        {
            get;
            private set;
        }

        /// <summary>
        /// Changing the rate closes and reopens the port, with Close's 1.5 s pause and a fresh link
        /// test; setting the current rate does nothing.
        /// </summary>
        public int BaudRate
        {
            get
            {
                return m_port.BaudRate;
            }
            set
            {
                if (m_port.BaudRate != value)
                {
                    Close();
                    m_port.BaudRate = value;
                    Open();
                }
            }
        }

        /// <summary>
        /// Raised on whichever thread changes the link state or completes a frame; Polon handles
        /// both under a lock on its item table.
        /// </summary>
        public event System.EventHandler LinkOnChange;
        public event System.EventHandler<ReceivePacketInfo> ReceivedPacket;

        /// <summary>
        /// Sends the state request only if the port is open, then waits for ACK in state
        /// RequestState. timerACK_Elapsed resends the request every 500 ms until a received control
        /// symbol resets the state.
        /// </summary>
        public void RequestState()
        {
            var requestState = new PacketData() { IsStatePacket = true, CmdState = StateCommand.Request };
            if (m_port.IsOpen == true)
            {
                var bytesToSend = requestState.GetCommand();
                m_port.Write(bytesToSend, 0, bytesToSend.Length);
                m_trnState = TransferState.RequestState;
                m_timerACK.Start();
            }
        }

        private void sendOneSymbol(ControlSymbols symbol)
        {
            if (m_port.IsOpen == true)
            {
                m_port.Write(new byte[] { (byte)symbol }, 0, 1);
            }
        }

        /// <summary>
        /// Runs 500 ms after a state request. If no ACK has arrived the state is still
        /// RequestState, so the request is sent again, which restarts this timer.
        /// </summary>
        private void timerACK_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            m_timerACK.Stop();
            switch (m_trnState)
            {
                case TransferState.RequestState:
                    RequestState();
                    break;
                default:              
                    break;
            }
        }

        /// <summary>
        /// Runs 4 s after an ENQ. If the state is still TestLink, no reply came, so the link is
        /// marked down (raising LinkOnChange if it was up) and the state returns to None.
        /// </summary>
        private void timerSYN_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            m_timerSYN.Stop();
            switch (m_trnState)
            {
                case TransferState.TestLink:
                    IsLinkOn = false;
                    m_trnState = TransferState.None;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Fires every 5 s while no data arrives, because the receive handler stops and restarts
        /// it. An ENQ is sent only when no exchange is pending, that is in state None or during an
        /// unanswered TestLink.
        /// </summary>
        private void linkTestTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            if (m_trnState == TransferState.None || m_trnState == TransferState.TestLink)
            {
                if (m_port.IsOpen == true)
                {
                    sendOneSymbol(ControlSymbols.ENQ);
                    m_trnState = TransferState.TestLink;
                    m_timerSYN.Start();
                }
            }
        }

        /// <summary>
        /// Reads whatever bytes are available and reacts to the first byte of the chunk; for ENQ,
        /// SYN and ACK the rest of the chunk is not looked at. A frame may arrive split over
        /// several calls, so STX starts a buffer that later chunks extend.
        /// </summary>
        private void port_DataReceived(object sender, System.IO.Ports.SerialDataReceivedEventArgs e)
        {
            if (m_port.IsOpen == false)
            {
                return;
            }
            
            var bytesCount = m_port.BytesToRead;

            if (bytesCount < 1)
            {
                return;
            }
            // Received data counts as an answer, so the pending link test is cancelled, and the
            // silence timer is restarted at the end.
            m_linkTestTimer.Stop();
            m_timerSYN.Stop();

            var receivedBytes = new byte[bytesCount];
            var readBytesCount = m_port.Read(receivedBytes, 0, bytesCount);

            switch ((ControlSymbols)receivedBytes[0])
            {
                case ControlSymbols.ENQ:
                    // The peer is testing the link: it gets SYN unless a state request or frame
                    // reception is in progress.
                    if (m_trnState == TransferState.None || m_trnState == TransferState.TestLink)
                    {
                        sendOneSymbol(ControlSymbols.SYN);
                        m_timerSYN.Stop();                       
                    }
                    // A control symbol marks the link on before the state is reset, so the state
                    // request sent on link-up does not hold back frames and link tests.
                    IsLinkOn = true;
                    m_trnState = TransferState.None;
                    break;
                case ControlSymbols.SYN:
                    // Our ENQ has been answered, and EOT is sent back.
                    if (m_trnState == TransferState.TestLink)
                    {
                        m_timerSYN.Stop();
                        sendOneSymbol(ControlSymbols.EOT);
                    }
                    IsLinkOn = true;
                    m_trnState = TransferState.None;
                    break;
                case ControlSymbols.ACK:
                    // ACK ends the wait for the state request, so timerACK no longer resends it.
                    IsLinkOn = true;
                    m_timerACK.Stop();
                    m_trnState = TransferState.None;
                    break;
                case ControlSymbols.STX:
                    // A new STX starts a frame only when idle or already receiving, and in the
                    // latter case it replaces the partial frame in m_buffer. In TestLink or
                    // RequestState the chunk is dropped.
                    if (m_trnState == TransferState.None || m_trnState == TransferState.ReceivingData)
                    {
                        if (checkDataPacket(receivedBytes))
                        {
                            proccessData(new PacketData(receivedBytes));
                            m_trnState = TransferState.None;
                        }
                        else
                        {
                            m_buffer.Clear();
                            m_buffer.AddRange(receivedBytes);
                            m_trnState = TransferState.ReceivingData;
                        }
                    }
                    break;
                default:
                    // Continuation bytes are appended only while a frame is being received. The
                    // frame is processed as soon as the buffer passes checkDataPacket, for example
                    // after the chunk that brings ETX and both checksum characters.
                    if (m_trnState == TransferState.ReceivingData)
                    {
                        m_buffer.AddRange(receivedBytes);
                        if (checkDataPacket(m_buffer.ToArray()))
                        {
                            proccessData(new PacketData(m_buffer.ToArray()));
                            m_buffer.Clear();
                            m_trnState = TransferState.None;
                        }
                    }
                    break;
            }
            // Any received chunk, of any kind, marks the link up; on a change from down to up this
            // also sends a state request.
            IsLinkOn = true;
            m_linkTestTimer.Start();
        }

        /// <summary>
        /// Validates a complete frame: at least 6 bytes, STX first, ETX third from last, and two
        /// hex characters at the end. Those characters must equal the XOR of every byte after STX
        /// up to and including ETX. Example for STX 'S' c ETX h h: the sum covers 'S', c and ETX.
        /// </summary>
        private bool checkDataPacket(byte[] packet)
        {
            if (packet.Length < 6)
            {
                return false;
            }
            if (packet[0] != (byte)ControlSymbols.STX)
            {
                return false;
            }
            if (packet[packet.Length - 3] != (byte)ControlSymbols.ETX)
            {
                return false;
            }

            var bytesA = new byte[2];
            System.Array.Copy(packet, packet.Length - 2, bytesA, 0, 2);
            var hexString = System.Text.Encoding.ASCII.GetString(bytesA);
            byte receivedCheckSum;
            // Hex parsing accepts upper or lower case; any non-hex character rejects the frame.
            if (!System.Byte.TryParse(hexString, System.Globalization.NumberStyles.HexNumber,
                                      System.Globalization.CultureInfo.InvariantCulture, out receivedCheckSum))
            {
                return false;
            }

            bytesA = new byte[packet.Length - 3];
            System.Array.Copy(packet, 1, bytesA, 0, packet.Length - 3);
            return receivedCheckSum == PacketData.CalculateCheckSum(bytesA);
        }
        /// <summary>
        /// Traces the decoded fields, raises ReceivedPacket for event frames only, and answers ACK
        /// for both kinds. The handlers run synchronously, so the ACK goes out after every item has
        /// handled the packet.
        /// </summary>
        private void proccessData(PacketData packet)
        {
            string strPacket = string.Format("<<< proccessData: date {0}, element {1}, line {2}, inout {3}, ppk {4}, text {5}, evType {6}, zone {7}!",
                packet.Date.ToString(), System.Convert.ToInt32(packet.Element), System.Convert.ToInt32(packet.Line), System.Convert.ToInt32(packet.LocNumInOut),
                System.Convert.ToInt32(packet.PPK), packet.Text, System.Convert.ToInt32(packet.TypeEvent), System.Convert.ToInt32(packet.Zone));

            System.Diagnostics.Trace.WriteLine(strPacket);

            if (packet.IsStatePacket == false)
            {
                if (ReceivedPacket != null)
                {
                    ReceivedPacket(this, new ReceivePacketInfo(packet));
                }
            }
            sendOneSymbol(ControlSymbols.ACK);
        }

        private System.IO.Ports.SerialPort m_port;
        private TransferState m_trnState;
        private bool m_isLinkOn;
        /// <summary>
        /// Partial frame collected across receive calls; meaningful only in state ReceivingData.
        /// </summary>
        private System.Collections.Generic.List<byte> m_buffer;
        private System.Timers.Timer m_linkTestTimer;          // ENQ sender (line test activator)
        private System.Timers.Timer m_timerSYN;               // timer for react ENQ or SYN
        private System.Timers.Timer m_timerACK;
    }
#endregion
}
