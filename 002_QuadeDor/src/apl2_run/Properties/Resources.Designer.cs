namespace QuadeDor.apl2_run.Properties {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if ((resourceMan == null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("QuadeDor.apl2_run.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        internal static string AANCfgAims {
            get {
                return ResourceManager.GetString("AANCfgAims", resourceCulture);
            }
        }
        
        internal static string AANCfgAios {
            get {
                return ResourceManager.GetString("AANCfgAios", resourceCulture);
            }
        }
        
        internal static string AANCfgAPBZones {
            get {
                return ResourceManager.GetString("AANCfgAPBZones", resourceCulture);
            }
        }
        
        internal static string AANCfgCardFormats {
            get {
                return ResourceManager.GetString("AANCfgCardFormats", resourceCulture);
            }
        }
        
        internal static string AANCfgClean {
            get {
                return ResourceManager.GetString("AANCfgClean", resourceCulture);
            }
        }
        
        internal static string AANCfgIV {
            get {
                return ResourceManager.GetString("AANCfgIV", resourceCulture);
            }
        }
        
        internal static string AANCfgParams {
            get {
                return ResourceManager.GetString("AANCfgParams", resourceCulture);
            }
        }
        
        internal static string AANCfgPorts {
            get {
                return ResourceManager.GetString("AANCfgPorts", resourceCulture);
            }
        }
        
        internal static string AANCfgPredefLevels {
            get {
                return ResourceManager.GetString("AANCfgPredefLevels", resourceCulture);
            }
        }
        
        internal static string AANCfgSuccess {
            get {
                return ResourceManager.GetString("AANCfgSuccess", resourceCulture);
            }
        }
        
        internal static string AANCfgSVInputs {
            get {
                return ResourceManager.GetString("AANCfgSVInputs", resourceCulture);
            }
        }
        
        internal static string AANCfgVisLists {
            get {
                return ResourceManager.GetString("AANCfgVisLists", resourceCulture);
            }
        }
        
        internal static string AANCfgZoneGroups {
            get {
                return ResourceManager.GetString("AANCfgZoneGroups", resourceCulture);
            }
        }
        
        internal static string AANRevisionFmt {
            get {
                return ResourceManager.GetString("AANRevisionFmt", resourceCulture);
            }
        }
        
        internal static string AANSprDBCfg {
            get {
                return ResourceManager.GetString("AANSprDBCfg", resourceCulture);
            }
        }
        
        internal static string AANSprDLDLevels {
            get {
                return ResourceManager.GetString("AANSprDLDLevels", resourceCulture);
            }
        }
        
        internal static string AANSprHolidays {
            get {
                return ResourceManager.GetString("AANSprHolidays", resourceCulture);
            }
        }
        
        internal static string AANSprLevels {
            get {
                return ResourceManager.GetString("AANSprLevels", resourceCulture);
            }
        }
        
        internal static string AANSprResultOk {
            get {
                return ResourceManager.GetString("AANSprResultOk", resourceCulture);
            }
        }
        
        internal static string AANSprTimezones {
            get {
                return ResourceManager.GetString("AANSprTimezones", resourceCulture);
            }
        }
        
        internal static string AANSprUsersTotal {
            get {
                return ResourceManager.GetString("AANSprUsersTotal", resourceCulture);
            }
        }
        
        internal static string AANSwitchesFmt {
            get {
                return ResourceManager.GetString("AANSwitchesFmt", resourceCulture);
            }
        }
        
        internal static string AANUsersBegun {
            get {
                return ResourceManager.GetString("AANUsersBegun", resourceCulture);
            }
        }
        
        internal static string AANUsersFailedFmt {
            get {
                return ResourceManager.GetString("AANUsersFailedFmt", resourceCulture);
            }
        }
        
        internal static string AANUsersFmt {
            get {
                return ResourceManager.GetString("AANUsersFmt", resourceCulture);
            }
        }
        
        internal static string AANUsersPartialFmt {
            get {
                return ResourceManager.GetString("AANUsersPartialFmt", resourceCulture);
            }
        }
        
        internal static string AIMCfgCardFormats {
            get {
                return ResourceManager.GetString("AIMCfgCardFormats", resourceCulture);
            }
        }
        
        internal static string AIMCfgFailed {
            get {
                return ResourceManager.GetString("AIMCfgFailed", resourceCulture);
            }
        }
        
        internal static string AIMCfgInputs {
            get {
                return ResourceManager.GetString("AIMCfgInputs", resourceCulture);
            }
        }
        
        internal static string AIMCfgReaders {
            get {
                return ResourceManager.GetString("AIMCfgReaders", resourceCulture);
            }
        }
        
        internal static string AIMCfgRelays {
            get {
                return ResourceManager.GetString("AIMCfgRelays", resourceCulture);
            }
        }
        
        internal static string AIMCfgSuccess {
            get {
                return ResourceManager.GetString("AIMCfgSuccess", resourceCulture);
            }
        }
        
        internal static string AIMRevisionFmt {
            get {
                return ResourceManager.GetString("AIMRevisionFmt", resourceCulture);
            }
        }
        
        internal static string AIMSCSprBegun {
            get {
                return ResourceManager.GetString("AIMSCSprBegun", resourceCulture);
            }
        }
        
        internal static string AIMSCSprError {
            get {
                return ResourceManager.GetString("AIMSCSprError", resourceCulture);
            }
        }
        
        internal static string AIMSCSprFailed {
            get {
                return ResourceManager.GetString("AIMSCSprFailed", resourceCulture);
            }
        }
        
        internal static string AIMSCSprSuccess {
            get {
                return ResourceManager.GetString("AIMSCSprSuccess", resourceCulture);
            }
        }
        
        internal static string AIMUnknownDevType {
            get {
                return ResourceManager.GetString("AIMUnknownDevType", resourceCulture);
            }
        }
        
        internal static string AIMUnknownZoneType {
            get {
                return ResourceManager.GetString("AIMUnknownZoneType", resourceCulture);
            }
        }
        
        internal static string AIOInputMaskControl {
            get {
                return ResourceManager.GetString("AIOInputMaskControl", resourceCulture);
            }
        }
        
        internal static string AIOUnknownReportSubtype {
            get {
                return ResourceManager.GetString("AIOUnknownReportSubtype", resourceCulture);
            }
        }
        
        internal static string AIOUnknownZoneType {
            get {
                return ResourceManager.GetString("AIOUnknownZoneType", resourceCulture);
            }
        }
        
        internal static string CommandSuccess {
            get {
                return ResourceManager.GetString("CommandSuccess", resourceCulture);
            }
        }
        
        internal static string CoreLimited {
            get {
                return ResourceManager.GetString("CoreLimited", resourceCulture);
            }
        }
        
        internal static string CtrlAlarmsHandled {
            get {
                return ResourceManager.GetString("CtrlAlarmsHandled", resourceCulture);
            }
        }
        
        internal static string CtrlDynChange {
            get {
                return ResourceManager.GetString("CtrlDynChange", resourceCulture);
            }
        }
        
        internal static string CtrlDynLevelFail {
            get {
                return ResourceManager.GetString("CtrlDynLevelFail", resourceCulture);
            }
        }
        
        internal static string CtrlDynLevelFmt {
            get {
                return ResourceManager.GetString("CtrlDynLevelFmt", resourceCulture);
            }
        }
        
        internal static string CtrlDynRemove {
            get {
                return ResourceManager.GetString("CtrlDynRemove", resourceCulture);
            }
        }
        
        internal static string CtrlDynTzFail {
            get {
                return ResourceManager.GetString("CtrlDynTzFail", resourceCulture);
            }
        }
        
        internal static string CtrlDynTzFmt {
            get {
                return ResourceManager.GetString("CtrlDynTzFmt", resourceCulture);
            }
        }
        
        internal static string CtrlDynUserFail {
            get {
                return ResourceManager.GetString("CtrlDynUserFail", resourceCulture);
            }
        }
        
        internal static string CtrlDynUserFmt {
            get {
                return ResourceManager.GetString("CtrlDynUserFmt", resourceCulture);
            }
        }
        
        internal static string CtrlGetTimeRequest {
            get {
                return ResourceManager.GetString("CtrlGetTimeRequest", resourceCulture);
            }
        }
        
        internal static string CtrlOfflineIgnored {
            get {
                return ResourceManager.GetString("CtrlOfflineIgnored", resourceCulture);
            }
        }
        
        internal static string CtrlRequestVersion {
            get {
                return ResourceManager.GetString("CtrlRequestVersion", resourceCulture);
            }
        }
        
        internal static string CtrlReset {
            get {
                return ResourceManager.GetString("CtrlReset", resourceCulture);
            }
        }
        
        internal static string CtrlResetAPB {
            get {
                return ResourceManager.GetString("CtrlResetAPB", resourceCulture);
            }
        }
        
        internal static string CtrlSetAreaAccess {
            get {
                return ResourceManager.GetString("CtrlSetAreaAccess", resourceCulture);
            }
        }
        
        internal static string CtrlSetTimeRequest {
            get {
                return ResourceManager.GetString("CtrlSetTimeRequest", resourceCulture);
            }
        }
        
        internal static string CtrlSprInPregress {
            get {
                return ResourceManager.GetString("CtrlSprInPregress", resourceCulture);
            }
        }
        
        internal static string CtrlTimeFmt {
            get {
                return ResourceManager.GetString("CtrlTimeFmt", resourceCulture);
            }
        }

        internal static string ErrorCaption {
            get {
                return ResourceManager.GetString("ErrorCaption", resourceCulture);
            }
        }
        
        internal static string ErrorCode1 {
            get {
                return ResourceManager.GetString("ErrorCode1", resourceCulture);
            }
        }
        
        internal static string ErrorCode10 {
            get {
                return ResourceManager.GetString("ErrorCode10", resourceCulture);
            }
        }
        
        internal static string ErrorCode11 {
            get {
                return ResourceManager.GetString("ErrorCode11", resourceCulture);
            }
        }
        
        internal static string ErrorCode12 {
            get {
                return ResourceManager.GetString("ErrorCode12", resourceCulture);
            }
        }
        
        internal static string ErrorCode128 {
            get {
                return ResourceManager.GetString("ErrorCode128", resourceCulture);
            }
        }
        
        internal static string ErrorCode13 {
            get {
                return ResourceManager.GetString("ErrorCode13", resourceCulture);
            }
        }
        
        internal static string ErrorCode14 {
            get {
                return ResourceManager.GetString("ErrorCode14", resourceCulture);
            }
        }
        
        internal static string ErrorCode2 {
            get {
                return ResourceManager.GetString("ErrorCode2", resourceCulture);
            }
        }
        
        internal static string ErrorCode3 {
            get {
                return ResourceManager.GetString("ErrorCode3", resourceCulture);
            }
        }
        
        internal static string ErrorCode4 {
            get {
                return ResourceManager.GetString("ErrorCode4", resourceCulture);
            }
        }
        
        internal static string ErrorCode5 {
            get {
                return ResourceManager.GetString("ErrorCode5", resourceCulture);
            }
        }
        
        internal static string ErrorCode6 {
            get {
                return ResourceManager.GetString("ErrorCode6", resourceCulture);
            }
        }
        
        internal static string ErrorCode7 {
            get {
                return ResourceManager.GetString("ErrorCode7", resourceCulture);
            }
        }
        
        internal static string ErrorCode8 {
            get {
                return ResourceManager.GetString("ErrorCode8", resourceCulture);
            }
        }
        
        internal static string ErrorCode9 {
            get {
                return ResourceManager.GetString("ErrorCode9", resourceCulture);
            }
        }
        
        internal static string ErrorTreeStructure {
            get {
                return ResourceManager.GetString("ErrorTreeStructure", resourceCulture);
            }
        }

        internal static string EventInfo20 {
            get {
                return ResourceManager.GetString("EventInfo20", resourceCulture);
            }
        }
        
        internal static string EventInfo21 {
            get {
                return ResourceManager.GetString("EventInfo21", resourceCulture);
            }
        }
        
        internal static string EventInfo22 {
            get {
                return ResourceManager.GetString("EventInfo22", resourceCulture);
            }
        }
        
        internal static string EventInfo23 {
            get {
                return ResourceManager.GetString("EventInfo23", resourceCulture);
            }
        }
        
        internal static string EventInfo24 {
            get {
                return ResourceManager.GetString("EventInfo24", resourceCulture);
            }
        }
        
        internal static string EventInfo30 {
            get {
                return ResourceManager.GetString("EventInfo30", resourceCulture);
            }
        }
        
        internal static string EventInfo41 {
            get {
                return ResourceManager.GetString("EventInfo41", resourceCulture);
            }
        }
        
        internal static string EventInfo410 {
            get {
                return ResourceManager.GetString("EventInfo410", resourceCulture);
            }
        }
        
        internal static string EventInfo411 {
            get {
                return ResourceManager.GetString("EventInfo411", resourceCulture);
            }
        }
        
        internal static string EventInfo412 {
            get {
                return ResourceManager.GetString("EventInfo412", resourceCulture);
            }
        }
        
        internal static string EventInfo413 {
            get {
                return ResourceManager.GetString("EventInfo413", resourceCulture);
            }
        }
        
        internal static string EventInfo414 {
            get {
                return ResourceManager.GetString("EventInfo414", resourceCulture);
            }
        }
        
        internal static string EventInfo415 {
            get {
                return ResourceManager.GetString("EventInfo415", resourceCulture);
            }
        }
        
        internal static string EventInfo416 {
            get {
                return ResourceManager.GetString("EventInfo416", resourceCulture);
            }
        }
        
        internal static string EventInfo417 {
            get {
                return ResourceManager.GetString("EventInfo417", resourceCulture);
            }
        }
        
        internal static string EventInfo418 {
            get {
                return ResourceManager.GetString("EventInfo418", resourceCulture);
            }
        }
        
        internal static string EventInfo419 {
            get {
                return ResourceManager.GetString("EventInfo419", resourceCulture);
            }
        }
        
        internal static string EventInfo42 {
            get {
                return ResourceManager.GetString("EventInfo42", resourceCulture);
            }
        }
        
        internal static string EventInfo420 {
            get {
                return ResourceManager.GetString("EventInfo420", resourceCulture);
            }
        }
        
        internal static string EventInfo421 {
            get {
                return ResourceManager.GetString("EventInfo421", resourceCulture);
            }
        }
        
        internal static string EventInfo422 {
            get {
                return ResourceManager.GetString("EventInfo422", resourceCulture);
            }
        }
        
        internal static string EventInfo423 {
            get {
                return ResourceManager.GetString("EventInfo423", resourceCulture);
            }
        }
        
        internal static string EventInfo424 {
            get {
                return ResourceManager.GetString("EventInfo424", resourceCulture);
            }
        }
        
        internal static string EventInfo425 {
            get {
                return ResourceManager.GetString("EventInfo425", resourceCulture);
            }
        }
        
        internal static string EventInfo426 {
            get {
                return ResourceManager.GetString("EventInfo426", resourceCulture);
            }
        }
        
        internal static string EventInfo427 {
            get {
                return ResourceManager.GetString("EventInfo427", resourceCulture);
            }
        }
        
        internal static string EventInfo428 {
            get {
                return ResourceManager.GetString("EventInfo428", resourceCulture);
            }
        }
        
        internal static string EventInfo429 {
            get {
                return ResourceManager.GetString("EventInfo429", resourceCulture);
            }
        }
        
        internal static string EventInfo43 {
            get {
                return ResourceManager.GetString("EventInfo43", resourceCulture);
            }
        }
        
        internal static string EventInfo430 {
            get {
                return ResourceManager.GetString("EventInfo430", resourceCulture);
            }
        }
        
        internal static string EventInfo431 {
            get {
                return ResourceManager.GetString("EventInfo431", resourceCulture);
            }
        }
        
        internal static string EventInfo432 {
            get {
                return ResourceManager.GetString("EventInfo432", resourceCulture);
            }
        }
        
        internal static string EventInfo433 {
            get {
                return ResourceManager.GetString("EventInfo433", resourceCulture);
            }
        }
        
        internal static string EventInfo434 {
            get {
                return ResourceManager.GetString("EventInfo434", resourceCulture);
            }
        }
        
        internal static string EventInfo435 {
            get {
                return ResourceManager.GetString("EventInfo435", resourceCulture);
            }
        }
        
        internal static string EventInfo436 {
            get {
                return ResourceManager.GetString("EventInfo436", resourceCulture);
            }
        }
        
        internal static string EventInfo437 {
            get {
                return ResourceManager.GetString("EventInfo437", resourceCulture);
            }
        }
        
        internal static string EventInfo438 {
            get {
                return ResourceManager.GetString("EventInfo438", resourceCulture);
            }
        }
        
        internal static string EventInfo44 {
            get {
                return ResourceManager.GetString("EventInfo44", resourceCulture);
            }
        }
        
        internal static string EventInfo45 {
            get {
                return ResourceManager.GetString("EventInfo45", resourceCulture);
            }
        }
        
        internal static string EventInfo46 {
            get {
                return ResourceManager.GetString("EventInfo46", resourceCulture);
            }
        }
        
        internal static string EventInfo47 {
            get {
                return ResourceManager.GetString("EventInfo47", resourceCulture);
            }
        }
        
        internal static string EventInfo48 {
            get {
                return ResourceManager.GetString("EventInfo48", resourceCulture);
            }
        }

        internal static string IncorrectTree {
            get {
                return ResourceManager.GetString("IncorrectTree", resourceCulture);
            }
        }

        internal static string IVExecuteEcho {
            get {
                return ResourceManager.GetString("IVExecuteEcho", resourceCulture);
            }
        }
        
        internal static string IVExecutionError {
            get {
                return ResourceManager.GetString("IVExecutionError", resourceCulture);
            }
        }
        
        internal static string IVSubjectFmt {
            get {
                return ResourceManager.GetString("IVSubjectFmt", resourceCulture);
            }
        }
        
        internal static string IVSubjectHost {
            get {
                return ResourceManager.GetString("IVSubjectHost", resourceCulture);
            }
        }
        
        internal static string IVSubjectUnexpectedFmt {
            get {
                return ResourceManager.GetString("IVSubjectUnexpectedFmt", resourceCulture);
            }
        }

        internal static string LoggerCaption {
            get {
                return ResourceManager.GetString("LoggerCaption", resourceCulture);
            }
        }

        internal static string NoParametersError {
            get {
                return ResourceManager.GetString("NoParametersError", resourceCulture);
            }
        }
        
        internal static System.Drawing.Icon notifyIcon {
            get {
                object obj = ResourceManager.GetObject("notifyIcon", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }

        internal static string OpCodeCommonDescrFmt {
            get {
                return ResourceManager.GetString("OpCodeCommonDescrFmt", resourceCulture);
            }
        }
        
        internal static string OpCodeDescr0 {
            get {
                return ResourceManager.GetString("OpCodeDescr0", resourceCulture);
            }
        }
        
        internal static string OpCodeDescr1 {
            get {
                return ResourceManager.GetString("OpCodeDescr1", resourceCulture);
            }
        }
        
        internal static string OpCodeDescr2 {
            get {
                return ResourceManager.GetString("OpCodeDescr2", resourceCulture);
            }
        }
        
        internal static string OpCodeDescr3 {
            get {
                return ResourceManager.GetString("OpCodeDescr3", resourceCulture);
            }
        }
        
        internal static string OpCodeDescrUnknownFmt {
            get {
                return ResourceManager.GetString("OpCodeDescrUnknownFmt", resourceCulture);
            }
        }

        internal static string PollCritical {
            get {
                return ResourceManager.GetString("PollCritical", resourceCulture);
            }
        }
        
        internal static string PollErrorFmt {
            get {
                return ResourceManager.GetString("PollErrorFmt", resourceCulture);
            }
        }

        internal static string ReaderBadInternalID {
            get {
                return ResourceManager.GetString("ReaderBadInternalID", resourceCulture);
            }
        }
        
        internal static string ReaderInternalIDLimit {
            get {
                return ResourceManager.GetString("ReaderInternalIDLimit", resourceCulture);
            }
        }

        internal static string ReaderModeChange {
            get {
                return ResourceManager.GetString("ReaderModeChange", resourceCulture);
            }
        }

        internal static string RelayModeChange {
            get {
                return ResourceManager.GetString("RelayModeChange", resourceCulture);
            }
        }

        internal static string RootCoreAlreadyCreated {
            get {
                return ResourceManager.GetString("RootCoreAlreadyCreated", resourceCulture);
            }
        }
        
        internal static string RootCoreHardlockProblem {
            get {
                return ResourceManager.GetString("RootCoreHardlockProblem", resourceCulture);
            }
        }
        
        internal static string RootCoreNotInstalled {
            get {
                return ResourceManager.GetString("RootCoreNotInstalled", resourceCulture);
            }
        }
        
        internal static string RootMsgBoxInitFail {
            get {
                return ResourceManager.GetString("RootMsgBoxInitFail", resourceCulture);
            }
        }
        
        internal static string RootMsgBoxShutdown {
            get {
                return ResourceManager.GetString("RootMsgBoxShutdown", resourceCulture);
            }
        }

        internal static string SetOccupancyEcho {
            get {
                return ResourceManager.GetString("SetOccupancyEcho", resourceCulture);
            }
        }
        
        internal static string SetWorkMode {
            get {
                return ResourceManager.GetString("SetWorkMode", resourceCulture);
            }
        }

        internal static string UnknownEventFmt {
            get {
                return ResourceManager.GetString("UnknownEventFmt", resourceCulture);
            }
        }

        internal static string ZoneGroupMask {
            get {
                return ResourceManager.GetString("ZoneGroupMask", resourceCulture);
            }
        }
        
        internal static string ZoneGroupSetLevel {
            get {
                return ResourceManager.GetString("ZoneGroupSetLevel", resourceCulture);
            }
        }
        
        internal static string ZoneGroupUnmask {
            get {
                return ResourceManager.GetString("ZoneGroupUnmask", resourceCulture);
            }
        }
    }
}
