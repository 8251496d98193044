/*
 * Declares the numeric codes exchanged in the protocol: reader direction, error codes, audit
 * subject kinds, event codes and the ways a user can be identified. The explicit values are the
 * wire numbers, so a member must never be renumbered.
 */
namespace Salto.Run.Types
{
    public enum IsExitDesc
    {
        EntryReader = 0,
        ExitReader = 1,
    }

    /// <summary>
    /// Codes are grouped by hundreds: general 0 to 12, door 100s, user 200s, key 300s, peripheral
    /// 400s, XML 500s. Gaps such as 2, 3, 8 and 9 have no member, so casting such a number yields
    /// an unnamed value.
    /// </summary>
    public enum ExceptionDescriptor
    {
        GeneralNoError = 0,
        GeneralDBError = 1,
        GeneralError = 4,
        GeneralProcessAborted = 5,
        GeneralUnknownProcess = 6,
        GeneralBusinessRuleViolation = 7,
        GeneralElementAlreadyExists = 10,
        GeneralElementNotFound = 11,
        GeneralInvalidInputParametr = 12,
        DoorUnknown = 100,
        DoorRecordIsLocked = 101,
        DoorAlreadyExists = 102,
        UserNotFound = 200,
        UserRecordIsLocked = 201,
        UserAlreadyExists = 202,
        KeyUnknown = 300,
        KeyResourseRunOut = 301,
        KeyUnknownFormat = 302,
        KeyIncorrectlyPlaced = 303,
        KeyMemoryOverflow = 304,
        KeyAlreadyExists = 305,
        KeyInvalidStructure = 306,
        PeripheralUnknown = 400,
        PeripheralNoCommunication = 401,
        PeripheralIsBusy = 402,
        PeripheralTimeout = 403,
        PeripheralProcessError = 404,
        PeripheralProcessCancelled = 405,
        XMLInvalidFormat = 500,
        XMLIncorrectSyntax = 501,
        XMLUnknownCommandOrFunction = 502,
        XMLInvalidDataType = 503,
        XMLGeneralParserError = 504,
    }

    /// <summary>
    /// Members take implicit values 0, 1 and 2 in declaration order, so inserting or reordering
    /// members changes their numbers.
    /// </summary>
    public enum AuditSubjectType
    {
        Cardholder,
        Door,
        SoftwareOperator,
    }

    /// <summary>
    /// Members are not listed in numeric order (for example 65 follows 80), and ONA_ codes run from
    /// 81 to 103 with gaps. A number without a member, such as 86 or 91, still casts but has no
    /// name, so Enum.IsDefined is needed to tell known codes apart.
    /// </summary>
    public enum EventType
    {
        DoorOpen_InsideHandle = 16,
        DoorOpen_Key = 17,
        DoorOpen_KeyAndKeypad = 18,
        DoorOpen_MultipleGuestKey = 19,
        DoorOpen_UniqueOpening = 20,
        DoorOpen_Switch = 21,
        DoorOpen_MechanicalKey = 22,
        DoorOpen_PPD = 25,
        DoorOpen_Keyboard = 26,
        DoorOpen_SpareCard = 27,
        DoorOpen_OnLineCommand = 28,
        DoorMostProbablyOpen_KeyAndPin = 29,
        DoorClosed_Key = 33,
        DoorClosed_KeyAndKeyboard = 34,
        DoorClosed_Keyboard = 35,
        DoorClosed_Switch = 36,
        KeyInserted = 37,
        KeyRemoved = 38,
        RoomPrepared = 39,
        StartOfPrivacy = 40,
        EndOfPrivacy = 41,
        StartOfOfficeMode = 49,
        EndOfOfficeMode = 50,
        HotelGuestCancelled = 51,
        DoorProgrammedWithSpareKey = 54,
        NewHotelGuestKey = 55,
        ComWithSaltoSoftLost = 79,
        ComWithSaltoSoftEstablished = 80,
        StartOfOfficeModeOnline = 65,
        EndOfOfficeModeOnline = 66,
        AutomaticChange = 68,
        FH_StartOfOfficeModeOnline = 56,
        FH_EndOfOfficeModeOnline = 57,
        FH_StartOfForcedClosingOnline = 58,
        FH_EndOfForcedClosingOnline = 59,
        FH_OnlinePerepherialUpdated = 72,
        KeyUpdatedOnline = 76,
        KeyNotComplitUpdate = 99,
        KeyDeletedOnline = 78,
        ExpirationAutoExtendOnline = 70,
        BlacklistedKeyDeleted = 104,

        ONA_KeyNotActivated = 81,
        ONA_KeyExpiried = 82,
        ONA_KeyOutOfDay = 83,
        ONA_KeyNotAllowDoor = 84,
        ONA_OutOfTime = 85,
        ONA_KeyNotOverridePrivacy = 87,
        ONA_OldHotelGuesKey = 88,
        ONA_HotelGuestKeyCanceled = 89,
        ONA_AntiPassBack = 90,
        ONA_NoAssociatedAuth = 92,
        ONA_InvalidPIN = 93,
        ONA_DoorIsEmergencyState = 95,
        ONA_KeyCancelled = 96,
        ONA_UniqOpenKeyAlreadyUsed = 97,
        ONA_KeyWithOldRenovationNumb = 98,
        ONA_RunOutOfBattery = 100,
        ONA_UnableAuditOnKey = 101,
        ONA_LockerOccupancyTimeout = 102,
        ONA_DeniedByHost = 103,

        CNA_DoorInEmergencyState = 111,

        NewRenovationCode = 112,
        PPDConnection = 113,
        TimeModified = 114,
        LowBatteryLevel = 115,

        AlarmIntrusionOnline = 60,
        AlarmTamperOnline = 61,
        DoorLeftOpened = 62,
        EndOfDoorLeftOpened = 63,
        EndOfIntrusion = 64,
        EndOfTamper = 67,
    }

    /// <summary>
    /// Implicit values 0, 1 and 2 follow declaration order, so reordering changes the meaning of
    /// stored numbers.
    /// </summary>
    internal enum UserIDAs
    {
        UserName,
        ExtUserID,
        CardSerialNumber,
    }
}
