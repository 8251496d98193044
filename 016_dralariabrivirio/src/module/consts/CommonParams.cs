/*
 * Defines parameter keys as compile-time string constants shared by callers; most values are
 * lower-case with underscores, while ACR stays upper-case, so each must be used exactly as
 * written.
 */
namespace dralaria.brivirio.module.consts;

internal static class CommonParams
{
    internal const string DRIVER_TYPE = "driver";
    internal const string UID = "uid";
    internal const string PARENT_UID = "parent_uid";
    internal const string STATES_TO_ADD = "states_to_add";
    internal const string STATES_TO_REMOVE = "states_to_remove";
    internal const string ACR = "ACR";
    internal const string UNIT_TYPE = "unit_type";
    /// <summary>
    /// The key is name, not unit_name, despite the constant's own name.
    /// </summary>
    internal const string UNIT_NAME = "name";
    internal const string ACS_DYNAMIC = "acs_dynamic";
    internal const string CARD_FORMAT = "card_format";
    internal const string LOCAL_DATE = "local_date";
    internal const string LOCAL_TIME = "local_time";
    internal const string SOURCE_GUID = "source_guid";
    internal const string PERSON_EXIST = "person_exist";
}
