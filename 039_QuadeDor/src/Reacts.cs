/*
 * Holds reaction name strings. Most values equal their constant's name, but NORM_AP, LOCK_AP and
 * UNLOCK_AP drop the _AP suffix.
 */
namespace QuadeDor
{
    abstract class Reacts
    {
        public const string OP_ACCESS = @"OP_ACCESS";
        public const string OP_DENIED = @"OP_DENIED";

        public const string WRITE_SPR = @"WRITE_SPR";
        public const string SYNC_TREE = @"SYNC_TREE";
        public const string REGISTER = @"REGISTER";
        public const string NORM_AP = @"NORM";
        public const string LOCK_AP = @"LOCK";
        public const string UNLOCK_AP = @"UNLOCK";
        public const string RESET = @"RESET";
        public const string PROCESS_ALARM = @"PROCESS_ALARM";
        public const string OPEN_IN = @"OPEN_IN";
        public const string OPEN_OUT = @"OPEN_OUT";
        /// <summary>
        /// The same strings as Events.OUTPUT_ON/OFF and States.ON/OFF.
        /// </summary>
        public const string ON = @"ON";
        public const string OFF = @"OFF";
        internal const string CHECK_AUTO_EXIST = "CHECK_AUTO_EXIST";
        internal const string USE_TABNUM_FIELD = "USE_TABNUM_FIELD";
        internal const string SEND_CMND_WRITE = "SEND_CMND_WRITE";
    }
}
