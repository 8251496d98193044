// The library's public surface that the classes implement and return (declared nowhere in the files).
using FenbeRen.Misc;

namespace FenbeRen
{
    /// <summary>
    /// A connected DA server. Groups come from CreateGroup and are released through RemoveGroup,
    /// and OnShutdown carries a string with the notice.
    /// </summary>
    public interface IServerDa : IDisposable
    {
        ServerInfo Info { get; }
        event EventHandler<string> OnShutdown;
        /// <summary>
        /// expectedUpdateRate is only a request: the native AddGroup returns a revised rate, so the
        /// rate in use may differ.
        /// </summary>
        IGroupDa CreateGroup(string name, int expectedUpdateRate);
        ServerStatus GetStatus();
        void RemoveGroup(IGroupDa group);
        /// <summary>
        /// Returns the elements under itemName; IsItem and HasChildren on each one tell leaves
        /// apart from branches.
        /// </summary>
        List<IBrowseElementDa> Browse(string itemName);
    }

    public interface IServerAe : IDisposable
    {
        ServerInfo Info { get; }
        event EventHandler<string> OnShutdown;
        /// <summary>
        /// Delivers events in batches, one list per notification.
        /// </summary>
        event EventHandler<List<AeEvent>> OnEvents;
        ServerStatus GetStatus();
        AeConfiguration ReadConfiguration();
    }

    public interface IGroupDa : IDisposable
    {
        /// <summary>
        /// The server's handle for the group, the number that group-level native calls take.
        /// </summary>
        int HServer { get; }
        void Enable();
        void Disable();
        /// <summary>
        /// Items go in and come out as lists, so one call can carry many items at once.
        /// </summary>
        void PushItems(IList<IItemDa> items);
        void RemoveItems(IList<IItemDa> items);
        /// <summary>
        /// Read and Write finish as tasks, and the token lets a caller stop waiting. Write reports
        /// its outcome as an Error value.
        /// </summary>
        Task<ReadResult> Read(IItemDa item, CancellationToken token);
        Task<Error> Write(IItemDa item, object value, CancellationToken token);
    }

    /// <summary>A client's item: its id, and the sink of its value changes.</summary>
    public interface IItemDa
    {
        string ItemID { get; }
        void OnDataChanged(ValueData data);
    }

    public interface IBrowseElementDa
    {
        Type ValueType { get; }
        string ItemID { get; }
        bool IsItem { get; }
        bool HasChildren { get; }
        IEnumerable<ItemProperty> Properties { get; }
    }

    public sealed class ServerInfo
    {
        /// <summary>
        /// Tells which OPC interface family the server speaks: da for data access, ae for alarms
        /// and events.
        /// </summary>
        public enum Spec { da, ae }
        public readonly Guid ClsId;
        public readonly string Host;
        public readonly string Name;
        public readonly Spec Specification;
        /// <summary>
        /// Stores every value in readonly fields, so the server identity cannot change after
        /// construction.
        /// </summary>
        public ServerInfo(Guid clsid, string host, string name, Spec spec) { ClsId = clsid; Host = host; Name = name; Specification = spec; }
        /// <summary>
        /// Gives the form "&lt;Name&gt; (da) on &lt;Host&gt;".
        /// </summary>
        public override string ToString() => $"{Name} ({Specification}) on {Host}";
    }

    /// <summary>
    /// Levels in rising severity, with Critical the highest.
    /// </summary>
    public enum LogLevel { Info, Warning, Error, Critical }

    public interface ILogger
    {
        void Log(LogLevel level, string message);
        /// <summary>
        /// This overload lets a logger record the exception together with the message.
        /// </summary>
        void Log(LogLevel level, string message, Exception ex);
    }
}

namespace FenbeRen.ContentDa
{
    public static class Server_DA
    {
        public static class Server
        {
            /// <summary>The bActive flag of IOPCItemMgt.SetActiveState.</summary>
            public enum Enable { DeActive = 0, Active = 1 }
        }
    }
}

namespace FenbeRen.Misc
{
    /// <summary>Results: S_OK, the OPC/COM HRESULTs, and the library's own SYS_ codes (customer bit set).</summary>
    public enum Error
    {
        /// <summary>
        /// Success codes are zero or positive, such as S_FALSE and the OPC_S_ values. Failures have
        /// the top bit set and are negative as int.
        /// </summary>
        S_OK = 0,
        S_FALSE = 1,
        /// <summary>
        /// unchecked is needed because 0xE0000000 exceeds int.MaxValue. The SYS_ codes that follow
        /// count up from here, from SYS_CANCELED at 0xE0000001 to SYS_GENERAL_EXCEPTION at
        /// 0xE0000007.
        /// </summary>
        E_NOINFO = unchecked((int)0xE0000000),
        SYS_CANCELED, SYS_NULL_ITEM, SYS_NULL_VALUE, SYS_UNKNOWN_ITEM, SYS_GROUP_NOT_ACTIVE, SYS_ALREADY_EXISTED, SYS_GENERAL_EXCEPTION,
        E_FAIL = unchecked((int)0x80004005),
        E_NOINTERFACE = unchecked((int)0x80004002),
        E_INVALIDARG = unchecked((int)0x80070057),
        E_OUTOFMEMORY = unchecked((int)0x8007000E),
        OPC_E_INVALIDHANDLE = unchecked((int)0xC0040001),
        OPC_E_BADTYPE = unchecked((int)0xC0040004),
        OPC_E_PUBLIC = unchecked((int)0xC0040005),
        OPC_E_BADRIGHTS = unchecked((int)0xC0040006),
        OPC_E_UNKNOWNITEMID = unchecked((int)0xC0040007),
        OPC_E_INVALIDITEMID = unchecked((int)0xC0040008),
        OPC_E_INVALIDFILTER = unchecked((int)0xC0040009),
        OPC_E_UNKNOWNPATH = unchecked((int)0xC004000A),
        OPC_E_RANGE = unchecked((int)0xC004000B),
        OPC_E_DUPLICATENAME = unchecked((int)0xC004000C),
        /// <summary>
        /// The OPC_S_ values keep the high bit clear, so they remain success results even though
        /// they are not S_OK.
        /// </summary>
        OPC_S_UNSUPPORTEDRATE = 0x0004000D,
        OPC_S_CLAMP = 0x0004000E,
        OPC_S_INUSE = 0x0004000F,
        OPC_E_NOTFOUND = unchecked((int)0xC0040011),
        OPC_E_INVALID_PID = unchecked((int)0xC0040203),
    }

    /// <summary>OPC quality (status bits of the quality word, limit bits masked off); UNKNOWN for the rest.</summary>
    public enum Qualities : byte
    {
        /// <summary>
        /// Every value is a multiple of 4 because the two limit bits are masked off. For example,
        /// GOOD_LOCAL_OVERRIDE (0xD8) is GOOD (0xC0) plus substatus 0x18.
        /// </summary>
        BAD = 0x00, BAD_CONFIG_ERROR = 0x04, BAD_NOT_CONNECTED = 0x08, BAD_DEVICE_FAILURE = 0x0C, BAD_SENSOR_FAILURE = 0x10,
        BAD_LAST_KNOWN_VALUE = 0x14, BAD_COMM_FAILURE = 0x18, BAD_OUT_OF_SERVICE = 0x1C, BAD_WAITING_FOR_INITIAL_DATA = 0x20,
        UNCERTAIN = 0x40, UNCERTAIN_LAST_USABLE_VALUE = 0x44, UNCERTAIN_SENSOR_NOT_ACCURATE = 0x50, UNCERTAIN_EU_EXCEEDED = 0x54,
        UNCERTAIN_SUB_NORMAL = 0x58, GOOD = 0xC0, GOOD_LOCAL_OVERRIDE = 0xD8, UNKNOWN = 0xFC
    }

    /// <summary>
    /// Values 0 to 3 fit in the two limit bits of the quality word; UNKNOWN (4) lies outside that
    /// range.
    /// </summary>
    public enum Limits : byte { NONE = 0, LOW = 1, HIGH = 2, CONSTANT = 3, UNKNOWN = 4 }

    /// <summary>
    /// Each event type is a single bit: 1, 2 or 4.
    /// </summary>
    public enum AeEventType { SIMPLE = 1, TRACKING = 2, CONDITION = 4 }

    [Flags]
    public enum AeChangeFlags : short
    {
        /// <summary>
        /// Bits of an event's change mask: a change of active state and severity together is 0x1 |
        /// 0x10 = 0x11.
        /// </summary>
        ACTIVE_STATE = 0x1, ACK_STATE = 0x2, ENABLE_STATE = 0x4, QUALITY = 0x8, SEVERITY = 0x10, SUBCONDITION = 0x20, MESSAGE = 0x40, ATTRIBUTE = 0x80
    }

    [Flags]
    public enum AeCondStates : short { ENABLED = 0x1, ACTIVE = 0x2, ACKED = 0x4 }

    /// <summary>One item update as the data-change callback gives it.</summary>
    public sealed class ValueData
    {
        /// <summary>
        /// Every field is readonly, so an update cannot change after it reaches OnDataChanged.
        /// </summary>
        public readonly object Value;
        public readonly Status Status;
        public readonly DateTime Timestamp;
        public readonly Error Error;
        public ValueData(object value, Status status, DateTime timestamp, Error error) { Value = value; Status = status; Timestamp = timestamp; Error = error; }
    }

    public sealed class ServerStatus
    {
        public readonly DateTime StartTime, CurrentTime, LastUpdateTime;
        public readonly int State;
        public readonly int GroupCount;
        public readonly string Version;
        public readonly string VendorInfo;
        /// <summary>The interfaces the client uses on this server, e.g. "ES2 SM2".</summary>
        public readonly string Implementation;

        /// <summary>
        /// For DA status the shared constructor runs first, then GroupCount is set from
        /// dwGroupCount. The AE constructor leaves GroupCount at 0.
        /// </summary>
        internal ServerStatus(OPCSERVERSTATUS s, string implementation)
            : this(s.ftStartTime, s.ftCurrentTime, s.ftLastUpdateTime, (int)s.dwServerState, s.wMajorVersion, s.wMinorVersion, s.wBuildNumber, s.szVendorInfo, implementation)
        { GroupCount = s.dwGroupCount; }

        /// <summary>
        /// The AE state is already an int, so it passes through without a cast.
        /// </summary>
        internal ServerStatus(WellaTo.NativeAe.OPCEVENTSERVERSTATUS s, string implementation)
            : this(s.ftStartTime, s.ftCurrentTime, s.ftLastUpdateTime, s.dwServerState, s.wMajorVersion, s.wMinorVersion, s.wBuildNumber, s.szVendorInfo, implementation) { }

        private ServerStatus(FILETIME start, FILETIME current, FILETIME last, int state, short major, short minor, short build, string vendor, string implementation)
        {
            StartTime = start.ToDateTime(); CurrentTime = current.ToDateTime(); LastUpdateTime = last.ToDateTime();
            // Version joins the three numbers with dots, so 3, 0 and 12 give "3.0.12".
            State = state; Version = $"{major}.{minor}.{build}"; VendorInfo = vendor; Implementation = implementation;
        }

        public override string ToString() => $"{VendorInfo} {Version}, state {State}, {Implementation}";
    }
}
