/*
 * Declares managed mirrors of native structures, from event query conditions and alarm records to
 * card, user, alarm input/output, anti-sneak and face or fingerprint capture settings, for
 * exchange with native code through unmanaged buffers. No StructLayout attribute is applied, and
 * C# structs default to sequential layout, so fields are marshaled in declaration order with
 * natural alignment. The order, types and SizeConst values here therefore are the binary layout.
 * Fixed native arrays are ByValArray arrays stored inline, and a managed array shorter than
 * SizeConst makes the marshaler throw. IntPtr fields carry only an address, so the data behind
 * them must be copied out separately.
 */
using System;

namespace DorderixSDKWrapper
{
    /// <summary>
    /// The two NET_DVR_TIME values are embedded inline, so their size moves every field after them.
    /// Changing any field or SizeConst changes the offsets and the size Marshal.SizeOf reports.
    /// </summary>
    internal struct NET_DVR_ACS_EVENT_COND
    {
        public uint dwSize;
        /// uint
        internal uint dwMajor;
        /// uint
        internal uint dwMinor;
        /// NET_DVR_TIME
        internal NET_DVR_TIME struStartTime;
        /// NET_DVR_TIME
        internal NET_DVR_TIME struEndTime;
        /// <summary>
        /// byCardNo and byName are fixed 32-byte areas: text is encoded into a 32-element array,
        /// and bytes it leaves unused in a fresh array stay zero.
        /// </summary>
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=32)]
        internal byte[] byCardNo;
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=32)]
        internal byte[] byName;
        /// byte
        internal byte byPicEnable;
        /// <summary>
        /// byPicEnable and these 3 reserved bytes fill 4 bytes, so when byPicEnable starts on a
        /// 4-byte boundary, dwBeginSerialNo needs no padding.
        /// </summary>
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=3)]
        internal byte[] byRes2;
        /// uint
        internal uint dwBeginSerialNo;
        /// uint
        internal uint dwEndSerialNo;
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=244)]
        internal byte[] byRes;
    }
    /// <summary>
    /// dwMajor takes the width of SDKLogMajorTypesEnum rather than a fixed uint. NET_DVR_IPADDR and
    /// NET_DVR_ACS_EVENT_DETAIL are nested inline, so this struct's size includes theirs.
    /// </summary>
    internal struct NET_DVR_ACS_EVENT_CFG
    {
        /// uint
        public uint dwSize;
        /// SDKLogMajorTypesEnum
        internal SDKLogMajorTypesEnum dwMajor;
        /// uint
        internal uint dwMinor;
        /// NET_DVR_TIME
        internal NET_DVR_TIME struTime;
        /// <summary>
        /// sNetUser is a 16-byte inline area, not a pointer to text.
        /// </summary>
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=16)]
        internal byte[] sNetUser;
        /// NET_DVR_IPADDR
        internal NET_DVR_IPADDR struRemoteHostAddr;
        /// NET_DVR_ACS_EVENT_DETAIL
        internal NET_DVR_ACS_EVENT_DETAIL struAcsEventInfo;
        /// uint
        internal uint dwPicDataLen;
        /// pPicData->BYTE*
        private System.IntPtr pPicData;
        /// <summary>
        /// Because pPicData is an IntPtr, 4 bytes in a 32-bit process and 8 in a 64-bit one, the
        /// struct's size differs between the two. A buffer sized in one process kind does not fit
        /// the other.
        /// </summary>
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=64)]
        internal byte[] byRes;
    }
    /// <summary>
    /// Matches NET_DVR_ACS_EVENT_INFO field for field up to dwSerialNo, except that a plain byRes2
    /// byte stands where that struct has byMask. It then ends in 112 reserved bytes instead of four
    /// controller IDs and 4 reserved bytes.
    /// </summary>
    internal struct NET_DVR_ACS_EVENT_DETAIL
    {
        /// uint
        public uint dwSize;
        /// <summary>
        /// The card number goes in as encoded bytes within 32 elements, not as a managed string.
        /// </summary>
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=32)]
        internal byte[] byCardNo;
        /// CardTypesEnum
        internal CardTypesEnum byCardType;
        /// byte
        internal byte byWhiteListNo;
        /// UploadReportChannelsEnum
        internal UploadReportChannelsEnum byReportChannel;
        /// CardReaderTypesEnum
        internal CardReaderTypesEnum byCardReaderKind;
        /// uint
        internal uint dwCardReaderNo;
        /// uint
        internal uint dwDoorNo;
        /// uint
        internal uint dwVerifyNo;
        /// uint
        internal uint dwAlarmInNo;
        /// uint
        internal uint dwAlarmOutNo;
        /// uint
        internal uint dwCaseSensorNo;
        /// uint
        internal uint dwRs485No;
        /// uint
        internal uint dwMultiCardGroupNo;
        /// ushort
        internal ushort wAccessChannel;
        /// byte
        internal byte byDeviceNo;
        /// byte
        internal byte byDistractControlNo;
        /// uint
        internal uint dwEmployeeNo;
        /// ushort
        internal ushort wLocalControllerID;
        /// NetworkPortsEnum
        internal NetworkPortsEnum byInternetAccess;
        /// ZoneTypesEnum
        internal ZoneTypesEnum byType;
        /// <summary>
        /// Six raw bytes held inline.
        /// </summary>
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=6)]
        internal byte[] byMACAddr;
        /// CardSwipeTypesEnum
        internal CardSwipeTypesEnum bySwipeCardType;
        /// byte
        internal byte byRes2;
        /// uint
        internal uint dwSerialNo;
        /// <summary>
        /// These 112 bytes count toward the size NET_DVR_ACS_EVENT_CFG embeds, so shrinking them
        /// shifts dwPicDataLen and everything after it there.
        /// </summary>
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=112)]
        internal byte[] byRes;
    }
    /// <summary>
    /// The three IntPtr fields carry only addresses. Reading the data means a Marshal.Copy whose
    /// length comes from the uint length field with the matching name, and an IntPtr.Zero address
    /// has nothing to copy.
    /// </summary>
    internal struct NET_DVR_ACS_EVENT_INFO_EXTEND_V20
    {
        /// RemoteCheckV20->Byte
        internal RemoteCheckV20 byRemoteCheck;
        /// ThermometryUnit
        internal ThermometryUnit byThermometryUnit;
        /// ByteToBoolEnum
        internal ByteToBoolEnum byIsAbnomalTemperature;
        /// byte
        internal byte byRes2;
        /// float
        internal float fCurrTemperature;
        /// NET_VCA_POINT
        internal NET_VCA_POINT struRegionCoordinates;
        /// uint
        internal uint dwQRCodeInfoLen;
        /// uint
        internal uint dwVisibleLightDataLen;
        /// uint
        internal uint dwThermalDataLen;
        /// pQRCodeInfo->BYTE*
        internal System.IntPtr pQRCodeInfo;
        /// pVisibleLightData->BYTE*
        internal System.IntPtr pVisibleLightData;
        /// pThermalData->BYTE*
        internal System.IntPtr pThermalData;
        /// <summary>
        /// The 1024 reserved bytes make up most of this struct's size, so native memory read as
        /// this type must span at least that much.
        /// </summary>
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=1024)]
        internal byte[] byRes;
    }
    /// <summary>
    /// Embedded inline in NET_DVR_ACS_ALARM_INFO, so adding or resizing a field here shifts
    /// dwPicDataLen and every later field of that struct.
    /// </summary>
    internal struct NET_DVR_ACS_EVENT_INFO
    {
        /// uint
        public uint dwSize;
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=32)]
        internal byte[] byCardNo;
        /// CardTypesEnum
        internal CardTypesEnum byCardType;
        /// byte
        internal byte byWhiteListNo;
        /// UploadReportChannelsEnum
        internal UploadReportChannelsEnum byReportChannel;
        /// CardReaderTypesEnum
        internal CardReaderTypesEnum byCardReaderKind;
        /// uint
        internal uint dwCardReaderNo;
        /// uint
        internal uint dwDoorNo;
        /// uint
        internal uint dwVerifyNo;
        /// uint
        internal uint dwAlarmInNo;
        /// uint
        internal uint dwAlarmOutNo;
        /// uint
        internal uint dwCaseSensorNo;
        /// uint
        internal uint dwRs485No;
        /// uint
        internal uint dwMultiCardGroupNo;
        /// ushort
        internal ushort wAccessChannel;
        /// byte
        internal byte byDeviceNo;
        /// byte
        internal byte byDistractControlNo;
        /// uint
        internal uint dwEmployeeNo;
        /// ushort
        internal ushort wLocalControllerID;
        /// NetworkPortsEnum
        internal NetworkPortsEnum byInternetAccess;
        /// ZoneTypesEnum
        internal ZoneTypesEnum byType;
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=6)]
        internal byte[] byMACAddr;
        /// CardSwipeTypesEnum
        internal CardSwipeTypesEnum bySwipeCardType;
        /// WearMaskEnum
        internal WearMaskEnum byMask;
        /// uint
        internal uint dwSerialNo;
        /// byte
        internal byte byChannelControllerID;
        /// byte
        internal byte byChannelControllerLampID;
        /// byte
        internal byte byChannelControllerIRAdaptorID;
        /// byte
        internal byte byChannelControllerIREmitterID;
        /// <summary>
        /// The four controller ID bytes and these 4 reserved bytes add 8 bytes after dwSerialNo.
        /// </summary>
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=4)]
        internal byte[] byRes;
    }
    /// <summary>
    /// Holds NET_DVR_TIME, NET_DVR_IPADDR and NET_DVR_ACS_EVENT_INFO inline plus three IntPtr
    /// fields, so its size differs between 32-bit and 64-bit processes. A native record is read
    /// with Marshal.PtrToStructure, and its pointers are followed afterwards.
    /// </summary>
    internal struct NET_DVR_ACS_ALARM_INFO
    {
        /// uint
        internal uint dwSize;
        /// uint
        internal SDKLogMajorTypesEnum dwMajor;
        /// uint
        internal uint dwMinor;
        /// NET_DVR_TIME
        internal NET_DVR_TIME struTime;
        /// <summary>
        /// A 16-byte inline user-name area.
        /// </summary>
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=16)]
        internal byte[] sNetUser;
        /// NET_DVR_IPADDR
        internal NET_DVR_IPADDR struRemoteHostAddr;
        /// NET_DVR_ACS_EVENT_INFO
        internal NET_DVR_ACS_EVENT_INFO struAcsEventInfo;
        /// uint
        internal uint dwPicDataLen;
        /// pPicData->BYTE*
        internal System.IntPtr pPicData;
        /// ushort
        internal ushort wInductiveEventType;
        /// byte
        internal byte byPicTransType;
        /// byte
        internal byte byRes1;
        /// uint
        internal uint dwIOTChannelNo;
        /// pAcsEventInfoExtend->BYTE*
        internal System.IntPtr pAcsEventInfoExtend;
        /// byte
        internal byte byAcsEventInfoExtend;
        /// byte
        internal byte byTimeType;
        /// byte
        internal byte byRes2;
        /// byte
        internal byte byAcsEventInfoExtendV20;
        /// pAcsEventInfoExtendV20-> pAcsEventInfoExtendV20*
        internal System.IntPtr pAcsEventInfoExtendV20;
        /// <summary>
        /// pAcsEventInfoExtend and pAcsEventInfoExtendV20 are raw addresses. Each should be checked
        /// against IntPtr.Zero before Marshal.PtrToStructure reads the struct named in its comment.
        /// </summary>
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=4)]
        internal byte[] byRes;
    }
    /// <summary>
    /// Has no dwSize field. After byStatusValue, byRes2, byUUID, byDeviceName and byRes add 2 + 36
    /// + 64 + 24 = 126 bytes of fixed inline areas.
    /// </summary>
    internal struct NET_DVR_ACS_EVENT_INFO_EXTEND
    {
        /// uint
        internal uint dwFrontSerialNo;
        /// byte
        internal byte byUserType;
        /// VerifyMethods
        internal VerifyMethods byCurrentVerifyMode;
        /// byte
        internal byte byCurrentEvent;
        /// byte
        internal byte byRes1;
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=32)]
        internal byte[] byEmployeeNo;
        /// AttendanceStatus->BYTE
        internal AttendanceStatus byAttendanceStatus;
        /// byte
        internal byte byStatusValue;
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=2)]
        internal byte[] byRes2;
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=36)]
        internal byte[] byUUID;
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=64)]
        internal byte[] byDeviceName;     // 设备名称
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=24)]
        internal byte[] byRes;
    }
    /// <summary>
    /// A large fixed record: besides 28 inline schedule entries it carries 512 + 8 bytes of
    /// alarm-out and siren associations, 8 lamp associations and a 509-byte reserved tail. A buffer
    /// for it is best sized with Marshal.SizeOf rather than counted by hand.
    /// </summary>
    internal struct NET_DVR_ALARMIN_PARAM_V50
    {
        /// uint
        public uint dwSize;
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=32)]
        internal byte[] byName;
        /// DetectorType
        internal DetectorType wDetectorType;
        /// byte
        internal ZoneTypesEnum byType;
        /// ByteToBoolEnum
        internal ByteToBoolEnum byUploadAlarmRecoveryReport;
        /// uint
        internal uint dwParam;
        /// <summary>
        /// With ByValArray and ArraySubType Struct, each of the 28 NET_DVR_SCHEDTIME elements is
        /// embedded in place, not pointed to. The managed array must therefore be created with 28
        /// elements.
        /// </summary>
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=28,
                            ArraySubType = System.Runtime.InteropServices.UnmanagedType.Struct)]
        internal NET_DVR_SCHEDTIME[] struAlarmTime;
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=512)]
        internal byte[] byAssociateAlarmOut;
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=8)]
        internal byte[] byAssociateSirenOut;
        /// ALARM_IN_SENSIVITYWrapper
        internal AlarmInSensivity bySensitivityParam;
        /// ByteToBoolEnum
        internal ByteToBoolEnum byArrayBypass;
        /// byte
        internal byte byJointSubSystem;
        /// byte
        internal byte byModuleStatus;
        /// ushort
        internal ushort wModuleAddress;
        /// byte
        internal byte byModuleChan;
        /// InModuleType
        internal InModuleType byModuleType;
        /// ushort
        internal ushort wZoneIndex;
        /// ushort
        internal ushort wInDelay;
        /// ushort
        internal ushort wOutDelay;
        /// AlarmType->byte
        internal AlarmType byAlarmType;
        /// ZoneResistor
        internal ZoneResistor byZoneResistor;
        /// float
        internal float fZoneResistorManual;
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=16)]
        internal byte[] byDetectorSerialNo;
        /// byte
        internal ZoneSignalType byZoneSignalType;
        /// ByteToBoolEnum
        internal ByteToBoolEnum byDisableDetectorTypeCfg;
        /// ushort
        internal ushort wTimeOut;
        /// <summary>
        /// Because this is an enum array, each of its 8 elements is marshaled at that enum's base
        /// width.
        /// </summary>
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=8)]
        internal ByteToBoolEnum[] byAssociateLampOut;
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=32)]
        internal byte[] byVoiceFileName;
        /// byte
        internal byte byTimeOutRange;
        /// byte
        internal byte byDetectorSignalIntensity;
        /// TimeOutMethod->byte
        internal TimeOutMethod byTimeOutMethod;
        /// <summary>
        /// Sequential layout rounds the total up to a multiple of the largest field alignment, so
        /// padding may follow these 509 bytes.
        /// </summary>
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=509)]
        internal byte[] byRes3;
    }
    /// <summary>
    /// dwSize and the 32-byte name take offsets 0 to 35. wDelay and wTriggerIndex therefore sit at
    /// 36 and 38, and byAssociateAlarmIn starts at 40.
    /// </summary>
    internal struct NET_DVR_ALARMOUT_PARAM
    {
        /// uint
        public uint dwSize;
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=32)]
        internal byte[] byName;
        /// ushort
        internal ushort wDelay;
        /// ushort
        internal ushort wTriggerIndex;
        /// <summary>
        /// 512 enum entries, each marshaled inline at that enum's base width.
        /// </summary>
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=512)]
        internal ByteToBoolEnum[] byAssociateAlarmIn;
        /// OutModuleType
        internal OutModuleType byModuleType;
        /// byte
        internal byte byModuleStatus;
        /// ushort
        internal ushort wModuleAddress;
        /// byte
        internal byte byModuleChan;
        /// OutWorkMode
        internal OutWorkMode byWorkMode;
        /// AlarmOutMode
        internal AlarmOutMode byAlarmOutMode;
        /// byte
        internal byte byTimeOn;
        /// byte
        internal byte byTimeOff;
        /// <summary>
        /// 51 reserved bytes close the struct.
        /// </summary>
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=51)]
        internal byte[] byRes2;
    }
    /// <summary>
    /// sUserName is 32 bytes at offset 4 and sPassword is 16 bytes at 36. Both are inline byte
    /// areas, so a value longer than its area cannot be stored.
    /// </summary>
    internal struct NET_DVR_ALARM_DEVICE_USER
    {
        /// uint
        public uint dwSize;
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=32)]
        internal  byte[] sUserName;
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=16)]
        internal byte[] sPassword;
        /// NET_DVR_IPADDR
        internal NET_DVR_IPADDR struUserIP;
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=6)]
        internal byte[] byMACAddr;
        /// SDKUserTypesEnum
        internal SDKUserTypesEnum byUserType;
        /// byte
        internal byte byAlarmOnRight;
        /// byte
        internal byte byAlarmOffRight;
        /// byte
        internal byte byBypassRight;
        /// <summary>
        /// byOtherRight and the four 8-byte Net*Right arrays that follow are fixed byte tables of
        /// 32 and 4 × 8 = 32 bytes.
        /// </summary>
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=32)]
        internal byte[] byOtherRight;
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=8)]
        internal byte[] byNetPreviewRight;
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=8)]
        internal byte[] byNetRecordRight;
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=8)]
        internal byte[] byNetPlaybackRight;
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=8)]
        internal byte[] byNetPTZRight;
        /// <summary>
        /// The same 16-byte width as sPassword.
        /// </summary>
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=16)]
        internal byte[] sOriginalPassword;
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=152)]
        internal byte[] byRes2;
    }
    /// <summary>
    /// byEnable is followed by 3 reserved bytes and then a uint. When byEnable is one byte wide,
    /// dwStartCardReaderNo lands on a 4-byte boundary.
    /// </summary>
    internal struct NET_DVR_ANTI_SNEAK_CFG
    {
        /// uint
        public uint dwSize;
        /// ByteToBoolEnum
        internal ByteToBoolEnum byEnable;
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=3)]
        internal byte[] byRes1;
        /// uint
        internal uint dwStartCardReaderNo;
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=64)]
        internal byte[] byRes2;
    }
    /// <summary>
    /// The three IntPtr fields make the size depend on bitness. In a 32-bit process every field
    /// through pFacePicBuffer is 4 bytes, 28 in all, and adding 3 bytes plus 125 reserved gives
    /// 156. In a 64-bit process each pointer is 8 bytes and 8-aligned, so they land at offsets 8,
    /// 24 and 40 and the total becomes 176.
    /// </summary>
    internal struct NET_DVR_CAPTURE_FACE_CFG
    {
        /// uint
        public uint dwSize;
        /// uint
        internal uint dwFaceTemplate1Size;
        /// pFaceTemplate1Buffer->BYTE*
        internal System.IntPtr pFaceTemplate1Buffer;
        /// uint
        internal uint dwFaceTemplate2Size;
        /// pFaceTemplate2Buffer->BYTE*
        internal System.IntPtr pFaceTemplate2Buffer;
        /// uint
        internal uint dwFacePicSize;
        /// pFacePicBuffer->BYTE*
        internal System.IntPtr pFacePicBuffer;
        /// byte
        internal byte byFaceQuality1;
        /// byte
        internal byte byFaceQuality2;
        /// byte
        internal byte byCaptureProgress;
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=125)]
        internal byte[] byRes;
    }
    /// <summary>
    /// Only dwSize and 128 reserved bytes: 132 bytes in total, with no padding.
    /// </summary>
    internal struct NET_DVR_CAPTURE_FACE_COND
    {
        /// uint
        public uint dwSize;
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=128)]
        internal byte[] byRes;
    }
    /// <summary>
    /// byFingerData is a 768-byte inline area, while the picture sits behind pFingerPrintPicBuffer.
    /// dwFingerPrintPicSize ends at offset 780, so the total is 848 bytes in a 32-bit process. In a
    /// 64-bit process the pointer moves to the 8-aligned offset 784, giving 856 bytes.
    /// </summary>
    internal struct NET_DVR_CAPTURE_FINGERPRINT_CFG
    {
        /// uint
        public uint dwSize;
        /// uint
        internal uint dwFingerPrintDataSize;
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=768)]
        internal byte[] byFingerData;
        /// uint
        internal uint dwFingerPrintPicSize;
        /// pFingerPrintPicBuffer->BYTE*
        internal System.IntPtr pFingerPrintPicBuffer;
        /// byte
        internal byte byFingerNo;
        /// byte
        internal byte byFingerPrintQuality;
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=62)]
        internal byte[] byRes;
    }
    /// <summary>
    /// 4 + 1 + 1 + 126 = 132 bytes, a multiple of 4, so no tail padding.
    /// </summary>
    internal struct NET_DVR_CAPTURE_FINGERPRINT_COND
    {
        /// uint
        public uint dwSize;
        /// byte
        internal byte byFingerPrintPicType;
        /// byte
        internal byte byFingerNo;
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=126)]
        internal byte[] byRes;
    }
    /// <summary>
    /// Fixed tables dominate its size: 256 bytes of byDoorRight, 128 of byBelongGroup and 2048 for
    /// wCardRightPlan.
    /// </summary>
    internal struct NET_DVR_CARD_CFG_V50
    {
        /// uint
        public uint dwSize;
        /// uint
        internal CardParamEnum dwModifyParamType;
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=32)]
        internal byte[] byCardNo;
        /// ByteToBoolEnum
        internal ByteToBoolEnum byCardValid;
        /// CardTypesEnum
        internal CardTypesEnum byCardType;
        /// ByteToBoolEnum
        internal ByteToBoolEnum byLeaderCard;
        /// byte
        internal byte byRes1;
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=256)]
        internal byte[] byDoorRight;
        /// NET_DVR_VALID_PERIOD_CFG
        internal NET_DVR_VALID_PERIOD_CFG struValid;
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=128)]
        internal byte[] byBelongGroup;
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=8)]
        internal byte[] byCardPassword;
        /// <summary>
        /// 1024 ushort elements, 2048 bytes. It must stay a ushort[], since a byte[] of the same
        /// length would marshal as only 1024 bytes.
        /// </summary>
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=1024)]
        internal ushort[] wCardRightPlan;
        /// uint
        internal uint dwMaxSwipeTime;
        /// uint
        internal uint dwSwipeTime;
        /// ushort
        internal ushort wRoomNumber;
        /// short
        internal short wFloorNumber;
        /// uint
        internal uint dwEmployeeNo;
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=32)]
        internal byte[] byName;
        /// ushort
        internal ushort wDepartmentNo;
        /// ushort
        internal ushort wSchedulePlanNo;
        /// SchedulePlanTypesEnum
        internal SchedulePlanTypesEnum bySchedulePlanType;
        /// RightTypesEnum
        internal RightTypesEnum byRightType;
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=2)]
        internal byte[] byRes2;
        /// uint
        internal uint dwLockID;
        /// <summary>
        /// byLockCode and byRoomCode are each 8-byte inline areas.
        /// </summary>
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=8)]
        internal byte[] byLockCode;
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=8)]
        internal byte[] byRoomCode;
        /// uint
        internal uint dwCardRight;
        /// uint
        internal uint dwPlanTemplate;
        /// uint
        internal uint dwCardUserId;
        /// CardModelTypesEnum->byte
        internal CardModelTypesEnum byCardModelType;
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=32)]
        internal byte[] bySIMNum;
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=51)]
        internal byte[] byRes3;
    }
    /// <summary>
    /// byCardNo sits at offset 4 and byCardPassword at 36, so dwErrorCode lands at 44, already
    /// 4-aligned.
    /// </summary>
    internal struct NET_DVR_CARD_PASSWD_CFG
    {
        /// uint
        public uint dwSize;
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=32)]
        internal byte[] byCardNo;
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=8)]
        internal byte[] byCardPassword;
        /// uint
        internal uint dwErrorCode;
        /// ByteToBoolEnum
        internal ByteToBoolEnum byCardValid;
        /// <summary>
        /// dwErrorCode ends at 48, so if byCardValid is one byte these 23 bytes run from 49 and the
        /// struct ends at 72.
        /// </summary>
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=23)]
        internal byte[] byRes2;
    }
    internal struct NET_DVR_CARD_READER_ANTI_SNEAK_CFG
    {
        /// uint
        public uint dwSize;
        /// ByteToBoolEnum
        internal ByteToBoolEnum byEnable;
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=3)]
        internal byte[] byRes1;
        /// <summary>
        /// 8 uints marshaled as 8 × 4 = 32 inline bytes.
        /// </summary>
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=8)]
        internal uint[] dwFollowUpCardReader;
        /// <summary>
        /// 32 reserved bytes end the struct.
        /// </summary>
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=32)]
        internal byte[] byRes2;
    }
}
