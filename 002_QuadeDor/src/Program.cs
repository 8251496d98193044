/*
 * Starts the driver process and holds the protocol tables it shares. Main localizes resources and
 * requires at least one argument. It then sets up SprParser and runs a DebugForm that wraps a Root
 * built from args[0] and createDelegate, which maps each message SourceType to a tree-node class.
 * SDK and SDKSC hold the numeric codes for the two controller families, plus a table that turns an
 * event type and subtype pair into an Intellect event name and a parameter text. TimeHelper raises
 * OnSwitchOver on a set weekday or after a clock change, and CoreIdsSingleton hands out unique
 * reader and controller ids.
 */
using System;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Collections.Generic;

using ITV.Misc;
using ITV.Intellect.SDK;
using ITV.LocalizationForm;
using SharpUtils;
using QuadeDor.apl2_run.Properties;

namespace QuadeDor
{
    internal static class Program
    {
        /// <summary>
        /// Factory passed to Root that picks the node class by exact, case-sensitive match on
        /// msg.SourceType, building each node from the same message. Any type not listed, including
        /// a null SourceType, falls to default and throws InvalidOperationException with the
        /// IncorrectTree text. A new object type must therefore get a case here before the tree can
        /// hold it.
        /// </summary>
        private static TreeBase createDelegate(Msg msg)
        {
            switch (msg.SourceType)
            {
                // Each _SC source type maps to its own class, separate from the non-SC counterpart
                // of the same name.
                case "APL2_DRV":
                    return new DriverAan(msg);
                case "APL2_DRV_SC":
                    return new DriverSc(msg);
                case "APL2_AIM":
                    return new AIM(msg);
                case "APL2_AIM_SV_INPUT":
                    return new AIMSVInput(msg);
                case "APL2_AIM_READER":
                    return new AIMReader(msg);
                case "APL2_AIM_INPUT":
                    return new AIMInput(msg);
                case "APL2_AIM_RELAY":
                    return new AIMRelay(msg);
                case "APL2_AIM_SC":
                    return new AIMSc(msg);
                case "APL2_AIM_SC_READER":
                    return new AIMScReader(msg);
                case "APL2_AIM_SC_RELAY":
                    return new AIMScRelay(msg);
                case "APL2_AIM_SC_INPUT":
                    return new AIMScInput(msg);
                case "APL2_AAN":
                    return new AAN(msg);
                case "APL2_AAN_SV_INPUT":
                    return new AANSVInput(msg);
                case "APL2_AAN_VIS_GROUP":
                    return new VisGroup(msg);
                case "APL2_AAN_VIS_LIST":
                    return new VisList(msg);
                case "APL2_AAN_AREA":
                    return new Area(msg);
                case "APL2_AAN_ZONE_GROUP":
                    return new ZoneGroup(msg);
                case "APL2_AAN_IV":
                    return new IV(msg);
                case "APL2_AAN_IV_TERM":
                    return new IVTerm(msg);
                case "APL2_AAN_PORT":
                    return new AANPort(msg);
                case "APL2_AIO":
                    return new AIO(msg);
                case "APL2_AIO_SV_INPUT":
                    return new AIOSVInput(msg);
                case "APL2_AIO_RELAY":
                    return new AIORelay(msg);
                case "APL2_AIO_INPUT":
                    return new AIOInput(msg);
                default:
                    throw new InvalidOperationException(Resources.IncorrectTree);
            }
        }

        /// <summary>
        /// Windows Forms and the message boxes shown here need a single-threaded apartment on the
        /// main thread.
        /// </summary>
        [STAThread]
        private static void Main(string[] args)
        {
            // Localization runs first so that even the missing-argument error below is shown with
            // localized text.
            UILocalizer.Get().LocalizeResource(typeof(Resources));
            // GetLength(0) is the array length; with no argument the app shows an error and
            // returns before any parser or form setup, since args[0] is needed as the Root id.
            if (args.GetLength(0) < 1)
            {
                MessageBox.Show(Resources.NoParametersError, Resources.ErrorCaption, MessageBoxButtons.OK);
                return;
            }

            // SprParser must be set up before Root exists, because Root.onInit calls
            // SprParser.Get() to parse the configuration it receives.
            SprParser.Init(new Dictionary<int, string>() { { 1, "begin" }, { 2, "apl2_ext" } }, null, null);
            // These two names are the same strings as the APL2_AIM_READER and APL2_AIM_SC_READER
            // cases in createDelegate.
            SprParser.InitReaderTypes(new string[] { "APL2_AIM_READER", "APL2_AIM_SC_READER" });

            Application.EnableVisualStyles();
            // This must be called before the first window is created, which is why it comes before
            // the form is constructed.
            Application.SetCompatibleTextRenderingDefault(false);
            // Application.Run blocks until the form closes; the Root and its factory are created
            // here, before the message loop starts.
            Application.Run(new DebugForm.DebugForm(new Root(args[0], createDelegate), 2281, Resources.notifyIcon, Resources.LoggerCaption));
        }
    }

#region SDK id-s, enums, structs
    internal static partial class SDK
    {
        internal static readonly byte SDKMaxReaders = 96;

        /// <summary>
        /// Non-zero result codes from the core's init; Root.initSDKCore gives AlreadyCreated and
        /// LicenceInit their own text and shows any other code as its number.
        /// </summary>
        internal enum Errors
        {
            DeclareLimit = 128,
            AlreadyCreated = 129,
            LicenceInit = 130,
            LicenceLimit = 131,
            ReconfigWait = 132
        }

        #region contr and readers

        internal enum ContrTypes
        {
            AMS102103 = 1,
            AlarmPanel = 4,
            AIM4SL = 10
        }
        /// <summary>
        /// AMS320, AMS321 and AMS322 share the values 10, 11 and 12 with AIM4SL, AIM2SL_FAKE and
        /// AIM1SL_FAKE, so ToString on one of those numbers may give either name.
        /// </summary>
        internal enum ContrIds
        {
            AlarmPanel = 4,
            AIM4SL = 10,
            AIM2SL_FAKE = 11,
            AIM1SL_FAKE = 12,
            AMS102103 = 103,
            AMS320 = AIM4SL,
            AMS321 = AIM2SL_FAKE,
            AMS322 = AIM1SL_FAKE
        }
        #endregion

        #region status, panels
        // Состояние входа
        internal enum InputStates
        {
            /// <summary>
            /// Many names share a value: SecureOK and CommOK are both 1, and 6 to 9 each carry a
            /// fault name, a communication name and an alarm name. A raw byte therefore cannot be
            /// told apart by this enum alone, and ToString may return any of its names. NotDefined
            /// at 0xFF lies outside the 0 to 10 range.
            /// </summary>
            NotDefined = 0xFF, 

            NotConf    = 0,

            SecureOK   = 1,
            CommOK     = 1,

            ActAndMasked    = 2,
            Masked          = 3,

            Active          = 4,
            Alarm           = 5,

            FaultNonSpecif  = 6,
            CommLineError   = FaultNonSpecif,

            FaultShortedLine = 7,
            CommLossDevID    = FaultShortedLine,

            FaultOpenLine    = 8,
            CommLossWrongRpl = FaultOpenLine,

            FaultGroundLoop  = 9,

            ActivatedOTS = Active,
            AlarmOS = Alarm,
            AlarmHWF = 6,
            AlarmLE = 7,
            AlarmTRBL = 8,
            AlarmLT = 9,
            AlarmST = 10
        }
        

        // Состояние выхода
        internal enum OutputModes
        {
            Off  = 0, 
            On   = 1, 
            Pulse= 2, 
            Link = 3
        }
        #endregion

        #region events

        #region event types
        // События приходят вот с таким заголовком Type B_0B SubType B + String + Time
        // За заголовком следует структура в зависимости от типа события
        internal enum EventTypes
        {
            /// <summary>
            /// Values are cast to byte and compared with EventSubInfo.Type; StateReport at 0x80 and
            /// Undefined at 0xFF sit outside the 0 to 28 range of ordinary events.
            /// </summary>
            Undefined = 0xFF,

            StateReport = 0x80,

            Null = 0,
            PowerUp = 1,
            AccReqNoCard = 2,
            AccReqFCAv = 3,
            AccReqCardAv = 4,
            StChange = 5,
            LogExecIVAccReqNoCard = 10,
            LogExecIVAccReqFCAv = 11,
            LogExecIVAccReqCardAv = 12,
            LogExecIVStChange = 13,
            HostExecIV = 14,
            CmdReq = 15,
            CmdResult = 16,
            FloorUsed = 21,
            ModeRelayChange = 22,
            ZoneGroupArea = 23,
            StatusPanel = 24,
            PanelStatus = 25,
            TimeAdjustment = 26,
            HostAcc = 27,
            CardDownl = 28
        }
        #endregion

        #region event subtypes
        /// <summary>
        /// Subtypes 4 and 5 have no name here; DoorContact is 6.
        /// </summary>
        internal enum StChangeSubType
        {
            Tamper     = 0,
            ForcedOpen = 1,
            HeldOpen   = 2,
            Aux        = 3,
            DoorContact= 6
        }

        /// <summary>
        /// Differs from SDKSC.StateRepSubTypes from 3 onward: here 3 is RemContrInfo and 4
        /// SysRepInfo, while there 3 is SysRepInfo and 4 SysReaderModeInfo. The enum used must
        /// match the family that sent the report.
        /// </summary>
        internal enum StateRepSubTypes
        {
            Undef = 0xff,
            ContrOnline = 0,
            ContrOffline = 1,
            ContrPowerup = 2,
            RemContrInfo = 3,
            SysRepInfo = 4,
            SysOutputRepInfo = 5,
            ZoneGrpMaskInfo = 6,
            ZoneAPBInfo = 7
        }        

        /// <summary>
        /// 1 and 2 match the ZoneGroupArea subtypes that the event table maps to OPENED and CLOSED.
        /// </summary>
        internal enum ZoneAPBStatuses
        { 
            NotDefined = 0xFF, 
            Closed     = 1,
            Opened     = 2
        }

        #endregion

        /// <summary>
        /// Lookup table keyed by the pair of event type byte and subtype byte; each row gives the
        /// Intellect event name and the Param0 text. Only AccReqNoCard, AccReqFCAv, AccReqCardAv,
        /// HostExecIV (subtype 255 only), ZoneGroupArea and HostAcc have rows, so every other type
        /// fails in GetEventInfo. For example type 4 with subtype 2 gives ACCESS_DENIED with
        /// EventInfo42.
        /// </summary>
        private static List<EventSubInfo> _eventsSubInfoMap = new List<EventSubInfo>()
        {
            new EventSubInfo(((byte)SDK.EventTypes.AccReqNoCard), 0, IntellectEventType.ACCESS_DENIED, Resources.EventInfo20),
            new EventSubInfo(((byte)SDK.EventTypes.AccReqNoCard), 1, IntellectEventType.ACCESS_DENIED, Resources.EventInfo21),
            new EventSubInfo(((byte)SDK.EventTypes.AccReqNoCard), 2, IntellectEventType.ACCESS_DENIED, Resources.EventInfo22),
            new EventSubInfo(((byte)SDK.EventTypes.AccReqNoCard), 3, IntellectEventType.ACCESS_IN,     Resources.EventInfo23),
            new EventSubInfo(((byte)SDK.EventTypes.AccReqNoCard), 4, IntellectEventType.ACCESS_NOENTER, Resources.EventInfo24),

            new EventSubInfo(((byte)SDK.EventTypes.AccReqFCAv),   0, IntellectEventType.ACCESS_DENIED, Resources.EventInfo30),

            new EventSubInfo(((byte)SDK.EventTypes.AccReqCardAv), 0, IntellectEventType.ACCESS_IN, string.Empty),
            new EventSubInfo(((byte)SDK.EventTypes.AccReqCardAv), 1, IntellectEventType.ACCESS_IN, Resources.EventInfo41),
            new EventSubInfo(((byte)SDK.EventTypes.AccReqCardAv), 2, IntellectEventType.ACCESS_DENIED, Resources.EventInfo42),
            new EventSubInfo(((byte)SDK.EventTypes.AccReqCardAv), 3, IntellectEventType.ACCESS_DENIED, Resources.EventInfo43),
            new EventSubInfo(((byte)SDK.EventTypes.AccReqCardAv), 4, IntellectEventType.ACCESS_DENIED, Resources.EventInfo44),
            new EventSubInfo(((byte)SDK.EventTypes.AccReqCardAv), 5, IntellectEventType.ACCESS_DENIED, Resources.EventInfo45),
            new EventSubInfo(((byte)SDK.EventTypes.AccReqCardAv), 6, IntellectEventType.ACCESS_DENIED, Resources.EventInfo46),
            new EventSubInfo(((byte)SDK.EventTypes.AccReqCardAv), 7, IntellectEventType.ACCESS_DENIED, Resources.EventInfo47),
            new EventSubInfo(((byte)SDK.EventTypes.AccReqCardAv), 8, IntellectEventType.ACCESS_IN, Resources.EventInfo48),
            new EventSubInfo(((byte)SDK.EventTypes.AccReqCardAv), 9, IntellectEventType.ACCESS_NOENTER, string.Empty),
            new EventSubInfo(((byte)SDK.EventTypes.AccReqCardAv), 10, IntellectEventType.ACCESS_NOENTER, Resources.EventInfo410),
            new EventSubInfo(((byte)SDK.EventTypes.AccReqCardAv), 11, IntellectEventType.ACCESS_NOENTER, Resources.EventInfo411),
            new EventSubInfo(((byte)SDK.EventTypes.AccReqCardAv), 12, IntellectEventType.ACCESS_DENIED, Resources.EventInfo412),
            new EventSubInfo(((byte)SDK.EventTypes.AccReqCardAv), 13, IntellectEventType.ACCESS_DENIED, Resources.EventInfo413),
            new EventSubInfo(((byte)SDK.EventTypes.AccReqCardAv), 14, IntellectEventType.ACCESS_DENIED, Resources.EventInfo414),
            new EventSubInfo(((byte)SDK.EventTypes.AccReqCardAv), 15, IntellectEventType.ACCESS_DENIED, Resources.EventInfo415),
            new EventSubInfo(((byte)SDK.EventTypes.AccReqCardAv), 16, IntellectEventType.ACCESS_DENIED, Resources.EventInfo416),
            new EventSubInfo(((byte)SDK.EventTypes.AccReqCardAv), 17, IntellectEventType.ACCESS_DENIED, Resources.EventInfo417),
            new EventSubInfo(((byte)SDK.EventTypes.AccReqCardAv), 18, IntellectEventType.ACCESS_DENIED, Resources.EventInfo418),
            new EventSubInfo(((byte)SDK.EventTypes.AccReqCardAv), 19, IntellectEventType.ACCESS_IN, Resources.EventInfo419),
            new EventSubInfo(((byte)SDK.EventTypes.AccReqCardAv), 20, IntellectEventType.ACCESS_NOENTER, Resources.EventInfo420),
            new EventSubInfo(((byte)SDK.EventTypes.AccReqCardAv), 21, IntellectEventType.ACCESS_DENIED, Resources.EventInfo421),
            new EventSubInfo(((byte)SDK.EventTypes.AccReqCardAv), 22, IntellectEventType.ACCESS_DENIED, Resources.EventInfo422),
            new EventSubInfo(((byte)SDK.EventTypes.AccReqCardAv), 23, IntellectEventType.ACCESS_IN, Resources.EventInfo423),
            new EventSubInfo(((byte)SDK.EventTypes.AccReqCardAv), 24, IntellectEventType.ACCESS_NOENTER, Resources.EventInfo424),
            new EventSubInfo(((byte)SDK.EventTypes.AccReqCardAv), 25, IntellectEventType.ACCESS_IN, Resources.EventInfo425),
            new EventSubInfo(((byte)SDK.EventTypes.AccReqCardAv), 26, IntellectEventType.ACCESS_NOENTER, Resources.EventInfo426),
            new EventSubInfo(((byte)SDK.EventTypes.AccReqCardAv), 27, IntellectEventType.ACCESS_IN, Resources.EventInfo427),
            new EventSubInfo(((byte)SDK.EventTypes.AccReqCardAv), 28, IntellectEventType.ACCESS_NOENTER, Resources.EventInfo428),
            new EventSubInfo(((byte)SDK.EventTypes.AccReqCardAv), 29, IntellectEventType.ACCESS_IN, Resources.EventInfo429),
            new EventSubInfo(((byte)SDK.EventTypes.AccReqCardAv), 30, IntellectEventType.ACCESS_NOENTER, Resources.EventInfo430),
            new EventSubInfo(((byte)SDK.EventTypes.AccReqCardAv), 31, IntellectEventType.ACCESS_DENIED, Resources.EventInfo431),
            new EventSubInfo(((byte)SDK.EventTypes.AccReqCardAv), 32, IntellectEventType.ACCESS_DENIED, Resources.EventInfo432),
            new EventSubInfo(((byte)SDK.EventTypes.AccReqCardAv), 33, IntellectEventType.ACCESS_DENIED, Resources.EventInfo433),
            new EventSubInfo(((byte)SDK.EventTypes.AccReqCardAv), 34, IntellectEventType.ACCESS_DENIED, Resources.EventInfo434),
            new EventSubInfo(((byte)SDK.EventTypes.AccReqCardAv), 35, IntellectEventType.ACCESS_IN, Resources.EventInfo435),
            new EventSubInfo(((byte)SDK.EventTypes.AccReqCardAv), 36, IntellectEventType.ACCESS_NOENTER, Resources.EventInfo436),
            new EventSubInfo(((byte)SDK.EventTypes.AccReqCardAv), 37, IntellectEventType.ACCESS_IN, Resources.EventInfo437),
            new EventSubInfo(((byte)SDK.EventTypes.AccReqCardAv), 38, IntellectEventType.ACCESS_NOENTER, Resources.EventInfo438),
            new EventSubInfo(((byte)SDK.EventTypes.AccReqCardAv), 39, IntellectEventType.ACCESS_GRANTED, string.Empty),


            new EventSubInfo(((byte)SDK.EventTypes.HostExecIV), 255, IntellectEventType.EXECUTED, string.Empty),
            
            new EventSubInfo(((byte)SDK.EventTypes.ZoneGroupArea), 1, IntellectEventType.OPENED, string.Empty),
            new EventSubInfo(((byte)SDK.EventTypes.ZoneGroupArea), 2, IntellectEventType.CLOSED, string.Empty),

            new EventSubInfo(((byte)SDK.EventTypes.HostAcc), 0, IntellectEventType.ACCESS_DENIED, "(host)"),
            new EventSubInfo(((byte)SDK.EventTypes.HostAcc), 1, IntellectEventType.ACCESS_IN, "(host)")
        };

        /// <summary>
        /// Linear search with FirstOrDefault, so if a pair were listed twice the first row would
        /// win. An unknown pair throws InvalidCastException, with type and subtype formatted into
        /// UnknownEventFmt, rather than returning null. For example (2, 5) throws because the
        /// AccReqNoCard rows stop at subtype 4.
        /// </summary>
        internal static EventSubInfo GetEventInfo(byte type, byte subType)
        {
            var result = _eventsSubInfoMap.FirstOrDefault(e => (e.Type == type) && (e.SubType == subType));
            if (result == null)
            {
                throw new InvalidCastException(string.Format(Resources.UnknownEventFmt, type, subType));
            }
            return result;
        }
        #endregion

        #region port events
        /// <summary>
        /// Offline is 6 and 2 to 5 have no name, so casting such a byte gives an unnamed enum
        /// value.
        /// </summary>
        internal enum ContrStates
        {
            Unknown = 0xFF,
            Working = 0,
            WaitForAnswer = 1,
            Offline = 6
        }

        /// <summary>
        /// ANSPU_CMD_NOT_EXECUTE is a second name for CanNotExecute (14); LicenceError at 128
        /// stands apart from the 0 to 14 sequence.
        /// </summary>
        internal enum Answers
        {
            Ok = 0,
            WrongMsg = 1,
            Offline = 2,
            ControllerBusy = 3,
            ControllerNAK = 4,
            MsgLengthExceeded = 5,
            MsgStartError = 6,
            MsgSequenceError = 7,
            OutOfMem = 8,
            MsgLength = 9,
            WrongAddress = 10,
            WriteError = 11,
            ReadError = 12,
            CRC = 13,
            CanNotExecute = 14,
            LicenceError = 128,
            ANSPU_CMD_NOT_EXECUTE = CanNotExecute
        }
        #endregion

        #region logic units
        // Типы локальных единиц логики, которые могут присутствовать в системе.
        // Для локальных едиениц логики допускаются дистанционное состояние
        // "Неконтролируемо" и объявление устройств с адресом 0xFF
        internal enum LUNs
        {
            LUNNotDefined    = 0x80,// Не конфигурировано
            LUNCAA           = 0,   // Локальный контроллер
            LUNRemoteContr   = 1,   // Дистанционный контроллер
            LUNReader        = 2,   // Считыватель 
            LUNAlarmPanel    = 3,   // Панель тревожной сигнализации   
            LUNStatusPanel   = 4,   // Панель состояния
            LUNPrinterUnit   = 5,   // Принтер   
            LUNHost          = 6,   // Хост   

            LUNZoneGroup     = 0xFB,// Группа зон
            LUNAPBZone       = 0xFC,// Чувствительная зона 
            LUNIV            = 0xFD,// Интервал времени 
            LUNDZV           = 0xFE,// ДЗВ 
            LUNPlaceHolder   = 0xFF, //Заглушка                
            /// <summary>
            /// LUNAlarmZone shares 1 with LUNRemoteContr and LUNSecurity shares 0x80 with
            /// LUNNotDefined, so these values have two names each.
            /// </summary>
            LUNAlarmZone     = LUNRemoteContr,
            LUNAccess        = 22,  // compared with event types: ModeRelayChange
            LUNSecurity      = 0x80 // compared with event types: StateReport
        }
        #endregion

        #region inputs
        // Допустимые типы входов считывателя. Поле SubType в EventRec (см.)
        // при событиях msgIDStChange и msgIDAccReq* содержит соответствующее
        // значение типа входа. 
        internal enum ReaderInputTypes
        {
            /// <summary>
            /// Agrees with SDKSC.RdrInputs only for 0 to 3; here 4 is Diddle and 6 DCTamper, while
            /// SDKSC uses 4 for DoorContact.
            /// </summary>
            NotDefined = 0xFF,

            TamperInput = 0,
            ForceOpen   = 1,
            HeldOpen    = 2,
            AUX1        = 3,
            Diddle      = 4,
            AccessActiv = 5,
            DCTamper    = 6,
            AUX2        = 7,    // зал
            AUX3        = 8     // выход кнопки выхода (ВКВ)
        }


        internal enum CtrlInputs
        {
            DataComm = 0,
            CabinetTamper = 1,
            PowerFail = 2
        }

        /// <summary>
        /// Values sit one lower than the same names in CtrlInputs because there is no DataComm
        /// input at 0.
        /// </summary>
        internal enum AanInputs
        {
            CabinetTamper = 0,
            PowerFail = 1
        }
        #endregion

        #region card downloading
        internal enum CardDownlSubType
        {
            Started       = 0,
            Complete      = 1,
            Failed        = 2,
            NAK           = 3
        }


        #endregion

    }
    #endregion

    #region SC0/SC00 support
    internal static partial class SDKSC
    {

        /// <summary>
        /// Same numbers as SDK.Answers for 0 to 14 and 128, partly under other names; OK is a
        /// second name for Ok.
        /// </summary>
        internal enum Answers
        {
            Ok = 0,
            OK = Ok,
            WrongMsg = 1,
            Offline = 2,
            ControllerBusy = 3,
            UnknownMsg = 4,
            MsgLengthExceeded = 5,
            MsgStartError = 6,
            MsgSequenceError = 7,
            MemoryExceeded = 8,
            MessageLengthError = 9,
            WrongAddress = 10,
            WriteError = 11,
            ReadError = 12,
            WrongCRC = 13,
            CanNotExecute = 14,
            LicenceError = 128
        }

        #region event types
        // События приходят вот с таким заголовком Type B_0B SubType B + String + Time
        // За заголовком следует структура в зависимости от типа события
        internal enum EventTypes
        {
            Undefined = 0xFF,

            StateReport = 0x80,

            AccReqNoCard = 2,
            AccReqFCAv = 3,
            AccReqCardAv = 4,
            StChange = 5,
            ModeRelayChange = 22,
            /// <summary>
            /// SystemEvent is 1, the value SDK.EventTypes uses for PowerUp; this family has no
            /// event named at 0.
            /// </summary>
            SystemEvent = 1
        }
        #endregion

        #region event subtypes
        internal enum StChangeSubType
        {
            Tamper = 0,
            ForcedOpen = 1,
            HeldOpen = 2,
            Aux = 3,
            DoorContact = 6
        }

        internal enum StateRepSubTypes
        {
            Undef = 0xff,
            ContrOnline = 0,
            ContrOffline = 1,
            ContrPowerup = 2,
            SysRepInfo = 3,
            SysReaderModeInfo = 4,
            SysOutputRepInfo = 5
        }
        #endregion


        /// <summary>
        /// Same row layout as the SDK table, but only for types 2, 3 and 4. AccReqCardAv covers
        /// subtypes 0 to 6, 8 to 11, 13, 17 and 19 to 21 only, so a pair such as (4, 12) throws in
        /// GetEventInfo here although the SDK table knows it.
        /// </summary>
        private static List<EventSubInfo> _eventsSubInfoMap = new List<EventSubInfo>()
        {            
            new EventSubInfo(((byte)SDKSC.EventTypes.AccReqNoCard), 0, IntellectEventType.ACCESS_DENIED, Resources.EventInfo20),
            new EventSubInfo(((byte)SDKSC.EventTypes.AccReqNoCard), 1, IntellectEventType.ACCESS_DENIED, Resources.EventInfo21),
            new EventSubInfo(((byte)SDKSC.EventTypes.AccReqNoCard), 2, IntellectEventType.ACCESS_DENIED, Resources.EventInfo22),
            new EventSubInfo(((byte)SDKSC.EventTypes.AccReqNoCard), 3, IntellectEventType.ACCESS_IN,     Resources.EventInfo23),
            new EventSubInfo(((byte)SDKSC.EventTypes.AccReqNoCard), 4, IntellectEventType.ACCESS_NOENTER, Resources.EventInfo24),

            new EventSubInfo(((byte)SDKSC.EventTypes.AccReqFCAv),   0, IntellectEventType.ACCESS_DENIED, Resources.EventInfo30),

            new EventSubInfo(((byte)SDKSC.EventTypes.AccReqCardAv), 0, IntellectEventType.ACCESS_IN, string.Empty),
            new EventSubInfo(((byte)SDKSC.EventTypes.AccReqCardAv), 1, IntellectEventType.ACCESS_IN, Resources.EventInfo41),
            new EventSubInfo(((byte)SDKSC.EventTypes.AccReqCardAv), 2, IntellectEventType.ACCESS_DENIED, Resources.EventInfo42),
            new EventSubInfo(((byte)SDKSC.EventTypes.AccReqCardAv), 3, IntellectEventType.ACCESS_DENIED, Resources.EventInfo43),
            new EventSubInfo(((byte)SDKSC.EventTypes.AccReqCardAv), 4, IntellectEventType.ACCESS_DENIED, Resources.EventInfo44),
            new EventSubInfo(((byte)SDKSC.EventTypes.AccReqCardAv), 5, IntellectEventType.ACCESS_DENIED, Resources.EventInfo45),
            new EventSubInfo(((byte)SDKSC.EventTypes.AccReqCardAv), 6, IntellectEventType.ACCESS_DENIED, Resources.EventInfo46),
            // 7 is not defined
            new EventSubInfo(((byte)SDKSC.EventTypes.AccReqCardAv), 8, IntellectEventType.ACCESS_IN, Resources.EventInfo48),
            new EventSubInfo(((byte)SDKSC.EventTypes.AccReqCardAv), 9, IntellectEventType.ACCESS_NOENTER, string.Empty),
            new EventSubInfo(((byte)SDKSC.EventTypes.AccReqCardAv), 10, IntellectEventType.ACCESS_NOENTER, Resources.EventInfo410),
            new EventSubInfo(((byte)SDKSC.EventTypes.AccReqCardAv), 11, IntellectEventType.ACCESS_NOENTER, Resources.EventInfo411),
            new EventSubInfo(((byte)SDKSC.EventTypes.AccReqCardAv), 13, IntellectEventType.ACCESS_DENIED, Resources.EventInfo413),
            new EventSubInfo(((byte)SDKSC.EventTypes.AccReqCardAv), 17, IntellectEventType.ACCESS_DENIED, Resources.EventInfo417),
            new EventSubInfo(((byte)SDKSC.EventTypes.AccReqCardAv), 19, IntellectEventType.ACCESS_IN, Resources.EventInfo419),
            new EventSubInfo(((byte)SDKSC.EventTypes.AccReqCardAv), 20, IntellectEventType.ACCESS_NOENTER, Resources.EventInfo420),
            new EventSubInfo(((byte)SDKSC.EventTypes.AccReqCardAv), 21, IntellectEventType.ACCESS_DENIED, Resources.EventInfo421)
        };

        /// <summary>
        /// Same search as SDK.GetEventInfo but over the SC table; the caller must pick the class
        /// that matches the controller family, since (4, 7) succeeds there and throws here.
        /// </summary>
        internal static EventSubInfo GetEventInfo(byte type, byte subType)
        {
            var result = _eventsSubInfoMap.FirstOrDefault(e => (e.Type == type) && (e.SubType == subType));
            if (result == null)
            {
                throw new InvalidCastException(string.Format(Resources.UnknownEventFmt, type, subType));
            }
            return result;
        }


        // Состояние входа
        internal enum InputStates
        {
            /// <summary>
            /// Alarm and fault codes start at 10 and 20 here, unlike SDK.InputStates. Reading a
            /// byte with the wrong family's enum gives a wrong meaning: 21 is FaultShortedLine here
            /// but has no name in SDK.InputStates, where that state is 7.
            /// </summary>
            UnDefined = 255,
            NotConf = 0,

            SecureAllOk = 1,

            SecureInputActAndMasked = 2,
            SecureInputMasked = 3,

            AlarmInputAct = 10,

            FaultNonSpecific = 20,
            FaultShortedLine = 21,
            FaultOpenLine = 22,
            FaultGroudedLoop = 23
        }



        internal enum RdrInputs
        {
            NotDefined = 0xFF,

            Tamper = 0,
            ForcedOpen = 1,
            HeldOpen = 2,
            Aux = 3,

            DoorContact = 4
        }
    }
    #endregion

    #region args
    /// <summary>
    /// Carries the date, with a zero time part from DateTime.Now.Date, at which TimeHelper raised
    /// OnSwitchOver.
    /// </summary>
    internal class SwitchOverEventArgs : EventArgs
    {
        internal DateTime SwitchDate { get; private set; }
        internal SwitchOverEventArgs(DateTime switchDate)
        {
            SwitchDate = switchDate;
        }
    }

    /// <summary>
    /// One row of the event tables; the setters are private, so values are fixed by the
    /// constructor. Event holds the Intellect event name and Param0 the row's text.
    /// </summary>
    internal class EventSubInfo
    {
        internal byte Type { get; private set; }
        internal byte SubType { get; private set; }        

        internal string Param0 { get; private set; }
        internal string Event { get; private set; }

        /// <summary>
        /// Arguments run type, subtype, event name, then Param0 text, matching the table rows.
        /// </summary>
        internal EventSubInfo(byte type, byte subType, string ev, string param0)
        {
            Type = type;
            SubType = subType;
            Param0 = param0;
            Event = ev;
        }
    }
    #endregion

    /// <summary>
    /// Decides when a date switch-over is due. A polling thread calls checkCurrentDateTime every
    /// 500 ms, and a system clock change forces a check. Both paths set SwitchOverFlag under
    /// _switchLocker and then raise OnSwitchOver, and the consumer clears the flag with
    /// ReleaseSwitchOverFlag. Stop must be called to detach the clock handler and end the thread.
    /// </summary>
    internal class TimeHelper
    {
        #region props
        /// <summary>
        /// Null means the periodic check does nothing until a forced check or ReleaseSwitchOverFlag
        /// gives it a date.
        /// </summary>
        internal DateTime? LastSyncDateTime { get; private set; }
        /// <summary>
        /// Stays true from the moment a switch-over is raised until ReleaseSwitchOverFlag clears
        /// it.
        /// </summary>
        internal bool SwitchOverFlag { get; private set; }
        #endregion

        #region event
        /// <summary>
        /// Raised on whichever thread runs checkCurrentDateTime: the polling thread, or the thread
        /// that delivers SystemEvents.TimeChanged.
        /// </summary>
        internal event EventHandler<SwitchOverEventArgs> OnSwitchOver;
        private void raiseSwitchOver(DateTime switchDate)
        {
            // Copying the delegate to a local first means a handler removed on another thread
            // between the null check and the call cannot cause a NullReferenceException.
            EventHandler<SwitchOverEventArgs> handler = OnSwitchOver;
            if (handler != null)
            {
                handler(this, new SwitchOverEventArgs(switchDate));
            }
        }
        #endregion

        #region vars
        /// <summary>
        /// Toggles on each TimeChanged notification so only every other one forces a check;
        /// volatile because the event thread writes it.
        /// </summary>
        private volatile bool _msTwiceFireBugFixFlag ;

        private DayOfWeek _overDow;         // настройка для контроллеров младшей линейки - дата необходимости посылки даты/времени

        /// <summary>
        /// Cleared by Stop to end the polling loop; volatile so the polling thread sees the change.
        /// </summary>
        private volatile bool _alive;
        private Thread _checkThread;

        private object _switchLocker;
        #endregion

        #region ctors
        /// <summary>
        /// Work starts inside the constructor: the clock handler is attached and polling begins at
        /// once. Handlers should therefore be attached right after construction, because a
        /// switch-over raised before that has no listener and is not repeated once LastSyncDateTime
        /// moves on. overDow defaults to Monday.
        /// </summary>
        internal TimeHelper(DateTime? initialDateTime, DayOfWeek overDow = DayOfWeek.Monday)
        {
            _alive = true;
            _switchLocker = true;
            _msTwiceFireBugFixFlag = false;

            _overDow = overDow;
            LastSyncDateTime = initialDateTime;

            Microsoft.Win32.SystemEvents.TimeChanged += onTimeChangedByUser;

            // A new Thread is a foreground thread by default, so the process stays alive until
            // Stop ends this loop.
            _checkThread = new Thread(checkProc);
            _checkThread.Start();
        }
        #endregion

        #region set flags
        /// <summary>
        /// Called once the switch-over has been applied: clears the flag and stores the actual date
        /// under the same lock that set it. If that date is before today and today is the set
        /// weekday, the next poll raises again.
        /// </summary>
        internal void ReleaseSwitchOverFlag(DateTime realUpdatedDate)
        {
            lock (_switchLocker)
            {
                SwitchOverFlag = false;
                LastSyncDateTime = realUpdatedDate;
            }
        }
        #endregion

        #region main
        /// <summary>
        /// With force, today is stored and the event is raised whatever the weekday. Without force,
        /// nothing happens while LastSyncDateTime is null; otherwise the event fires only when
        /// today is _overDow and the stored date is earlier than today.
        /// </summary>
        private void checkCurrentDateTime(bool force)
        {
            if (force)
            {
                LastSyncDateTime = DateTime.Now.Date;
            } else if (!LastSyncDateTime.HasValue)
            {
                return;
            }

            var current = DateTime.Now.Date;
            if (force ||
                ((current.DayOfWeek == _overDow) && (LastSyncDateTime.Value.Date < current)))
            {
                lock (_switchLocker)
                {
                    // если нет установленного флага о переходе - тогда переходим
                    // такое может быть, если переход был запущен сразу после подключения конфигуратора
                    SwitchOverFlag = true;
                }
                // Storing today before raising keeps later polls quiet. With overDow Monday and
                // the last sync a week earlier, the first poll on Monday raises and stores that
                // Monday, and every later poll that day compares equal and skips.
                LastSyncDateTime = current;
                raiseSwitchOver(current);
            }
        }
        

        // вторично вызывается на перевод назад, но не на перевод вперед. Каждый раз.
        // Для MS SDK на проверку даты это так или иначе тоже не влияет, мы проверяем только дату (без времени)
        // Таким образом, просто игнорируем второе и последующие событие после TimeChanged.
        private void onTimeChangedByUser(object sender, EventArgs e)
        {
            // A forced check raises OnSwitchOver even when the new clock date is not the set
            // weekday.
            if (!_msTwiceFireBugFixFlag)
            {
                _msTwiceFireBugFixFlag = true;
                checkCurrentDateTime(true);
            } else
            {
                _msTwiceFireBugFixFlag = false;
            }
        }


        /// <summary>
        /// The loop checks _alive only between sleeps, so Stop can wait up to about 500 ms for it
        /// to notice.
        /// </summary>
        private void checkProc()
        {
            while(_alive)
            {
                checkCurrentDateTime(false);
                Thread.Sleep(500);
            }
        }

        /// <summary>
        /// Detaches the clock handler first so no forced check starts during shutdown, then ends
        /// the loop and waits at most 1000 ms. The thread reference is dropped even if the thread
        /// has not ended, and a second call does nothing because _checkThread is then null.
        /// </summary>
        internal void Stop()
        {
            Microsoft.Win32.SystemEvents.TimeChanged -= onTimeChangedByUser;

            if ((_checkThread != null) && (_checkThread.IsAlive))
            {
                _alive = false;
                _checkThread.Join(1000);
            }
            _checkThread = null;
        }
        #endregion

    }

    /// <summary>
    /// Two separate static id pools, one for readers and one for controllers, shared by the whole
    /// process. Ids are taken lowest free first and handed back through the Remove methods.
    /// </summary>
    internal static class CoreIdsSingleton
    {
        private static List<byte> _givenRdrIds = new List<byte>();
        private static List<byte> _givenCtrlIds = new List<byte>();

        internal static void RemoveReaderIds(List<byte> ids)
        {
            // Removes every copy of each listed id; ids that were never handed out are ignored.
            _givenRdrIds.RemoveAll(i => ids.Contains(i));
        }

        /// <summary>
        /// Scans from 0 to Utils.MAX_SDK_ID minus one and claims the first id not in use, so freed
        /// ids are reused lowest first. With 0, 1 and 3 taken it returns 2 and records it; when
        /// every id below the limit is taken it throws InvalidOperationException.
        /// </summary>
        internal static byte GetFreeReaderId()
        {
            for (byte i = 0; i < Utils.MAX_SDK_ID; ++i)
            {
                if (! _givenRdrIds.Contains(i))
                {
                    _givenRdrIds.Add(i);
                    return i;
                }
            }
            throw new InvalidOperationException("Get SDK reader id error");
        }


        internal static void RemoveCtrlIds(List<byte> ids)
        {
            _givenCtrlIds.RemoveAll(i => ids.Contains(i));
        }

        /// <summary>
        /// Same allocation over the controller pool, which is separate from the reader pool, so a
        /// controller and a reader may hold the same number.
        /// </summary>
        internal static byte GetFreeCtrlId()
        {
            for (byte i = 0; i < Utils.MAX_SDK_ID; ++i)
            {
                if (!_givenCtrlIds.Contains(i))
                {
                    _givenCtrlIds.Add(i);
                    return i;
                }
            }
            throw new InvalidOperationException("Get SDK ctrl id error");
        }
    }
}
