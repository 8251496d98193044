/*
 * Declares the managed side of a native SDK boundary: P/Invoke entry points into Sadp.dll, plus
 * the enums and structs that the interop marshaler copies between managed objects and unmanaged
 * memory. There is no logic here. Correctness depends entirely on field order, field types and
 * SizeConst values matching the native layout byte for byte. The marshaler copies struct fields in
 * declaration order, so adding, removing, reordering or resizing a field shifts the offset of
 * every field after it. Each enum declares its underlying type, which fixes how many bytes a field
 * of that enum takes inside a struct.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;

namespace DorderixSDKWrapper
{
    [SuppressMessage("ReSharper", "InconsistentNaming"),
     SuppressMessage("ReSharper", "UnusedMember.Global"),
     SuppressMessage("ReSharper", "RedundantNameQualifier")]
    internal static class SADPWrapper
    {
        /// <summary>
        /// lpDeviceInfo arrives as a raw pointer, so reading it needs Marshal.PtrToStructure or
        /// manual copying. The StdCall convention here must match the native callback declaration,
        /// or the stack is left unbalanced on return.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        internal delegate void DEVICE_FIND_CALLBACK(IntPtr lpDeviceInfo, IntPtr pUserData);

        /// <summary>
        /// The marshaler turns the delegate into a native function pointer but keeps the delegate
        /// alive only for the duration of this call. The caller must keep the delegate instance
        /// referenced for as long as native code may still invoke it; otherwise the garbage
        /// collector can reclaim it and a later callback crashes the process.
        /// </summary>
        [DllImport("Sadp.dll", CallingConvention = CallingConvention.StdCall)]
        internal static extern int SADP_Start_V30(DEVICE_FIND_CALLBACK pDeviceFindCallBack, int bInstallNPF, IntPtr pUserData);

        [DllImport("Sadp.dll", CallingConvention = CallingConvention.StdCall)]
        internal static extern int SADP_Stop();

        /// <summary>
        /// The native result is cast directly into ErrorsEnum. A code with no named member still
        /// arrives as its raw number, so a switch over this result needs a default branch.
        /// </summary>
        [DllImport("Sadp.dll", CallingConvention = CallingConvention.StdCall)]
        internal static extern ErrorsEnum SADP_GetLastError();

        /// <summary>
        /// The version comes back as a single unsigned 32-bit value; splitting it into parts is
        /// left to the caller.
        /// </summary>
        [DllImport("Sadp.dll", CallingConvention = CallingConvention.StdCall)]
        internal static extern uint SADP_GetSadpVersion();

        /// <summary>
        /// Both arguments are raw pointers with no automatic string marshaling. The caller
        /// allocates the unmanaged buffers, chooses the encoding and terminator the DLL expects,
        /// and frees the buffers after the call returns.
        /// </summary>
        [DllImport("Sadp.dll", CallingConvention = CallingConvention.StdCall)]
        internal static extern int SADP_ActivateDevice(IntPtr sDevSerialNO, IntPtr sCommand);

        /// <summary>
        /// lpNetParam is passed by ref, so native code receives the address of a marshaled copy,
        /// and changes it makes are copied back into the caller's variable after the call. sMAC and
        /// sPassword follow the same caller-owned raw-pointer rules as SADP_ActivateDevice.
        /// </summary>
        [DllImport("Sadp.dll", CallingConvention = CallingConvention.StdCall)]
        internal static extern int SADP_ModifyDeviceNetParam(IntPtr sMAC, IntPtr sPassword, ref SADP_DEV_NET_PARAM lpNetParam);
    }

    /// <summary>
    /// Zero has no named member, so default(PowerSupplyStatus) and a zero-filled struct field both
    /// read as an unnamed value rather than as either supply type.
    /// </summary>
    [SuppressMessage("ReSharper", "InconsistentNaming"),
     SuppressMessage("ReSharper", "UnusedMember.Global")]
    internal enum PowerSupplyStatus : byte
    {
        ALTERNATING_CURRENT_SUPPLY = 1,
        BATTERY_SUPPLY = 2
    }

    /// <summary>
    /// Values start at zero, so an untouched field of this type reads as CARD_RIGHT.
    /// </summary>
    [SuppressMessage("ReSharper", "UnusedMember.Global"),
     SuppressMessage("ReSharper", "InconsistentNaming")]
    internal enum RightTypesEnum : byte
    {
        CARD_RIGHT = 0,
        QR_RIGHT = 1,
        BLUETOOTH_RIGHT = 2,
    }

    /// <summary>
    /// INVALID takes zero, so a freshly zeroed struct field reads as INVALID rather than as either
    /// check setting.
    /// </summary>
    [SuppressMessage("ReSharper", "UnusedMember.Global"),
     SuppressMessage("ReSharper", "InconsistentNaming")]
    internal enum RemoteCheckV20 : byte
    {
        INVALID = 0,
        NOT_NEED = 1,
        NEED = 2,
    }

    /// <summary>
    /// Backed by uint, so a field or parameter of this type is four bytes wide, unlike the
    /// single-byte enums around it.
    /// </summary>
    [SuppressMessage("ReSharper", "UnusedMember.Global"),
     SuppressMessage("ReSharper", "InconsistentNaming")]
    internal enum NetSDKCallbackTypesEnum : uint
    {
        STATUS = 0,
        PROGRESS = 1,
        DATA = 2,
    }

    /// <summary>
    /// INVALID takes zero, so a zeroed field names no port at all.
    /// </summary>
    [SuppressMessage("ReSharper", "InconsistentNaming"),
     SuppressMessage("ReSharper", "UnusedMember.Global")]
    internal enum NetworkPortsEnum : byte
    {
        INVALID = 0,
        UPLINK_PORT_1 = 1,
        UPLINK_PORT_2 = 2,
        DOWNLINK_PORT_1 = 3,
    }

    [SuppressMessage("ReSharper", "UnusedMember.Global"),
     SuppressMessage("ReSharper", "InconsistentNaming")]
    internal enum OEMCodes : byte
    {
        BASE_DEVICE = 0,
        OEM_DEVICE = 1,
    }

    /// <summary>
    /// Each member is one bit, so capabilities combine with bitwise OR. For example, IPV6 | DHCP
    /// gives 1 + 4 = 5, and (value &amp; DHCP) != 0 tests a single capability. Bit 7 (128) has no
    /// name; with the Flags attribute, ToString on a value that includes it, such as 129, prints
    /// the whole number instead of member names.
    /// </summary>
    [Flags, SuppressMessage("ReSharper", "InconsistentNaming")]
    internal enum SADPSupportEnum : byte
    {
        IPV6 = 1 << 0,
        MODIFICATATE_IPV6 = 1 << 1,
        DHCP = 1 << 2,
        UDP_MULTICAST = 1 << 3,
        INCL_ENCRYPT_NODE = 1 << 4,
        RESTORE_DEF_PASS = 1 << 5,
        RESET_PASS = 1 << 6,
    }

    /// <summary>
    /// Only the first member has an explicit value and the rest count up from it, so
    /// FOUR_WAY_TRIGGER is 2, ONE_DOOR_CONTROLLER is 6 and TWO_WAY_TRIGGER is 9. Inserting or
    /// reordering a member renumbers everything after it and breaks the match with native codes.
    /// Zero has no name.
    /// </summary>
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    internal enum OutModuleType : byte
    {
        LOCAL_TRIGGER = 1,
        FOUR_WAY_TRIGGER,
        EIGHT_WAY_TRIGGER,
        ONE_REGION_TRIGGER,
        THIRTY_TWO_REGION_TRIGGER,
        ONE_DOOR_CONTROLLER,
        TWO_DOORS_CONTROLLER,
        FOUR_DOORS_CONTROLLER,
        TWO_WAY_TRIGGER,
    }

    [SuppressMessage("ReSharper", "UnusedMember.Global"),
     SuppressMessage("ReSharper", "InconsistentNaming")]
    internal enum OutWorkMode : byte
    {
        LINK = 0,
        ASSOCIATE = 1,
    }

    [SuppressMessage("ReSharper", "InconsistentNaming"),
     SuppressMessage("ReSharper", "UnusedMember.Global")]
    internal enum Polarity : byte
    {
        CATHODE = 0,
        ANODE = 1,
    }

    /// <summary>
    /// The three name fields are fixed inline byte blocks of 32, 256 and 256 bytes, not strings;
    /// any text conversion and encoding choice is left to the caller.
    /// </summary>
    [StructLayout(LayoutKind.Sequential), SuppressMessage("ReSharper", "InconsistentNaming"),
     SuppressMessage("ReSharper", "UnusedMember.Global")]
    internal struct NET_DVR_MIME_UNIT
    {
        /// <summary>
        /// ByValArray fields are laid out inline. When this struct is marshaled to native memory,
        /// each array must be allocated at its full SizeConst length, because a shorter array makes
        /// the marshaler throw an ArgumentException.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public byte[] szContentType;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
        public byte[] szName;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
        public byte[] szFilename;

        public UInt32 dwContentLen;
        /// <summary>
        /// pContent is copied as a bare address and the bytes it points to are not marshaled. That
        /// memory must be unmanaged or pinned, and must stay valid for as long as native code reads
        /// it; dwContentLen is passed along unchanged.
        /// </summary>
        public IntPtr pContent;
        public SelfReadMode bySelfRead;

        /// <summary>
        /// Reserved bytes keep the struct at its native size even though nothing reads them.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 15)]
        public byte[] byRes;
    }

    [StructLayout(LayoutKind.Sequential), SuppressMessage("ReSharper", "InconsistentNaming"),
     SuppressMessage("ReSharper", "UnusedMember.Global"),
     SuppressMessage("ReSharper", "RedundantFieldNameQualifier")]
    internal struct NET_DVR_GROUP_COMBINATION_INFO_V50
    {
        public ByteToBoolEnum byEnable;

        public byte byMemberNum;

        public byte bySequenceNo;

        public byte byRes;

        public UInt32 dwGroupNo;
    }

    /// <summary>
    /// The eight NET_DVR_GROUP_COMBINATION_INFO_V50 entries are embedded inline rather than
    /// referenced, so this struct's size includes all eight.
    /// </summary>
    [StructLayout(LayoutKind.Sequential), SuppressMessage("ReSharper", "InconsistentNaming"),
     SuppressMessage("ReSharper", "UnusedMember.Global"),
     SuppressMessage("ReSharper", "RedundantFieldNameQualifier")]
    internal struct NET_DVR_MULTI_CARD_GROUP_CFG_V50
    {
        public ByteToBoolEnum byEnable;

        public ByteToBoolEnum byEnableOfflineVerifyMode;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        public byte[] byRes1;

        public UInt32 dwTemplateNo;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        public NET_DVR_GROUP_COMBINATION_INFO_V50[] struGroupCombination;
    }

    /// <summary>
    /// This struct has no StructLayout attribute, but C# structs default to sequential layout, so
    /// marshaling is unaffected. Marshal.SizeOf for this type includes every nested inline array
    /// below.
    /// </summary>
    [SuppressMessage("ReSharper", "UnusedMember.Global"),
     SuppressMessage("ReSharper", "InconsistentNaming")]
    internal struct NET_DVR_MULTI_CARD_CFG_V50
    {
        public UInt32 dwSize;

        public ByteToBoolEnum byEnable;

        public byte bySwipeIntervalTimeout;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        public byte[] byRes1;

        /// <summary>
        /// The 20 groups each embed 8 combinations, giving 160 combination entries inline. Before
        /// marshaling, allocate all 20 elements, each with its own 2-byte byRes1 and 8-element
        /// struGroupCombination, because nested ByValArray fields are length-checked too.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 20)]
        public NET_DVR_MULTI_CARD_GROUP_CFG_V50[] struGroupCfg;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public byte[] byRes2;
    }

    /// <summary>
    /// Default sequential layout applies here as well. The counts and starting numbers are single
    /// bytes, so each holds 0 to 255, and wDevType is the only 16-bit field among them.
    /// </summary>
    [SuppressMessage("ReSharper", "UnusedMember.Global"),
     SuppressMessage("ReSharper", "InconsistentNaming")]
    internal struct NET_DVR_DEVICECFG_V50
    {
        public UInt32 dwSize;

        /// <summary>
        /// Fixed 64-byte block of raw bytes. Turning it into text, and deciding where the text
        /// ends, is left to the caller.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
        public byte[] sDVRName;

        public UInt32 dwDVRID;

        public UInt32 dwRecycleRecord;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 48)]
        public byte[] sSerialNumber;

        public UInt32 dwSoftwareVersion;

        public UInt32 dwSoftwareBuildDate;

        public UInt32 dwDSPSoftwareVersion;

        public UInt32 dwDSPSoftwareBuildDate;

        public UInt32 dwPanelVersion;

        public UInt32 dwHardwareVersion;

        public byte byAlarmInPortNum;

        public byte byAlarmOutPortNum;

        public byte byRS232Num;

        public byte byRS485Num;

        public byte byNetworkPortNum;

        public byte byDiskCtrlNum;

        public byte byDiskNum;

        public byte byDVRType;

        public byte byChanNum;

        public byte byStartChan;

        public byte byDecordChans;

        public byte byVGANum;

        public byte byUSBNum;

        public byte byAuxoutNum;

        public byte byAudioNum;

        public byte byIPChanNum;

        public byte byZeroChanNum;

        public byte bySupport;

        public byte byEsataUseage;

        public byte byIPCPlug;

        public byte byStorageMode;

        public byte bySupport1;

        public UInt16 wDevType;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
        public byte[] byDevTypeName;

        public byte bySupport2;

        public byte byAnalogAlarmInPortNum;

        public byte byStartAlarmInNo;

        public byte byStartAlarmOutNo;

        public byte byStartIPAlarmInNo;

        public byte byStartIPAlarmOutNo;

        public byte byHighIPChanNum;

        public byte byEnableRemotePowerOn;

        /// <summary>
        /// 256 reserved bytes keep the native size and must stay even though no code reads them.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
        public byte[] byRes2;
    }

    /// <summary>
    /// Most fields are typed with enums declared elsewhere, and each enum's underlying type decides
    /// how many bytes its field takes. Changing any of those enums' base type silently moves every
    /// later field in this struct.
    /// </summary>
    [StructLayout(LayoutKind.Sequential), SuppressMessage("ReSharper", "InconsistentNaming"),
     SuppressMessage("ReSharper", "UnusedMember.Global")]
    internal struct NET_DVR_CARD_READER_CFG_V50
    {
        public UInt32 dwSize;

        public ByteToBoolEnum byEnable;

        public CardReaderType byCardReaderType;

        public Polarity byOkLedPolarity;

        public Polarity byErrorLedPolarity;

        public Polarity byBuzzerPolarity;

        public byte bySwipeInterval;

        public byte byPressTimeout;

        public ByteToBoolEnum byEnableFailAlarm;

        public byte byMaxReadCardFailNum;

        public ByteToBoolEnum byEnableTamperCheck;

        public byte byOfflineCheckTime;

        public FPRecognitionLevel byFingerPrintCheckLevel;

        public ByteToBoolEnum byUseLocalController;

        public byte byRes1;

        public UInt16 wLocalControllerID;

        public UInt16 wLocalControllerReaderID;

        public CardReaderChannel wCardReaderChannel;

        public FPImageQuality byFPImageQuality;

        public byte byFPContrastTimeOut;

        public byte byFPRecogizeInterval;

        public FPMatchFastMode byFPMatchFastMode;

        public byte byFPModuleSensitive;

        public FPLightCondition byFPModuleLightCondition;

        public byte byFaceMatchThresholdN;

        public byte byFaceQuality;

        public byte byFaceRecogizeTimeOut;

        public byte byFaceRecogizeInterval;

        public CardReaderFunction wCardReaderFunction;

        /// <summary>
        /// Fixed 32-byte description block copied inline; there is no string conversion.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public byte[] byCardReaderDescription;

        public UInt16 wFaceImageSensitometry;

        public HumanDetection byLivingBodyDetect;

        public byte byFaceMatchThreshold1;

        public UInt16 wBuzzerTime;

        public FaceMatchLevel byFaceMatch1SecurityLevel;

        public FaceMatchLevel byFaceMatchNSecurityLevel;

        public EnvirMode byEnvirMode;

        public LiveDetectLevel byLiveDetLevelSet;

        public byte byLiveDetAntiAttackCntLimit;

        public LiveDetAntiAttack byEnableLiveDetAntiAttack;

        public byte bySupportDelFPByID;

        public byte byFaceContrastMotionDetLevel;

        public byte byDayFaceMatchThresholdN;

        public byte byNightFaceMatchThresholdN;

        public byte byFaceRecogizeEnable;

        public byte byBlackFaceMatchThreshold;

        public byte byRes3;

        public byte byDefaultVerifyMode;

        public UInt32 dwFingerPrintCapacity;

        public UInt32 dwFingerPrintNum;

        public byte byEnableFingerPrintNum;

        public ByteToBoolEnum byEnableReverseCardNo;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        public byte[] byRes2;

        public UInt32 dwIndependSwipeIntervals;

        /// <summary>
        /// 224 trailing reserved bytes, part of the native size.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 224)]
        public byte[] byRes;
    }

    /// <summary>
    /// 256 NET_DVR_SADPINFO entries are embedded inline, and each entry carries five 144-byte
    /// NET_DVR_IPADDR blocks. The address blocks alone take 256 × 720 = 184,320 bytes, so this
    /// struct is large to marshal and copy.
    /// </summary>
    [SuppressMessage("ReSharper", "InconsistentNaming"), SuppressMessage("ReSharper", "UnusedMember.Global")]
    internal struct NET_DVR_SADPINFO_LIST
    {
        public UInt32 dwSize;

        public Int16 wSadpNum;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
        public byte[] byRes;

        /// <summary>
        /// All 256 elements, each with its own nested arrays, must be allocated before this struct
        /// is marshaled to native memory; otherwise the embedded-array length check fails.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
        public NET_DVR_SADPINFO[] struSadpInfo;
    }

    [SuppressMessage("ReSharper", "UnusedMember.Global"),
     SuppressMessage("ReSharper", "InconsistentNaming"),
     SuppressMessage("ReSharper", "MemberCanBePrivate.Global")]
    internal struct NET_DVR_SADPINFO
    {
        public NET_DVR_IPADDR struIP;

        /// <summary>
        /// wPort and wFactoryType are signed 16-bit, so a value above 32767 reads negative. For
        /// example, port 40000 reads as 40000 − 65536 = −25536; cast to ushort to recover it.
        /// </summary>
        public Int16 wPort;

        public Int16 wFactoryType;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 48)]
        public byte[] chSoftwareVersion;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public byte[] chSerialNo;

        /// <summary>
        /// Private but still marshaled, so its two bytes stay between chSerialNo and byMACAddr.
        /// Removing the field would shift every later field, including all four address blocks.
        /// </summary>
        private Int16 wEncCnt;

        /// <summary>
        /// Six bytes, one for each octet of a 48-bit MAC address.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
        public byte[] byMACAddr;

        public NET_DVR_IPADDR struSubDVRIPMask;

        public NET_DVR_IPADDR struGatewayIpAddr;

        public NET_DVR_IPADDR struDnsServer1IpAddr;

        public NET_DVR_IPADDR struDnsServer2IpAddr;

        public ByteToBoolEnum byDns;

        public ByteToBoolEnum byDhcp;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public byte[] szGB28181DevID;

        public ActivationStatus byActivated;

        /// <summary>
        /// 125 reserved bytes at the end keep the entry at its native size.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 125)]
        public byte[] byRes;
    }

    /// <summary>
    /// Both arrays are always inline, so each address takes 16 + 128 = 144 bytes even when the IPv6
    /// block is unused.
    /// </summary>
    [StructLayout(LayoutKind.Sequential), SuppressMessage("ReSharper", "InconsistentNaming")]
    internal struct NET_DVR_IPADDR
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public byte[] sIpV4;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 128)]
        public byte[] byIPv6;
    }

    /// <summary>
    /// Four single bytes with no range checks; out-of-range values such as hour 25 pass through
    /// unchanged.
    /// </summary>
    [StructLayout(LayoutKind.Sequential), SuppressMessage("ReSharper", "InconsistentNaming"),
     SuppressMessage("ReSharper", "UnusedMember.Global")]
    internal struct NET_DVR_SCHEDTIME
    {
        public byte byStartHour;
        public byte byStartMin;
        public byte byStopHour;
        public byte byStopMin;
    }

    /// <summary>
    /// Fields are marshaled by position, not by name, so renaming byExternalDevTpye would not
    /// change the layout.
    /// </summary>
    [StructLayout(LayoutKind.Sequential), SuppressMessage("ReSharper", "InconsistentNaming"),
     SuppressMessage("ReSharper", "UnusedMember.Global")]
    internal struct NET_DVR_EXTERNAL_DEVCOND
    {
        public UInt32 dwSize;

        public ExtDevTypes byExternalDevTpye;

        public byte byRelativeIndex;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 30)]
        public byte[] byRes;
    }

    [StructLayout(LayoutKind.Sequential), SuppressMessage("ReSharper", "InconsistentNaming"),
     SuppressMessage("ReSharper", "UnusedMember.Global")]
    internal struct NET_DVR_EXTERNAL_DEVCFG
    {
        public UInt32 dwSize;

        public ExtDevTypes byExternalDevTpye;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public byte[] byRes2;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public byte[] sDevName;

        /// <summary>
        /// A raw 656-byte block copied opaquely by the marshaler. Any typed view of its contents
        /// has to be built from these bytes by hand.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 656)]
        public byte[] uExternalDevInfo;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 128)]
        public byte[] byRes;
    }

    /// <summary>
    /// struValidPeriodCfg is embedded inline, so its full size sits between byRes1 and byGroupName.
    /// </summary>
    [StructLayout(LayoutKind.Sequential), SuppressMessage("ReSharper", "InconsistentNaming"),
     SuppressMessage("ReSharper", "UnusedMember.Global")]
    internal struct NET_DVR_GROUP_CFG
    {
        public UInt32 dwSize;

        public ByteToBoolEnum byEnable;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public byte[] byRes1;

        public NET_DVR_VALID_PERIOD_CFG struValidPeriodCfg;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public byte[] byGroupName;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public byte[] byRes2;
    }

    [StructLayout(LayoutKind.Sequential), SuppressMessage("ReSharper", "InconsistentNaming"),
     SuppressMessage("ReSharper", "UnusedMember.Global"),
     SuppressMessage("ReSharper", "RedundantFieldNameQualifier")]
    internal struct NET_DVR_FINGER_PRINT_STATUS
    {
        public UInt32 dwSize;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public byte[] byCardNo;

        /// <summary>
        /// 512 enum entries inline. Their byte count is 512 times the size of the enum's underlying
        /// type, so that type directly sets the offset of byFingerPrintID.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 512)]
        public CardReaderRecvStatusEnum[] byCardReaderRecvStatus;

        public FingerPrintIDEnum byFingerPrintID;

        public FingerTypeEnum byFingerType;

        public ByteToBoolEnum byTotalStatus;

        public FingerRecvStatusEnum byRecvStatus;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public byte[] byErrorMsg;

        public UInt32 dwCardReaderNo;

        public UInt32 dwEmployeeNo;

        public UInt32 dwErrorEmployeeNo;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public byte[] byRes;
    }

    [StructLayout(LayoutKind.Sequential), SuppressMessage("ReSharper", "InconsistentNaming"),
     SuppressMessage("ReSharper", "UnusedMember.Global")]
    internal struct NET_DVR_FINGER_PRINT_CFG
    {
        public UInt32 dwSize;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public byte[] byCardNo;

        public UInt32 dwFingerPrintLen;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 512)]
        public ByteToValidEnum[] byEnableCardReader;

        public FingerPrintIDEnum byFingerPrintID;

        public FingerTypeEnum byFingerType;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        public byte[] byRes1;

        public UInt32 dwEmployeeNo;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 24)]
        public byte[] byRes2;

        /// <summary>
        /// Fixed 768-byte inline block for the fingerprint bytes; it is always copied at full
        /// length, regardless of dwFingerPrintLen.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 768)]
        public byte[] byFingerData;

        /// <summary>
        /// 32 inline entries typed with ByteToBoolEnum; the array must be allocated at full length
        /// before marshaling.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public ByteToBoolEnum[] byLeaderFP;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public byte[] byRes3;
    }

    /// <summary>
    /// The face data is not inside this struct. pFaceBuffer is a bare address, so the buffer it
    /// points to must be unmanaged or pinned and stay valid for the whole native call.
    /// </summary>
    [StructLayout(LayoutKind.Sequential), SuppressMessage("ReSharper", "InconsistentNaming"),
     SuppressMessage("ReSharper", "UnusedMember.Global")]
    internal struct NET_DVR_FACE_PARAM_CFG
    {
        public UInt32 dwSize;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public byte[] byCardNo;

        public UInt32 dwFaceLen;

        public IntPtr pFaceBuffer;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 512)]
        public ByteToValidEnum[] byEnableCardReader;

        public byte byFaceID;

        public FaceDataTypeEnum byFaceDataType;

        /// <summary>
        /// 128 − 2 is evaluated at compile time to a 126-byte reserved block.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = (128 - 2))]
        public byte[] byRes;
    }

    [StructLayout(LayoutKind.Sequential), SuppressMessage("ReSharper", "InconsistentNaming"),
     SuppressMessage("ReSharper", "UnusedMember.Global")]
    internal struct NET_DVR_FACE_PARAM_COND
    {
        public UInt32 dwSize;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public byte[] byCardNo;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 512)]
        public ByteToValidEnum[] byEnableCardReader;

        public UInt32 dwFaceNum;

        public byte byFaceID;

        public FaceDataTypeEnum byFaceDataType;

        /// <summary>
        /// The same compile-time 126 bytes as in NET_DVR_FACE_PARAM_CFG.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = (128 - 2))]
        public byte[] byRes;
    }

    [StructLayout(LayoutKind.Sequential), SuppressMessage("ReSharper", "InconsistentNaming"),
     SuppressMessage("ReSharper", "UnusedMember.Global")]
    internal struct NET_DVR_FACE_PARAM_STATUS
    {
        public UInt32 dwSize;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public byte[] byCardNo;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 512)]
        public ByteToValidEnum[] byCardReaderRecvStatus;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public byte[] byErrorMsg;

        public UInt32 dwCardReaderNo;

        /// <summary>
        /// byTotalStatus is a plain byte here, while NET_DVR_FINGER_PRINT_STATUS types its field as
        /// ByteToBoolEnum; read each one through its own declared type.
        /// </summary>
        public byte byTotalStatus;

        public byte byFaceID;

        /// <summary>
        /// 130 reserved bytes close the struct at its native size.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 130)]
        public byte[] byRes;
    }

    [StructLayout(LayoutKind.Sequential), SuppressMessage("ReSharper", "InconsistentNaming"),
     SuppressMessage("ReSharper", "UnusedMember.Global")]
    internal struct NET_DVR_FINGER_PRINT_INFO_COND
    {
        public UInt32 dwSize;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public byte[] byCardNo;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 512)]
        public ByteToValidEnum[] byEnableCardReader;

        public UInt32 dwFingerPrintNum;

        public FingerPrintIDEnum byFingerPrintID;

        /// <summary>
        /// Typed with DeviceCallbackModesEnum; its underlying type fixes the offset of byRes1 and
        /// dwEmployeeNo.
        /// </summary>
        public DeviceCallbackModesEnum byCallbackMode;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        public byte[] byRes1;

        public UInt32 dwEmployeeNo;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 20)]
        public byte[] byRes2;
    }

    [StructLayout(LayoutKind.Sequential), SuppressMessage("ReSharper", "UnusedMember.Global"),
     SuppressMessage("ReSharper", "InconsistentNaming")]
    internal struct NET_DVR_FINGER_PRINT_INFO_STATUS_V50
    {
        public UInt32 dwSize;

        public UInt32 dwCardReaderNo;

        public FPStatusEnum byStatus;

        /// <summary>
        /// 63 reserved bytes follow the status field.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 63)]
        public byte[] byRes;
    }

    [StructLayout(LayoutKind.Sequential), SuppressMessage("ReSharper", "InconsistentNaming"),
     SuppressMessage("ReSharper", "UnusedMember.Global")]
    internal struct NET_DVR_PLAN_TEMPLATE_COND
    {
        public UInt32 dwSize;

        public UInt32 dwPlanTemplateNumber;

        /// <summary>
        /// Signed 16-bit here, while the card reader and door structs use UInt16 for
        /// wLocalControllerID. Values above 32767 read negative through this field.
        /// </summary>
        public Int16 wLocalControllerID;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 106)]
        public byte[] byRes;
    }

    [StructLayout(LayoutKind.Sequential), SuppressMessage("ReSharper", "InconsistentNaming")]
    internal struct NET_DVR_PLAN_TEMPLATE
    {
        public UInt32 dwSize;

        public ByteToBoolEnum byEnable;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public byte[] byRes1;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public byte[] byTemplateName;

        public UInt32 dwWeekPlanNo;

        /// <summary>
        /// Sixteen UInt32 values inline, 64 bytes; the array must be allocated with all 16
        /// elements.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public UInt32[] dwHolidayGroupNo;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public byte[] byRes2;
    }

    [StructLayout(LayoutKind.Sequential), SuppressMessage("ReSharper", "InconsistentNaming"),
     SuppressMessage("ReSharper", "UnusedMember.Global")]
    internal struct NET_DVR_WEEK_PLAN_COND
    {
        public UInt32 dwSize;

        public UInt32 dwWeekPlanNumber;

        /// <summary>
        /// Signed 16-bit, like the plan template condition; values above 32767 read negative.
        /// </summary>
        public Int16 wLocalControllerID;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 106)]
        public byte[] byRes;
    }

    [StructLayout(LayoutKind.Sequential), SuppressMessage("ReSharper", "InconsistentNaming")]
    internal struct NET_DVR_WEEK_PLAN_CFG
    {
        public UInt32 dwSize;

        public ByteToBoolEnum byEnable;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public byte[] byRes1;

        /// <summary>
        /// 56 NET_DVR_SINGLE_PLAN_SEGMENT entries are embedded inline. Every element, with its own
        /// nested arrays, must exist before marshaling.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 56)]
        public NET_DVR_SINGLE_PLAN_SEGMENT[] struPlanCfg;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public byte[] byRes2;
    }

    /// <summary>
    /// Two 32-bit floats, 8 bytes in total.
    /// </summary>
    [StructLayout(LayoutKind.Sequential), SuppressMessage("ReSharper", "InconsistentNaming"),
     SuppressMessage("ReSharper", "UnusedMember.Global")]
    internal struct NET_VCA_POINT
    {
        public float fX;

        public float fY;
    }

    [StructLayout(LayoutKind.Sequential), SuppressMessage("ReSharper", "InconsistentNaming"),
     SuppressMessage("ReSharper", "UnusedMember.Global")]
    internal struct NET_DVR_VIS_DEV_INFO
    {
        public UInt32 dwSize;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public byte[] szDevNumber;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
        public byte[] byRes;
    }

    [StructLayout(LayoutKind.Sequential), SuppressMessage("ReSharper", "InconsistentNaming"),
     SuppressMessage("ReSharper", "UnusedMember.Global")]
    internal struct NET_DVR_LOG_V30
    {
        /// <summary>
        /// Private but still marshaled, so the time block keeps its place at the start of the
        /// record even though outside code cannot read it.
        /// </summary>
        private NET_DVR_TIME strLogTime;
        public SDKLogMajorTypesEnum  dwMajorType;
        public UInt32 dwMinorType;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public byte[] sPanelUser;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public byte[] sNetUser;

        /// <summary>
        /// Also private and marshaled, so this 144-byte address block sits between sNetUser and
        /// dwParaType.
        /// </summary>
        private NET_DVR_IPADDR struRemoteHostAddr;
        public UInt32 dwParaType;
        public UInt32 dwChannel;
        public UInt32 dwDiskNumber;
        public UInt32 dwAlarmInPort;
        public UInt32 dwAlarmOutPort;
        public UInt32 dwInfoLen;

        /// <summary>
        /// 11,840 inline bytes make each record over 11 KB, so arrays of these records grow
        /// quickly.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 11840)]
        public byte[] sInfo;
    }

    /// <summary>
    /// IntPtr fields are 4 bytes in a 32-bit process and 8 in a 64-bit one, so the struct's size
    /// depends on bitness. Compute dwSize with Marshal.SizeOf at run time rather than hard-coding
    /// it. The buffers behind lpRequestUrl and lpInBuffer belong to the caller and must outlive the
    /// call.
    /// </summary>
    [SuppressMessage("ReSharper", "UnusedMember.Global"),
     SuppressMessage("ReSharper", "InconsistentNaming")]
    internal struct NET_DVR_XML_CONFIG_INPUT
    {
        public UInt32 dwSize;

        public IntPtr lpRequestUrl;

        public UInt32 dwRequestUrlLen;

        public IntPtr lpInBuffer;

        public UInt32 dwInBufferSize;

        public UInt32 dwRecvTimeOut;

        public byte byForceEncrpt;

        public byte byNumOfMultiPart;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 30)]
        public byte[] byRes;
    }

    /// <summary>
    /// Same bitness dependence as the input struct. The buffers behind lpOutBuffer and
    /// lpStatusBuffer are addresses the marshaler does not copy, so their memory must stay valid
    /// until native code has finished writing. The trailing semicolon after the closing brace is an
    /// empty declaration with no effect.
    /// </summary>
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    internal struct NET_DVR_XML_CONFIG_OUTPUT
    {
        public UInt32 dwSize;

        public IntPtr lpOutBuffer;

        public UInt32 dwOutBufferSize;

        public UInt32 dwReturnedXMLSize;

        public IntPtr lpStatusBuffer;

        public UInt32 dwStatusSize;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public byte[] byRes;
    };

    /// <summary>
    /// No StructLayout attribute, but default sequential layout applies, so declaration order is
    /// the native order.
    /// </summary>
    [SuppressMessage("ReSharper", "InconsistentNaming"),
     SuppressMessage("ReSharper", "UnusedMember.Global")]
    internal struct NET_DVR_DOOR_CFG
    {
        public UInt32 dwSize;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public byte[] byDoorName;

        public CommonInputMode byMagneticType;

        public CommonInputMode byOpenButtonType;

        public byte byOpenDuration;

        public byte byDisabledOpenDuration;

        public byte byMagneticAlarmTimeout;

        public ByteToBoolEnum byEnableDoorLock;

        public ByteToBoolEnum byEnableLeaderCard;

        public LeaderCardMode byLeaderCardMode;

        public UInt32 dwLeaderCardOpenDuration;

        /// <summary>
        /// Each password field is exactly eight inline bytes and cannot hold anything longer.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        public byte[] byStressPassword;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        public byte[] bySuperPassword;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        public byte[] byUnlockPassword;

        public ByteToBoolEnum byUseLocalController;

        public byte byRes1;

        public UInt16 wLocalControllerID;

        public UInt16 wLocalControllerDoorNumber;

        public LocalControllerStatus wLocalControllerStatus;

        public ByteToBoolEnum byLockInputCheck;

        public CommonInputMode byLockInputType;

        public TerminalOperationMode byDoorTerminalMode;

        /// <summary>
        /// Typed with ByteToBoolInvertedEnum instead of ByteToBoolEnum, so read it through its own
        /// enum rather than assuming the meaning used by the other switches.
        /// </summary>
        public ByteToBoolInvertedEnum byOpenButton;

        public byte byLadderControlDelayTime;

        /// <summary>
        /// 43 reserved bytes end the struct at its native size.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 43)]
        public byte[] byRes2;
    }
}
