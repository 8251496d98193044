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

        internal static global::System.Globalization.CultureInfo Culture { get; set; }

        internal static global::System.Drawing.Icon notifyIcon
        {
            get { return (global::System.Drawing.Icon)ResourceManager.GetObject("notifyIcon", Culture); }
        }

        internal static string NoParametersError { get { return ResourceManager.GetString("NoParametersError", Culture); } }
        internal static string ErrorCaption { get { return ResourceManager.GetString("ErrorCaption", Culture); } }
        internal static string LoggerCaption { get { return ResourceManager.GetString("LoggerCaption", Culture); } }
        internal static string CrcInvalOutLength { get { return ResourceManager.GetString("CrcInvalOutLength", Culture); } }
        internal static string BadCrc { get { return ResourceManager.GetString("BadCrc", Culture); } }
        internal static string CrcInvalInLength { get { return ResourceManager.GetString("CrcInvalInLength", Culture); } }
    }
}
