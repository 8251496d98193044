/*
 * Holds the string identifiers of device types: a root name and one per kind of device. These
 * cover badge types, panels, areas, alarm panels with their inputs and outputs, readers with two
 * numbered inputs and two numbered outputs, intrusion areas and zones, ONBRELAY and OFFBRELAY,
 * logical devices and sub-devices, and elevator terminals.
 */
namespace QuadeDor
{
    static class LNLDevices
    {
        /// <summary>
        /// Every other LENELOG constant here is this value plus an underscore and a suffix.
        /// StartsWith(ROOT + "_") therefore matches all of them but not ROOT itself, while
        /// StartsWith(ROOT) also matches ROOT.
        /// </summary>
        internal const string ROOT = "LENELOG";
        internal const string BADGE_TYPE = "LENELOG_BADGE_TYPE";
        internal const string PANEL = "LENELOG_PANEL";
        internal const string AREA = "LENELOG_AREA";
        internal const string ALARM_PANEL = "LENELOG_ALARM_PANEL";
        internal const string ALARM_INPUT = "LENELOG_ALARM_INPUT";
        internal const string ALARM_OUTPUT = "LENELOG_ALARM_OUTPUT";
        internal const string READER = "LENELOG_READER";
        internal const string READER_INPUT1 = "LENELOG_READER_INPUT1";
        internal const string READER_INPUT2 = "LENELOG_READER_INPUT2";
        internal const string READER_OUTPUT1 = "LENELOG_READER_OUTPUT1";
        internal const string READER_OUTPUT2 = "LENELOG_READER_OUTPUT2";
        internal const string INTR_AREA = "LENELOG_INTR_AREA";
        internal const string INTR_ZONE = "LENELOG_INTR_ZONE";
        internal const string ONBRELAY = "LENELOG_ONBRELAY";
        internal const string OFFBRELAY = "LENELOG_OFFBRELAY";
        internal const string LOGICAL_DEVICE = "LENELOG_LOGICAL_DEVICE";
        internal const string LOGICAL_SUB_DEVICE = "LENELOG_LOGICAL_SUB_DEVICE";
        internal const string ELEVATOR_TERMINAL = "LENELOG_ELEVATOR_TERMINAL";

        /// <summary>
        /// Uses the ELREVEX prefix instead of LENELOG, so code matching on the LENELOG prefix will
        /// not include it.
        /// </summary>
        internal const string BADGE = "ELREVEX_BADGE";
    }
}
