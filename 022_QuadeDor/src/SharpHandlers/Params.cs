namespace SharpHandlers
{
    public static class Params
    {
        /// <summary>
        /// PARAM0 to PARAM3 are positional string slots; the limits below are their maximum
        /// lengths, and param1 is capped at 60 characters, not 255.
        /// </summary>
        public const string PARAM0 = "param0";
        public const string PARAM1 = "param1";
        public const string PARAM2 = "param2";
        public const string PARAM3 = "param3";

        public const int MAX_P0_LENGTH = 255;
        public const int MAX_P1_LENGTH = 60;
        public const int MAX_P2_LENGTH = 255;
        public const int MAX_P3_LENGTH = 255;

        /// <summary>
        /// DATE_OR_TIME_FORMAT takes three positional parts joined by hyphens, so 5, 3 and 24 give
        /// "5-3-24".
        /// </summary>
        public const string DATE_OR_TIME_FORMAT = "{0}-{1}-{2}";
        /// <summary>
        /// This uses a two-digit year, so 5 March 2024 becomes "05-03-24"; HH is the 24-hour clock.
        /// </summary>
        public const string DATE_FORMAT = "dd-MM-yy";
        public const string TIME_FORMAT = "HH:mm:ss";
        /// <summary>
        /// A holiday day key puts an index after "day", so 3 gives "day3".
        /// </summary>
        public const string HOLIDAY_DAY_FORMAT = "day{0}";
        public const string HOLIDAY_DT_FORMAT = "dd-MM-yyyy HH:mm:ss";
        /// <summary>
        /// The "_EX" variants use dots instead of hyphens, so a parser that accepts both needs both
        /// formats.
        /// </summary>
        public const string HOLIDAY_FULL_FORMAT = "dd-MM-yyyy";
        public const string HOLIDAY_FULL_FORMAT_EX = "dd.MM.yyyy";
        public const string HOLIDAY_SHORT_FORMAT = "dd-MM-yy";
        public const string HOLIDAY_SHORT_FORMAT_EX = "dd.MM.yy";

        // Тэги для общих объектов
        public const string DATE = "date";
        public const string TIME = "time";
        // + param1 тэгированный именем редактируемого права строковой параметр для SETUP_TIMEZONE,
        // SETUP_HOLIDAY, SETUP_LEVEL, SETUP_CIIDS и SETUP_PERSON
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

        // Табло "доступ запрещен" для панели лифта
        public const string FACILITY_CODE = "facility_code";
        public const string CARD_NUMBER = "card";
        public const string TIMEZONE = "time_zone";

        // Тэги для SETUP_DRIVE
        public const string INTERVAL_TIME1_FMT = "INTERVAL.time1.{0}";
        public const string INTERVAL_TIME1_COUNT = "INTERVAL.time1.count";
        public const string INTERVAL_TIME2_FMT = "INTERVAL.time2.{0}";
        public const string INTERVAL_TIME2_COUNT = "INTERVAL.time2.count";
        public const string INTERVAL_DAYS_FMT = "INTERVAL.days.{0}";
        public const string INTERVAL_DAYS_COUNT = "INTERVAL.days.count";

        // Параметры для SETUP_PERSON
        public const string LEVEL = "level";

        // Параметры для SETUP_READER
        public const string READER_RDR_ID_FMT = "READER.reader_id.{0}";         //Идентификатор считывателя
        /// <summary>
        /// These follow the same pattern as the interval keys: a "{0}" index with a matching
        /// ".count" key below.
        /// </summary>
        public const string READER_RDR_TYPE_FMT = "READER.reader_type.{0}";     //Тип считывателя
        public const string READER_ARM_FMT = "READER.arm.{0}";                  //Пара идентификатор интервала - идентификатор постановки на охрану
        public const string READER_DISARM_FMT = "READER.disarm.{0}";            //Пара идентификатор интервала - идентификатор снятия с охраны
        public const string READER_DND_FMT = "READER.not_download_cards.{0}";   //Идентификатор интервала, в котором не подгружаются карты
        public const string READER_TZ_FMT = "READER.time_zone.{0}";             //Пара идентификатор интервала - идентификатор часового пояса

        /// <summary>
        /// Despite the _FMT suffix these are fixed keys with no placeholder;
        /// READER_PARENT_ID_COUNT_FMT has no indexed key in this file.
        /// </summary>
        public const string READER_RDR_ID_COUNT_FMT = "READER.reader_id.count";
        public const string READER_RDR_TYPE_COUNT_FMT = "READER.reader_type.count";
        public const string READER_ARM_COUNT_FMT = "READER.arm.count";
        public const string READER_DISARM_COUNT_FMT = "READER.disarm.count";
        public const string READER_DND_ID_COUNT_FMT = "READER.not_download_cards.count";
        public const string READER_TZ_ID_COUNT_FMT = "READER.time_zone.count";
        public const string READER_PARENT_ID_COUNT_FMT = "READER.parent_id.count";

        /// <summary>
        /// DEPARTMENT and VISITOR_DEPARTMENT share the string "department", so in one bag of
        /// parameters they refer to the same entry.
        /// </summary>
        public const string DEPARTMENT = "department";

        // Тэги для SETUP_ANALOG и SETUP_PROGRESS
        public const string ANALOG_DELETE_PREV = "delete_previous";         // Удалить предыдущие пользовательские данные
        /// <summary>
        /// ANALOG.count gives the number of entries, and then name, value and unit are read for
        /// each index from 0 up to count minus 1.
        /// </summary>
        public const string ANALOG_COUNT = "ANALOG.count"; // Команда для сигнального табло
        public const string ANALOG_NAME_FMT = "ANALOG.name.{0}";            // Наименование поля 
        public const string ANALOG_VALUE_FMT = "ANALOG.value.{0}";          // Значение поля в Long64  
        public const string ANALOG_UNIT_FMT = "ANALOG.unit.{0}";            // Признак того, как интерпретировать

        // ______________________>>> DataDefinition.JsonHelper
        public const string READER_TYPE = "reader_type";
        public const string READER_ID = "reader_id";
        public const string DAYS = "days";
        public const string TIME1 = "time1";
        public const string TIME2 = "time2";
        /// <summary>
        /// The PIN is written under "pin" and read under "pin_code", so code that writes and reads
        /// it must not use the same key for both.
        /// </summary>
        public const string PIN = "pin"; // как записать в БД    
        public const string PIN_CODE = "pin_code"; // как получить
        public const string LEVEL_ID = "level_id";
        public const string LEVELS_TIMES = "levels_times";
        public const string TEMP_LEVEL_ID = "temp_level_id";
        public const string EXPIRED_DATE = "expired";
        public const string CARD_DATE = "card_date";
        public const string IS_LOCKED = "is_locked";
        public const string IS_APB = "is_apb";
        public const string AUTO_BRAND = "auto_brand";
        public const string AUTO_NUMBER = "auto_number";
        public const string CARD_LOSS = "card_loss";
        public const string COMMENT = "comment";
        public const string EXTERNAL_ID = "external_id";
        public const string OWNER_PERSON_ID = "owner_person_id";
        public const string VISITOR_DEPARTMENT = "department";
        public const string DRIVERS_LICENCE = "drivers_licence";
        public const string EMAIL = "email";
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
        // ______________________<<< DataDefinition.JsonHelper

        // ______________________>>> Access point state parameters ex
        public const string WHENCE = "whence";
        public const string WHO_CARD = "who_card";
        public const string WHO_LEVEL = "who_level";
        public const string BEGIN = "begin";
        public const string STARTED_AT = "started_at";
        // _____________________<<< Access point state parameters ex
        // Время окончания проверки доступа для APB_IN
        public const string FINISHED_AT = "finished_at";
        public const string WHEN_AREA_ID_CHANGED = "when_area_id_changed"; // Время, когда идентификатор зоны доступа был изменен
        public const string WHERE_AREA_ID_AP_TYPE = "where_area_id_ap_type"; // Тип точки доступа, где был изменен идентификатор текущей зоны доступа
        public const string WHERE_AREA_ID_AP_ID = "where_area_id_ap_id"; // Идентификатор точки доступа, где был изменен идентификатор текущей зоны доступа

        public const string OWNER_ID = "owner_id";

        // Для AlarmManager
        public const string TIME_ZONES = "time_zones";
        public const string ACCESS_LEVELS = "access_levels";

        // Для DataAccessManager
        public const string ACCOUNTS = "accounts";
        public const string HOLIDAYS = "holidays";
        public const string DEPARTMENTS = "departments";

        /// <summary>
        /// This takes a prefix, so "person" gives "person_params_count" and the EX version gives
        /// "person_ex_params_count".
        /// </summary>
        public const string COUNT_FMT = "{0}_params_count";
        public const string EX_COUNT_FMT = "{0}_ex_params_count";
        public const string NAME_INCLUDED = "name_included";
        public const string AREA_ID_INCLUDED = "area_id_included";

        public const string PERSON_ID = "person_id";
        public const string AREA_ID = "area_id";

        public const string COMMAND_NAME = "cmd_name";

        // Регионы, куда входит сообщение от канала передачи данных или передачи звука
        public const string REGION_ID = "region_id";
        public const string REGION_IN = "region_in";
        public const string REGION_OUT = "region_out";

        // Координаты и цвет индикатора на слоях объектов состояния
        public const string INDICATOR_VALUE = "value";
        public const string INDICATOR_COLOR = "color";
        public const string INDICATOR_HIDE = "hide_progress";
        public const string MARKER = "_marker";

        // Оператор (для заполнения поля body_of_act)
        public const string OPERATOR = "operator";
    }
}
