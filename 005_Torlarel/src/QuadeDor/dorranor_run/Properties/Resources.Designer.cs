namespace QuadeDor.dorranor_run.Properties {
    using System;
    
    
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и пр.
    /// </summary>
    // Этот класс был автоматически создан системой построения StronglyTypedResourceBuilder
    // с помощью такого средства, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл ресурсов .ResX и снова запустите ResGen
    // с параметром /str или перестройте свой проект VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }

        /// <summary>
        ///   Возвращает кэшированный экземпляр ResourceManager, использованный этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("QuadeDor.dorranor_run.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        /// <summary>
        ///   Перезаписывает свойство CurrentUICulture текущего потока для всех
        ///   обращений к ресурсу с помощью этого класса ресурса со строгой типизацией.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на %1 can not be performed now..
        /// </summary>
        internal static string ActionCanNotBePerformedFmt {
            get {
                return ResourceManager.GetString("ActionCanNotBePerformedFmt", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на %1 succesfully done..
        /// </summary>
        internal static string ActionDoneFmt {
            get {
                return ResourceManager.GetString("ActionDoneFmt", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на %1 in progress..
        /// </summary>
        internal static string ActionInProgressFmt {
            get {
                return ResourceManager.GetString("ActionInProgressFmt", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на %1 fail. Error code %2..
        /// </summary>
        internal static string ActionNotDoneErrFmt {
            get {
                return ResourceManager.GetString("ActionNotDoneErrFmt", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Controller is offline. Can not perform command..
        /// </summary>
        internal static string ActionRejectedControllerIsNotOnline {
            get {
                return ResourceManager.GetString("ActionRejectedControllerIsNotOnline", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Another session in progress..
        /// </summary>
        internal static string AnotherSessionInProgress {
            get {
                return ResourceManager.GetString("AnotherSessionInProgress", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на System.Drawing.Icon, похожий на (Значок).
        /// </summary>
        internal static System.Drawing.Icon TorlaRelIcon {
            get {
                object obj = ResourceManager.GetObject("TorlaRelIcon", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Relay close command sent successfully..
        /// </summary>
        internal static string CommandCloseRelaySent {
            get {
                return ResourceManager.GetString("CommandCloseRelaySent", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Relay open command sent successfully..
        /// </summary>
        internal static string CommandOpenRelaySent {
            get {
                return ResourceManager.GetString("CommandOpenRelaySent", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Error.
        /// </summary>
        internal static string ErrorCaption {
            get {
                return ResourceManager.GetString("ErrorCaption", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Error getting palms. Error code %1..
        /// </summary>
        internal static string ErrorGettingPalmsFmt {
            get {
                return ResourceManager.GetString("ErrorGettingPalmsFmt", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Face scanning already in progress..
        /// </summary>
        internal static string FaceScanningAlreadyInProgress {
            get {
                return ResourceManager.GetString("FaceScanningAlreadyInProgress", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Fingerprint scanning already in progress..
        /// </summary>
        internal static string FingerprintScanningAlreadyInProgress {
            get {
                return ResourceManager.GetString("FingerprintScanningAlreadyInProgress", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на -ip %1 -port %2 -t %3.
        /// </summary>
        internal static string IdentifyServerFmt {
            get {
                return ResourceManager.GetString("IdentifyServerFmt", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Invalid biometric data for controller: type:%1. Controller ID: %2 %3.
        /// </summary>
        internal static string InvalidBiometricDataFmt {
            get {
                return ResourceManager.GetString("InvalidBiometricDataFmt", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Invalid server settings. Field server_addr or  server_port are invalid or empty..
        /// </summary>
        internal static string InvalidIdentifyServerSettings {
            get {
                return ResourceManager.GetString("InvalidIdentifyServerSettings", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Журнал.
        /// </summary>
        internal static string LoggerCaption {
            get {
                return ResourceManager.GetString("LoggerCaption", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на No connection with controller. Proccess denied..
        /// </summary>
        internal static string NoConnectionToController {
            get {
                return ResourceManager.GetString("NoConnectionToController", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на No connection with reader. Proccess denied..
        /// </summary>
        internal static string NoConnectionToReader {
            get {
                return ResourceManager.GetString("NoConnectionToReader", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Не указан трей или порт..
        /// </summary>
        internal static string NoParametersError {
            get {
                return ResourceManager.GetString("NoParametersError", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на System.Drawing.Icon, похожий на (Значок).
        /// </summary>
        internal static System.Drawing.Icon notifyIcon {
            get {
                object obj = ResourceManager.GetObject("notifyIcon", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Palm capture error - disconnected..
        /// </summary>
        internal static string PalmCaptureErrorDisconnected {
            get {
                return ResourceManager.GetString("PalmCaptureErrorDisconnected", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Palm scanning already in progress..
        /// </summary>
        internal static string PalmScanningAlreadyInProgress {
            get {
                return ResourceManager.GetString("PalmScanningAlreadyInProgress", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на ITF server %1:%2 connected. Found %3 readers..
        /// </summary>
        internal static string ReadersSearchResultFmt {
            get {
                return ResourceManager.GetString("ReadersSearchResultFmt", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Scan card..
        /// </summary>
        internal static string ScanCard {
            get {
                return ResourceManager.GetString("ScanCard", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Scanning failed with error: %1..
        /// </summary>
        internal static string ScanningFailedWithErrorFmt {
            get {
                return ResourceManager.GetString("ScanningFailedWithErrorFmt", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Search already in progress..
        /// </summary>
        internal static string SearchAlreadyInProgress {
            get {
                return ResourceManager.GetString("SearchAlreadyInProgress", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Search readers begun..
        /// </summary>
        internal static string SearchBegun {
            get {
                return ResourceManager.GetString("SearchBegun", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на No avaliable port to search controllers. Check config.xml..
        /// </summary>
        internal static string SearchNoAvaliableItf {
            get {
                return ResourceManager.GetString("SearchNoAvaliableItf", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Search readers..
        /// </summary>
        internal static string SearchReaders {
            get {
                return ResourceManager.GetString("SearchReaders", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на connection with ITF server %1:%2 successfully, but found 0 devices. Check controllers and set addres. Expire time: period of ITF server response..
        /// </summary>
        internal static string SearchResultFmt {
            get {
                return ResourceManager.GetString("SearchResultFmt", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на TorlaRel2 Server Error: %1..
        /// </summary>
        internal static string ServerErrorFmt {
            get {
                return ResourceManager.GetString("ServerErrorFmt", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Server already running..
        /// </summary>
        internal static string ServerIsRunning {
            get {
                return ResourceManager.GetString("ServerIsRunning", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Synchronization of biometrics completed. No data to send. Number of users: 0. List of users: empty..
        /// </summary>
        internal static string SyncBiometricsAreSynced {
            get {
                return ResourceManager.GetString("SyncBiometricsAreSynced", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Synchronization of biometrics completed. No data to send. Number of users: %1. List of users: %2..
        /// </summary>
        internal static string SyncBiometricsAreSyncedFmt {
            get {
                return ResourceManager.GetString("SyncBiometricsAreSyncedFmt", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на %1&#186;C.
        /// </summary>
        internal static string TemperatureFmt {
            get {
                return ResourceManager.GetString("TemperatureFmt", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Unipass reader action rejected. Cards write is in progress..
        /// </summary>
        internal static string UniPassActionRejectedCardsWriteIsInProgress {
            get {
                return ResourceManager.GetString("UniPassActionRejectedCardsWriteIsInProgress", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Unipass alarm handled..
        /// </summary>
        internal static string UnipassAlarmHandled {
            get {
                return ResourceManager.GetString("UnipassAlarmHandled", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Card.
        /// </summary>
        internal static string UniPassByCard {
            get {
                return ResourceManager.GetString("UniPassByCard", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Face.
        /// </summary>
        internal static string UniPassByFace {
            get {
                return ResourceManager.GetString("UniPassByFace", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Fingerprint.
        /// </summary>
        internal static string UniPassByFingerprint {
            get {
                return ResourceManager.GetString("UniPassByFingerprint", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Palm vein.
        /// </summary>
        internal static string UniPassByPalm {
            get {
                return ResourceManager.GetString("UniPassByPalm", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Pincode.
        /// </summary>
        internal static string UniPassByPinCode {
            get {
                return ResourceManager.GetString("UniPassByPinCode", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на UniPass reader config reading error..
        /// </summary>
        internal static string UniPassConfigReadError {
            get {
                return ResourceManager.GetString("UniPassConfigReadError", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на UniPass reader config reading error: unsupported protocol version..
        /// </summary>
        internal static string UniPassConfigReadErrorProtocolMismatch {
            get {
                return ResourceManager.GetString("UniPassConfigReadErrorProtocolMismatch", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Config data successfully written to reader..
        /// </summary>
        internal static string UniPassConfigUpdatedSuccessfully {
            get {
                return ResourceManager.GetString("UniPassConfigUpdatedSuccessfully", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на UniPass config write error..
        /// </summary>
        internal static string UniPassConfigWrite {
            get {
                return ResourceManager.GetString("UniPassConfigWrite", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на UniPass config write error: full match found with current reader configuration..
        /// </summary>
        internal static string UniPassConfigWriteRejectedFullMatchWithCurrentConfig {
            get {
                return ResourceManager.GetString("UniPassConfigWriteRejectedFullMatchWithCurrentConfig", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на UniPass config write error: pre-read error..
        /// </summary>
        internal static string UniPassConfigWriteRejectedPreReadError {
            get {
                return ResourceManager.GetString("UniPassConfigWriteRejectedPreReadError", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на UniPass config write rejected: reader returned unsupported protocol version..
        /// </summary>
        internal static string UniPassConfigWriteRejectedProtocolMismatch {
            get {
                return ResourceManager.GetString("UniPassConfigWriteRejectedProtocolMismatch", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Interface channel with controller #%1 opened successfully..
        /// </summary>
        internal static string UniPassConnectionChannelOpenedSuccessfullyFmt {
            get {
                return ResourceManager.GetString("UniPassConnectionChannelOpenedSuccessfullyFmt", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на UniPass command issued: controller #%1 (SN: %2) requested data. Result: %3#%4 ويفأ٢كهيىأكهفكهووك#%5#%6#%7.
        /// </summary>
        internal static string UniPassDataQueryResultFmt {
            get {
                return ResourceManager.GetString("UniPassDataQueryResultFmt", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Identify server client initialization error. Cmd line count is invalid..
        /// </summary>
        internal static string UniPassIdenityServerInitError {
            get {
                return ResourceManager.GetString("UniPassIdenityServerInitError", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Incorrect parameters passed to a module. Return code: %1..
        /// </summary>
        internal static string UniPassIncorrectParams {
            get {
                return ResourceManager.GetString("UniPassIncorrectParams", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на UniPass reader forced disconnect after config write error..
        /// </summary>
        internal static string UniPassLinkForcedDisconnectAfterConfigWrite {
            get {
                return ResourceManager.GetString("UniPassLinkForcedDisconnectAfterConfigWrite", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на UniPass reader forced disconnect after reader init..
        /// </summary>
        internal static string UniPassLinkForcedDisconnectAfterInit {
            get {
                return ResourceManager.GetString("UniPassLinkForcedDisconnectAfterInit", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на UniPass reader forced disconnect after config write error..
        /// </summary>
        internal static string UniPassLinkForcedDisconnectAfterNetConfigWrite {
            get {
                return ResourceManager.GetString("UniPassLinkForcedDisconnectAfterNetConfigWrite", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на UniPass reader config reading error: unsupported protocol version..
        /// </summary>
        internal static string UniPassNetConfigReadErrorProtocolMismatch {
            get {
                return ResourceManager.GetString("UniPassNetConfigReadErrorProtocolMismatch", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Config data successfully written to reader..
        /// </summary>
        internal static string UniPassNetConfigUpdatedSuccessfully {
            get {
                return ResourceManager.GetString("UniPassNetConfigUpdatedSuccessfully", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на UniPass network config write error..
        /// </summary>
        internal static string UniPassNetConfigWrite {
            get {
                return ResourceManager.GetString("UniPassNetConfigWrite", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на UniPass network config write error..
        /// </summary>
        internal static string UniPassNetConfigWriteRejectedBadEntryData {
            get {
                return ResourceManager.GetString("UniPassNetConfigWriteRejectedBadEntryData", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на UniPass network config write error: full match found with current reader configuration..
        /// </summary>
        internal static string UniPassNetConfigWriteRejectedFullMatchWithCurrentConfig {
            get {
                return ResourceManager.GetString("UniPassNetConfigWriteRejectedFullMatchWithCurrentConfig", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на UniPass network config write error: pre-read error..
        /// </summary>
        internal static string UniPassNetConfigWriteRejectedPreReadError {
            get {
                return ResourceManager.GetString("UniPassNetConfigWriteRejectedPreReadError", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на UniPass network config write rejected: reader returned unsupported protocol version..
        /// </summary>
        internal static string UniPassNetConfigWriteRejectedProtocolMismatch {
            get {
                return ResourceManager.GetString("UniPassNetConfigWriteRejectedProtocolMismatch", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на No user for controller. Controller ID: %1. Card: %2. Requested data #%3 (%4)..
        /// </summary>
        internal static string UniPassNoUserInCoreFmt {
            get {
                return ResourceManager.GetString("UniPassNoUserInCoreFmt", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Users data for controller #%1. Total: %2..
        /// </summary>
        internal static string UnipassSPRMsgBIOBeginFmt {
            get {
                return ResourceManager.GetString("UnipassSPRMsgBIOBeginFmt", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Writing biometrics. Total %1 records went to controller #%2. Network exchange period (msec): last%3 min%4 max%5 total%6. Transport profiling (msec): DB %7 Controller %8 Total %9..
        /// </summary>
        internal static string UnipassSPRMsgBIOEnd {
            get {
                return ResourceManager.GetString("UnipassSPRMsgBIOEnd", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Unipass PRO: BIO data for controller #%1 is same as on reader. Skipping..
        /// </summary>
        internal static string UnipassSPRMsgBIOSkip {
            get {
                return ResourceManager.GetString("UnipassSPRMsgBIOSkip", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Unipass modules initialization..
        /// </summary>
        internal static string UnipassSPRMsgInitialization {
            get {
                return ResourceManager.GetString("UnipassSPRMsgInitialization", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на No users to write. Stopping the process. Transport profiling (msec): DB %1 Controller %2 Total %3..
        /// </summary>
        internal static string UnipassSPRMsgNothingToWrite {
            get {
                return ResourceManager.GetString("UnipassSPRMsgNothingToWrite", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Time zones begin..
        /// </summary>
        internal static string UnipassSPRMsgTimeZonesBegin {
            get {
                return ResourceManager.GetString("UnipassSPRMsgTimeZonesBegin", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Time zones end. Network exchange profiling: last %1 min %2 max %3 total %4. Transport profiling (msec): DB %5 Controller %6 Total %7..
        /// </summary>
        internal static string UnipassSPRMsgTimeZonesEnd {
            get {
                return ResourceManager.GetString("UnipassSPRMsgTimeZonesEnd", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Users data for controller #%1. Total: %2..
        /// </summary>
        internal static string UnipassSPRMsgUsersBeginFmt {
            get {
                return ResourceManager.GetString("UnipassSPRMsgUsersBeginFmt", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Writing rules/cards is done.  Sent %1 users to Controller #%2. Network profiling (msec) last: %3 min: %4 max: %5 total %6. Transport profiling (msec): DB %7 Controller %8 Total %9..
        /// </summary>
        internal static string UnipassSPRMsgUsersEnd {
            get {
                return ResourceManager.GetString("UnipassSPRMsgUsersEnd", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на System time of controller successfully updated..
        /// </summary>
        internal static string UniPassTimeSync {
            get {
                return ResourceManager.GetString("UniPassTimeSync", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Unipass transport returned code: BUSY. Controller ID: %1%2..
        /// </summary>
        internal static string UniPassTransportBusyFmt {
            get {
                return ResourceManager.GetString("UniPassTransportBusyFmt", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Unipass transport returned code: Progress was canceled. Controller ID: %1%2..
        /// </summary>
        internal static string UniPassTransportCancelationFmt {
            get {
                return ResourceManager.GetString("UniPassTransportCancelationFmt", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Unipass transport returned code: NOEANSWER. Controller ID: %1%2..
        /// </summary>
        internal static string UniPassTransportNoAnswerFmt {
            get {
                return ResourceManager.GetString("UniPassTransportNoAnswerFmt", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Writing IO settings.
        /// </summary>
        internal static string WritingIoSettings {
            get {
                return ResourceManager.GetString("WritingIoSettings", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Writing users is not possible. Empty user list. Time: %1. Transport profiling (msec): DB %2 Controller %3 Total %4..
        /// </summary>
        internal static string WritingUsersIsNotPossible {
            get {
                return ResourceManager.GetString("WritingUsersIsNotPossible", resourceCulture);
            }
        }
    }
}
