// Stand-in for the vendor COM SDK's messages (AplSDKCntrs interop): commands, answers, events and their entries,
// as plain property bags with the members the driver sets or reads. AplContr executes and reports them.
using System;
using System.Runtime.InteropServices;

namespace AplSDKCntrs
{
    public interface IAplMsg { byte Code { get; } }
    public interface IAplSCMsg { byte Code { get; } }
    public class AplMsg : IAplMsg { public byte Code { get; set; } }
    public class AplSCMsg : IAplSCMsg { public byte Code { get; set; } }

    // events and answers (main line)
    public class AplEvent : AplMsg
    {
        public byte Type { get; set; } public byte SubType { get; set; } public byte UType { get; set; } public byte UNumber { get; set; }
        public byte ReaderNumber { get; set; } public byte RelayNumber { get; set; } public byte ZoneNumber { get; set; } public byte NewStatus { get; set; }
        public byte RelayMode { get; set; } public byte ReaderMode { get; set; } public byte NewMaskLevel { get; set; } public uint CardNumber { get; set; }
        public DateTime Date { get; set; } public byte IVNumber { get; set; } public ushort IVValue { get; set; } public ushort CardCount { get; set; } public byte OpCode { get; set; }
    }
    public class AplAccReqNotify : AplMsg
    {
        public byte ReaderNumber { get; set; } public uint CardNumber { get; set; } public byte EventType { get; set; } public byte EventSubType { get; set; }
        public ushort TransactionID { get; set; } public byte ReaderMode { get; set; } public byte Area { get; set; }
    }
    public class AplAccCycleCompl : AplMsg { public byte ReaderNumber { get; set; } }
    public class AplIDReportRsp : AplMsg
    {
        public byte Revision { get; set; } public byte RevisionID { get; set; } public uint MemoryAmount { get; set; }
        public short[] SW1Image { get; set; } public short[] SW2Image { get; set; } public short[] SW3Image { get; set; } public short[] SW4Image { get; set; }
    }
    public class AplClockRsp : AplMsg { public ushort Year { get; set; } public byte Month { get; set; } public byte DayOfMonth { get; set; } public byte Hour { get; set; } public byte Minute { get; set; } public byte Second { get; set; } }

    // commands (main line)
    public class AplResetContrCmd : AplMsg { }
    public class AplGetIDReportCmd : AplMsg { }
    public class AplReadClockCmd : AplMsg { }
    public class AplSetClockCmd : AplMsg { public byte Year { get; set; } public byte Month { get; set; } public byte DayOfMonth { get; set; } public byte DayOfWeek { get; set; } public byte Hour { get; set; } public byte Minute { get; set; } public byte Second { get; set; } }
    public class AplTZInterval { public byte IntervalNumber { get; set; } public byte StartHour { get; set; } public byte StartMinute { get; set; } public byte EndHour { get; set; } public byte EndMinute { get; set; } public bool Holiday1 { get; set; } public object[] Days { get; set; } }
    public class AplTimeZoneCfgCmd : AplMsg { public byte TZNumber { get; set; } public object[] IntervalsArray { get; set; } }
    public class AplAccessLevelCfgCmd : AplMsg { public byte ALNumber { get; set; } public object[] TZArray { get; set; } }
    public class AplReaderDownloadCfgCmd : AplMsg { public byte ALNumber { get; set; } public object[] MapArray { get; set; } }
    public class AplHolidayEntry { public DateTime Date { get; set; } public bool Type1 { get; set; } public bool Type2 { get; set; } }
    public class AplSetHolidaysCfgCmd : AplMsg { public object[] HolidaysArray { get; set; } }
    public class AplCardDBCfgCmd : AplMsg
    {
        public byte CardLenType { get; set; } public uint MaxNumCards { get; set; } public byte PINType { get; set; } public bool SearchByPin { get; set; } public bool StoreAPBLocation { get; set; }
        public bool StoreActivationDate { get; set; } public bool StoreExpireDate { get; set; } public bool Use32AccLevels { get; set; } public bool Use6AccLevels { get; set; } public bool UseActTime { get; set; }
        public bool UseDeactTime { get; set; } public bool UsePrecAcc { get; set; } public bool UseTimedAPB { get; set; } public bool UseVisitorEscort { get; set; }
    }
    public class AplAddModifyCardCmd : AplMsg
    {
        public AplCardDBCfgCmd RecordCfg { get; set; } public uint CardNumber { get; set; } public bool HostCheckBeforeDenied { get; set; } public bool HostCheckBeforeGrant { get; set; }
        public bool APBExempt { get; set; } public bool UseLongTimes { get; set; } public byte AplIssueCode { get; set; } public bool UpdateCardAPB { get; set; } public bool AllowOnePass { get; set; }
        public string PIN { get; set; } public byte VisEscortType { get; set; } public byte VisEscortGroup { get; set; } public DateTime ActDate { get; set; } public DateTime ActTime { get; set; }
        public DateTime DeactDate { get; set; } public DateTime DeactTime { get; set; } public byte AL { get; set; } public object[] Add6AL { get; set; } public object[] Add32AL { get; set; } public object[] CtrlTZList { get; set; }
    }
    public class AplDeleteCardCmd : AplMsg { public uint CardNumber { get; set; } }
    public class AplSetCardAreaCmd : AplMsg { public uint CardNumber { get; set; } public byte CardArea { get; set; } public bool ResetArea { get; set; } }
    public class AplCardFormatCfgCmd : AplMsg
    {
        public byte FormatNumber { get; set; } public byte FormatType { get; set; } public byte CardNumberOffset { get; set; } public uint FCValue { get; set; } public byte W_BitsOnCard { get; set; }
        public byte W_BitsForEven { get; set; } public byte W_BitsForOdd { get; set; } public byte W_IndexFCBegin { get; set; } public byte W_NumBitsInFC { get; set; }
        public byte W_IndexCardNumberBegin { get; set; } public byte W_NumBitsInCardNumber { get; set; }
    }
    public class AplCardFormatListCfgCmd : AplMsg { public byte ListNumber { get; set; } public object[] FormatsArray { get; set; } }
    public class AplResetAPBCfgCmd : AplMsg { public bool MakeReset { get; set; } public bool UseResetTZ { get; set; } public byte ResetTZ { get; set; } }
    public class AplMiscFlagsCfgCmd : AplMsg { public byte ActTimeOption { get; set; } public bool UseTransactionID { get; set; } public byte TimedAPBSettings { get; set; } public byte HostAccReqTO { get; set; } }
    public class AplSetGetNextCmd : AplMsg { public byte Timeout { get; set; } }
    public class AplDownloadSpecTableCmd : AplMsg
    {
        public byte RecordNumber { get; set; } public uint CardsCount { get; set; } public byte CardType { get; set; } public byte PINType { get; set; } public bool Use6AL { get; set; }
        public bool Use32AL { get; set; } public bool UsePrecisionAccess { get; set; } public bool UseFlags { get; set; }
    }
    public class AplContrCfgCmd : AplMsg
    {
        public byte ContrNumber { get; set; } public byte Command { get; set; } public byte ContrType { get; set; } public byte ContrID { get; set; } public byte Address { get; set; } public byte Port { get; set; }
        public byte Dev1Type { get; set; } public byte Dev1Num { get; set; } public byte Dev2Type { get; set; } public byte Dev2Num { get; set; } public byte Dev3Type { get; set; } public byte Dev3Num { get; set; } public byte Dev4Type { get; set; } public byte Dev4Num { get; set; }
    }
    [Guid("0B24C9A0-2E5E-11E2-8589-0002A5D5C51B")]
    public class AplPortDuplexConfigCmd : AplMsg { public byte PortNumber { get; set; } public byte Mode { get; set; } public byte TXDDrvDelay { get; set; } public byte ReceiveDelay { get; set; } public byte InterCharTO { get; set; } public byte ReplyTO { get; set; } public ushort PollInterval { get; set; } public ushort OffPollInterval { get; set; } }
    public class AplAltReaderCtrlReplyCmd : AplMsg { public ushort TransactionID { get; set; } public byte ReaderNumber { get; set; } public byte Command { get; set; } }
    public class AplHostAccessEmulateCmd : AplMsg { public byte ReaderNumber { get; set; } public uint CardNumber { get; set; } public byte Command { get; set; } }
    public class AplReaderModeCtrlCmd : AplMsg { public sbyte ReaderNumber { get; set; } public byte ReaderMode { get; set; } }
    public class AplReaderAlarmMaskCtrlCmd : AplMsg { public sbyte ReaderNumber { get; set; } public bool AuxMask { get; set; } public bool ForcedOpenMask { get; set; } public bool HeldOpenMask { get; set; } }
    public class AplReaderOutputCtrlCmd : AplMsg
    {
        public sbyte ReaderNumber { get; set; } public bool ChangeOutput0Mode { get; set; } public bool ChangeOutput1Mode { get; set; } public byte Output0Mode { get; set; } public byte Output1Mode { get; set; }
        public byte Output1TZ { get; set; } public byte Output2TZ { get; set; } public byte PulseTime1 { get; set; } public byte PulseTime1Scale { get; set; } public byte PulseTime2 { get; set; } public byte PulseTime2Scale { get; set; }
    }
    public class AplReaderTZActionListEntry { public byte TZ { get; set; } public bool UseStartMode { get; set; } public byte StartMode { get; set; } public bool UseEndMode { get; set; } public byte EndMode { get; set; } }
    public class AplSetReaderTZActionListCmd : AplMsg { public sbyte ReaderNumber { get; set; } public object[] ActionArray { get; set; } }
    public class AplAlarmRelayCtrlCmd : AplMsg { public byte PanelNumber { get; set; } public object[] RelaysMode { get; set; } public object[] RelaysModeUse { get; set; } }
    public class AplAlarmRelayPulseCfgCmd : AplMsg { public byte PanelNumber { get; set; } public object[] AllowResetPulse { get; set; } public object[] PulseResolution { get; set; } }
    public class AplRelayPulseCfgCmd : AplMsg { public byte PanelNumber { get; set; } public object[] RelaysPulse { get; set; } }
    public class AplSetRelayCtrlTZCmd : AplMsg { public byte PanelNumber { get; set; } public object[] TZList { get; set; } }
    public class AplRelayLinkEntry { public byte RelayNumber { get; set; } public bool Link2AnyInput { get; set; } public bool Link2CommLoss { get; set; } public bool Link2PowerFail { get; set; } public bool Link2Tamper { get; set; } public bool LinkInOffline { get; set; } }
    public class AplRelayLinkCfgCmd : AplMsg { public byte PanelNumber { get; set; } public object[] LinksArray { get; set; } }
    public class AplAlarmZoneCfgEntry { public byte ZoneNumber { get; set; } public byte DigitAddress { get; set; } public bool Configured { get; set; } public bool NormalOpen { get; set; } public bool NormalOpenTamper { get; set; } }
    public class AplSetAlarmZoneCfgCmd : AplMsg { public byte PanelNumber { get; set; } public object[] ZonesCfgArray { get; set; } }
    public class AplAlarmZoneDelayCfgCmd : AplMsg { public byte PanelNumber { get; set; } public object[] EntryDelays { get; set; } public object[] EntryLatch { get; set; } public object[] ExitDelays { get; set; } }
    public class AplAlarmZoneMaskCtrlCmd : AplMsg { public byte PanelNumber { get; set; } public object[] ZonesMask { get; set; } public object[] ZonesMaskUse { get; set; } }
    public class AplSetZoneMaskTZCmd : AplMsg { public byte PanelNumber { get; set; } public object[] TZList { get; set; } }
    public class AplZoneGroupEntry { public byte EntryNumber { get; set; } public byte ZoneNumber { get; set; } public byte ZoneUNumber { get; set; } public byte ZoneUType { get; set; } }
    public class AplSetZoneGroupCfgCmd : AplMsg { public byte GroupNumber { get; set; } public bool UseMaskLevel { get; set; } public byte MaskLevel { get; set; } public object[] ZonesDefArray { get; set; } }
    public class AplSetMaxMaskLevelCmd : AplMsg { public byte GroupNumber { get; set; } public byte MaxMaskLevel { get; set; } }
    public class AplZoneToIVLinkCmd : AplMsg
    {
        public byte ZoneNumber { get; set; } public byte ZoneUNumber { get; set; } public byte ZoneUType { get; set; } public byte IVNumber { get; set; } public byte IVTerm { get; set; }
        public byte OpCode1 { get; set; } public byte OpCode2 { get; set; } public byte OpCode3 { get; set; } public byte OpCode4 { get; set; }
    }
    public class AplReaderParamCfgCmd : AplMsg
    {
        public byte ReaderNumber { get; set; } public byte APBTime { get; set; } public bool AllowPulseReset { get; set; } public byte AuxInputMaskTZ { get; set; } public byte CardFormatsList { get; set; }
        public byte Cmd2And3IV { get; set; } public byte Cmd2And3IVTerm { get; set; } public byte Cmd4And5IV { get; set; } public byte Cmd4And5IVTerm { get; set; } public byte Cmd6And7IV { get; set; } public byte Cmd6And7IVTerm { get; set; }
        public byte Cmd8And9IV { get; set; } public byte Cmd8And9IVTerm { get; set; } public byte Cmd10And11IV { get; set; } public byte Cmd10And11IVTerm { get; set; } public byte Cmd12And13IV { get; set; } public byte Cmd12And13IVTerm { get; set; }
        public byte Cmd14And15IV { get; set; } public byte Cmd14And15IVTerm { get; set; } public bool DenyIfDuress { get; set; } public byte DidleThreshold { get; set; } public bool DisableAuxReader { get; set; }
        public bool DisableFullStrike { get; set; } public bool DontWaitUseDoor { get; set; } public bool DownloadReader { get; set; } public bool EnableDoorBoltMon { get; set; } public bool EnableEPBMask { get; set; }
        public bool EnablePairing { get; set; } public bool EnableSoftAPB { get; set; } public byte ForceOpenMaskTZ { get; set; } public byte HeldOpenMaskTZ { get; set; } public byte HeldOpenTime { get; set; }
        public byte HostRelayLink { get; set; } public bool LocalOnlineDecision { get; set; } public byte LongHeldTime { get; set; } public byte LongStrikeTime { get; set; } public byte MaxVisitors { get; set; }
        public byte OfflineMode { get; set; } public bool PairReaders { get; set; } public bool PreAlarmWarning { get; set; } public byte ReaderMode { get; set; } public bool RequestHostIfDeny { get; set; }
        public bool RequestHostIfGrant { get; set; } public bool SendStateTable { get; set; } public byte SpecRecordNum { get; set; } public byte StrikeTime { get; set; } public bool TwoCardControl { get; set; }
        public bool TwoDoorLock { get; set; } public bool UseFastTurnstile { get; set; } public bool UseGrantPreAlarm { get; set; } public bool UseReaderMode { get; set; }
        public byte AreaLeaving { get; set; } public byte AreaEntering { get; set; } public byte PulseTime1 { get; set; } public byte PulseTime1Scale { get; set; } public byte Output1TZ { get; set; } public byte PulseTime2 { get; set; } public byte PulseTime2Scale { get; set; } public byte Output2TZ { get; set; }
    }
    public class AplExecuteIVCmd : AplMsg { public byte IVNumber { get; set; } public byte IVCommand { get; set; } public object[] AlterTerms { get; set; } public object[] Terms { get; set; } }
    public class AplSetAreaStatusCmd : AplMsg { public byte AreaNumber { get; set; } public bool UseOccupancyCount { get; set; } public ushort OccupancyCount { get; set; } public bool Increment { get; set; } public bool Decrement { get; set; } public bool UseOpenedForAccess { get; set; } public byte OpenedForAccess { get; set; } }
    public class AplSetAreaCfgCmd : AplMsg
    {
        public byte AreaNumber { get; set; } public bool Min2Man { get; set; } public bool UseOpenedForAccess { get; set; } public byte OpenedForAccess { get; set; } public byte AccessOnClose { get; set; } public byte ReaderNumber { get; set; }
        public bool GrantOnReaderCmdAuthIfClose { get; set; } public bool ToggleOnGrantReaderCmdAuth { get; set; } public ushort MaxPeopleNum { get; set; } public byte IVNumber { get; set; } public byte IVTerm { get; set; }
        public byte IVArgMin { get; set; } public byte IVArgMax { get; set; } public bool UseOccupancyCount { get; set; } public ushort OccupancyCount { get; set; } public ushort IVMinPeopleNum { get; set; } public ushort IVMaxPeopleNum { get; set; }
    }
    public class AplIVFunListCfgCmd : AplMsg { public byte IVNumber { get; set; } public byte IVCommand { get; set; } public byte HandleType { get; set; } public object[] FunCodes { get; set; } public object[] FunArgs { get; set; } }
    public class AplEscortGroupListCfgCmd : AplMsg { public byte ListNumber { get; set; } public object[] GroupsArray { get; set; } }

    // SC line
    public class AplSCEvent : AplSCMsg
    {
        public byte Type { get; set; } public byte SubType { get; set; } public byte ReaderNumber { get; set; } public byte RelayNumber { get; set; } public byte ZoneNumber { get; set; } public byte NewStatus { get; set; }
        public byte RelayMode { get; set; } public byte ReaderMode { get; set; } public uint CardNumber { get; set; } public uint FacilityCode { get; set; } public DateTime Date { get; set; }
    }
    public class AplSCIDReportRsp : AplSCMsg { public byte DeviceType { get; set; } public byte Revision { get; set; } public byte RevisionID { get; set; } }
    public class AplSCResetContrCmd : AplSCMsg { }
    public class AplSCGetIDReportCmd : AplSCMsg { }
    public class AplSCTZInterval { public byte IntervalNumber { get; set; } public byte StartHour { get; set; } public byte StartMinute { get; set; } public byte EndHour { get; set; } public byte EndMinute { get; set; } public bool Holiday1 { get; set; } public object[] Days { get; set; } }
    public class AplSCTimeZoneCfgCmd : AplSCMsg { public byte TZNumber { get; set; } public object[] IntervalsArray { get; set; } }
    public class AplSCAccessLevelCfgCmd : AplSCMsg { public byte ALNumber { get; set; } public object[] TZArray { get; set; } }
    public class AplSCHolidayEntry { public DateTime Date { get; set; } public bool Type1 { get; set; } public bool Type2 { get; set; } public bool Annual { get; set; } }
    public class AplSCSetHolidaysCfgCmd : AplSCMsg { public object[] HolidaysArray { get; set; } }
    public class AplSCCardDBCfgCmd : AplSCMsg
    {
        public byte CardLenType { get; set; } public uint MaxNumCards { get; set; } public byte PINType { get; set; } public bool StoreAPBLocation { get; set; } public bool Use32AccLevels { get; set; }
        public bool Use6AccLevels { get; set; } public bool UsePrecAcc { get; set; }
    }
    public class AplSCAddModifyCardCmd : AplSCMsg
    {
        public AplSCCardDBCfgCmd RecordCfg { get; set; } public uint CardNumber { get; set; } public bool APBExempt { get; set; } public bool UseLongTimes { get; set; } public bool UpdateCardAPB { get; set; }
        public byte AplIssueCode { get; set; } public string PIN { get; set; } public byte AL { get; set; } public object[] Add6AL { get; set; } public object[] Add32AL { get; set; }
    }
    public class AplSCDeleteCardCmd : AplSCMsg { public uint CardNumber { get; set; } }
    public class AplSCCardFormatCfgCmd : AplSCMsg
    {
        public byte FormatNumber { get; set; } public byte FormatType { get; set; } public byte CardNumberOffset { get; set; } public uint FCValue { get; set; } public byte W_BitsOnCard { get; set; }
        public byte W_BitsForEven { get; set; } public byte W_BitsForOdd { get; set; } public byte W_IndexFCBegin { get; set; } public byte W_NumBitsInFC { get; set; }
        public byte W_IndexCardNumberBegin { get; set; } public byte W_NumBitsInCardNumber { get; set; }
    }
    public class AplSCCardFormatListCfgCmdEntry { public byte ReaderNumber { get; set; } public object[] FormatsArray { get; set; } }
    public class AplSCCardFormatListCfgCmd : AplSCMsg { public object[] ReaderFormatListArray { get; set; } }
    public class AplSCReaderModeCtrlCmdEntry { public sbyte ReaderNumber { get; set; } public byte ReaderMode { get; set; } }
    public class AplSCReaderModeCtrlCmd : AplSCMsg { public object[] ReaderModesArray { get; set; } }
    public class AplSCReaderOutputCtrlCmdEntry { public byte ReaderNumber { get; set; } public bool ChangeOutput1Mode { get; set; } public bool ChangeOutput2Mode { get; set; } public byte Output1Mode { get; set; } public byte Output2Mode { get; set; } }
    public class AplSCReaderOutputCtrlCmd : AplSCMsg { public object[] OutputCtrlArray { get; set; } }
    public class AplSCOutputPulseTimeCfgCmdEntry
    {
        public byte ReaderNumber { get; set; } public bool ChangeOutput1Pulse { get; set; } public bool ChangeOutput2Pulse { get; set; } public byte Output1PulseResolution { get; set; }
        public ushort Output1PulseTime { get; set; } public byte Output2PulseResolution { get; set; } public ushort Output2PulseTime { get; set; }
    }
    public class AplSCOutputPulseTimeCfgCmd : AplSCMsg { public object[] OutputPulseCfgArray { get; set; } }
    public class AplSCReaderParamCfgCmdEntry
    {
        public byte ReaderNumber { get; set; } public bool Activate { get; set; } public bool AllowOutputPulseReset { get; set; } public bool AuxMask { get; set; } public bool DisableAuxReader { get; set; }
        public bool DisableFullStrike { get; set; } public bool DontWaitUseDoor { get; set; } public bool DoorMask { get; set; } public bool EnableDoorBoltMon { get; set; } public bool EnableEPBMask { get; set; }
        public bool EnableSoftAPB { get; set; } public bool ForcedOpenMask { get; set; } public bool HeldOpenMask { get; set; } public ushort HeldOpenTime { get; set; } public byte HostRelayLink { get; set; }
        public ushort LongHeldOpenTime { get; set; } public ushort LongStrikeTime { get; set; } public byte OfflineMode { get; set; } public bool PreAlarmWarning { get; set; } public byte ReaderMode { get; set; }
        public ushort StrikeTime { get; set; } public bool TamperMask { get; set; } public bool TwoCardControl { get; set; } public bool TwoDoorLock { get; set; } public bool UseAreaEntering { get; set; }
        public bool UseAreaLeaving { get; set; } public bool UseFastTurnstile { get; set; } public bool UseGrantAudioNotify { get; set; } public bool UseLocalAccess { get; set; } public bool UsePairedReader { get; set; } public bool UseReaderMode { get; set; } public byte AreaLeaving { get; set; } public byte AreaEntering { get; set; }
    }
    public class AplSCReaderParamCfgCmd : AplSCMsg { public object[] ReaderCfgArray { get; set; } }
    public class AplSCReaderTZAlarmMaskCtrlCmd : AplSCMsg
    {
        public byte AuxMaskTZ { get; set; } public byte ForcedOpenMaskTZ { get; set; } public byte HeldOpenMaskTZ { get; set; } public bool UseAuxMaskTZ { get; set; } public bool UseForcedOpenMaskTZ { get; set; } public bool UseHeldOpenMaskTZ { get; set; }
    }
}
