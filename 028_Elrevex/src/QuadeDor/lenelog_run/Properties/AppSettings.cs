/*
 * Exposes one user-scoped boolean setting, UpdateStatusOnStratup, which defaults to False, through
 * a single synchronized Default instance.
 */
namespace QuadeDor.lenelog_run.Properties {
    internal sealed class AppSettings : global::System.Configuration.ApplicationSettingsBase {
        internal static AppSettings Default { get; } = (AppSettings)Synchronized(new AppSettings());
        [global::System.Configuration.UserScopedSetting, global::System.Configuration.DefaultSettingValue("False")]
        public bool UpdateStatusOnStratup => (bool)this["UpdateStatusOnStratup"];
    }
}
