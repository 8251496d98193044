namespace SharpHandlers {
    /// <summary>
    /// Константы
    /// </summary>
    public static class Consts {
        // Specific time zones
        public const string ALWAYS_TIME_ZONE_ID = "*";
        /// <summary>
        /// The same "*" and "-" markers are used both for time zones and access levels, so a caller
        /// must know which kind of id it is holding.
        /// </summary>
        public const string NEVER_TIME_ZONE_ID = "-";

        // Specific levels
        public const string ALWAYS_ACCESS_LEVEL_ID = "*";
        /// <summary>
        /// "*" means always allowed and "-" never; real level ids must not use these strings.
        /// </summary>
        public const string NEVER_ACCESS_LEVEL_ID = "-";
    }

    /// <summary>Object states a driver sets on the core (SET_STATE).</summary>
    public static class IntellectStates {
        public const string Normal = "NORMAL";
        public const string Unknown = "UNKNOWN";
    }
}
