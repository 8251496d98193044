/*
 * Holds the string keys under which request handler parameters are stored, together with length
 * limits and date and time format patterns. Most keys are fixed literals; keys with a {0}
 * placeholder are templates filled with string.Format, turning one logical list into numbered keys
 * plus a separate count key. Because the members are public const, their values are copied into
 * calling assemblies when those compile, so a changed value takes effect elsewhere only after
 * those callers are rebuilt.
 */
namespace SharpHandlers {
    /// <summary>
    /// Параметры обработчика запросов
    /// </summary>
    public static class Params {
        /// <summary>
        /// The four positional parameter names pair by number with the MAX_Pn_LENGTH limits below:
        /// param0, param2 and param3 allow up to 255, while param1 allows only 60.
        /// </summary>
        public const string PARAM0 = "param0";
        public const string PARAM1 = "param1";
        public const string PARAM2 = "param2";
        public const string PARAM3 = "param3";

        public const int MAX_P0_LENGTH = 255;
        public const int MAX_P1_LENGTH = 60;
        public const int MAX_P2_LENGTH = 255;
        public const int MAX_P3_LENGTH = 255;

        // Date or Time format
        public const string DATE_OR_TIME_FORMAT = "{0}-{1}-{2}";

        // Date format
        public const string DATE_FORMAT = "dd-MM-yy";

        // Time format
        public const string TIME_FORMAT = "HH:mm:ss";

        // Holid aydate format
        public const string HOLIDAY_DAY_FORMAT = "day{0}";
        /// <summary>
        /// These are .NET custom date patterns, where MM is month, mm is minute and HH is a 24-hour
        /// clock; the FULL variants give a four-digit year, the SHORT variants two digits, and the
        /// EX variants use dots where the others use hyphens.
        /// </summary>
        public const string HOLIDAY_DT_FORMAT = "dd-MM-yyyy HH:mm:ss";
        public const string HOLIDAY_FULL_FORMAT = "dd-MM-yyyy";
        public const string HOLIDAY_FULL_FORMAT_EX = "dd.MM.yyyy";
        public const string HOLIDAY_SHORT_FORMAT = "dd-MM-yy";
        public const string HOLIDAY_SHORT_FORMAT_EX = "dd.MM.yy";

        // Common params
        public const string DATE = "date";
        /// <summary>
        /// DATE and TIME are key names, distinct from the DATE_FORMAT and TIME_FORMAT patterns
        /// above.
        /// </summary>
        public const string TIME = "time";
        public const string NAME = "name";
        public const string OBJ_ID = "objid";
        public const string OBJ_TYPE = "objtype";
        public const string OBJ_STATE = "obj_state";
        public const string OBJ_NAME = "objname";
        public const string PARENT_ID = "parent_id";
        public const string PARENT_TYPE = "parent_type";
        public const string CORE_GLOBAL = "core_global";
        public const string FLAGS = "flags";
        public const string HIDDEN_EVENT = "hidden_event";
        public const string STATE = "state";
        public const string CORE_REASSIGN = "core_reassign";

        // Card params
        public const string FACILITY_CODE = "facility_code";
        public const string CARD_NUMBER = "card";

        // Timezone params
        public const string TIMEZONE = "time_zone";

        // Interval params
        public const string INTERVAL_TIME1_FMT = "INTERVAL.time1.{0}";
        /// <summary>
        /// Indexed keys come from the FMT templates, e.g. string.Format(INTERVAL_TIME1_FMT, 2)
        /// gives INTERVAL.time1.2; the COUNT key is the same prefix with the word count in the
        /// index slot, so a numeric index never collides with it.
        /// </summary>
        public const string INTERVAL_TIME1_COUNT = "INTERVAL.time1.count";
        public const string INTERVAL_TIME2_FMT = "INTERVAL.time2.{0}";
        public const string INTERVAL_TIME2_COUNT = "INTERVAL.time2.count";
        public const string INTERVAL_DAYS_FMT = "INTERVAL.days.{0}";
        public const string INTERVAL_DAYS_COUNT = "INTERVAL.days.count";

        // Level params
        public const string LEVEL = "level";

        // Reader params
        public const string READER_RDR_ID_FMT = "READER.reader_id.{0}";
        /// <summary>
        /// The reader keys follow the same scheme, one template per reader attribute with a
        /// matching count key.
        /// </summary>
        public const string READER_RDR_TYPE_FMT = "READER.reader_type.{0}";
        public const string READER_ARM_FMT = "READER.arm.{0}";
        public const string READER_DISARM_FMT = "READER.disarm.{0}";
        public const string READER_DND_FMT = "READER.not_download_cards.{0}";
        public const string READER_TZ_FMT = "READER.time_zone.{0}";
        /// <summary>
        /// Despite the _FMT suffix these count keys contain no placeholder, so they serve as
        /// literal keys and string.Format returns them unchanged.
        /// </summary>
        public const string READER_RDR_ID_COUNT_FMT = "READER.reader_id.count";
        public const string READER_RDR_TYPE_COUNT_FMT = "READER.reader_type.count";
        public const string READER_ARM_COUNT_FMT = "READER.arm.count";
        public const string READER_DISARM_COUNT_FMT = "READER.disarm.count";
        public const string READER_DND_ID_COUNT_FMT = "READER.not_download_cards.count";
        public const string READER_TZ_ID_COUNT_FMT = "READER.time_zone.count";
        public const string READER_PARENT_ID_COUNT_FMT = "READER.parent_id.count";

        // Department params
        public const string DEPARTMENT = "department";

        // Analog params
        public const string ANALOG_DELETE_PREV = "delete_previous";
        /// <summary>
        /// Analog values use the same indexed layout: entry i is spread over ANALOG.name.i,
        /// ANALOG.value.i and ANALOG.unit.i, so the three keys of one entry share an index.
        /// </summary>
        public const string ANALOG_COUNT = "ANALOG.count";
        public const string ANALOG_NAME_FMT = "ANALOG.name.{0}";
        public const string ANALOG_VALUE_FMT = "ANALOG.value.{0}";
        public const string ANALOG_UNIT_FMT = "ANALOG.unit.{0}";

        // "Resolving" params
        public const string READER_TYPE = "reader_type";
        public const string READER_ID = "reader_id";
        public const string DAYS = "days";
        public const string TIME1 = "time1";
        public const string TIME2 = "time2";
        public const string PIN = "pin";
        public const string PIN_CODE = "pin_code";
        public const string LEVEL_ID = "level_id";
        public const string LEVELS_TIMES = "levels_times";
        public const string TEMP_LEVEL_ID = "temp_level_id";
        /// <summary>
        /// Several values differ from their field names, for example EXPIRED_DATE is expired and
        /// WORK_PHONE is teleph_work, so search by value when tracing a key.
        /// </summary>
        public const string EXPIRED_DATE = "expired";
        public const string CARD_DATE = "card_date";
        public const string IS_LOCKED = "is_locked";
        public const string IS_APB = "is_apb";
        public const string AUTO_BRAND = "auto_brand";
        public const string AUTO_NUMBER = "auto_number";
        public const string CARD_LOSS = "card_loss";
        public const string COMMENT = "comment";
        /// <summary>
        /// VISITOR_DEPARTMENT has the same value as DEPARTMENT, so both name one key, and a switch
        /// listing both as case labels would not compile.
        /// </summary>
        public const string VISITOR_DEPARTMENT = "department";
        public const string DRIVERS_LICENCE = "drivers_licence";
        public const string EMAIL = "email";
        public const string EXTERNAL_ID = "external_id";
        public const string OWNER_PERSON_ID = "owner_person_id";
        public const string PASSPORT = "passport";
        public const string PATRONYMIC = "patronymic";
        public const string VISITOR_PERSON = "person";
        public const string PHONE = "phone";
        public const string POST = "post";
        public const string SURNAME = "surname";
        public const string TAB_NUM = "tabnum";
        public const string WORK_PHONE = "teleph_work";
        public const string VISITOR_BIRTHPLACE = "visit_birthplace";
        public const string VISITOR_DOCUMENT = "visit_document";
        public const string VISITOR_PURPOSE = "visit_purpose";
        public const string VISITOR_REG = "visit_reg";
        public const string WHENCE = "whence";
        public const string WHO_CARD = "who_card";
        public const string WHO_LEVEL = "who_level";
        public const string BEGIN = "begin";
        public const string STARTED_AT = "started_at";
        public const string FINISHED_AT = "finished_at";
        public const string WHEN_AREA_ID_CHANGED = "when_area_id_changed";
        public const string WHERE_AREA_ID_AP_TYPE = "where_area_id_ap_type";
        public const string WHERE_AREA_ID_AP_ID = "where_area_id_ap_id";

        public const string OWNER_ID = "owner_id";

        // Count of params for PxInfos
        public const string TIME_ZONES = "time_zones";
        public const string ACCESS_LEVELS = "access_levels";
        public const string ACCOUNTS = "accounts";
        public const string HOLIDAYS = "holidays";
        public const string DEPARTMENTS = "departments";
        /// <summary>
        /// COUNT_FMT and EX_COUNT_FMT take one of the collection names above, e.g.
        /// string.Format(COUNT_FMT, TIME_ZONES) gives time_zones_params_count and EX_COUNT_FMT
        /// gives time_zones_ex_params_count.
        /// </summary>
        public const string COUNT_FMT = "{0}_params_count";
        public const string EX_COUNT_FMT = "{0}_ex_params_count";

        public const string NAME_INCLUDED = "name_included";
        public const string AREA_ID_INCLUDED = "area_id_included";

        public const string PERSON_ID = "person_id";

        public const string AREA_ID = "area_id";

        public const string COMMAND_NAME = "cmd_name";

        public const string REGION_ID = "region_id";

        public const string REGION_IN = "region_in";
        public const string REGION_OUT = "region_out";
        public const string INDICATOR_VALUE = "value";
        public const string INDICATOR_COLOR = "color";
        public const string INDICATOR_HIDE = "hide_progress";
        public const string MARKER = "_marker";
        public const string OPERATOR = "operator";
    }
}
