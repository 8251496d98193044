namespace SharpHandlers
{
    #region Common Objects

    /// <summary>
    ///     Constants that take place in core and its componens.
    /// </summary>
    public static class CommonObjects
    {
        #region Components

        /// <summary>
        ///     Core component.
        /// </summary>
        public const string CORE = "CORE";

        /// <summary>
        ///     Slave component.
        /// </summary>
        public const string SLAVE = "SLAVE";

        /// <summary>
        ///     Display component.
        /// </summary>
        public const string DISPLAY = "DISPLAY";

        #endregion

        #region Core Objects

        /// <summary>
        ///     Root object
        /// </summary>
        public const string MAIN = "MAIN";

        /// <summary>
        ///     Access level
        /// </summary>
        public const string ACCESS_LEVEL = "LEVEL";

        /// <summary>
        ///     Person
        /// </summary>
        public const string PERSON = "PERSON";

        /// <summary>
        ///     Department
        /// </summary>
        public const string DEPARTMENT = "DEPARTMENT";

        /// <summary>
        ///     Map
        /// </summary>
        public const string MAP = "MAP";

        /// <summary>
        ///     Time zone
        /// </summary>
        public const string TIMEZONE = "TIMEZONE";

        /// <summary>
        ///     Holiday
        /// </summary>
        public const string HOLIDAY = "HOLIDAY";
        #endregion

        #region Slave objects

        /// <summary>
        ///     The object's type.
        /// </summary>
        public const string TIME_ZONE = "TIME_ZONE";

        /// <summary>
        ///     The object's type.
        /// </summary>
        public const string READER = "READER";

        /// <summary>
        ///     The object's type.
        /// </summary>
        public const string INTERVAL = "INTERVAL";

        /// <summary>
        ///     The object's type.
        /// This object is createed by zones manager (Slave)
        /// </summary>
        public const string ZONE = "ZONE";


        /// <summary>
        ///     The object's type.
        /// </summary>
        public const string REGION = "REGION";
        #endregion
    }

    #endregion

    #region Extention Constants/only in extention segment/

    /// <summary>
    ///     Common extention constants.
    /// </summary>
    public static class ExtentionConsts
    {
        #region ConfigWizard commands

        /// <summary>
        ///     'pext_action' param.
        /// </summary>
        public const string PEXT_ACTION = "pext_action";

        /// <summary>
        ///     Source type param.
        /// </summary>
        public const string PEXT_SRC_TYPE = "pext_src_type";

        /// <summary>
        /// Source object identifier param, paired with PEXT_SRC_TYPE.
        /// </summary>
        public const string PEXT_SRC_ID = "pext_src_id";



        /// <summary>
        ///     Next page session guid.
        /// </summary>
        public const string PEXT_SESSION_GUID = "pext_session_guid";

        /// <summary>
        ///     Redirect url.
        /// </summary>
        public const string PEXT_REDIRECT = "pext_redirect";
        #endregion

        #region ApplicationManager constants

        /// <summary>
        /// Names used with the application manager. Unlike the wizard params above, these values
        /// are upper case.
        /// </summary>
        public const string PEXT_AM_REACT = "PEXT_AM_REACT";

        public const string PEXT_RUN_EVENT = "PEXT_RUN_EVENT";

        public const string PEXT_RUN_REACT = "PEXT_RUN_REACT";

        public const string PEXT_SESSION_STARTED = "PEXT_SESSION_STARTED";

        public const string PEXT_SESSION_ENDED = "PEXT_SESSION_ENDED";
        #endregion
    }
    #endregion

    #region Common Events

    /// <summary>
    ///     Common events
    /// </summary>
    public static class CommonEvents
    {
        /// <summary>
        /// Command lifecycle events: start, then one of done, fail or break.
        /// </summary>
        public const string COMMAND_START = "CMD_START";

        public const string COMMAND_DONE = "CMD_DONE";

        public const string COMMAND_FAIL = "CMD_FAIL";

        public const string COMMAND_BREAK = "CMD_BREAK";

        /// <summary>
        /// Configuration lifecycle events, with the same start, done, fail and break pattern as the
        /// command events.
        /// </summary>
        public const string CONFIG_START = "CFG_START";

        public const string CONFIG_DONE = "CFG_DONE";

        public const string CONFIG_FAIL = "CFG_FAIL";

        public const string CONFIG_BREAK = "CFG_BREAK";

        /// <summary>
        ///     SLAVE uses to report internal errors (reader)
        /// </summary>
        public const string OPEN_PORT_FAILED = "OPEN_PORT_FAILED";

        /// <summary>
        ///     Indicates the port is now open and ready to communicate with the reader.
        /// </summary>
        public const string PORT_OPENED = "PORT_OPENED";

        /// <summary>
        ///     Indicates the port is now closed.
        /// </summary>
        public const string PORT_CLOSED = "PORT_CLOSED";

        /// <summary>
        /// Reported when a device stops answering.
        /// </summary>
        public const string NOT_RESPONDING = "NOT_RESPONDING";

        /// <summary>
        ///     Opened any door.
        /// </summary>
        public const string OPENED = "OPENED";

        /// <summary>
        ///     Closed any door.
        /// </summary>
        public const string CLOSED = "CLOSED";

        /// <summary>
        ///     Indicates a iButtton (or something) has been pressed.
        /// </summary>
        public const string CONNECTED = "CONNECTED";

        /// <summary>
        ///     Indicates a key has been disconnected.
        /// </summary>
        public const string DISCONNECTED = "DISCONNECTED";

        /// <summary>
        ///     Event generates if pass established access for reader with out indefiend card.
        /// </summary>
        public const string UNK_CARD = "UNK_CARD";

        /// <summary>
        ///     The event occurs if indefined pin-code.
        /// </summary>
        public const string UNK_PIN = "UNK_PIN";

        /// <summary>
        ///     Event generates if pass establish access for reader with bolcked card.
        /// </summary>
        public const string BLOCKED_CARD = "BLOCKED_CARD";

        /// <summary>
        ///     The event occurs if being blocked pin-code.
        /// </summary>
        public const string BLOCKED_PIN = "BLOCKED_PIN";

        /// <summary>
        ///     Event generates if pass established access for reader with card has time limit.
        /// </summary>
        public const string EXPIRED_CARD = "EXPIRED_CARD";

        /// <summary>
        ///     The event occurs if card's validity time ended.
        /// </summary>
        public const string EXPIRED_PIN = "EXPIRED_PIN";

        /// <summary>
        /// Anti-passback event.
        /// </summary>
        public const string APB = "APB";

        /// <summary>
        /// Access denied because of the access level or the time zone.
        /// </summary>
        public const string INVALID_LEVEL = "INVALID_LEVEL";

        public const string INVALID_TZ = "INVALID_TZ";

        /// <summary>
        /// Access outcomes. Note that NOT_ALLOWED_ACCESS maps to the shorter wire value
        /// "NOT_ALLOWED".
        /// </summary>
        public const string ALLOWED_ACCESS = "ALLOWED_ACCESS";

        public const string NOT_ALLOWED_ACCESS = "NOT_ALLOWED";

        /// <summary>
        ///     Any in or out reader leaved with out access.
        /// </summary>
        public const string ABANDONED = "ABANDONED";

        /// <summary>
        /// Directional access events. The out value carries a numeric suffix.
        /// </summary>
        public const string ACCESS_IN = "ACCESS_IN";

        public const string ACCESS_OUT1 = "ACCESS_OUT1";

        #region Analog

        /// <summary>
        ///     This event occurs when a device sends room temperature data.
        ///     There may be more than one event if the device has several temperature sensors on each of its controllers.
        ///     ANALOG_PARAMS params - Devicer ANALOG
        /// </summary>
        public const string ANALOG_PARAMS = "ANALOG_PARAMS";

        #endregion

        #region Indicator

        /// <summary>
        ///     This event occurs when a PROGRESS_PARAMS reaction needs to be executed.
        ///     This event is proxied via streaming mode only.
        /// </summary>
        public const string PROGRESS_PARAMS = "PROGRESS_PARAMS";

        #endregion
    }

    #endregion

    #region Common Reactions
    /// <summary>
    ///     Common system reactions.
    /// </summary>
    public static class CommonReactions
    {
        /// <summary>
        ///     Created new object.
        /// </summary>
        public const string CREATE_OBJECT = "CREATE_OBJECT";

        /// <summary>
        ///     Object updated.
        /// </summary>
        public const string UPDATE_OBJECT = "UPDATE_OBJECT";

        /// <summary>
        ///     Object deleted.
        /// </summary>
        public const string DELETE_OBJECT = "DELETE_OBJECT";

        /// <summary>
        ///     Object state updated.
        ///     Use 'state' parameter.
        /// </summary>
        public const string SET_STATE = "SET_STATE";

        /// <summary>
        ///     Object state updated.
        /// </summary>
        public const string SET_STATES = "SET_STATES";

        /// <summary>
        ///     Indicates the object is now missing in slave configuration
        ///     (reaction to command STAT or GET_BASE)
        /// </summary>
        public const string IS_USER_REMOVED = "IS_USER_REMOVED";

        /// <summary>
        ///     Indicates the object was updated.
        /// </summary>
        public const string WRITE_CFG = "WRITE_CFG";

        /// <summary>
        ///     Indicates the reader reads the card.
        /// </summary>
        public const string BEGIN_READ_CARD = "BEGIN_READ_CARD";

        /// <summary>
        ///     Indicates the reader finishes reading the card.
        /// </summary>
        public const string END_READ_CARD = "END_READ_CARD";
    }
    #endregion

    #region Notification Constants
    /// <summary>
    ///     Notify extension values.
    /// </summary>
    public static class Notifications
    {
        /// <summary>
        /// Notification names sent to extensions. Each SETUP_DEL* value pairs with the SETUP_*
        /// value that has the same suffix.
        /// </summary>
        public const string INIT = "INIT";

        public const string CREATE = "CREATE";

        public const string DELETE = "DELETE";

        public const string OBJ_IS_CREATED = "OBJ_IS_CREATED";

        public const string DISABLE_OBJ = "DISABLE_OBJ";

        public const string ENABLE_OBJ = "ENABLE_OBJ";

        public const string SET_PARAMS = "SET_PARAMS";

        public const string SETUP_TIMEZONE = "SETUP_TIMEZONE";

        public const string SETUP_DELTIMEZONE = "SETUP_DELTIMEZONE";

        public const string SETUP_HOLIDAY = "SETUP_HOLIDAY";

        public const string SETUP_LEVEL = "SETUP_LEVEL";

        public const string SETUP_DELLEVEL = "SETUP_DELLEVEL";

        public const string SETUP_PERSON = "SETUP_PERSON";

        public const string SETUP_DELPERSON = "SETUP_DELPERSON";

        public const string SETUP_DELHOLIDAY = "SETUP_DELHOLIDAY";

        public const string SETUP_DEPARTMENT = "SETUP_DEPARTMENT";

        public const string SETUP_DELDEPARTMENT = "SETUP_DELDEPARTMENT";

        public const string SETUP_CII = "SETUP_CII";

        public const string SETUP_DELCII = "SETUP_DELCII";

        public const string USER_REMOVED = "USER_REMOVED";

        public const string PERSON_CHANGE_AREA = "PERSON_CHANGE_AREA";
    }
    #endregion

    #region Map Geo

    /// <summary>
    /// Geometry parameter names are single letters on the wire: latitude is "x", longitude is "y"
    /// and course is "a".
    /// </summary>
    public static class MapGeo
    {
        public const string PARAM_LATITUDE = "x";

        public const string PARAM_LONGTITUDE = "y";

        public const string PARAM_COURSE = "a";

        public const string REACT_SET_OBJECT_GEOMETRY = "SET_OBJECT_GEOMETRY";
    }

    #endregion

    #region Common Params

    /// <summary>
    ///     Common parameters.
    /// </summary>
    public static class Params
    {
        #region Common params

        /// <summary>
        ///     'param0'
        /// </summary>
        public const string PARAM0 = "param0";

        /// <summary>
        ///     'param1'
        /// </summary>
        public const string PARAM1 = "param1";

        /// <summary>
        ///     'param2'
        /// </summary>
        public const string PARAM2 = "param2";

        /// <summary>
        ///     'param3'
        /// </summary>
        public const string PARAM3 = "param3";

        /// <summary>
        /// Upper length limits for param0 to param3. param1 is shorter than the rest, at 60 against
        /// 255.
        /// </summary>
        public const int MAX_P0_LENGTH = 255;
        public const int MAX_P1_LENGTH = 60;
        public const int MAX_P2_LENGTH = 255;
        public const int MAX_P3_LENGTH = 255;

        /// <summary>
        ///     Date or time format.
        /// </summary>
        public const string DATE_OR_TIME_FORMAT = "{0}-{1}-{2}";

        /// <summary>
        /// The year has two digits here, so "05-03-24" is read as dd-MM-yy.
        /// </summary>
        public const string DATE_FORMAT = "dd-MM-yy";

        public const string TIME_FORMAT = "HH:mm:ss";

        /// <summary>
        ///     Holidays format.
        /// </summary>
        public const string HOLIDAY_DAY_FORMAT = "day{0}";

        /// <summary>
        ///     Holidays format.
        /// </summary>
        public const string HOLIDAY_DT_FORMAT = "dd-MM-yyyy HH:mm:ss";

        /// <summary>
        /// Holiday dates may use a dash or a dot as the separator, with a four-digit or two-digit
        /// year. For example, "05-03-2024" and "05.03.24" match the full and short patterns.
        /// </summary>
        public const string HOLIDAY_FULL_FORMAT = "dd-MM-yyyy";
        public const string HOLIDAY_FULL_FORMAT_EX = "dd.MM.yyyy";

        public const string HOLIDAY_SHORT_FORMAT = "dd-MM-yy";
        public const string HOLIDAY_SHORT_FORMAT_EX = "dd.MM.yy";

        #endregion

        #region General params

        /// <summary>
        ///     Date param name.
        /// </summary>
        public const string DATE = "date";

        /// <summary>
        ///     Time param name.
        /// </summary>
        public const string TIME = "time";

        /// <summary>
        ///     Object name param.
        /// </summary>
        public const string NAME = "name";

        /// <summary>
        ///     Master(server)-formed alphanumeric object identifier for Slave (client)
        /// </summary>
        public const string OBJ_ID = "objid";

        /// <summary>
        ///     Object type
        /// </summary>
        public const string OBJ_TYPE = "objtype";

        /// <summary>
        ///     Object state
        /// </summary>
        public const string OBJ_STATE = "obj_state";

        /// <summary>
        ///     Object name
        /// </summary>
        public const string OBJ_NAME = "objname";

        /// <summary>
        ///     Id of the parent control object.
        /// </summary>
        public const string PARENT_ID = "parent_id";

        /// <summary>
        ///     Type of parent control object.
        /// </summary>
        public const string PARENT_TYPE = "parent_type";

        /// <summary>
        /// Object flags and core routing markers.
        /// </summary>
        public const string CORE_GLOBAL = "core_global";

        public const string FLAGS = "flags";

        public const string HIDDEN_EVENT = "hidden_event";

        public const string STATE = "state";

        public const string CORE_REASSIGN = "core_reassign";
        #endregion

        #region Params for access card

        /// <summary>
        ///     Facility code
        ///     Format value "3-57"
        /// ("Facility code" - 3 , "Access card"- 57)
        /// </summary>
        public const string FACILITY_CODE = "facility_code";

        /// <summary>
        ///     Card, format "0000000000"
        /// </summary>
        public const string CARD_NUMBER = "card";

        /// <summary>
        ///     Access time zone identifier for object
        /// </summary>
        public const string TIMEZONE = "time_zone";

        #endregion

        #region Params for intervals

        /// <summary>
        ///     Interval params.
        /// </summary>
        public const string INTERVAL_TIME1_FMT = "INTERVAL.time1.{0}";

        /// <summary>
        /// Indexed lists are sent as one key per item plus a ".count" key. For example, two start
        /// times give INTERVAL.time1.0, INTERVAL.time1.1 and INTERVAL.time1.count = 2.
        /// </summary>
        public const string INTERVAL_TIME1_COUNT = "INTERVAL.time1.count";
        public const string INTERVAL_TIME2_FMT = "INTERVAL.time2.{0}";
        public const string INTERVAL_TIME2_COUNT = "INTERVAL.time2.count";
        public const string INTERVAL_DAYS_FMT = "INTERVAL.days.{0}";
        public const string INTERVAL_DAYS_COUNT = "INTERVAL.days.count";

        /// <summary>
        ///     Access level
        /// </summary>
        public const string LEVEL = "level";
        #endregion

        #region Params for Readers

        /// <summary>
        ///     Reader params.
        /// </summary>
        public const string READER_RDR_ID_FMT = "READER.reader_id.{0}";

        /// <summary>
        /// Reader lists follow the same index-plus-count scheme. READER_PARENT_ID_COUNT_FMT has no
        /// matching item format in this class.
        /// </summary>
        public const string READER_RDR_TYPE_FMT = "READER.reader_type.{0}";
        public const string READER_ARM_FMT = "READER.arm.{0}";
        public const string READER_DISARM_FMT = "READER.disarm.{0}";
        public const string READER_DND_FMT = "READER.not_download_cards.{0}";
        public const string READER_TZ_FMT = "READER.time_zone.{0}";
        public const string READER_RDR_ID_COUNT_FMT = "READER.reader_id.count";
        public const string READER_RDR_TYPE_COUNT_FMT = "READER.reader_type.count";
        public const string READER_ARM_COUNT_FMT = "READER.arm.count";
        public const string READER_DISARM_COUNT_FMT = "READER.disarm.count";
        public const string READER_DND_ID_COUNT_FMT = "READER.not_download_cards.count";
        public const string READER_TZ_ID_COUNT_FMT = "READER.time_zone.count";
        public const string READER_PARENT_ID_COUNT_FMT = "READER.parent_id.count";

        /// <summary>
        ///     Department guid
        /// </summary>
        public const string DEPARTMENT = "department";

        #endregion

        #region Params for analog

        /// <summary>
        ///     Replace previous params.
        /// </summary>
        public const string ANALOG_DELETE_PREV = "delete_previous";

        /// <summary>
        ///     Number of analog attributes
        /// </summary>
        public const string ANALOG_COUNT = "ANALOG.count";

        /// <summary>
        ///     Analog name value string param.
        /// </summary>
        public const string ANALOG_NAME_FMT = "ANALOG.name.{0}";

        /// <summary>
        ///     Analog value type value double param.
        /// </summary>
        public const string ANALOG_VALUE_FMT = "ANALOG.value.{0}";

        /// <summary>
        ///     Analog value type string param.
        /// </summary>
        public const string ANALOG_UNIT_FMT = "ANALOG.unit.{0}";

        #endregion

        #region Params for Zones

        /// <summary>
        ///     Reader type, SHOULD BE USED ONLY FOR READER SETUP
        /// </summary>
        public const string READER_TYPE = "reader_type";

        /// <summary>
        ///     Reader id.
        /// </summary>
        public const string READER_ID = "reader_id";

        /// <summary>
        ///     Days.
        /// </summary>
        public const string DAYS = "days";

        /// <summary>
        ///     Time1.
        /// </summary>
        public const string TIME1 = "time1";

        /// <summary>
        ///     Time2.
        /// </summary>
        public const string TIME2 = "time2";

        /// <summary>
        ///     Pin-code
        /// </summary>
        public const string PIN = "pin";

        /// <summary>
        /// A second pin key, distinct from "pin".
        /// </summary>
        public const string PIN_CODE = "pin_code";

        /// <summary>
        /// Access level identifier.
        /// </summary>
        public const string LEVEL_ID = "level_id";

        /// <summary>
        ///     Access levels list
        /// </summary>
        public const string LEVELS_TIMES = "levels_times";

        /// <summary>
        ///     Temp level.
        /// </summary>
        public const string TEMP_LEVEL_ID = "temp_level_id";

        /// <summary>
        ///     Era validity ending
        /// </summary>
        public const string EXPIRED_DATE = "expired";

        /// <summary>
        ///     Era validity beginning
        /// </summary>
        public const string CARD_DATE = "card_date";

        /// <summary>
        ///     Is locked.
        /// </summary>
        public const string IS_LOCKED = "is_locked";

        /// <summary>
        ///     Is anti-passback
        /// </summary>
        public const string IS_APB = "is_apb";

        #endregion

        #region Params for Auto

        /// <summary>
        ///     Auto brand.
        /// </summary>
        public const string AUTO_BRAND = "auto_brand";

        /// <summary>
        ///     Auto number.
        /// </summary>
        public const string AUTO_NUMBER = "auto_number";

        /// <summary>
        ///     Card is loss or not.
        /// </summary>
        public const string CARD_LOSS = "card_loss";

        /// <summary>
        ///     Users comment
        /// </summary>
        public const string COMMENT = "comment";

        #endregion

        #region Params for Visitor

        /// <summary>
        ///     Visiting department
        /// </summary>
        public const string VISITOR_DEPARTMENT = "department";

        /// <summary>
        ///     Driver's license
        /// </summary>
        public const string DRIVERS_LICENCE = "drivers_licence";

        /// <summary>
        ///     Email
        /// </summary>
        public const string EMAIL = "email";

        /// <summary>
        ///     External identifier to upload into alarm event
        /// </summary>
        public const string EXTERNAL_ID = "external_id";

        /// <summary>
        ///     Identifier owner
        /// </summary>
        public const string OWNER_PERSON_ID = "owner_person_id";

        /// <summary>
        ///     Passport
        /// </summary>
        public const string PASSPORT = "passport";

        /// <summary>
        ///     Patronymic
        /// </summary>
        public const string PATRONYMIC = "patronymic";

        /// <summary>
        ///     Visiting person
        /// </summary>
        public const string VISITOR_PERSON = "person";

        /// <summary>
        ///     Phone
        /// </summary>
        public const string PHONE = "phone";

        /// <summary>
        ///     Post
        /// </summary>
        public const string POST = "post";

        /// <summary>
        ///     Surname
        /// </summary>
        public const string SURNAME = "surname";

        /// <summary>
        ///     Tab. No
        /// </summary>
        public const string TAB_NUM = "tabnum";

        /// <summary>
        ///     Work phone
        /// </summary>
        public const string WORK_PHONE = "teleph_work";

        /// <summary>
        ///     Birthplace
        /// </summary>
        public const string VISITOR_BIRTHPLACE = "visit_birthplace";

        /// <summary>
        /// Visitor registration details.
        /// </summary>
        public const string VISITOR_DOCUMENT = "visit_document";

        public const string VISITOR_PURPOSE = "visit_purpose";

        public const string VISITOR_REG = "visit_reg";

        public const string WHENCE = "whence";

        public const string WHO_CARD = "who_card";

        public const string WHO_LEVEL = "who_level";

        /// <summary>
        ///     Begin values format - "dd-MM-yyyy HH:mm:ss"
        /// </summary>
        public const string BEGIN = "begin";

        /// <summary>
        ///     Start time value param.
        ///     HH:mm:ss format
        /// </summary>
        public const string STARTED_AT = "started_at";

        /// <summary>
        ///     Stop time value param.
        ///     HH:mm:ss format
        /// </summary>
        public const string FINISHED_AT = "finished_at";
        #endregion

        #region Params for current owner location

        /// <summary>
        /// Time when the person's location was changed
        /// </summary>
        public const string WHEN_AREA_ID_CHANGED = "when_area_id_changed";

        /// <summary>
        /// Type of the zone area
        /// </summary>
        public const string WHERE_AREA_ID_AP_TYPE = "where_area_id_ap_type";

        /// <summary>
        /// Identifier of the access zone
        /// </summary>
        public const string WHERE_AREA_ID_AP_ID = "where_area_id_ap_id";

        /// <summary>
        /// Owner identifier
        /// </summary>
        public const string OWNER_ID = "owner_id";
        #endregion

        #region Params for Alarm event

        /// <summary>
        ///     Access level timezones.
        /// </summary>
        public const string TIME_ZONES = "time_zones";

        /// <summary>
        ///     Access levels list
        /// </summary>
        public const string ACCESS_LEVELS = "access_levels";

        /// <summary>
        /// Accounts list.
        /// </summary>
        public const string ACCOUNTS = "accounts";

        /// <summary>
        ///     Holidays list.
        /// </summary>
        public const string HOLIDAYS = "holidays";

        /// <summary>
        /// Departments list.
        /// </summary>
        public const string DEPARTMENTS = "departments";

        /// <summary>
        /// Count keys are built from a list name. For example, "holidays" gives
        /// "holidays_params_count" and "holidays_ex_params_count".
        /// </summary>
        public const string COUNT_FMT = "{0}_params_count";

        public const string EX_COUNT_FMT = "{0}_ex_params_count";
        #endregion

        #region Params for Cameras

        /// <summary>
        ///     Name param.
        /// </summary>
        public const string NAME_INCLUDED = "name_included";

        /// <summary>
        /// Flags that say whether the zone identifier and the person are included.
        /// </summary>
        public const string AREA_ID_INCLUDED = "area_id_included";

        public const string PERSON_ID = "person_id";

        /// <summary>
        /// For identinfying of the zone
        /// </summary>
        public const string AREA_ID = "area_id";
        #endregion

        #region Params for PTZ cameras
        /// <summary>
        /// Execute command
        /// </summary>
        public const string COMMAND_NAME = "cmd_name";
        #endregion
        /// <summary>
        ///     Region identifier
        /// </summary>
        public const string REGION_ID = "region_id";

        /// <summary>
        /// Indicator region in state
        /// </summary>
        public const string REGION_IN = "region_in";

        /// <summary>
        /// Indicator region out state
        /// </summary>
        public const string REGION_OUT = "region_out";

        /// <summary>
        /// Indicator new value
        /// </summary>
        public const string INDICATOR_VALUE = "value";

        /// <summary>
        /// Indicator new color
        /// </summary>
        public const string INDICATOR_COLOR = "color";

        /// <summary>
        /// Indicator hide progress
        /// </summary>
        public const string INDICATOR_HIDE = "hide_progress";

        /// <summary>
        ///     Marker for "out" direction
        /// </summary>
        public const string MARKER = "_marker";

        /// <summary>
        /// Operator name param
        /// </summary>
        public const string OPERATOR = "operator";
    }


    /// <summary>
    /// The same symbols are used for time zones and access levels: "*" means always and "-" means
    /// never.
    /// </summary>
    public static class Consts
    {
        public const string ALWAYS_TIME_ZONE_ID = "*";

        public const string NEVER_TIME_ZONE_ID = "-";

        public const string ALWAYS_ACCESS_LEVEL_ID = "*";

        public const string NEVER_ACCESS_LEVEL_ID = "-";
    }

    #endregion

    #region Worktime objects

    /// <summary>
    /// Work time extention
    /// </summary>
    public static class WorktimeObjects
    {
        /// <summary>
        /// New object WORK_PERIOD
        /// </summary>
        public const string WORK_PERIOD = "WORK_PERIOD";

        /// <summary>
        /// New object
        /// </summary>
        public const string WORK_PERIOD_INTERVAL = "INTERVAL";

        /// <summary>
        /// New WORK_SCHEDULE
        /// </summary>
        public const string WORK_SCHEDULE = "WORK_SCHEDULE";

        /// <summary>
        /// Work schedule region
        /// </summary>
        public const string WORK_SCHEDULE_REGION = "REGION";

        /// <summary>
        /// Work_SCHEME
        /// </summary>
        public const string WORK_SCHEME = "WORK_SCHEME";

        /// <summary>
        /// Scheme period
        /// </summary>
        public const string WORK_SCHEME_PERIOD = "PERIOD";

        /// <summary>
        /// New object
        /// </summary>
        public const string WORK_DOCUMENT = "DOCUMENT";

        /// <summary>
        /// WORK_HOLIDAY
        /// </summary>
        public const string WORK_HOLIDAY = "WORK_HOLIDAY";

        /// <summary>
        /// DEPARTMENT_WT
        /// </summary>
        public const string DEPARTMENT_WT = "DEPARTMENT_WT";

        /// <summary>
        /// PERSON_DOCS
        /// </summary>
        public const string PERSON_DOCS = "PERSON_DOCS";
    }
    #endregion
}
