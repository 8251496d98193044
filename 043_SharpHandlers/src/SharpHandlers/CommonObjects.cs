/*
 * Names object types as string constants grouped by use: top-level objects, a main object, and
 * time zone and access control objects.
 */
namespace SharpHandlers {

    /// <summary>
    /// Common Objects for all Core
    /// </summary>
    public static class CommonObjects {
        // High level objects
        public const string CORE = "CORE";
        public const string SLAVE = "SLAVE";
        public const string DISPLAY = "DISPLAY";
        // ApsCore objects
        public const string MAIN = "MAIN";
        // Timezone objects
        public const string ACCESS_LEVEL = "LEVEL";
        public const string PERSON = "PERSON";
        public const string DEPARTMENT = "DEPARTMENT";
        public const string MAP = "MAP";
        public const string TIMEZONE = "TIMEZONE";
        public const string HOLIDAY = "HOLIDAY";
        /// <summary>
        /// TIME_ZONE and TIMEZONE hold two different strings, so the two names are not
        /// interchangeable.
        /// </summary>
        public const string TIME_ZONE = "TIME_ZONE";
        public const string READER = "READER";
        public const string INTERVAL = "INTERVAL";

        public const string ZONE = "ZONE";
        public const string REGION = "REGION";
    }
}
