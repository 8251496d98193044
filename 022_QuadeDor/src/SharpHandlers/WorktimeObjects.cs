namespace SharpHandlers
{
    /// <summary>
    /// Object type names for work time: periods, schedules, schemes, documents and holidays.
    /// </summary>
    public static class WorktimeObjects
    {
        public const string WORK_PERIOD = "WORK_PERIOD";
        /// <summary>
        /// These values, "INTERVAL" and "REGION", are the same strings as CommonObjects.INTERVAL
        /// and REGION, so the type string alone cannot tell the two apart.
        /// </summary>
        public const string WORK_PERIOD_INTERVAL = "INTERVAL";
        public const string WORK_SCHEDULE = "WORK_SCHEDULE";
        public const string WORK_SCHEDULE_REGION = "REGION";
        public const string WORK_SCHEME = "WORK_SCHEME";
        public const string WORK_SCHEME_PERIOD = "PERIOD";
        public const string WORK_DOCUMENT = "DOCUMENT";
        public const string WORK_HOLIDAY = "WORK_HOLIDAY";
        public const string DEPARTMENT_WT = "DEPARTMENT_WT";
        public const string PERSON_DOCS = "PERSON_DOCS";
    }
}
