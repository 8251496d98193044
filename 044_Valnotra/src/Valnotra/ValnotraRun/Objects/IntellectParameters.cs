/*
 * Groups parameter-name strings as nested static classes by the kind of object they belong to, so
 * callers write names such as IntellectParameters.U700.IP. The values are only text keys, and
 * nothing in this file reads or checks them. Every value starts with an underscore except those in
 * Person.
 */
namespace Valnotra.ValnotraRun.Objects
{
    internal static class IntellectParameters
    {
        /// <summary>
        /// Two names that differ only in their final digit, 0 or 1.
        /// </summary>
        internal static class Acp
        {
            internal const string ZONE_SIDE0 = "_zone_side0";
            internal const string ZONE_SIDE1 = "_zone_side1";
        }

        internal static class Common
        {
            internal const string LOCATION = "_location";
        }

        internal static class Elevator
        {
            internal const string COUNT_FLOORS = "_count_floors";
            internal const string MIN_FLOOR = "_min_floor";
        }

        internal static class Floor
        {
            internal const string NUMBER = "_number";
        }

        /// <summary>
        /// These three values have no leading underscore, unlike every other group here.
        /// </summary>
        internal static class Person
        {
            internal const string VALNOTRA_CODE = "valnotra_code";
            internal const string LIFT_HANDICAPPED = "lift_handicapped";
            internal const string LIFT_DEFAULT_FLOOR = "lift_default_floor";
        }

        internal static class Reader
        {
            internal const string SIDE = "_side";
            internal const string REQUEST_OPERATOR = "_request_operator";
        }

        /// <summary>
        /// Settings names for the top-level object type, as distinct from the per-unit names in
        /// U700.
        /// </summary>
        internal static class Valnotra
        {
            internal const string PORT = "_port";
            internal const string ENCRYPTION_KEY = "_encryption_key";
            internal const string CARD_LENGTH = "_card_length";
            internal const string FACILITY_LENGTH = "_facility_length";
            internal const string LEVEL_DYNAMIC = "_level_dynamic";
            internal const string DETECT_NEW_CONTR = "_detect_new_contr";
            internal const string PROCESS_MAX_TIME = "_process_max_time";
        }

        /// <summary>
        /// Ten names, the largest group; several share the LOC_APB or GLOB_APB prefix.
        /// </summary>
        internal static class U700
        {
            internal const string IP = "_ip";
            internal const string SUPPORT_PIN = "_support_pin";
            internal const string LOC_APB_BEH = "_loc_apb_beh";
            internal const string LOC_APB_REUSE_ID_TIME = "_loc_apb_reuse_id_time";
            internal const string GLOB_APB_ENABLE = "_glob_apb_enable";
            internal const string GLOB_APB_TIMESTAMP = "_glob_apb_timestamp";
            internal const string GLOB_APB_CONN_TIMEOUT = "_glob_apb_conn_timeout";
            internal const string GLOB_APB_CALL_TIMEOUT = "_glob_apb_call_timeout";
            internal const string ELEVATOR = "_elevator";
            internal const string GENERATE_USER_UPDATE_EVENTS = "_generate_user_update_events";
        }

        internal static class Zone
        {
            internal const string FLAGS = "_flags";
            internal const string REGION_ID = "_region_id";
        }
    }
}
