/*
 * Holds the event name strings in three groups, for AP events, general events and output events.
 * Each value is the constant's name with any AP_ or OUTPUT_ prefix removed, so AP_FIRE_BEGIN is
 * "FIRE_BEGIN" and OUTPUT_ON is "ON".
 */
namespace QuadeDor
{
    /// <summary>
    /// Declared abstract, so it cannot be instantiated directly; its members are read as
    /// Events.NAME.
    /// </summary>
    abstract class Events
    {
        // sphinx AP events
        public const string AP_CRACK_DOOR = @"CRACK_DOOR";
        public const string AP_ACCESS_ADUNLOCK = @"ACCESS_ADUNLOCK";
        /// <summary>
        /// Has the same value "OPEN_IN" as Reacts.OPEN_IN, so the string alone does not show which
        /// set it came from.
        /// </summary>
        public const string AP_OPEN_IN = @"OPEN_IN";
        public const string AP_ACCESS_OPENDOOR = @"ACCESS_OPENDOOR";
        public const string AP_ACCESS_CAR = @"ACCESS_CAR";
        public const string AP_FIRE_BEGIN = @"FIRE_BEGIN";
        public const string AP_FIRE_END = @"FIRE_END";
        public const string AP_BOX_OPENED = @"BOX_OPENED";
        public const string AP_BOX_CLOSED = @"BOX_CLOSED";
        public const string AP_CLOSING_GATE = @"CLOSING_GATE";
        public const string AP_OPENING_GATE = @"OPENING_GATE";
        public const string AP_MOVING_GATE = @"MOVING_GATE";
        public const string AP_DOOR_HELD = @"DOOR_HELD";
        public const string AP_DOOR_NOT_HELD = @"DOOR_NOT_HELD";
        /// <summary>
        /// These three values match States.NORMAL, States.LOCKED and States.UNLOCKED character for
        /// character.
        /// </summary>
        public const string AP_NORMAL = @"NORMAL";
        public const string AP_LOCKED = @"LOCKED";
        public const string AP_UNLOCKED = @"UNLOCKED";
        public const string AP_ACCESS_DENIED = @"ACCESS_DENIED";
        public const string AP_REG_NOT_COMPLETED = @"REG_NOT_COMPLETED";
        public const string AP_POWER_LINE = @"POWER_LINE";
        public const string AP_POWER_ACCU = @"POWER_ACCU";
        // sphinx general events
        public const string CAM_DETECT = @"CAM_DETECT";
        public const string PASS_ABORTED = @"PASS_ABORTED";
        public const string OP_END = @"OP_END";
        public const string LINK_SET = @"LINK_SET";
        public const string LINK_LOST = @"LINK_LOST";
        public const string OP_REQUEST_IN = @"OP_REQUEST_IN";
        public const string OP_REQUEST_OUT = @"OP_REQUEST_OUT";
        public const string SYSTEM_MESSAGE = @"SYSTEM_MESSAGE";
        // sphinx output events
        public const string OUTPUT_ON = @"ON";
        public const string OUTPUT_OFF = @"OFF";
        /// <summary>
        /// From here on the constants are internal and visible only within the assembly. The
        /// regular literal on CHECK holds the same value a verbatim one would, since it has no
        /// escapes.
        /// </summary>
        internal const string CHECK = "CHECK";
        internal const string GET_EXPARAM = @"GET_EXPARAM";
        internal const string GET_ALL_EXT_PARAMS = @"GET_ALL_EXT_PARAMS";
        internal const string ALCO_DONE = @"ALCO_DONE";
        internal const string CHECK_AUTO_ERROR = @"CHECK_AUTO_ERROR";
        internal const string AUTO_EXISTS = @"AUTO_EXISTS";
        internal const string AUTO_NOT_EXIST = @"AUTO_NOT_EXIST";
    }
}
