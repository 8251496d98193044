/*
 * Event names used as message actions. IntrepidProcessor picks the ALARM, FAILURE or ACTIVE name
 * when its status bit is set, and the NORM or INACTIVE name when the bit is clear.
 */
namespace QuadeDor.run
{
    /// <summary>
    /// Стандартные имена событий
    /// </summary>
    abstract class IntrepidEvents
    {
        public const string DiscoverStatus = "DISCOVER_STATUS";
        public const string ParseError = "PARSE_ERROR";

        public const string ACableAlarm = "CABLE_A_ALARM";
        public const string ACableNorm = "CABLE_A_NORM";

        public const string BCableAlarm = "CABLE_B_ALARM";
        public const string BCableNorm = "CABLE_B_NORM";

        public const string TamperAlarm = "TAMPER_ALARM";
        public const string TamperNorm = "TAMPER_NORM";

        public const string MTPInternalFailure = "MTP_FAILURE";
        public const string MTPNorm = "MTP_NORM";

        public const string InstToolActive = "TOOL_ACTIVE";
        public const string InstToolInactive = "TOOL_INACTIVE";

        /// <summary>
        /// Sent through IntrepidProcessor.SendLinkStatus when polling loses or regains the device.
        /// </summary>
        public const string LinkLost = "LINK_LOST";
        public const string LinkOk = "LINK_OK";

        public const string CellsStatus = "CELLS_STATUS";

    }
}
