/*
 * String constants naming object kinds, parameter keys, events, reactions and states, grouped into
 * five classes that hold nothing but constants. Being const, each value is compiled into the code
 * that reads it, so code built against an old value keeps the old string until it is rebuilt.
 */
namespace QuadeDor
{
    /// <summary>
    /// Object kind names: the first seven share the MODBUS_WRAPPER prefix.
    /// </summary>
    internal class ModbusObjects
    {
        internal const string ROOT = "MODBUS_WRAPPER";
        internal const string DEVICE = "MODBUS_WRAPPER_DEVICE";

        internal const string DESCRETE = "MODBUS_WRAPPER_DESCRETE";
        internal const string COIL = "MODBUS_WRAPPER_COIL";
        internal const string INPUT = "MODBUS_WRAPPER_INPUT";
        internal const string HOLDING = "MODBUS_WRAPPER_HOLDING";

        internal const string RULE = "MODBUS_WRAPPER_RULE";
        /// <summary>
        /// These three table names carry no prefix, unlike the rest of this class.
        /// </summary>
        internal const string RULE_DSTATES_TABLE = "DSTATES";
        internal const string RULE_MSTATES_TABLE = "MSTATES";
        internal const string RULE_IND_TABLE = "IND";
    }

    /// <summary>
    /// Parameter keys, all lowercase with underscores. The key text does not always follow the
    /// constant name, so match keys by value.
    /// </summary>
    internal class ModbusParams
    {
        internal const string INITIAL_STATE = "initial_state";
        internal const string COM_PORT = "com_port";
        internal const string IP_ADDR = "ip_addr";
        internal const string PORT = "port";
        internal const string PROTOCOL = "protocol";
        internal const string ADDRESS = "address";
        internal const string RULE_ID = "rule_id";
        internal const string PARITY = "parity";
        internal const string BAUDRATE = "baudrate";
        internal const string STOP_BITS = "stop_bits";
        internal const string DATA_BITS = "data_bits";

        internal const string PERIOD = "period";
        internal const string TIMEOUT = "timeout";
        internal const string FILE_NAME = "file_name";
        internal const string ENABLE_UP = "enable_up";

        internal const string REGISTER_ADDRESS = "register_address";
        internal const string DIRECTION = "direction";
        internal const string VALUE_STR = "value_str";
        /// <summary>
        /// For example, VALUE_FORMAT is "val_format" and VALUE_DEC is "val_dec", while VALUE is the
        /// full word "value".
        /// </summary>
        internal const string VALUE_FORMAT = "val_format";
        internal const string VALUE_DEC = "val_dec";
        internal const string VALUE = "value";
        internal const string VALUE_HEX = "val_hex";
        internal const string VALUE_BIN = "val_bin";

        internal const string SKIP_AP = "skip_ap";
        internal const string SKIP_VC = "skip_vc";
        internal const string SKIP_CE = "skip_ce";

        internal const string OPTIONS = "options";

        internal const string REG_VALUE = "reg_value";

        /// <summary>
        /// Rule field keys are short words without a rule prefix; for instance, RULE_MODE is
        /// "use_mode".
        /// </summary>
        internal const string RULE_NUM = "num";
        internal const string RULE_MIN = "min";
        internal const string RULE_MAX = "max";
        internal const string RULE_MODE = "use_mode";
        internal const string RULE_VAL = "val";
        internal const string RULE_TXT = "txt";
        internal const string RULE_SCL_MIN = "scl_min";
        internal const string RULE_SCL_MAX = "scl_max";
        internal const string RULE_CLR = "clr";
        internal const string RULE_FORMAT = "format";
        internal const string RULE_MASK = "mask";

        internal const string ENCODED = "encoded";
    }

    /// <summary>
    /// Each event string equals the name of its constant.
    /// </summary>
    internal class ModBusEvents
    {
        internal const string SYSTEM_MESSAGE = "SYSTEM_MESSAGE";
        internal const string CHECK_INITS = "CHECK_INITS";
        internal const string CUSTOM_EVENT = "CUSTOM_EVENT";
        internal const string VALUE_CHANGED = "VALUE_CHANGED";
        internal const string NO_CONNECTION = "NO_CONNECTION";
        internal const string CONNECTED = "CONNECTED";
        internal const string DISCONNECTED = "DISCONNECTED";
        internal const string ADDRESS_ERROR = "ADDRESS_ERROR";
        internal const string VALUE_ERROR = "VALUE_ERROR";
        internal const string OPERATION_ERROR = "OPERATION_ERROR";
        internal const string DEBUG_VALUE = "DEBUG_VALUE";
    }

    /// <summary>
    /// Each reaction string also equals the name of its constant.
    /// </summary>
    internal class ModBusReacts
    {
        internal const string READ_CONFIG = "READ_CONFIG";
        internal const string READ_VALUE = "READ_VALUE";
        internal const string INITS_PASSED = "INITS_PASSED";
        internal const string WRITE_VALUE = "WRITE_VALUE";
        internal const string CHANGE_VALUE = "CHANGE_VALUE";
        internal const string SET_VALUE = "SET_VALUE";
        internal const string RESET_VALUE = "RESET_VALUE";
        internal const string START_DEBUG_VALUE = "START_DEBUG_VALUE";
        internal const string STOP_DEBUG_VALUE = "STOP_DEBUG_VALUE";
    }

    /// <summary>
    /// CUSTOM_STATE is "STATE", not its own name. CONNECTED and DISCONNECTED hold the same strings
    /// as the events of those names, so a bare string cannot tell a state from an event.
    /// </summary>
    internal class ModBusStates
    {
        internal const string NORMAL = "NORMAL";
        internal const string CUSTOM_STATE = "STATE";
        internal const string CONNECTED = "CONNECTED";
        internal const string DISCONNECTED = "DISCONNECTED";
    }
}
