/*
 * Holds command and event name strings: one event under ValnotraEvents, and command names under
 * IntellectReacts grouped by the object kind they address.
 */
namespace Valnotra.ValnotraRun.Objects
{
    /// <summary>
    /// Kept apart from IntellectReacts; its single value names a newly detected controller event.
    /// </summary>
    internal static class ValnotraEvents
    {
        internal const string NEW_CONTROLLER = "NEW_CONTROLLER";
    }


    /// <summary>
    /// Every constant's value is the same text as its name, so the identifier and the string that
    /// is sent can be matched directly.
    /// </summary>
    internal static class IntellectReacts
    {
        /// <summary>
        /// The Acp and Reader groups share the name UNLOCK_ONCE, and the U700 and Valnotra groups
        /// share UPDATE_PERSONS. The group name selects the target.
        /// </summary>
        internal static class Acp
        {
            internal const string UNLOCK_ONCE = "UNLOCK_ONCE";
            internal const string IDLE = "IDLE";
            internal const string STABLE_UNLOCKED = "STABLE_UNLOCKED";
            internal const string STABLE_LOCKED = "STABLE_LOCKED";
        }

        internal static class Reader
        {
            internal const string UNLOCK_ONCE = "UNLOCK_ONCE";
            internal const string WRITE_ABSENT_PERSON = "WRITE_ABSENT_PERSON";
        }

        /// <summary>
        /// Commands for a U700 unit; UPDATE_PERSONS also appears under Valnotra with the same text.
        /// </summary>
        internal static class U700
        {
            internal const string CLEAN_APB_DB = "CLEAN_APB_DB";
            internal const string SYNC = "SYNC";
            internal const string UPDATE_PERSONS = "UPDATE_PERSONS";
        }

        internal static class Valnotra
        {
            internal const string SEND_SETTINGS = "SEND_SETTINGS";
            internal const string SEND_ACCOUNTS_INFORMATION = "SEND_ACCOUNTS_INFORMATION";
            internal const string SET_DATE_TIME = "SET_DATE_TIME";
            internal const string UPDATE_PERSONS = "UPDATE_PERSONS";
        }
    }
}
