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

        private static string get(string name) { return ResourceManager.GetString(name, Culture); }

        internal static global::System.Drawing.Icon TortaVikIcon { get { return (global::System.Drawing.Icon)ResourceManager.GetObject("TortaVikIcon", Culture); } }
        internal static string NoParametersError { get { return get("NoParametersError"); } }
        internal static string ErrorCaption { get { return get("ErrorCaption"); } }
        internal static string ErrorInvalidCredentials { get { return get("ErrorInvalidCredentials"); } }
        internal static string WaitTaskFmt { get { return get("WaitTaskFmt"); } }
        internal static string StartedTaskFmt { get { return get("StartedTaskFmt"); } }
        internal static string SuccessTaskFmt { get { return get("SuccessTaskFmt"); } }
        internal static string ErrorTaskFmt { get { return get("ErrorTaskFmt"); } }
        internal static string AccessGroupAlwaysName { get { return get("AccessGroupAlwaysName"); } }
        internal static string AccessGroupNeverName { get { return get("AccessGroupNeverName"); } }
        internal static string ScheduleAlwaysName { get { return get("ScheduleAlwaysName"); } }
        internal static string ScheduleNeverName { get { return get("ScheduleNeverName"); } }
        internal static string DepartmentAccessLevelNameFmt { get { return get("DepartmentAccessLevelNameFmt"); } }
        internal static string PersonalAccessLevelNameFmt { get { return get("PersonalAccessLevelNameFmt"); } }
        internal static string ErrorAccessGroupImportDoorMissingFmt { get { return get("ErrorAccessGroupImportDoorMissingFmt"); } }
        internal static string ErrorAccessGroupImportNameConflictFmt { get { return get("ErrorAccessGroupImportNameConflictFmt"); } }
        internal static string ErrorAccessGroupImportScheduleMissingFmt { get { return get("ErrorAccessGroupImportScheduleMissingFmt"); } }
        internal static string ErrorAccessLevelWriteFmt { get { return get("ErrorAccessLevelWriteFmt"); } }
        internal static string ErrorDepartmentImportNameConflictFmt { get { return get("ErrorDepartmentImportNameConflictFmt"); } }
        internal static string ErrorDepartmentWriteFmt { get { return get("ErrorDepartmentWriteFmt"); } }
        internal static string ErrorEmployeeCardWriteFmt { get { return get("ErrorEmployeeCardWriteFmt"); } }
        internal static string ErrorEmployeeWriteFmt { get { return get("ErrorEmployeeWriteFmt"); } }
        internal static string ErrorScheduleImportNameConflictFmt { get { return get("ErrorScheduleImportNameConflictFmt"); } }
        internal static string ErrorTimezoneWriteFmt { get { return get("ErrorTimezoneWriteFmt"); } }
    }
}
