using System.Configuration;

namespace ExtentionLib.Properties
{
    /// <summary>The dialog's user settings (user.config), read by name and by property.</summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        public static Settings Default { get; } = (Settings)Synchronized(new Settings());

        [UserScopedSetting, DefaultSettingValue("0")] public int KeyW { get => (int)this["KeyW"]; set => this["KeyW"] = value; }
        [UserScopedSetting, DefaultSettingValue("0")] public int KeyR { get => (int)this["KeyR"]; set => this["KeyR"] = value; }
        [UserScopedSetting, DefaultSettingValue("0")] public int KeyC { get => (int)this["KeyC"]; set => this["KeyC"] = value; }
        [UserScopedSetting, DefaultSettingValue("1")] public int SectorW { get => (int)this["SectorW"]; set => this["SectorW"] = value; }
        [UserScopedSetting, DefaultSettingValue("1")] public int SectorR { get => (int)this["SectorR"]; set => this["SectorR"] = value; }
        [UserScopedSetting, DefaultSettingValue("1")] public int SectorC { get => (int)this["SectorC"]; set => this["SectorC"] = value; }
        [UserScopedSetting, DefaultSettingValue("0")] public int BlockW { get => (int)this["BlockW"]; set => this["BlockW"] = value; }
        [UserScopedSetting, DefaultSettingValue("0")] public int BlockR { get => (int)this["BlockR"]; set => this["BlockR"] = value; }
        [UserScopedSetting, DefaultSettingValue("FFFFFFFFFFFF")] public string PasswordW { get => (string)this["PasswordW"]; set => this["PasswordW"] = value; }
        [UserScopedSetting, DefaultSettingValue("FFFFFFFFFFFF")] public string PasswordR { get => (string)this["PasswordR"]; set => this["PasswordR"] = value; }
        [UserScopedSetting, DefaultSettingValue("")] public string DataW { get => (string)this["DataW"]; set => this["DataW"] = value; }
        [UserScopedSetting, DefaultSettingValue("True")] public bool PwdWCheck { get => (bool)this["PwdWCheck"]; set => this["PwdWCheck"] = value; }
        [UserScopedSetting, DefaultSettingValue("True")] public bool PwdRCheck { get => (bool)this["PwdRCheck"]; set => this["PwdRCheck"] = value; }
    }
}
