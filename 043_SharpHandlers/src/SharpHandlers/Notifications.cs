/*
 * Lists notification names as string constants: object lifecycle and parameter changes, setup of
 * time zones, holidays, levels, persons, departments and CII entries, plus user removal and area
 * change.
 */
namespace SharpHandlers {
    /// <summary>
    /// Уведомления
    /// </summary>
    public static class Notifications {
        public const string INIT = "INIT";
        public const string CREATE = "CREATE";
        public const string DELETE = "DELETE";
        public const string OBJ_IS_CREATED = "OBJ_IS_CREATED";
        public const string DISABLE_OBJ = "DISABLE_OBJ";
        public const string ENABLE_OBJ = "ENABLE_OBJ";
        public const string SET_PARAMS = "SET_PARAMS";

        /// <summary>
        /// Each SETUP_ item has a SETUP_DEL counterpart, for example SETUP_LEVEL and
        /// SETUP_DELLEVEL, with DEL joined directly to the object name rather than set off as a
        /// separate word.
        /// </summary>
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
}
