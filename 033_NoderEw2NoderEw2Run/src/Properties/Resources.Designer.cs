namespace NoderEw2.NoderEw2Run.Properties
{
    using System.Globalization;
    using System.Resources;

    internal static class Resources
    {
        internal static ResourceManager ResourceManager { get; } = new ResourceManager("NoderEw2.NoderEw2Run.Properties.Resources", typeof(Resources).Assembly);

        internal static CultureInfo Culture { get; set; }

        internal static string AccessInEventCode1 => ResourceManager.GetString("AccessInEventCode1", Culture);
        internal static string AccessInEventCode10 => ResourceManager.GetString("AccessInEventCode10", Culture);
        internal static string AccessInEventCode11 => ResourceManager.GetString("AccessInEventCode11", Culture);
        internal static string AccessInEventCode12 => ResourceManager.GetString("AccessInEventCode12", Culture);
        internal static string AccessInEventCode2 => ResourceManager.GetString("AccessInEventCode2", Culture);
        internal static string AccessInEventCode254 => ResourceManager.GetString("AccessInEventCode254", Culture);
        internal static string AccessInEventCode5 => ResourceManager.GetString("AccessInEventCode5", Culture);
        internal static string AccessInEventCode6 => ResourceManager.GetString("AccessInEventCode6", Culture);
        internal static string AccessInEventCode9 => ResourceManager.GetString("AccessInEventCode9", Culture);
        internal static string AccessLevelUpdate => ResourceManager.GetString("AccessLevelUpdate", Culture);
        internal static string AccountsRewritten => ResourceManager.GetString("AccountsRewritten", Culture);
        internal static string FailCreatePerson => ResourceManager.GetString("FailCreatePerson", Culture);
        internal static string FailRemovePerson => ResourceManager.GetString("FailRemovePerson", Culture);
        internal static string FailUpdatePerson => ResourceManager.GetString("FailUpdatePerson", Culture);
        internal static string FailedSendAccounts => ResourceManager.GetString("FailedSendAccounts", Culture);
        internal static string HolidaySupport => ResourceManager.GetString("HolidaySupport", Culture);
        internal static string IndexesUpdateError => ResourceManager.GetString("IndexesUpdateError", Culture);
        internal static string IndexesUpdated => ResourceManager.GetString("IndexesUpdated", Culture);
        internal static string OverwriteAccounts => ResourceManager.GetString("OverwriteAccounts", Culture);
        internal static string PersonCreate => ResourceManager.GetString("PersonCreate", Culture);
        internal static string PersonRemove => ResourceManager.GetString("PersonRemove", Culture);
        internal static string PersonUpdate => ResourceManager.GetString("PersonUpdate", Culture);
        internal static string TimeZoneUpdated => ResourceManager.GetString("TimeZoneUpdated", Culture);
    }
}
