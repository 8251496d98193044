/*
 * String constants used as shared names for object types, reactions and the special time-zone and
 * access-level ids. Every member is a const, so its value is copied into each assembly that uses
 * it; changing a value takes effect there only after that assembly is recompiled.
 */
namespace SharpHandlers
{
    /// <summary>
    /// Object type names. TIMEZONE and TIME_ZONE are separate constants with different strings, so
    /// they never match each other in a string comparison.
    /// </summary>
    public static class CommonObjects
    {
        public const string CORE = "CORE";
        public const string SLAVE = "SLAVE";
        public const string DISPLAY = "DISPLAY";
        public const string MAIN = "MAIN";

        public const string ACCESS_LEVEL = "LEVEL";
        public const string PERSON = "PERSON";
        public const string DEPARTMENT = "DEPARTMENT";
        public const string MAP = "MAP";

        public const string TIMEZONE = "TIMEZONE";
        public const string HOLIDAY = "HOLIDAY";
        
        public const string TIME_ZONE = "TIME_ZONE";
        public const string READER = "READER";
        public const string INTERVAL = "INTERVAL";
        public const string ZONE = "ZONE";
        public const string REGION ="REGION";
    }

    /// <summary>
    /// Reaction names: create, update and delete an object, set one or several states, and start or
    /// end a card read.
    /// </summary>
    public static class CommonReactions
    {
        public const string CREATE_OBJECT = "CREATE_OBJECT";
        public const string UPDATE_OBJECT = "UPDATE_OBJECT";
        public const string DELETE_OBJECT = "DELETE_OBJECT";
        public const string SET_STATE = "SET_STATE";
        public const string SET_STATES = "SET_STATES";

        public const string IS_USER_REMOVED = "IS_USER_REMOVED";

        public const string WRITE_CFG = "WRITE_CFG";

        public const string BEGIN_READ_CARD = "BEGIN_READ_CARD";
        public const string END_READ_CARD = "END_READ_CARD";
    }

    public static class Consts
    {
        /// <summary>
        /// The time-zone and access-level ids share the same two strings, so only the context tells
        /// which kind of id a value is.
        /// </summary>
        public const string ALWAYS_TIME_ZONE_ID = "*";
        public const string NEVER_TIME_ZONE_ID = "-";
        public const string ALWAYS_ACCESS_LEVEL_ID = "*";
        public const string NEVER_ACCESS_LEVEL_ID = "-";
    }
}
