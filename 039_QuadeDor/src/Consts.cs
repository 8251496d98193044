/*
 * Integer group and command codes that tag protocol messages; hex and decimal notation are mixed,
 * but every entry is a plain int.
 */
namespace QuadeDor
{
    // Согласно протоколу
    internal static class Consts
    {
        /// <summary>
        /// The two device groups are consecutive, 85 and 86, and sit just below the
        /// database-service codes that start at 90.
        /// </summary>
        internal const int DEVICE_STATE_GROUP = 85;
        internal const int DEVICE_QUALITY_UPDATE_GROUP = 86;

        // DB service
        internal const int GET_VAR_GROUP_REPLY = 90;
        internal const int HELLO_REPLY = 0x6A;          // 106
        internal const int LOGIN_V3_REPLY = 0x6C;  // 108, логин БУД
        internal const int DEV_EVENT_3 = 0x6D;     // 109 Новое сообщение о событиях
        internal const int DEV_EVENT_3A = 0x73;    // 115 Новое сообщение о событиях
        internal const int DB_SELECT_REPLY = 0x75;      // 117
        /// <summary>
        /// POLICY_REQUEST is out of numeric order: 0x99 is larger than the 0x86 and 0x89 codes
        /// listed after it.
        /// </summary>
        internal const int POLICY_REQUEST = 0x99;  // 153
        internal const int DB_UPDATE_REPLY = 0x86;      // 134
        internal const int SYNC_DB_REPLY = 0x89;   // 137
        internal const int LOG_STREAM_GET_LAST_ID = 228;
        internal const int LOG_STREAM_NOTI = 229;
    }
}
