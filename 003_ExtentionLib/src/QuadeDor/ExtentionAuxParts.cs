/*
 * Holds one person's options for one device and turns a Base64-encoded XML parameter into two
 * dictionaries of those options, keyed by device GUID: one for root-device children and one for
 * APL2_AAN children. Extract decodes the Base64, reads the bytes as text with the runtime's
 * default encoding, and parses the XML with DTDs prohibited and no resolver. It then checks the
 * root name and builds a PersonOptions for each qualifying child. Consts supplies the XML element
 * and attribute names and Devices the device element names. Params lists parameter-name strings
 * and date/time formats, and its APL2_PERSON_EXT is the name ExtentionMain answers to.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Linq;
using System.Text;
using System.Windows.Forms;
using PersonExtentions;

namespace QuadeDor
{
    /// <summary>
    /// Настройки пользователя
    /// </summary>
    internal class PersonOptions : ICloneable
    {
        /// <summary>
        /// Extract sets this and the next three flags to true only when the element text is exactly
        /// "true", because the comparison is ordinal and case-sensitive. For example, "True",
        /// "TRUE" or "1" all give false.
        /// </summary>
        internal bool HostCheckBeforeDenied { get; set; }
        internal bool HostCheckBeforeGrant { get; set; }
        internal bool UseLongTimes { get; set; }
        internal bool AllowOnePass { get; set; }
        /// <summary>
        /// Extract fills this with byte.Parse, so text that is not a whole number in 0..255 throws.
        /// Inside Extract that exception ends the parse for this child and for every child after
        /// it.
        /// </summary>
        internal byte VisEscortType { get; set; }
        /// <summary>
        /// Extract builds an entry only when the VisEscortGroupGuid text parses as a GUID, so an
        /// extracted entry carries a parsed value here. Guid.Empty appears only on instances built
        /// with the constructor.
        /// </summary>
        internal Guid VisEscortGroupGuid { get; set; }

        /// <summary>
        /// A new instance has every check off, no escort type and an empty escort group. Callers
        /// that need other values must set the properties after construction.
        /// </summary>
        internal PersonOptions()
        {
            HostCheckBeforeDenied = false;
            HostCheckBeforeGrant = false;
            UseLongTimes = false;
            AllowOnePass = false;
            VisEscortType = 0; //Нет типа: 0, Белый: 1, Чёрный: 2, Гость: 3
            VisEscortGroupGuid = Guid.Empty;
        }

        /// <summary>
        /// Copies every property into a new instance. All six are value types (bool, byte, Guid),
        /// so the clone shares no state with the source and can be changed on its own.
        /// </summary>
        public object Clone()
        {
            return new PersonOptions()
            {
                HostCheckBeforeDenied = this.HostCheckBeforeDenied,
                HostCheckBeforeGrant = this.HostCheckBeforeGrant,
                UseLongTimes = this.UseLongTimes,
                AllowOnePass = this.AllowOnePass,
                VisEscortType = this.VisEscortType,
                VisEscortGroupGuid = this.VisEscortGroupGuid
            };
        }
    }

    /// <summary>
    /// Извлечение настроек пользователя
    /// </summary>
    internal static class PersonOptionsExtractor
    {
        /// <summary>
        /// Извлечение настроек пользователя из его параметра
        /// </summary>
        /// <param name="paramTextBase64">Параметр</param>
        /// <param name="rootOptions">Настройки корневые</param>
        /// <param name="aanOptions">Настройки в зоне</param>
        internal static void Extract(string paramTextBase64,
            out Dictionary<Guid, PersonOptions> rootOptions,
            out Dictionary<Guid, PersonOptions> aanOptions)
        {
            // Convert.FromBase64String runs before the try block. A null or malformed Base64
            // string therefore throws straight to the caller, and the caller receives no
            // dictionaries at all.
            string xmlText = Encoding.Default.GetString(Convert.FromBase64String(paramTextBase64));

            // Both dictionaries are created before any check. Every later exit, whether empty
            // text, a wrong root or a swallowed exception, therefore returns dictionaries that are
            // empty or partly filled, never null.
            rootOptions = new Dictionary<Guid, PersonOptions>();
            aanOptions = new Dictionary<Guid, PersonOptions>();

            // Empty or whitespace-only decoded text is a valid "nothing configured" case and
            // yields two empty dictionaries.
            if (string.IsNullOrWhiteSpace(xmlText))
                return;

            // The empty catch absorbs every failure inside this block: malformed XML, a missing
            // attribute or child element (where .Value is read on null), or a bad VisEscortType.
            // Entries added before the failure stay in the dictionaries, and no later child is
            // read.
            try
            {
                XElement rootExprElement;
                // Prohibiting DTDs and setting XmlResolver to null stops the reader from
                // processing document type declarations or fetching external entities.
                // IgnoreWhitespace drops whitespace-only text nodes between elements.
                using (XmlReader reader = XmlReader.Create(new StringReader(xmlText),
                    new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null, IgnoreWhitespace = true }))
                {
                    // The reader is disposed as soon as loading ends. The XElement tree holds the
                    // whole document in memory, so nothing later depends on the reader.
                    rootExprElement = XElement.Load(reader);
                }
                // The string constant converts to an XName with no namespace. A root with a
                // different local name, or with the right name in a namespace, makes Extract
                // return empty dictionaries.
                if (rootExprElement.Name != Consts.APOLLOSDK2_EXT_ROOT)
                    return;

                // Only direct children of the root are visited, in document order. A grandchild is
                // never treated as a device entry.
                foreach (XElement elExpr in rootExprElement.Elements())
                {
                    // These two reads happen for every child, before the name filter below. A
                    // child of another name that lacks the guid attribute or the
                    // VisEscortGroupGuid element still throws, and the catch ends the loop.
                    string deviceGuidStr = elExpr.Attribute(Consts.GUID).Value;
                    string escortGrpStr = elExpr.Element(Consts.VIS_ESCORT_GROUP_GUID).Value;
                    // Children with any other name are skipped after the reads above. Only
                    // APL2_AAN and APL2 elements produce options.
                    if (elExpr.Name == Devices.AAN || elExpr.Name == Devices.ROOT)
                    {
                        Guid deviceGuid;
                        Guid escortGroup;
                        // If either text is not a valid GUID, the child is skipped and the loop
                        // continues. For example, guid="abc" leaves that child out, and the next
                        // child is still read.
                        if (Guid.TryParse(deviceGuidStr, out deviceGuid) && Guid.TryParse(escortGrpStr, out escortGroup))
                        {
                            // All five option elements must be present here. If one is missing,
                            // .Value is read on null and the exception stops the whole parse,
                            // unlike the GUID checks, which only skip the child.
                            PersonOptions personOptions = new PersonOptions()
                            {
                                HostCheckBeforeDenied = elExpr.Element(Consts.HOST_CHECK_BEFORE_DENIED).Value == "true" ? true : false,
                                HostCheckBeforeGrant = elExpr.Element(Consts.HOST_CHECK_BEFORE_GRANT).Value == "true" ? true : false,
                                UseLongTimes = elExpr.Element(Consts.USE_LONG_TIMES).Value == "true" ? true : false,
                                AllowOnePass = elExpr.Element(Consts.ALLOW_ONE_PASS).Value == "true" ? true : false,
                                VisEscortType = byte.Parse(elExpr.Element(Consts.VIS_ESCORT_TYPE).Value),
                                VisEscortGroupGuid = escortGroup
                            };
                            // APL2_AAN children go to aanOptions and APL2 children to rootOptions,
                            // so one GUID may have separate entries in both. Within one
                            // dictionary, a later child with the same GUID overwrites the earlier
                            // one through the indexer assignment.
                            if (elExpr.Name == Devices.AAN)
                                aanOptions[deviceGuid] = personOptions;
                            else
                                rootOptions[deviceGuid] = personOptions;
                        }
                    }
                }
            }
            catch
            {}
        }
    }

    /// <summary>
    /// XML names Extract depends on: the expected root element, the attribute carrying the device
    /// GUID, and one child element per PersonOptions property. Changing a value here changes which
    /// documents Extract accepts.
    /// </summary>
    internal static class Consts
    {
        /// <summary>
        /// Extract compares the parsed root's name with this value, and any mismatch yields empty
        /// dictionaries.
        /// </summary>
        internal const string APOLLOSDK2_EXT_ROOT = "EvmeriaSDK2ExtRoot";
        /// <summary>
        /// Read from every child of the root with .Value, so each child needs this attribute
        /// whatever its element name.
        /// </summary>
        internal const string GUID = "guid";
        internal const string HOST_CHECK_BEFORE_DENIED = "HostCheckBeforeDenied";
        internal const string HOST_CHECK_BEFORE_GRANT = "HostCheckBeforeGrant";
        internal const string USE_LONG_TIMES = "UseLongTimes";
        internal const string ALLOW_ONE_PASS = "AllowOnePass";
        internal const string VIS_ESCORT_TYPE = "VisEscortType";
        internal const string VIS_ESCORT_GROUP_GUID = "VisEscortGroupGuid";
    }

    /// <summary>
    /// Device element names. Extract reads only ROOT and AAN, ignoring children with any other name
    /// but still requiring them to have the guid attribute and escort group element.
    /// </summary>
    internal static class Devices
    {
        /// <summary>
        /// Child elements with this name fill the rootOptions dictionary in Extract.
        /// </summary>
        internal const string ROOT = "APL2";
        internal const string DRIVER = "APL2_DRV";
        /// <summary>
        /// Child elements with this name fill the aanOptions dictionary in Extract.
        /// </summary>
        internal const string AAN = "APL2_AAN";
        internal const string AAN_ZONE_GRP = "APL2_AAN_ZONE_GROUP";
        internal const string AAN_SV_INPUT = "APL2_AAN_SV_INPUT";
        internal const string AAN_PORT = "APL2_AAN_PORT";
        internal const string AAN_AREA = "APL2_AAN_AREA";
        internal const string AAN_IV = "APL2_AAN_IV";
        internal const string AAN_IV_TERM = "APL2_AAN_IV_TERM";
        internal const string AAN_VIS_GROUP = "APL2_AAN_VIS_GROUP";
        internal const string AAN_VIS_LIST = "APL2_AAN_VIS_LIST";
        internal const string AIM = "APL2_AIM";
        internal const string AIM_SV_INPUT = "APL2_AIM_SV_INPUT";
        internal const string AIM_READER = "APL2_AIM_READER";
        internal const string AIM_RELAY = "APL2_AIM_RELAY";
        internal const string AIM_INPUT = "APL2_AIM_INPUT";
        internal const string AIO = "APL2_AIO";
        internal const string AIO_SV_INPUT = "APL2_AIO_SV_INPUT";
        internal const string AIO_RELAY = "APL2_AIO_RELAY";
        internal const string AIO_INPUT = "APL2_AIO_INPUT";
        internal const string DRIVER_SC = "APL2_DRV_SC";
        internal const string AIM_SC = "APL2_AIM_SC";
        internal const string AIM_SC_READER = "APL2_AIM_SC_READER";
        internal const string AIM_SC_RELAY = "APL2_AIM_SC_RELAY";
        internal const string AIM_SC_INPUT = "APL2_AIM_SC_INPUT";
        internal const string GROUP_LINKS = "LINKS";
    }

    /// <summary>
    /// Parameter-name strings and date/time format strings. APL2_PERSON_EXT is the name
    /// ExtentionMain matches when it builds a parameter's display text and its dialog form.
    /// </summary>
    internal static class Params
    {
        /// <summary>
        /// ExtentionMain's SuiatableParamNames holds exactly this name. Both of its methods act
        /// only when the incoming parameter name equals it, and return an empty string or null for
        /// any other name.
        /// </summary>
        internal const string APL2_PERSON_EXT = "apl2_ext";

        /// <summary>
        /// Custom DateTime format: two-digit day, two-digit month and four-digit year, separated by
        /// hyphens. The separators are literal here, so the output does not depend on the culture's
        /// date separator.
        /// </summary>
        internal const string DateStrFormat = "dd-MM-yyyy";
        /// <summary>
        /// HH is the 24-hour clock with a leading zero. The colon is the custom-format time
        /// separator, so DateTime.ToString may replace it with the current culture's time
        /// separator.
        /// </summary>
        internal const string TimeStrFormat = "HH:mm:ss";
        /// <summary>
        /// On its own, "yy" gives the last two digits of the year, from 00 to 99.
        /// </summary>
        internal const string YearStrFormat = "yy";

        #region ROOT

        internal const string IV_ID = "iv_id";
        internal const string TERM_ID = "term_id";
        internal const string OP1 = "op1";
        internal const string OP2 = "op2";
        internal const string OP3 = "op3";
        internal const string OP4 = "op4";
        internal const string HARDWARE_TYPE = "hardware_type";
        internal const string CONFIRM_TIME = "confirm_time";
        internal const string S_CARD_TIME = "s_card_time";
        internal const string USE_ESCORT = "use_escort";
        internal const string RESET_APB_TZ = "reset_apb_tz";
        internal const string TIMED_APB_USE = "timed_apb_use";
        internal const string TIMED_APB_LOC = "timed_apb_loc";

        #endregion ROOT

        #region Общие для переключателя и входа

        internal const string REGION = "region"; //не в параметре

        #endregion

        #region ZONE

        internal const string MIN_2_MAN = "min_2_man";
        internal const string SET_OPENED_FOR_ACCESS = "set_opened_for_access";
        internal const string OPENED_FOR_ACCESS = "opened_for_access";
        internal const string ACCESS_ON_CLOSE = "access_on_close";

        #endregion ZONE

        #region AAN_SUPERVISORS

        internal const string READER_ID = "reader_id";
        internal const string GRANT_RC = "grant_rc";
        internal const string TOGGLE_GRANT_RC = "toggle_grant_rc";

        #endregion AAN_SUPERVISORS

        #region ZONE_GROUP

        internal const string MAX_PEOPLE_NUM = "max_people_num";
        internal const string IV_ARG_MIN = "iv_arg_min";
        internal const string IV_ARG_MAX = "iv_arg_max";
        internal const string IV_MIN_PEOPLE_NUM = "iv_min_people_num";
        internal const string IV_MAX_PEOPLE_NUM = "iv_max_people_num";

        #endregion ZONE_GROUP

        #region Для контроллера

        internal const string LAST_TZ_SYNC = "last_tz_sync"; //не в параметре
        internal const string SYNC_DATE = "sync_date"; //не в параметре

        #endregion

        #region MASK_LEVEL

        internal const string MASK_LEVEL = "mask_level";
        internal const string MAX_MASK_LEVEL = "max_mask_level";

        #endregion MASK_LEVEL

        #region COMMAND

        internal const string COMMAND = "command";
        internal const string INIT_TERMS = "init_terms";

        #endregion COMMAND

        #region HANDLE_TYPE

        internal const string HANDLE_TYPE = "handle_type";
        internal const string FUN_CODE0 = "fun_code0";
        internal const string FUN_CODE1 = "fun_code1";
        internal const string FUN_CODE2 = "fun_code2";
        internal const string FUN_CODE3 = "fun_code3";
        internal const string FUN_CODE4 = "fun_code4";
        internal const string FUN_CODE5 = "fun_code5";
        internal const string FUN_ARGS0 = "fun_args0";
        internal const string FUN_ARGS1 = "fun_args1";
        internal const string FUN_ARGS2 = "fun_args2";
        internal const string FUN_ARGS3 = "fun_args3";
        internal const string FUN_ARGS4 = "fun_args4";
        internal const string FUN_ARGS5 = "fun_args5";

        #endregion HANDLE_TYPE

        #region IV_COMMAND

        /// <summary>
        /// This has the same value as COMMAND ("command"). A lookup by string cannot tell these two
        /// apart, and only the constant name in code shows which one is meant.
        /// </summary>
        internal const string IV_EX_COMMAND = "command";
        internal const string IV_EX_TERMS_DATA = "terms_data";

        #endregion IV_COMMAND

        #region Для драйвера

        internal const string P_MODE = "p_mode"; //в параметре не видно
        internal const string P_DELAY_SEND = "p_delay_send";  //в параметре не видно
        internal const string P_DELAY_RECV = "p_delay_recv";  //в параметре не видно
        internal const string P_TIME_BYTE = "p_time_byte";  //в параметре не видно
        internal const string P_TIME_RESP = "p_time_resp";  //в параметре не видно
        internal const string P_POLL_INT = "p_poll_int";
        internal const string P_POLL_INT_OFL = "p_poll_int_ofl";  //в параметре не видно
        internal const string PARITY_IN_CARD = "parity_in_card"; //в параметре не видно
        internal const string CARD_SHOW_TYPE = "card_show_type"; //в параметре не видно
        internal const string LIM_AAN = "lim_aan"; //в параметре не видно
        internal const string LIM_RDR = "lim_rdr"; //в параметре не видно
        internal const string LIM_AP = "lim_ap"; //в параметре не видно
        internal const string LIM_SP = "lim_sp"; //в параметре не видно
        internal const string LIM_SC = "lim_sc"; //в параметре не видно
        internal const string LIM_SC_RDR = "lim_sc_rdr"; //в параметре не видно

        #endregion

        #region Для устройств

        internal const string INITIAL_STATE = "initial_state"; //в параметре не видно

        #endregion

        #region ROOT DEVICE, CODES FORMATS

        internal const string NUMBER = "number";
        internal const string DRV_TYPE = "drv_type";
        internal const string NET_IP = "net_ip";
        internal const string NET_PORT = "net_port";
        internal const string COM_PORT = "com_port";
        internal const string COM_BAUD = "com_baud";
        internal const string PAIR_12 = "pair_12";
        internal const string PAIR_34 = "pair_34";
        internal const string PIN_TYPE = "pin_type";
        internal const string AL_USE_6 = "al_use_6";
        internal const string AL_USE_32 = "al_use_32";
        internal const string APB_USE = "apb_use";
        internal const string MAX_CARDS = "max_cards";
        internal const string CTRL_SDK_ID = "ctrl_sdk_id"; //в параметре не видно

        #endregion ROOT DEVICE, CODES FORMATS

        #region AAN

        internal const string MASKED = "masked";
        internal const string MASK_TZ = "mask_tz";
        internal const string RDR_SDK_ID = "rdr_sdk_id"; //в параметре не видно

        #endregion AAN

        #region AAN_READERS

        internal const string RDR_ACC_TYPE = "rdr_acc_type"; //НЕ В ПАРАМЕТРЕ!
        internal const string RDR_EXT_FRMT = "rdr_ext_frmt"; //НЕ В ПАРАМЕТРЕ!
        internal const string RDR_DT = "rdr_dt";
        internal const string RDR_HRL = "rdr_hrl";
        internal const string RDR_APBT = "rdr_apbt";
        internal const string RDR_OM = "rdr_om";
        internal const string RDR_RM = "rdr_rm";
        internal const string RDR_ST = "rdr_st";
        internal const string RDR_HOT = "rdr_hot";
        internal const string RDR_LST = "rdr_lst";
        internal const string RDR_LHT = "rdr_lht";
        internal const string RDR_URM = "rdr_urm"; //в параметре не видно
        internal const string RDR_DID = "rdr_did";
        internal const string RDR_RHID = "rdr_rhid";
        internal const string RDR_RHIG = "rdr_rhig";
        internal const string RDR_DWUD = "rdr_dwud";
        internal const string RDR_LOD = "rdr_lod";
        internal const string RDR_DR = "rdr_dr";
        internal const string RDR_PAW = "rdr_paw"; //в параметре не видно
        internal const string RDR_TCC = "rdr_tcc"; //в параметре не видно
        internal const string RDR_FOMTZ = "rdr_fomtz"; //в параметре не видно
        internal const string RDR_HOMTZ = "rdr_homtz"; //в параметре не видно
        internal const string RDR_AIMTZ = "rdr_aimtz"; //в параметре не видно
        internal const string RDR_ESAPB = "rdr_esapb";
        internal const string RDR_APR = "rdr_apr"; //в параметре не видно
        internal const string RDR_DFS = "rdr_dfs"; //в параметре не видно
        internal const string RDR_EEPBM = "rdr_eepbm";
        internal const string RDR_EDBM = "rdr_edbm";
        internal const string RDR_UFT = "rdr_uft"; //в параметре не видно
        internal const string RDR_TDL = "rdr_tdl"; //в параметре не видно
        internal const string RDR_DAR = "rdr_dar"; //в параметре не видно
        internal const string RDR_UGPA = "rdr_ugpa"; //в параметре не видно
        internal const string RDR_MAX_VIS = "rdr_max_vis"; //в параметре не видно

        #endregion AAN_READERS

        #region AAN_TIME_ZONES

        internal const string TZ_ID = "tz_id";
        internal const string USE_START = "use_start";
        internal const string MODE_START = "mode_start";
        internal const string USE_END = "use_end";
        internal const string MODE_END = "mode_end";

        #endregion AAN_TIME_ZONES

        #region AIM_SC

        internal const string SC_RM = "sc_rm";  //в параметре не видно
        internal const string SC_OM = "sc_om";
        internal const string SC_HRL = "sc_hrl";
        internal const string SC_ST = "sc_st";
        internal const string SC_HOT = "sc_hot";
        internal const string SC_LST = "sc_lst";
        internal const string SC_LHOT = "sc_lhot";
        internal const string SC_URM = "sc_urm";  //в параметре не видно
        internal const string SC_A = "sc_a";
        internal const string SC_ULA = "sc_ula";
        internal const string SC_PAW = "sc_paw";  //в параметре не видно
        internal const string SC_TCC = "sc_tcc";  //в параметре не видно
        internal const string SC_AOPR = "sc_aopr";
        internal const string SC_DFS = "sc_dfs";  //в параметре не видно
        internal const string SC_EEPBM = "sc_eepbm";
        internal const string SC_EDBM = "sc_edbm";
        internal const string SC_DWUD = "sc_dwud";
        internal const string SC_ESAPB = "sc_esapb";
        internal const string SC_UFT = "sc_uft";  //в параметре не видно
        internal const string SC_UGAN = "sc_ugan";  //в параметре не видно
        internal const string SC_TDL = "sc_tdl";  //в параметре не видно
        internal const string SC_DAR = "sc_dar";  //в параметре не видно

        #endregion AIM_SC

        #region DEVICES_SUPERVISE

        internal const string MODE = "mode"; //в параметре не видно
        internal const string OCCUPANCY = "occupancy";
        internal const string PULSE_TIME = "pulse_time";
        internal const string RESOLUTION = "resolution";
        internal const string PULSE_RESET = "pulse_reset";
        internal const string LTO_LINK = "lto_link";
        internal const string LTO_BREAK_ANY = "lto_break_any";
        internal const string LTO_CRACK = "lto_crack";
        internal const string LTO_POWER = "lto_power";
        internal const string LINK_IN_OFF = "link_in_off";

        #endregion DEVICES_SUPERVISE

        #region INPUT

        internal const string CONFIGURED = "configured";
        internal const string GERCON_NO = "gercon_no";
        internal const string SENSOR_NO = "sensor_no";
        internal const string EXIT_DISARM = "exit_disarm";
        internal const string DELAY_ENTRY = "delay_entry";
        internal const string DELAY_EXIT = "delay_exit";
        internal const string INPUT_TYPE = "input_type";
        internal const string INPUT_ID = "input_id";

        #endregion INPUT
    }
}
