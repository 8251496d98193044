namespace QuadeDor.lenelog_run.Properties {
    internal class Resources {
        private static global::System.Resources.ResourceManager resourceMan;
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (resourceMan == null)
                    resourceMan = new global::System.Resources.ResourceManager("QuadeDor.lenelog_run.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }
        internal static global::System.Globalization.CultureInfo Culture { get; set; }
        internal static string NoParametersError => ResourceManager.GetString("NoParametersError", Culture);
        internal static string ErrorCaption => ResourceManager.GetString("ErrorCaption", Culture);
        internal static string LoggerCaption => ResourceManager.GetString("LoggerCaption", Culture);
        internal static global::System.Drawing.Icon notifyIcon => (global::System.Drawing.Icon)ResourceManager.GetObject("notifyIcon", Culture);
        internal static byte[] EventsDefinitionsCache => (byte[])ResourceManager.GetObject("EventsDefinitionsCache", Culture);
    }
}
