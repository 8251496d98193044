/*
 * Names reactions as string constants: object create, update and delete, device state and
 * configuration writes, and card reading.
 */
namespace SharpHandlers {
    /// <summary>
    /// Common Reactions for all Core
    /// </summary>
    public static class CommonReactions {
        // Db reactions
        public const string CREATE_OBJECT = "CREATE_OBJECT";
        public const string UPDATE_OBJECT = "UPDATE_OBJECT";
        public const string DELETE_OBJECT = "DELETE_OBJECT";

        // Device reactions
        public const string SET_STATE = "SET_STATE";
        public const string SET_STATES = "SET_STATES";
        public const string IS_USER_REMOVED = "IS_USER_REMOVED";
        public const string WRITE_CFG = "WRITE_CFG";

        // Card reactions
        public const string BEGIN_READ_CARD = "BEGIN_READ_CARD";
        /// <summary>
        /// BEGIN_READ_CARD and END_READ_CARD are separate names for the two ends of card reading.
        /// </summary>
        public const string END_READ_CARD = "END_READ_CARD";
    }
}
