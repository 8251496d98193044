namespace SharpHandlers
{
    public static class Notifications
    {
        // CommonEvents
        public const string INIT = "INIT";
        /// <summary>
        /// INIT to SET_PARAMS are notifications about the life of an object in general.
        /// </summary>
        public const string CREATE = "CREATE";
        public const string DELETE = "DELETE";
        public const string OBJ_IS_CREATED = "OBJ_IS_CREATED"; // Объект с данным идентификатором создан
        public const string DISABLE_OBJ = "DISABLE_OBJ";
        public const string ENABLE_OBJ = "ENABLE_OBJ";
        public const string SET_PARAMS = "SET_PARAMS";

        /// <summary>
        /// Each SETUP_X has a matching SETUP_DELX for removal, and a handler that supports one
        /// normally has to handle both.
        /// </summary>
        public const string SETUP_TIMEZONE = "SETUP_TIMEZONE"; //Установлен часовой пояс
        public const string SETUP_DELTIMEZONE = "SETUP_DELTIMEZONE"; //Удалён часовой пояс
        public const string SETUP_HOLIDAY = "SETUP_HOLIDAY"; //Установлен праздничный день
        public const string SETUP_LEVEL = "SETUP_LEVEL"; //Установлен уровень доступа
        public const string SETUP_DELLEVEL = "SETUP_DELLEVEL"; //Удалён уровень доступа
        public const string SETUP_PERSON = "SETUP_PERSON";  //Внесены данные в базу
        public const string SETUP_DELPERSON = "SETUP_DELPERSON"; //Удалены данные из базы
        public const string SETUP_DELHOLIDAY = "SETUP_DELHOLIDAY"; //Удалён праздничный день
        public const string SETUP_DEPARTMENT = "SETUP_DEPARTMENT"; //Установлено подразделение
        public const string SETUP_DELDEPARTMENT = "SETUP_DELDEPARTMENT"; //Удалено подразделение

        /// <summary>
        /// According to its marker, the card-code pair applies only to CommonAM.
        /// </summary>
        public const string SETUP_CII = "SETUP_CII"; // Установлен код карты +_CommonAM only_+
        public const string SETUP_DELCII = "SETUP_DELCII"; // Удален код карты +_CommonAM only_+

        // DataAccessManager, VisitorManager
        public const string USER_REMOVED = "USER_REMOVED";
        
        // VisitorManager
        public const string PERSON_CHANGE_AREA = "PERSON_CHANGE_AREA";
    }
}
