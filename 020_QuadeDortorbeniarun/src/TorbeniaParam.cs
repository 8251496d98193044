/*
 * Names under which object parameters are keyed. TorbeniaToIntellectParamConverter produces every
 * name from DEVICE_ID to UNITS except PASSWORD, plus PARAM_512 to PARAM_522. It does not produce
 * the remaining names.
 */
namespace QuadeDor.torbenia_run
{
    abstract class TorbeniaParam
    {
        internal const string IP_ADDRESS = "ip_addr";
        internal const string IP_PORT = "ip_port";
        /// <summary>
        /// Filled from PROP_OBJECT_IDENTIFIER of whatever object was read, not only devices;
        /// DEVICE_NAME likewise takes PROP_OBJECT_NAME.
        /// </summary>
        internal const string DEVICE_ID = "device_id";
        internal const string DEVICE_NAME = "device_name";
        /// <summary>
        /// VENDOR_ID takes PROP_VENDOR_IDENTIFIER and VENDOR_NAME takes PROP_VENDOR_NAME.
        /// </summary>
        internal const string VENDOR_ID = "vendor_id";
        internal const string VENDOR_NAME = "vendor_name";
        internal const string MODEL_NAME = "model_name";
        internal const string FIRMWARE_VER = "firmware_ver";
        /// <summary>
        /// SOFTWARE_VER takes PROP_APPLICATION_SOFTWARE_VERSION, and FIRMWARE_VER above takes
        /// PROP_FIRMWARE_REVISION.
        /// </summary>
        internal const string SOFTWARE_VER = "software_ver";
        internal const string SYS_STATUS = "sys_status"; 
        internal const string PASSWORD = "password";
        
        /// <summary>
        /// Each name from PRESENT_VALUE to UNITS takes the BACnet property of matching name.
        /// </summary>
        internal const string PRESENT_VALUE = "present_value";
        internal const string STATUS_FLAGS = "status_flags";
        internal const string EVENT_STATE = "event_state";
        /// <summary>
        /// The value is out_of_serv, unlike the OUT_OF_SERVICE strings in TorbeniaEvent and
        /// TorbeniaState.
        /// </summary>
        internal const string OUT_OF_SERVICE = "out_of_serv";
        internal const string POLARITY = "polarity";
        internal const string DEVICE_TYPE = "device_type";
        internal const string RELIABILITY = "reliability";
        internal const string UNITS = "units";
        /// <summary>
        /// param_512 to param_522 hold BACnet property ids 512 to 522, which
        /// TorbeniaToIntellectParamConverter maps by their numeric string.
        /// </summary>
        internal const string PARAM_512 = "param_512";
        internal const string PARAM_513 = "param_513";
        internal const string PARAM_514 = "param_514";
        internal const string PARAM_515 = "param_515";
        internal const string PARAM_516 = "param_516";
        internal const string PARAM_517 = "param_517";
        internal const string PARAM_518 = "param_518";
        internal const string PARAM_519 = "param_519";
        internal const string PARAM_520 = "param_520";
        internal const string PARAM_521 = "param_521";
        internal const string PARAM_522 = "param_522";
        /// <summary>
        /// The converter does not produce this name, nor the destination, hop count, system flag,
        /// GUI, table and rule names below.
        /// </summary>
        internal const string PROGRAM_CHANGE = "program_change";

	    internal const string DESTINATION_NETWORK_ADDRESS = "dest_net_adr";
        internal const string DESTINATION_ADDRESS_LENGTH = "dest_adr_len";
        internal const string DESTINATION_ADDRESS = "dest_adr";
        internal const string HOP_COUNT = "hop_count";

		internal const string ADDED_BY_SYSTEM = "is_system";

        /// <summary>
        /// Only 513 to 517 have GUI_ variants, and none of them has a converter entry.
        /// </summary>
        internal const string GUI_PARAM_513 = "gui_param_513";
        internal const string GUI_PARAM_514 = "gui_param_514";
        internal const string GUI_PARAM_515 = "gui_param_515";
        internal const string GUI_PARAM_516 = "gui_param_516";
        internal const string GUI_PARAM_517 = "gui_param_517";

        /// <summary>
        /// These two values are upper case, unlike the other parameter names.
        /// </summary>
        internal const string EVENT_TABLE = "EVENTS";
        internal const string INDICATOR_TABLE = "INDICS";

        internal const string RULE_ID = "rule_id";
        internal const string RULE_NUM = "rule_num";
        internal const string RULE_MIN_VAL = "rule_min_val";
        internal const string RULE_MAX_VAL = "rule_max_val";
        internal const string RULE_TEXT = "rule_text";
        internal const string RULE_USE = "rule_use";
        internal const string RULE_SCL_MIN = "rule_scl_min";
        internal const string RULE_SCL_MAX = "rule_scl_max";
        internal const string RULE_CLR_R = "rule_clr_r";
        internal const string RULE_CLR_G = "rule_clr_g";
        internal const string RULE_CLR_B = "rule_clr_b";
    }
}
