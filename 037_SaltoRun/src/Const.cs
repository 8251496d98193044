/*
 * Holds constants shared by the program: anti-passback mode numbers, date formats, and indexed
 * parameter-name templates for incoming messages. It also holds event name strings, the registry
 * location and debug value name, and the type names given to SALTO objects. The templates
 * containing {0} are filled by string.Format with an index, so TIME_ZONE_1 with 3 gives
 * "tz3_time1" and ENCODER_ID with 2 gives "encoder.2".
 */
namespace Salto.Run
{
    static class APBValues
    {
        internal const int NOT_USED = 0;
        internal const int INWARDS = 1;
        internal const int OUTWARDS = 2;
    }

    public static class InMsgFormats
    {
        /// <summary>
        /// Dates use a four-digit year, while HOLIDAY_FROM_INTELLECT below uses a two-digit year,
        /// so the two formats are not interchangeable when parsing.
        /// </summary>
        public const string DATE_FROM_INTELLECT = "dd.MM.yyyy";
        internal const string HOLIDAY_FROM_INTELLECT = "dd.MM.yy";
        public const string HOLIDAY_PARAM = "day{0}";
        public const string TIME_ZONE_1 = "tz{0}_time1";
        public const string TIME_ZONE_2 = "tz{0}_time2";
        public const string TIME_ZONE_DAYS = "tz{0}_days";
        public const string ENCODER_ID = "encoder.{0}";
    }

    public static class IntellectEvents
    {
        internal const string SEND_CFG = "SEND_CFG";
        internal const string CFG_WRITE_DONE = "CFG_WRITE_DONE";
        internal const string CFG_WRITE_FAILED = "CFG_WRITE_FAILED";
        internal const string CFG_WRITE_BROKEN = "CFG_WRITE_BROKEN";
        internal const string CFG_BREAK_WRITE = "BREAK_CFG";
        internal const string SERVER_ERROR = "SERVER_ERROR";
        internal const string CFG_READ_TREE = "READ_TREE";
        internal const string REAL_SETUP_PERSON = "REAL_SETUP_PERSON";
        internal const string REAL_DEL_PERSON = "REAL_DEL_PERSON";
        internal const string ASSIGN_KEY = "ASSIGN_KEY";
        internal const string CANCEL_KEY = "CANCEL_KEY";
        internal const string UPDATE_KEY = "UPDATE_KEY";
        internal const string RECONNECT = "RECONNECT";
        internal const string OPEN = "OPEN";
        internal const string EMERGENCY_OPEN = "EMERGENCY_OPEN";
        internal const string EMERGENCY_CLOSE = "EMERGENCY_CLOSE";
        internal const string EMERGENCY_OFF = "EMERGENCY_OFF";
        internal const string READ_DB = "READ_DB";
    }

    public static class RegistryConst
    {
        /// <summary>
        /// Same path as IntellectRegistry.REG_INTELLECT_PATH; changing one without the other makes
        /// the two readers look at different keys.
        /// </summary>
        public const string INTELLECT_PATH = @"HKEY_LOCAL_MACHINE\Software\ITV\Intellect";
        public const string DEBUG_KEY = "Debug";
    }

    public static class SaltoObjects
    {
        public const string ROOT = "SALTO";
        /// <summary>
        /// SaltoZone writes this value as the type of every door member it lists, and uses ZONE as
        /// its own type.
        /// </summary>
        public const string DOOR = "SALTO_DOOR";
        public const string ENCODER = "SALTO_ENCODER";
        public const string ZONE = "SALTO_ZONE";
    }
}

namespace Salto.Run
{
    public static class ParamForObject
    {
        /// <summary>Format of the audit-trail mark kept in the root's "last_audit_trail".</summary>
        public const string LAST_AUDIT_TRAIL_FORMAT = "dd-MM-yyyy HH:mm:ss";
    }
}
