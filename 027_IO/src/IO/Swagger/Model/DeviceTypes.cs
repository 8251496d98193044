using System;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json.Linq;

namespace IO.Swagger.Model
{
    /// <summary>
    /// Defines DeviceTypes
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    public enum DeviceTypes
    {
        /// <summary>
        /// Undefined device
        /// </summary>
        [EnumMember(Value = "UndefinedDeviceType")]
        UndefinedDeviceType = 1,
        /// <summary>
        /// System
        /// </summary>
        [EnumMember(Value = "System")]
        System = 2,
        /// <summary>
        /// Frontend server, to be chosen form the list of Hosting xHostWorkstation
        /// </summary>
        [EnumMember(Value = "Frontserver")]
        Frontserver = 3,
        /// <summary>
        /// Port
        /// </summary>
        [EnumMember(Value = "Port")]
        Port = 4,
        /// <summary>
        /// Substation
        /// </summary>
        [EnumMember(Value = "Substation")]
        Substation = 5,
        /// <summary>
        /// SubDevice
        /// </summary>
        [EnumMember(Value = "SubDevice")]
        SubDevice = 6,
        /// <summary>
        /// Direct connected AR8000
        /// </summary>
        [EnumMember(Value = "RegistrationUnit")]
        RegistrationUnit = 7,
        /// <summary>
        /// BinaryInput
        /// </summary>
        [EnumMember(Value = "BinaryInput")]
        BinaryInput = 8,
        /// <summary>
        /// BinaryOutput
        /// </summary>
        [EnumMember(Value = "BinaryOutput")]
        BinaryOutput = 9,
        /// <summary>
        /// Passageway System object
        /// </summary>
        [EnumMember(Value = "Passageway")]
        Passageway = 10,
        /// <summary>
        /// User
        /// Access Management User
        /// </summary>
        [EnumMember(Value = "User")]
        User = 11,
        /// <summary>
        /// standalone means that there is no specific software registered e.g. eV3000-Door-application
        /// </summary>
        [EnumMember(Value = "StandAlone")]
        StandAlone = 12,
        /// <summary>
        /// pure mechanical device
        /// </summary>
        [EnumMember(Value = "Mechanical")]
        Mechanical = 13,
        /// <summary>
        /// Connector for standard interface, e.h. MQTT, API, SAP,...
        /// </summary>
        [EnumMember(Value = "IdConnectInterface")]
        IdConnectInterface = 14,
        /// <summary>
        /// Operation Planning System
        /// </summary>
        [EnumMember(Value = "Kops")]
        Kops = 15,
        /// <summary>
        /// Generic MessageBus Interface
        /// </summary>
        [EnumMember(Value = "MessageBusInterface")]
        MessageBusInterface = 16,
        /// <summary>
        /// General folder for classification devices outside the main tree
        /// </summary>
        [EnumMember(Value = "Folder")]
        Folder = 17,
        /// <summary>
        /// Access Management Passageway Side Outside
        /// </summary>
        [EnumMember(Value = "PwSideOutside")]
        PwSideOutside = 18,
        /// <summary>
        /// Access Management Passageway Side Door
        /// </summary>
        [EnumMember(Value = "PwSideDoor")]
        PwSideDoor = 19,
        /// <summary>
        /// Access Management Passageway Side Inside
        /// </summary>
        [EnumMember(Value = "PwSideInside")]
        PwSideInside = 20,
        /// <summary>
        /// Depot Grouping used by Access Management
        /// </summary>
        [EnumMember(Value = "DepotGrouping")]
        DepotGrouping = 21,
        /// <summary>
        /// Enum RgDisplay for value: RgDisplay
        /// </summary>
        [EnumMember(Value = "RgDisplay")]
        RgDisplay = 22,
        /// <summary>
        /// Enum RgKeyboard for value: RgKeyboard
        /// </summary>
        [EnumMember(Value = "RgKeyboard")]
        RgKeyboard = 23,
        /// <summary>
        /// Enum RgBiometryIdent for value: RgBiometryIdent
        /// </summary>
        [EnumMember(Value = "RgBiometryIdent")]
        RgBiometryIdent = 24,
        /// <summary>
        /// Enum RgBiometryVerify for value: RgBiometryVerify
        /// </summary>
        [EnumMember(Value = "RgBiometryVerify")]
        RgBiometryVerify = 25,
        /// <summary>
        /// Enum RgBiometryIdentWithCompanyCode for value: RgBiometryIdentWithCompanyCode
        /// </summary>
        [EnumMember(Value = "RgBiometryIdentWithCompanyCode")]
        RgBiometryIdentWithCompanyCode = 26,
        /// <summary>
        /// Enum RgBiometryVerifyWithCompanyCode for value: RgBiometryVerifyWithCompanyCode
        /// </summary>
        [EnumMember(Value = "RgBiometryVerifyWithCompanyCode")]
        RgBiometryVerifyWithCompanyCode = 27,
        /// <summary>
        /// Enum AlarmSuppressed for value: AlarmSuppressed
        /// </summary>
        [EnumMember(Value = "AlarmSuppressed")]
        AlarmSuppressed = 28,
        /// <summary>
        /// Enum PwElectricStrike for value: PwElectricStrike
        /// </summary>
        [EnumMember(Value = "PwElectricStrike")]
        PwElectricStrike = 29,
        /// <summary>
        /// Enum PwAutomaticDoor for value: PwAutomaticDoor
        /// </summary>
        [EnumMember(Value = "PwAutomaticDoor")]
        PwAutomaticDoor = 30,
        /// <summary>
        /// Enum PwMotorBolt for value: PwMotorBolt
        /// </summary>
        [EnumMember(Value = "PwMotorBolt")]
        PwMotorBolt = 31,
        /// <summary>
        /// Enum PwMotorBoltI for value: PwMotorBoltI
        /// </summary>
        [EnumMember(Value = "PwMotorBoltI")]
        PwMotorBoltI = 32,
        /// <summary>
        /// Enum PwMotorBoltII for value: PwMotorBoltII
        /// </summary>
        [EnumMember(Value = "PwMotorBoltII")]
        PwMotorBoltII = 33,
        /// <summary>
        /// Enum PwMotorBoltIII for value: PwMotorBoltIII
        /// </summary>
        [EnumMember(Value = "PwMotorBoltIII")]
        PwMotorBoltIII = 34,
        /// <summary>
        /// Enum PwDoorHandle for value: PwDoorHandle
        /// </summary>
        [EnumMember(Value = "PwDoorHandle")]
        PwDoorHandle = 35,
        /// <summary>
        /// Enum PwFrameContact for value: PwFrameContact
        /// </summary>
        [EnumMember(Value = "PwFrameContact")]
        PwFrameContact = 36,
        /// <summary>
        /// Enum PwDoorOpenerKey for value: PwDoorOpenerKey
        /// </summary>
        [EnumMember(Value = "PwDoorOpenerKey")]
        PwDoorOpenerKey = 37,
        /// <summary>
        /// Enum PwPassageDetector for value: PwPassageDetector
        /// </summary>
        [EnumMember(Value = "PwPassageDetector")]
        PwPassageDetector = 38,
        /// <summary>
        /// Enum PwVirtualPassageDetector for value: PwVirtualPassageDetector
        /// </summary>
        [EnumMember(Value = "PwVirtualPassageDetector")]
        PwVirtualPassageDetector = 39,
        /// <summary>
        /// Enum PwBoltMonitoring for value: PwBoltMonitoring
        /// </summary>
        [EnumMember(Value = "PwBoltMonitoring")]
        PwBoltMonitoring = 40,
        /// <summary>
        /// Enum PwBlockingContact for value: PwBlockingContact
        /// </summary>
        [EnumMember(Value = "PwBlockingContact")]
        PwBlockingContact = 41,
        /// <summary>
        /// Enum PwPermanentRelease for value: PwPermanentRelease
        /// </summary>
        [EnumMember(Value = "PwPermanentRelease")]
        PwPermanentRelease = 42,
        /// <summary>
        /// Enum PwReleaseSwitch for value: PwReleaseSwitch
        /// </summary>
        [EnumMember(Value = "PwReleaseSwitch")]
        PwReleaseSwitch = 43,
        /// <summary>
        /// Enum PwAccessAllowed for value: PwAccessAllowed
        /// </summary>
        [EnumMember(Value = "PwAccessAllowed")]
        PwAccessAllowed = 44,
        /// <summary>
        /// Enum PwAccessDenied for value: PwAccessDenied
        /// </summary>
        [EnumMember(Value = "PwAccessDenied")]
        PwAccessDenied = 45,
        /// <summary>
        /// Enum PwDayNightOperation for value: PwDayNightOperation
        /// </summary>
        [EnumMember(Value = "PwDayNightOperation")]
        PwDayNightOperation = 46,
        /// <summary>
        /// Enum PwTwoPersonAccessControl for value: PwTwoPersonAccessControl
        /// </summary>
        [EnumMember(Value = "PwTwoPersonAccessControl")]
        PwTwoPersonAccessControl = 47,
        /// <summary>
        /// Enum PwIdentificationSuccessfull for value: PwIdentificationSuccessfull
        /// </summary>
        [EnumMember(Value = "PwIdentificationSuccessfull")]
        PwIdentificationSuccessfull = 48,
        /// <summary>
        /// Enum PwAlarmRelais for value: PwAlarmRelais
        /// </summary>
        [EnumMember(Value = "PwAlarmRelais")]
        PwAlarmRelais = 49,
        /// <summary>
        /// Enum PwAlertRelais for value: PwAlertRelais
        /// </summary>
        [EnumMember(Value = "PwAlertRelais")]
        PwAlertRelais = 50,
        /// <summary>
        /// Enum PwRegistrationUnit for value: PwRegistrationUnit
        /// </summary>
        [EnumMember(Value = "PwRegistrationUnit")]
        PwRegistrationUnit = 51,
        /// <summary>
        /// Enum PwCodeLock for value: PwCodeLock
        /// </summary>
        [EnumMember(Value = "PwCodeLock")]
        PwCodeLock = 52,
        /// <summary>
        /// Enum PwRandomRejection for value: PwRandomRejection
        /// </summary>
        [EnumMember(Value = "PwRandomRejection")]
        PwRandomRejection = 53,
        /// <summary>
        /// Enum PwHoldOpenMode for value: PwHoldOpenMode
        /// </summary>
        [EnumMember(Value = "PwHoldOpenMode")]
        PwHoldOpenMode = 54,
        /// <summary>
        /// Enum PwBoltPositionErrorSupressed for value: PwBoltPositionErrorSupressed
        /// </summary>
        [EnumMember(Value = "PwBoltPositionErrorSupressed")]
        PwBoltPositionErrorSupressed = 55,
        /// <summary>
        /// Enum PwDoorOpenToLongSupressed for value: PwDoorOpenToLongSupressed
        /// </summary>
        [EnumMember(Value = "PwDoorOpenToLongSupressed")]
        PwDoorOpenToLongSupressed = 56,
        /// <summary>
        /// Enum PwDoorOpenAlertSupressed for value: PwDoorOpenAlertSupressed
        /// </summary>
        [EnumMember(Value = "PwDoorOpenAlertSupressed")]
        PwDoorOpenAlertSupressed = 57,
        /// <summary>
        /// Enum PwDoorClosedAgainSupressed for value: PwDoorClosedAgainSupressed
        /// </summary>
        [EnumMember(Value = "PwDoorClosedAgainSupressed")]
        PwDoorClosedAgainSupressed = 58,
        /// <summary>
        /// Enum PwAccessAllowedOverride for value: PwAccessAllowedOverride
        /// </summary>
        [EnumMember(Value = "PwAccessAllowedOverride")]
        PwAccessAllowedOverride = 59,
        /// <summary>
        /// Enum PwManuallyOpened for value: PwManuallyOpened
        /// </summary>
        [EnumMember(Value = "PwManuallyOpened")]
        PwManuallyOpened = 60,
        /// <summary>
        /// Enum PwVerificationDevice for value: PwVerificationDevice
        /// </summary>
        [EnumMember(Value = "PwVerificationDevice")]
        PwVerificationDevice = 61,
        /// <summary>
        /// Enum PwWeighingBalance for value: PwWeighingBalance
        /// </summary>
        [EnumMember(Value = "PwWeighingBalance")]
        PwWeighingBalance = 62,
        /// <summary>
        /// Enum PwPassageway for value: PwPassageway
        /// </summary>
        [EnumMember(Value = "PwPassageway")]
        PwPassageway = 63,
        /// <summary>
        /// Enum PwElevatorFloor for value: PwElevatorFloor
        /// </summary>
        [EnumMember(Value = "PwElevatorFloor")]
        PwElevatorFloor = 64,
        /// <summary>
        /// Enum PwInterlockingGroup for value: PwInterlockingGroup
        /// </summary>
        [EnumMember(Value = "PwInterlockingGroup")]
        PwInterlockingGroup = 65,
        /// <summary>
        /// Enum PwDepot for value: PwDepot
        /// </summary>
        [EnumMember(Value = "PwDepot")]
        PwDepot = 66,
        /// <summary>
        /// Enum PwDisablePermanentRelease for value: PwDisablePermanentRelease
        /// </summary>
        [EnumMember(Value = "PwDisablePermanentRelease")]
        PwDisablePermanentRelease = 67,
        /// <summary>
        /// Enum PwDebugMode for value: PwDebugMode
        /// </summary>
        [EnumMember(Value = "PwDebugMode")]
        PwDebugMode = 68,
        /// <summary>
        /// Enum PwReleasedPermanently for value: PwReleasedPermanently
        /// </summary>
        [EnumMember(Value = "PwReleasedPermanently")]
        PwReleasedPermanently = 69,
        /// <summary>
        /// Enum PwEnforceAccessCheck for value: PwEnforceAccessCheck
        /// </summary>
        [EnumMember(Value = "PwEnforceAccessCheck")]
        PwEnforceAccessCheck = 70,
        /// <summary>
        /// Enum PwCardLinkUpdateRequired for value: PwCardLinkUpdateRequired
        /// </summary>
        [EnumMember(Value = "PwCardLinkUpdateRequired")]
        PwCardLinkUpdateRequired = 71,
        /// <summary>
        /// Enum PwOnlineLocker for value: PwOnlineLocker
        /// </summary>
        [EnumMember(Value = "PwOnlineLocker")]
        PwOnlineLocker = 72
    }

}
