/*
 * Defines numeric codes, most of them sized to sit directly in native struct fields. Seventeen
 * enums declare byte as their base, LocalControllerStatus uses ushort, LongCfgSendDataTypesEnum
 * uses uint and InfoResultEnum keeps the default int. A field of one of these types therefore
 * takes exactly that width and holds the native value unchanged. Members without an explicit value
 * count on from the previous one, so order is part of the contract: inserting or removing a member
 * shifts every later code.
 */
namespace DorderixSDKWrapper
{
    /// <summary>
    /// ALL is 255 (0xff), apart from the consecutive 0 to 3 of the other members, so a byte of 255
    /// maps to ALL and any value from 4 to 254 has no name.
    /// </summary>
    internal enum ExtDevTypes : byte
    {
        RESERVED,
        REMOTE_READ_HEAD,
        ACCESS_CONTROL,
        LED_SCREEN,
        ALL = 0xff
    }
    internal enum FPImageQuality : byte
    {
        INVALID,
        V1_LOW,
        V1_MEDIUM,
        V1_HIGH,
        V1_HIGHEST,
        V2_LOW,
        V2_MEDIUM,
        V2_HIGH,
        V2_HIGHEST
    }
    internal enum FPLightCondition : byte
    {
        INVALID,
        INDOOR,
        OUTDOOR
    }
    /// <summary>
    /// MODE1 to MODE5 are 1 to 5 and AUTO is 255. Casting an arbitrary native byte never fails, so
    /// a value such as 6 yields an unnamed FPMatchFastMode for which Enum.IsDefined returns false.
    /// </summary>
    internal enum FPMatchFastMode : byte
    {
        INVALID,
        MODE1,
        MODE2,
        MODE3,
        MODE4,
        MODE5,
        AUTO = 0xff
    }
    /// <summary>
    /// Implicit numbering gives INVALID 0, ER_1_10 through ER_1_100000000 the values 1 to 8,
    /// ER_3_100 through ER_3_100000000 the values 9 to 15, and the three AUTO_ members 16 to 18.
    /// </summary>
    internal enum FPRecognitionLevel : byte
    {
        INVALID,
        ER_1_10,
        ER_1_100,
        ER_1_1000,
        ER_1_10000,
        ER_1_100000,
        ER_1_1000000,
        ER_1_10000000,
        ER_1_100000000,
        ER_3_100,
        ER_3_1000,
        ER_3_10000,
        ER_3_100000,
        ER_3_1000000,
        ER_3_10000000,
        ER_3_100000000,
        AUTO_NORMAL,
        AUTO_SECURE,
        AUTO_MORE_SECURE
    }
    internal enum FPStatusEnum : byte
    {
        INVALID,
        PROCESSING,
        DELETING_FAILED,
        SUCCEEDED
    }
    internal enum FaceDataTypeEnum : byte
    {
        TEMPLATE,
        PICTURE
    }
    internal enum FaceMatchLevel : byte
    {
        INVALID,
        NORMAL,
        MODE_SECURE,
        EXTREMELY_SECURE
    }
    /// <summary>
    /// NONE is 0 and ONE to TEN are 1 to 10, so a finger number casts straight to its member; ALL
    /// sits apart at 255.
    /// </summary>
    internal enum FingerPrintIDEnum : byte
    {
        NONE,
        ONE,
        TWO,
        THREE,
        FOUR,
        FIVE,
        SIX,
        SEVEN,
        EIGHT,
        NINE,
        TEN,
        ALL = 255
    }
    /// <summary>
    /// SUCCESS is set explicitly to 0, and the members after it count up to NOT_LINKED at 4.
    /// </summary>
    internal enum FingerRecvStatusEnum : byte
    {
        SUCCESS = 0,
        INCORRECT_ID,
        INCORRECT_TYPE,
        INVALID_CARD,
        NOT_LINKED,

    }
    internal enum FingerTypeEnum : byte
    {
        NORMAL,
        DURESS,
        PATROL,
        SUPER,
        DISMISS
    }
    internal enum FireAlarmStatus : byte
    {
        NORMAL,
        SHORT_CIRCUIT_ALARM,
        BROKEN_CIRCUIT_ALARM
    }
    internal enum HumanDetection : byte
    {
        INVALID,
        DISABLED,
        ENABLED
    }
    /// <summary>
    /// Numbering starts at 1, so LOCAL_ZONE is 1 and FOUR_DOOR_DAC is 9, and a zero read from
    /// native memory has no name here.
    /// </summary>
    internal enum InModuleType : byte
    {
        LOCAL_ZONE = 1,
        SINGLE_ZONE,
        DUAL_ZONE,
        EIGHT_ZONE,
        EIGHT_CH_ANALOG_ZONE,
        SINGLE_ZONE_TRIGGER,
        ONE_DOOR_DAC,
        TWO_DOOR_DAC,
        FOUR_DOOR_DAC
    }
    /// <summary>
    /// No base type is given, so this is a 4-byte int enum, with ADD at 1 through UPDATEFAIL at 5.
    /// </summary>
    internal enum InfoResultEnum
    {//信息处理结果
        ADD = 1,
        UPDATE,
        DEC,
        RESTART,
        UPDATEFAIL
    }
    internal enum LeaderCardMode : byte
    {
        DISABLE,
        NORMAL_OPEN,
        AUTHORIZATION
    }
    internal enum LiveDetAntiAttack : byte
    {
        INVALID,
        DISABLE,
        ENABLE
    }
    internal enum LiveDetectLevel : byte
    {
        INVALID,
        LOW,
        MEDIUM,
        HIGH
    }
    /// <summary>
    /// With a ushort base, a field of this type takes two bytes. OFFLINE is 0 and ONLINE is 1, and
    /// the eight RS485_ members follow at 2 to 9.
    /// </summary>
    internal enum LocalControllerStatus : ushort
    {

        OFFLINE,
        ONLINE,
        RS485_P1_C1,
        RS485_P2_C1,
        RS485_P1_C2,
        RS485_P2_C2,
        RS485_P1_C3,
        RS485_P2_C3,
        RS485_P1_C4,
        RS485_P2_C4
    }
    /// <summary>
    /// Its uint base gives it the width of the dwDataType parameter of NET_DVR_SendRemoteConfig,
    /// which receives the member's number: DVR_VEHICLE_CHECK is 1 through ENUM_SEND_JSON_DATA at
    /// 11.
    /// </summary>
    internal enum LongCfgSendDataTypesEnum : uint
    {
        DVR_VEHICLE_CHECK = 1,
        MSC_SEND_DATA,
        ACS_SEND_DATA,
        TME_CARD_SEND_DATA,
        TME_VEHICLE_SEND_DATA,
        DVR_DEBUG_CMD,
        DVR_SCREEN_CTRL_CMD,
        CVR_PASSBACK_SEND_DATA,
        ACS_INTELLIGENT_IDENTITY_DATA,
        VIDEO_INTERCOM_SEND_DATA,
        ENUM_SEND_JSON_DATA
    }
}
