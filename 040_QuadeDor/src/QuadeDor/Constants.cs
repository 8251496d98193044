/*
 * Holds the device command codes and the fixed string names for events, object types, parameters,
 * states and reactions used across the QuadeDor namespace. All members are compile-time constants,
 * so changing a value changes what is matched or sent wherever it is referenced.
 */
namespace QuadeDor
{
    /// <summary>
    /// Backed by byte so each code fits in one byte; every value is set explicitly, so reordering
    /// members does not change any code, and the last three are numerically lower than the rest.
    /// </summary>
    internal enum Commands : byte
    {
        READ_STATUS = 0x31,
        RESET_RFID = 0x32,

        SET_OK = 0x40,
        SET_OK_1 = 0x41,
        SET_OK_2 = 0x42,
        SET_OK_3 = 0x43,
        SET_OK_4 = 0x44,
        INFO_4_5 = 0x45, // device search (broadcast); code read from the name, as SET_OK_4 is 0x44

        SET_DEVICE_NUMBER = 0x0A,
        OK_BRIGHTNESS     = 0x0B,
        VOLUME            = 0x0C
    }

    /// <summary>
    /// ALL_ACTIVE and ALL_INACTIVE have the same text as the State constants of those names, but
    /// the partial case differs: PARTIAL_ACTIVE here, INS_PARTIAL in State.
    /// </summary>
    internal static class Events
    {
        internal const string SYSTEM_MESSAGE = "SYSTEM_MESSAGE";

        internal const string CONNECT = "CONNECT";
        internal const string DISCONNECT = "DISCONNECT";
        internal const string ALL_ACTIVE = "ALL_ACTIVE";
        internal const string ALL_INACTIVE = "ALL_INACTIVE";
        internal const string PARTIAL_ACTIVE = "PARTIAL_ACTIVE";

        internal const string SEND_CARD = "SEND_CARD";

        internal const string IO_ON = "IO_ON";
        internal const string IO_OFF = "IO_OFF";
    }

    internal static class Objects
    {
        /// <summary>
        /// Every object name here shares the STX1000_ prefix.
        /// </summary>
        internal const string SRV = "STX1000_SRV";
        internal const string TRANSPORT = "STX1000_TRANSPORT";
        internal const string CNTR = "STX1000_CNTR";
        internal const string INPUT = "STX1000_INPUT";
        internal const string OUTPUT = "STX1000_OUTPUT";
    }

    /// <summary>
    /// Parameter keys are lower case, unlike the upper-case names in the other classes.
    /// </summary>
    internal static class Params
    {
        internal const string IP = "ip";
        internal const string PORT = "port";
        internal const string POLL_TIMEOUT = "poll_timeout";

        internal const string ADDRESS = "address";

        internal const string LOGIC_BITS = "logic_bits";
        internal const string ON_TIME = "on_time";
        internal const string NUMBER = "number";
        internal const string ON_TIME_CSTM = "on_time_cstm";
        internal const string REACT_DESCRIPTION = "react_description";
    }

    internal static class State
    {
        internal const string CONNECTED = "CONNECTED";
        internal const string DISCONNECTED = "DISCONNECTED";

        internal const string ALL_ACTIVE = "ALL_ACTIVE";
        internal const string ALL_INACTIVE = "ALL_INACTIVE";
        internal const string INS_PARTIAL = "INS_PARTIAL";

        internal const string ON = "ON";
        internal const string OFF = "OFF";
        internal const string LOST = "LOST";
    }

    internal static class Reacts
    {
        internal const string SET_OK_TIME = "SET_OK_TIME";
        internal const string SET_OK_INFINITE = "SET_OK_INFINITE";
        internal const string UNSET_OK = "UNSET_OK";

        internal const string SET_ON_TIME = "SET_ON_TIME";
        internal const string SET_ON_INFINITE = "SET_ON_INFINITE";
        internal const string SET_OFF = "SET_OFF";
        
        internal const string FIND_DEVICES = "FIND_DEVICES";
    }
}
