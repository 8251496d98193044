namespace QuadeDor.intrepid3_run.Properties
{
    internal sealed class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        private static Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default { get { return defaultInstance; } }

        [global::System.Configuration.ApplicationScopedSetting, global::System.Configuration.DefaultSettingValue("True")]
        public bool NotifySegmentArm { get { return (bool)this["NotifySegmentArm"]; } }

        [global::System.Configuration.ApplicationScopedSetting, global::System.Configuration.DefaultSettingValue("True")]
        public bool NotifySegmentDisarm { get { return (bool)this["NotifySegmentDisarm"]; } }
    }
}
