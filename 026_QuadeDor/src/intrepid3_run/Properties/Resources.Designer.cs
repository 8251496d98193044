namespace QuadeDor.intrepid3_run.Properties
{
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new global::System.Resources.ResourceManager("QuadeDor.intrepid3_run.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture { get; set; }

        internal static global::System.Drawing.Icon notifyIcon { get { return (global::System.Drawing.Icon)ResourceManager.GetObject("notifyIcon", Culture); } }

        internal static string CommBufferCleaning { get { return ResourceManager.GetString("CommBufferCleaning", Culture); } }
        internal static string DeviceRebooting { get { return ResourceManager.GetString("DeviceRebooting", Culture); } }
        internal static string DeviceTime { get { return ResourceManager.GetString("DeviceTime", Culture); } }
        internal static string DevicesFounded { get { return ResourceManager.GetString("DevicesFounded", Culture); } }
        internal static string IncorrectAddress { get { return ResourceManager.GetString("IncorrectAddress", Culture); } }
        internal static string IncorrectBounds { get { return ResourceManager.GetString("IncorrectBounds", Culture); } }
        internal static string IncorrectDeviceAddress { get { return ResourceManager.GetString("IncorrectDeviceAddress", Culture); } }
        internal static string Initialized { get { return ResourceManager.GetString("Initialized", Culture); } }
        internal static string Interrupted { get { return ResourceManager.GetString("Interrupted", Culture); } }
        internal static string LoggerCaption { get { return ResourceManager.GetString("LoggerCaption", Culture); } }
        internal static string RelayStatesError { get { return ResourceManager.GetString("RelayStatesError", Culture); } }
        internal static string RtcNotSupported { get { return ResourceManager.GetString("RtcNotSupported", Culture); } }
        internal static string SearchInProgress { get { return ResourceManager.GetString("SearchInProgress", Culture); } }
        internal static string TimeApplied { get { return ResourceManager.GetString("TimeApplied", Culture); } }
        internal static string UnknownCode { get { return ResourceManager.GetString("UnknownCode", Culture); } }
        internal static string UnknownError { get { return ResourceManager.GetString("UnknownError", Culture); } }
        internal static string BadCrc { get { return ResourceManager.GetString("BadCrc", Culture); } }
        internal static string CrcInvalInLength { get { return ResourceManager.GetString("CrcInvalInLength", Culture); } }
        internal static string CrcInvalOutLength { get { return ResourceManager.GetString("CrcInvalOutLength", Culture); } }
        internal static string UnknownPollType { get { return ResourceManager.GetString("UnknownPollType", Culture); } }
        internal static string CellAlarm { get { return ResourceManager.GetString("CellAlarm", Culture); } }
        internal static string CellLongAlarm { get { return ResourceManager.GetString("CellLongAlarm", Culture); } }
        internal static string CellNorm { get { return ResourceManager.GetString("CellNorm", Culture); } }
        internal static string ExternalAlarmModeIsDisabled { get { return ResourceManager.GetString("ExternalAlarmModeIsDisabled", Culture); } }
        internal static string ExternalAlarmModeIsEnabled { get { return ResourceManager.GetString("ExternalAlarmModeIsEnabled", Culture); } }
        internal static string IncorrectLineType { get { return ResourceManager.GetString("IncorrectLineType", Culture); } }
        internal static string IncorrectSegmentBounds { get { return ResourceManager.GetString("IncorrectSegmentBounds", Culture); } }
        internal static string SegmentBoundsChanged { get { return ResourceManager.GetString("SegmentBoundsChanged", Culture); } }
        internal static string SegmentDisarming { get { return ResourceManager.GetString("SegmentDisarming", Culture); } }
        internal static string SegmentInfo { get { return ResourceManager.GetString("SegmentInfo", Culture); } }
    }
}
