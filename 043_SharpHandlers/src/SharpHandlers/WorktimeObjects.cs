namespace SharpHandlers {
    /// <summary>
    /// Объекты рабочего времени
    /// </summary>
    public static class WorktimeObjects {
        // Объекты
        public const string WORK_PERIOD = "WORK_PERIOD";
        // Интервал
        public const string WORK_PERIOD_INTERVAL = "INTERVAL";
        // Рабочий график
        public const string WORK_SCHEDULE = "WORK_SCHEDULE";
        // Дополнительные регионы
        public const string WORK_SCHEDULE_REGION = "REGION";
        // Схема работы
        public const string WORK_SCHEME = "WORK_SCHEME";
        // Период времени в схеме работы
        public const string WORK_SCHEME_PERIOD = "PERIOD";
        // Учет посещений
        public const string WORK_DOCUMENT = "DOCUMENT";
        // Праздники
        public const string WORK_HOLIDAY = "WORK_HOLIDAY";
        // Подразделения
        public const string DEPARTMENT_WT = "DEPARTMENT_WT";
        // Документы на пересечение зон
        public const string PERSON_DOCS = "PERSON_DOCS";
    }
}
