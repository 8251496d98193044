/*
 * Defines only string constants, in four internal static classes: names in AmEvents and AmReacts,
 * object names in AmObjects, and parameter keys in AmParams. The classes hold no state and have no
 * methods; other code compares or builds message strings with these values. Because the members
 * are const, each value is copied into the code that uses it at compile time, so a change takes
 * effect only where that code is rebuilt. Several keys are composite format strings with one {0}
 * placeholder for an index, and many of them sit beside a matching key that ends in ".count".
 */
namespace QuadeDor
{
    /// <summary>
    /// Константы событий Access Management
    /// </summary>
    internal static class AmEvents
    {
        /// <summary>
        /// Every value here matches its member name letter for letter, so the string sent or
        /// compared is the name itself. The text "STARTUP_FINISHED" also appears in AmReacts, so a
        /// string equal to it matches both constants.
        /// </summary>
        internal const string CHECK_INITS           = "CHECK_INITS";
        internal const string STARTUP_FINISHED      = "STARTUP_FINISHED";
        internal const string BEGIN_READ_CARD       = "BEGIN_READ_CARD";
        internal const string END_READ_CARD         = "END_READ_CARD";
        internal const string GET_CAMS_OPTIONS      = "GET_CAMS_OPTIONS";
        internal const string SEND_FILE             = "SEND_FILE";
        internal const string REMOVE_FILE           = "REMOVE_FILE";
        internal const string SETUP_DATA_PROVIDER   = "SETUP_DATA_PROVIDER";
        internal const string PASS_PRINTED          = "PASS_PRINTED";
        internal const string AREA_INFO             = "AREA_INFO";
        internal const string TREE_REQUEST          = "TREE_REQUEST";
        internal const string CREATE_PIN            = "CREATE_PIN";
    }

    /// <summary>
    /// ROOT is the short value "AM". DEP_TABLE's value "DEPARTMENT" is the same text that prefixes
    /// the department keys in AmParams, such as DEP_ID.
    /// </summary>
    internal static class AmObjects
    {
        internal const string ROOT              = "AM";
        internal const string DEP_TYPE          = "AM_DEPARTMENT_TYPE";
        internal const string USER_RIGHT        = "AM_USER_RIGHT";
        internal const string DEP_TABLE         = "DEPARTMENT";
        internal const string WORKTIME_SUPPORT  = "AM_WORKTIME_SUPPORT";
    }

    /// <summary>
    /// Константы параметров Access Management
    /// </summary>
    internal static class AmParams
    {
        internal const string CORE_VERSION_LS       = "core_version_ls";
        internal const string CORE_VERSION_MS       = "core_version_ms";
        /// <summary>
        /// Values here need not equal the member names. CTRL_COMPUTER_NAME is "computer_name" and
        /// TYPE_INDEX is just "index", so trace a key by its value, not its name.
        /// </summary>
        internal const string CTRL_COMPUTER_NAME    = "computer_name";
        internal const string CTRL_READER_TYPE      = "reader_type";
        internal const string CTRL_READER_ID        = "reader_id";
        internal const string TYPE_INDEX            = "index";
        internal const string ICON_INDEX            = "icon";
        /// <summary>
        /// DB_DATA, DB_LOGIN and DB_PASS are only key names; this class holds none of the values
        /// they refer to.
        /// </summary>
        internal const string DB_DATA               = "db_data";
        internal const string DB_LOGIN              = "db_login";
        internal const string DB_PASS               = "db_pass";
        /// <summary>Получатель данных [BSTR] (0 - дерево, 1 - ошибки при синхонизации)</summary>
        internal const string SOURCE                = "source";
        /// <summary>Дерево объектов [BSTR]</summary>
        internal const string TREE                  = "tree";
        internal const string SOURCE_TYPE           = "source_type";
        internal const string SOURCE_ID             = "source_id";
        /// <summary>
        /// DEP_ID is the bare key without an index. DEP_ID_COUNT adds ".count" to the same prefix,
        /// and DEP_ID_FMT adds ".&lt;n&gt;". For example, String.Format(DEP_ID_FMT, 2) gives
        /// "DEPARTMENT.department_id.2".
        /// </summary>
        internal const string DEP_ID                = "DEPARTMENT.department_id";
        internal const string DEP_ID_COUNT          = "DEPARTMENT.department_id.count";
        /// <summary>
        /// This is a format string, not a usable key by itself. It must go through String.Format
        /// with an index argument; with no argument, String.Format throws FormatException.
        /// </summary>
        internal const string DEP_ID_FMT            = "DEPARTMENT.department_id.{0}";
        internal const string FIXED_LAYOUT          = "fixed_layout";
        internal const string MONITOR               = "monitor";
        internal const string X                     = "x";
        internal const string Y                     = "y";
        internal const string W                     = "w";
        internal const string H                     = "h";
        internal const string CARD_ASSIGN_CONFIRM   = "confirm_card_assignment";
        internal const string USERS_DUPLICATE_CRIT  = "users_duplicate_crit";
        internal const string EXTERNAL_ID_DUPL      = "external_id_dupl";
        internal const string AUTO_NUMBER_DUPL      = "auto_number_dupl";
        internal const string PIN_DUPL              = "pin_dupl";
        internal const string EMAIL_DUPL            = "email_dupl";
        internal const string APINAL_DUPL           = "apinal_dupl";
        internal const string PIN_MASK              = "pin_mask";
        internal const string PIN_SETTINGS          = "pin_settings";
        internal const string FIELDS_COLOR          = "fields_color";
        internal const string IS_VISIBLE_FOR_USER   = "is_visible_for_user";
        /// <summary>
        /// HOLIDAYS_COUNT and HOLIDAYS_FORMAT follow the same count-and-index layout as the
        /// department keys: String.Format(HOLIDAYS_FORMAT, 0) gives "HOLIDAYS.date.0".
        /// </summary>
        internal const string HOLIDAYS_COUNT        = "HOLIDAYS.date.count";
        internal const string HOLIDAYS_FORMAT       = "HOLIDAYS.date.{0}";
        internal const string FIR                   = "fir";
        /// <summary>FIR хост [BSTR]</summary>
        internal const string FIR_HOST              = "fir_host";
        internal const string FIR_PORT              = "fir_port";
        internal const string CHANGE_TYPE_POSSIBLE  = "change_type_possible";
        internal const string CHANGE_DEP_POSSIBLE   = "change_dep_possible";
        internal const string CHANGE_REGION_POSSIBLE = "change_region_possible";
        internal const string GUID                  = "guid";
        internal const string DS_GUID               = "ds_guid";
        /// <summary>
        /// Each entity from here on has a block of three keys: &lt;entity&gt;_add,
        /// &lt;entity&gt;_delete and &lt;entity&gt;_change. Eleven such blocks run from levels to
        /// ciis, with USERS_APB and the restrict keys placed between some of them.
        /// </summary>
        internal const string LEVELS_ADD            = "levels_add";
        internal const string LEVELS_DELETE         = "levels_delete";
        internal const string LEVELS_CHANGE         = "levels_change";

        internal const string DEPARTMENTS_ADD        = "departments_add";
        internal const string DEPARTMENTS_DELETE     = "departments_delete";
        internal const string DEPARTMENTS_CHANGE     = "departments_change";

        /// <summary>
        /// USERS_APB is a single key. The del_*_restrict keys after it exist only for dep, lvl, tz
        /// and usr, not for every entity that has an add/delete/change block.
        /// </summary>
        internal const string USERS_APB              = "users_apb";
        internal const string NEW_ROOT_DEP_VISIBLE   = "new_root_dep_visible";
        internal const string DEL_DEP_RESTRICT       = "del_dep_restrict";
        internal const string DEL_LVL_RESTRICT       = "del_lvl_restrict";
        internal const string DEL_TZ_RESTRICT        = "del_tz_restrict";
        internal const string DEL_USR_RESTRICT       = "del_usr_restrict";

        internal const string TZS_ADD                = "tzs_add";
        internal const string TZS_DELETE             = "tzs_delete";
        internal const string TZS_CHANGE             = "tzs_change";

        internal const string USERS_ADD              = "users_add";
        internal const string USERS_DELETE           = "users_delete";
        internal const string USERS_CHANGE           = "users_change";

        internal const string AREAS_ADD              = "areas_add";
        internal const string AREAS_DELETE           = "areas_delete";
        internal const string AREAS_CHANGE           = "areas_change";

        internal const string REGIONS_ADD            = "regions_add";
        internal const string REGIONS_DELETE         = "regions_delete";
        internal const string REGIONS_CHANGE         = "regions_change";

        internal const string SCHEDULES_ADD          = "schedules_add";
        internal const string SCHEDULES_DELETE       = "schedules_delete";
        internal const string SCHEDULES_CHANGE       = "schedules_change";

        internal const string SCHEMES_ADD            = "schemes_add";
        internal const string SCHEMES_DELETE         = "schemes_delete";
        internal const string SCHEMES_CHANGE         = "schemes_change";

        internal const string PERIODS_ADD            = "periods_add";
        internal const string PERIODS_DELETE         = "periods_delete";
        internal const string PERIODS_CHANGE         = "periods_change";

        internal const string DOCUMENTS_ADD          = "documents_add";
        internal const string DOCUMENTS_DELETE       = "documents_delete";
        internal const string DOCUMENTS_CHANGE       = "documents_change";

        internal const string CIIS_ADD               = "ciis_add";
        internal const string CIIS_DELETE            = "ciis_delete";
        internal const string CIIS_CHANGE            = "ciis_change";

        /// <summary>
        /// Unlike the lower-case reader_id and reader_type keys near the top, these values carry an
        /// upper-case "READER." prefix, so "READER.id" and "reader_id" are different keys.
        /// READER_TYPE_FMT has no count key of its own; only "READER.id.count" is defined.
        /// </summary>
        internal const string READER_ID              = "READER.id";
        internal const string READER_ID_COUNT        = "READER.id.count";
        internal const string READER_ID_FMT          = "READER.id.{0}";
        internal const string READER_TYPE_FMT        = "READER.type.{0}";
        /// <summary>Имя отображаемого (ведомого) сервера [BSTR]</summary>
        internal const string SOURCE_SLAVE_NAME      = "source_slave_name";

        internal const string LEVELS_DATA            = "levels_data";
        internal const string TIMEZONES_DATA         = "timezones_data";
        internal const string CARDS_SETTINGS         = "cards_settings";
        internal const string SLAVE_RIGHTS_ID        = "slave_rights_id";

        internal const string PERSON_RIGHT_ID        = "person_right_id";

        /// <summary>
        /// The value "cam_count" does not share the "cam_id." prefix of the format keys after it,
        /// unlike the "&lt;prefix&gt;.count" pattern used elsewhere. String.Format(CAM_IP_FORMAT,
        /// 1) gives "cam_ip.1".
        /// </summary>
        internal const string CAM_COUNT              = "cam_count";
        internal const string CAM_ID_FORMAT          = "cam_id.{0}";
        internal const string CAM_NAME_FORMAT        = "cam_name.{0}";
        internal const string CAM_STREAM_FORMAT      = "cam_stream.{0}";
        internal const string CAM_IP_FORMAT          = "cam_ip.{0}";
        internal const string CAM_COMPRESS_FORMAT    = "cam_compress.{0}";

        internal const string PERSON_CUSTOM_PARAMS   = "person_custom_params";
        internal const string LEVEL_CUSTOM_PARAMS   = "level_custom_params";

        internal const string AM_FOLDER_GUID         = "am_folder_guid";
        internal const string AM_FOLDERS_DATA        = "am_folders_data";

        internal const string ACR_TYPES              = "acr_types";
        internal const string CII_TYPES              = "cii_types";
        internal const string PGM_TYPES              = "pgm_types";

        internal const string MAIN_SERVER            = "main_server";

        /// <summary>
        /// The SSTAT_ prefix exists only in the member names; the values are the bare words "slave"
        /// and "connected".
        /// </summary>
        internal const string SSTAT_SLAVE            = "slave";
        internal const string SSTAT_CONNECTED        = "connected";

        /// <summary>
        /// The WT_ groups below are named WT_&lt;group&gt;_&lt;field&gt;, but the values hold only
        /// a field word. For example, WT_PRD_DESCR is "desc_period" and WT_PITV_BEGIN_TIME is just
        /// "begin_time".
        /// </summary>
        internal const string WT_PRD_DESCR           = "desc_period";
        internal const string WT_PRD_SLIDING         = "sliding";
        internal const string WT_PRD_SL_TIME         = "sliding_value";

        internal const string WT_PITV_BEGIN_TIME     = "begin_time";
        internal const string WT_PITV_END_TIME       = "end_time";
        internal const string WT_PITV_IS_LUNCH       = "is_lunch";
        internal const string WT_PITV_IS_LAST        = "is_last";
        internal const string WT_PITV_NEXT_DAY       = "next_day";
        internal const string WT_PITV_WPI_ID         = "wpi_id";

        internal const string WT_SCH_BEGIN           = "begin_scheme";
        internal const string WT_SCH_DESCR           = "desc_scheme";
        internal const string WT_SCH_LENGTH          = "length_scheme";
        internal const string WT_SCH_TYPE            = "type_scheme";

        internal const string WT_HOL_DDATE           = "ddate";
        internal const string WT_HOL_DURATION        = "duration";
        internal const string WT_HOL_HOLIDAY_TYPE    = "holiday_type";

        internal const string WT_SCHP_DAY_NUMBER     = "day_number";
        internal const string WT_SCHP_NAME           = "name_scheme_period";
        internal const string WT_SCHP_PERIOD         = "period_id";

        internal const string WT_SCD_DAY_BORDER      = "day_border";
        internal const string WT_SCD_MAX_ABSC        = "max_absence";
        internal const string WT_SCD_SCHEME_ID       = "scheme_id";
        internal const string WT_SCD_HOLIDAYS        = "with_holiday";
        internal const string WT_OBSOLETE_DAY        = "obsolete_day";

        internal const string WT_REPORTS_URL         = "reports_url";

        internal const string PROVIDER_GUID          = "provider_guid";
        internal const string PROVIDER_IP            = "provider_ip";
        internal const string PROVIDER_PORT          = "provider_port";
        internal const string PROVIDER_STATE         = "provider_state";

        internal const string WT_SCDR_REGION_ID      = "region_id";

        internal const string WT_DOC_CODE_DOC        = "code_doc";
        internal const string WT_DOC_NAME_DESC       = "name_desc";
        internal const string WT_DOC_NAME_SHORT      = "name_short";
        internal const string WT_DOC_TYPE_DOC_ID     = "type_doc_id";
        internal const string WT_DOC_TYPE_DOC_VALUE  = "type_doc_value";

        /// <summary>
        /// The SCHEDULE link keys are three count keys followed by three format keys with matching
        /// prefixes. Member names mix SHC and SCH (LINK_WT_SHC_ID_FMT, LINK_WT_SCH_START_FMT),
        /// while every value uses "SCHEDULE.". String.Format(LINK_WT_SCH_END_FMT, 3) gives
        /// "SCHEDULE.end.3".
        /// </summary>
        internal const string LINK_WT_SHC_ID_COUNT   = "SCHEDULE.schedule_id.count";
        internal const string LINK_WT_SHC_START_COUNT= "SCHEDULE.start.count";
        internal const string LINK_WT_SHC_END_COUNT  = "SCHEDULE.end.count";
        internal const string LINK_WT_SHC_ID_FMT     = "SCHEDULE.schedule_id.{0}";
        internal const string LINK_WT_SCH_START_FMT  = "SCHEDULE.start.{0}";
        internal const string LINK_WT_SCH_END_FMT    = "SCHEDULE.end.{0}";
        /// <summary>
        /// Each of eight DOCUMENT fields gets a count key and a format key, but the two lists are
        /// in different orders: doc_id is first among the counts and fifth among the formats. Match
        /// them by value rather than by position; String.Format(LINK_WT_DOC_NOTE_FMT, 0) gives
        /// "DOCUMENT.note.0".
        /// </summary>
        internal const string LINK_WT_DOC_ID_COUNT   = "DOCUMENT.doc_id.count";
        internal const string LINK_WT_DOC_DATE_BEGIN_COUNT = "DOCUMENT.date_begin.count";
        internal const string LINK_WT_DOC_DATE_CREATE_COUNT = "DOCUMENT.date_create.count";
        internal const string LINK_WT_DOC_DATE_END_COUNT = "DOCUMENT.date_end.count";
        internal const string LINK_WT_DOC_GUID_COUNT = "DOCUMENT.guid.count";
        internal const string LINK_WT_DOC_NUM_COUNT  = "DOCUMENT.doc_num.count";
        internal const string LINK_WT_DOC_DURATION_COUNT = "DOCUMENT.duration.count";
        internal const string LINK_WT_DOC_NOTE_COUNT = "DOCUMENT.note.count";
        internal const string LINK_WT_DOC_DATE_BEGIN_FMT = "DOCUMENT.date_begin.{0}";
        internal const string LINK_WT_DOC_DATE_CREATE_FMT = "DOCUMENT.date_create.{0}";
        internal const string LINK_WT_DOC_DATE_END_FMT = "DOCUMENT.date_end.{0}";
        internal const string LINK_WT_DOC_GUID_FMT   = "DOCUMENT.guid.{0}";
        internal const string LINK_WT_DOC_ID_FMT     = "DOCUMENT.doc_id.{0}";
        internal const string LINK_WT_DOC_NUM_FMT    = "DOCUMENT.doc_num.{0}";
        internal const string LINK_WT_DOC_DURATION_FMT= "DOCUMENT.duration.{0}";
        internal const string LINK_WT_DOC_NOTE_FMT   = "DOCUMENT.note.{0}";
    }

    /// <summary>
    /// Константы ответных реакций Access Management
    /// </summary>
    internal static class AmReacts
    {
        /// <summary>
        /// These reaction names do not mirror AmEvents one for one; STARTUP_FINISHED is the only
        /// text that appears in both classes.
        /// </summary>
        internal const string CHECK_PASSED      = "CHECK_PASSED";
        /// <summary>
        /// Same value as AmEvents.STARTUP_FINISHED, so the string alone does not show which class
        /// it came from.
        /// </summary>
        internal const string STARTUP_FINISHED  = "STARTUP_FINISHED";
        internal const string CHANGED           = "CHANGED";
        internal const string DELETED           = "DELETED";
        internal const string READER_CHANGED    = "READER_CHANGED";
        internal const string READER_DELETED    = "READER_DELETED";
        internal const string CII_CHANGED       = "CII_CHANGED";
        internal const string CII_DELETED       = "CII_DELETED";
        internal const string PGM_CHANGED       = "PGM_CHANGED";
        internal const string PGM_DELETED       = "PGM_DELETED";
        internal const string PIN_RESULT        = "PIN_RESULT";
        /// <summary>
        /// This is the only member here whose value differs from its name: the value is
        /// "CARD_READED". A literal "CARD_READ" would not match, so compare against the constant.
        /// </summary>
        internal const string CARD_READ         = "CARD_READED";
        internal const string FILE_SENT         = "FILE_SENT";
        internal const string FILE_NOT_FOUND    = "FILE_NOT_FOUND";
        internal const string ACTIVATE          = "ACTIVATE";
        internal const string DEACTIVATE        = "DEACTIVATE";
        internal const string CAMS_OPTIONS      = "CAMS_OPTIONS";
        internal const string NAVIGATE          = "NAVIGATE";
        internal const string GET_AREA_INFO     = "GET_AREA_INFO";
        internal const string TREE_RESULT       = "TREE_RESULT";
        internal const string EXTERNAL_PRINT    = "EXTERNAL_PRINT";
        internal const string SLAVE_STATUS      = "SLAVE_STATUS";
        internal const string DATA_PROVIDER_STATE = "DATA_PROVIDER_STATE";
    }
}
