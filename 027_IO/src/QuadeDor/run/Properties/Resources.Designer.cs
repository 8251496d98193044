namespace QuadeDor.run.Properties
{
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new global::System.Resources.ResourceManager("QuadeDor.run.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        /// <summary>Looks up a localized string similar to Error: {0}.</summary>
        internal static string ErrorCaption => ResourceManager.GetString("ErrorCaption");
        internal static string NoParametersError => ResourceManager.GetString("NoParametersError");
        internal static string LoggerCaption => ResourceManager.GetString("LoggerCaption");
        internal static global::System.Drawing.Icon notifyIcon => (global::System.Drawing.Icon)ResourceManager.GetObject("notifyIcon");
    }
}
