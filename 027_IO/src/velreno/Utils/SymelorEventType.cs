/*
 * Numeric event codes grouped in ranges: granted registrations from 10, denials at 20 and 21, a
 * finished passage at 30, invalid registrations from 41, then parking, locker, cabinet and
 * external-module codes, and a separate block from 9104. Integers with no member still cast to
 * this type but match no name.
 */
namespace velreno.Utils
{
    internal enum SymelorEventType
    {
        // Registrierung Gültig
        AccessPermitted = 10, // 0x0A
        /// <summary>
        /// Members from 10 to 18 step by one, so the offset from 10 picks the variant, for example
        /// 15 is AccessPermittedOffline.
        /// </summary>
        AccessPermittedWithPincode = 11, // 0x0B
        AccessPermittedWithBiometry = 12, // 0x0C
        AccessPermittedWithButton = 13, // 0x0D
        AccessPermittedInAttendance = 14, // 0x0E
        AccessPermittedOffline = 15, // 0x0F
        AccessPermittedWithCode = 16, // 0x10
        AccessPermittedPassagewayReleased = 17, // 0x11
        AccessPermittedPassagewayBlocked = 18, // 0x12

        // Registrierung Ungültig
        AccessDenied = 20, // 0x14
        AccessDeniedWithCode = 21, // 0x15

        // Durchgang
        PassageCompleted = 30, // 0x1E

        // Ungültige Registrierung
        IncorrectCompanyCode = 41, // 0x29
        /// <summary>
        /// The invalid-registration run starts at 41; 40 has no member.
        /// </summary>
        UnknownBadge = 42, // 0x2A
        IncorrectVersionNumber = 43, // 0x2B
        BadgeInvalidated = 44, // 0x2C
        BadgeNotValid = 45, // 0x2D
        IncorrectAccessGrid = 46, // 0x2E
        IncorrectWeekdayTime = 47, // 0x2F
        PincodeNotEntered = 48, // 0x30
        IncorrectPincode = 49, // 0x31
        ToManyIncorrectPincodes = 50, // 0x32
        DuressAlarm = 51, // 0x33
        IncorrectRoomSequence = 52, // 0x34
        AntiPassBack = 53, // 0x35
        PassageNotCompleted = 54, // 0x36
        BiometryIncorrect = 55, // 0x37
        MaxPersonViolated = 56, // 0x38
        MinPersonViolated = 57, // 0x39
        InsufficentSecurityLevel = 58, // 0x3A
        BiometryError = 59, // 0x3B
        MaxPersonAlertLevel = 60, // 0x3C
        MinPersonAlertLevel = 61, // 0x3D
        BadgeInBlacklist = 62, // 0x3E
        AccessDeniedAlarmzoneActivated = 63, // 0x3F
        /// <summary>
        /// 64 and 65 report permitted access yet sit inside the run that begins at 41, so grouping
        /// codes by range alone would misplace them.
        /// </summary>
        AccessPermittedAlarmzoneActivated = 64, // 0x40
        AccessPermittedAlarmzoneDeactivated = 65, // 0x41

        // Parkplatz
        DepotObjectTaken = 70, // 0x46
        DepotObjectReturn = 71, // 0x47
        ParkingEntry = 72, // 0x48
        ParkingExit = 73, // 0x49
        ParkingPlaceNotFound = 74, // 0x4A
        ParkingPlaceFull = 75, // 0x4B
        ParkingPlaceAlreadyOccupied = 76, // 0x4C
        ParkingPlaceNotOccupied = 77, // 0x4D
        UnknownParkingAreaReader = 78, // 0x4E

        // Allgemein
        AlarmzoneActivated = 80, // 0x50
        AlarmzoneDeactivated = 81, // 0x51
        NewWeight = 82, // 0x52

        // Schrankschloss-Steuerung
        DepotBoxOpened = 83, // 0x53
        DepotBoxClosed = 84, // 0x54

        CardLinkValidationFailed = 85, // 0x55
        CardLinkWrongAdminArea = 86, // 0x56
        CardLinkValidationStampMissing = 87, // 0x57
        CardLinkBadgeInBlacklist = 88, // 0x58 // Registrierung mit gesperrter Chipkarte
        CardLinkUpdateSuccessfull = 89, // 0x59
        /// <summary>
        /// These two carry 90 and 91 between CardLink codes; the hex notes beside other members are
        /// plain comments and are not checked against the values.
        /// </summary>
        VisitorBadgeAuthorised = 90,
        VisitorBadgeInvalidated = 91,
        CardLinkUpdateFailed = 92, // 0x5C
        CardLinkUniqueNumberInfo = 93, // 0x5D
        CardLinkUpdateRequest = 94, // 0x5E // Updateanforderung BDE-Zutrittsberechtigung
        CardLinkValidationAnswer = 95, // 0x5F
        CardLinkValidationSuccessfull = 96, // 0x60
        CardLinkDevalidationSuccessfull = 97, // 0x61

        /// <summary>
        /// Values jump from 97 to 100, so 98 and 99 have no member.
        /// </summary>
        CardLinkUpdateAnswer = 100, // 0x64
        AccessDeniedAlarmzoneActivationFailedWrongPincode = 101,
        OfficeModeActivated = 102, // 0x66
        OfficeModeDeactivated = 103, // 0x67

        /// <summary>
        /// 104 is a permitted-access code kept outside the 10 to 18 range of the other
        /// AccessPermitted members.
        /// </summary>
        AccessPermittedPermanentReleaseActivated = 104, // 0x68

        // Deaktivierung
        PermanentReleaseDeactivated = 105, // 0x69
        PermanentReleaseBlocked = 106,
        BadgeRandomBlocked = 107,
        PermanentReleaseDeactivatedOnDoorClosed = 108,
        VerificationInputRepeated = 109,

        //Schließfach
        LockerLockOpenedWithoutMedium = 110,
        LockerLockOpenedOrClosedWithServiceBadge = 111,
        LockerLockDurationExceeded = 112,
        LockerLockNoSegmentOrSmallSegmentSize = 113,

        //Regal/Gitterbox/Wandschrank
        AccessPermittedLockLocked = 114,
        AccessPermittedLockOpened = 115,

        //Cabinet
        AccessPermittedWithServiceBadgeLockLocked = 116,
        AccessPermittedWithServiceBadgeLockOpened = 117,
        AccessPermittedWithoutBadgeLockLocked = 118,
        AccessPermittedWithoutBadgeLockOpened = 119,

        LoginWithMaster = 120,
        LoginWithProgrammer = 121,
        ClockSet = 122,

        //Fremdsystem
        ExternalModulStartOpenMode = 123,
        ExternalModulStartCloseMode = 124,
        ExternalModulStartAllMediaMode = 125,
        ExternalModulEndModeAction = 126,
        ExternalModulEndPowerInterruption = 127,
        /// <summary>
        /// From here values are implied, each one more than the previous: this is 128,
        /// TracebackDataReaded is 132 and CabinetLockLockedManuallyWithoutMedium is 136. Inserting
        /// a member anywhere in this run shifts every later value.
        /// </summary>
        ExternalModulAccessDeniedCloseMode,
        ExternalModulAccessGrantedAllMediaMode,
        ExternalModulStartAuthorizedWhitelistMediaMode,
        ExternalModulStartTimeProOffMode,
        TracebackDataReaded,

        PassLockActivated,
        PassLockDeactivated,
        CabinetLockBlockageErrorActivationSwitch,
        CabinetLockLockedManuallyWithoutMedium,


        //specific
        CardLinkStampData = 9104,
        KopsDestinationMessageReceived = 9550,
        KopsErrorFromKgcReceived = 9551,
        KopsNoDestinationChosenReceived = 9552,
        KopsGroupControllerOfflineNoCallSent = 9553,
    }

}
