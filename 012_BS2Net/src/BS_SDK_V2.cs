/*
 * Public enums, flag sets, callback delegate types and fixed-size event payload structs, shared
 * between callers and the native bindings. Each enum's underlying type matches the width of the
 * native field it is stored in: most are byte, BS2NetPortValue is sbyte, and the debug flag sets
 * are int. The internal Cdecl delegates describe the raw native callbacks, which pass an IntPtr.
 * The public delegates hand callers a BS2NetEvent instead. Many enums append alias names that
 * reuse existing values, so only the number identifies a code.
 */
using System;
using System.Runtime.InteropServices;
using System.Diagnostics;

namespace BS2Net
{
	/// <summary>
	/// Bit flags. BS2_SUPPORT_ALL = 0x000F003F combines bits 0–5 (0x3F) with bits 16–19
	/// (0x000F0000), which is exactly the OR of the ten named flags. A test of (value &amp;
	/// BS2_SUPPORT_ALL) == BS2_SUPPORT_ALL therefore needs all ten bits set.
	/// </summary>
	[Flags]
	public enum BS2Support
	{
		BS2_SUPPORT_RS485EX			= 1,
		BS2_SUPPORT_CARDEX			= (1 << 1),
		BS2_SUPPORT_DST				= (1 << 2),
		BS2_SUPPORT_DESFIREEX		= (1 << 3),
		BS2_SUPPORT_FACE_EX			= (1 << 4),
		BS2_SUPPORT_QR				= (1 << 5),
		BS2_SUPPORT_FINGER_SCAN		= (1 << 16),
		BS2_SUPPORT_FACE_SCAN		= (1 << 17),
		BS2_SUPPORT_FACE_EX_SCAN	= (1 << 18),
		BS2_SUPPORT_QR_SCAN			= (1 << 19),
		BS2_SUPPORT_ALL				= 0x000F003F,
		// Names the driver (041) uses for the same codes.
		None = 0, Face = BS2_SUPPORT_FACE_EX, Face_Image = BS2_SUPPORT_FACE_EX, QrCode = BS2_SUPPORT_QR,
		/// <summary>
		/// Face and Face_Image are both BS2_SUPPORT_FACE_EX (16). Support_FTP_V1 and Support_FTP_V2
		/// reuse the bit-17 and bit-18 scan flags.
		/// </summary>
		Support_FTP_V1 = BS2_SUPPORT_FACE_SCAN, Support_FTP_V2 = BS2_SUPPORT_FACE_EX_SCAN,
	}

	/// <summary>
	/// These native callback signatures are marshaled as Cdecl function pointers. pEvent arrives as
	/// an IntPtr, so the receiving code must read the native event into a managed value itself.
	/// </summary>
	[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
	internal delegate void OnDeviceEventDelegate(UInt32 deviceId);
	[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
	internal delegate void OnLogReceivedDelegate(UInt32 deviceId, IntPtr pEvent);
	[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
	internal delegate void OnLogReceivedExDelegate(UInt32 deviceId, IntPtr pEvent, UInt32 temperature);
	
	/// <summary>
	/// These are the public counterparts of the delegates above. The log delegates receive a
	/// BS2NetEvent rather than a pointer, and the Ex form passes along the same temperature
	/// argument.
	/// </summary>
	public delegate void DeviceEventDelegate(UInt32 deviceId);
	public delegate void LogReceivedDelegate(BS2NetEvent e);
	public delegate void LogReceivedExDelegate(BS2NetEvent e, UInt32 temperature);

	/// <summary>
	/// Sub code values repeat across groups. For example, LICENSE_ENABLE_FAIL,
	/// SIMULATED_EXIT_BUTTON, DEVICE_DATABASE_RESET, ZONE_HARD_APB and VERIFY_ID_PIN are all 1. A
	/// byte alone cannot select a name, and a cast prints any one of the matches. The width matches
	/// BS2Event.subCode.
	/// </summary>
	public enum BS2NetEventSubCode : byte
	{
		LICENSE_EXPIRED = 4,
		LICENSE_DISABLE_FAIL = 3,
		LICENSE_DISABLE_SUCCESS = 2,
		LICENSE_ENABLE_FAIL = 1,
		SIMULATED_EXIT_BUTTON = 1,
		DEVICE_CONFIG_RESET_EX = 3,
		DEVICE_FACTORY_RESET = 2,
		DEVICE_DATABASE_RESET = 1,
		DEVICE_RTSP_DISCONNECTED = 16,
		DEVICE_RTSP_CONNECTED = 16,
		DEVICE_ADMIN_LOGIN_FAIL = 1,
		DEVICE_DST_SET = 2,
		DEVICE_TIMEZONE_SET = 1,
		ZONE_USER_AUTH_LIMIT = 5,
		ZONE_COUNT_AUTH_LIMIT = 4,
		ZONE_SCHEDULE_AUTH_LIMIT = 3,
		ZONE_SOFT_AUTH_LIMIT = 2,
		ZONE_HARD_AUTH_LIMIT = 1,
		INTERLOCK_INPUT_DETECT = 2,
		INTERLOCKZONE_DOOR_OPEN = 1,
		DEVICE_ZONE_SOFT_ENTRANCE_LIMIT_TIME = 4,
		DEVICE_ZONE_HARD_ENTRANCE_LIMIT_TIME = 3,
		DEVICE_ZONE_SOFT_ENTRANCE_LIMIT_COUNT = 2,
		DEVICE_ZONE_HARD_ENTRANCE_LIMIT_COUNT = 1,
		ZONE_SOFT_APB = 2,
		ZONE_HARD_APB = 1,
		FLOOR_FLAG_EMERGENCY = 2,
		FLOOR_FLAG_ACTION = 8,
		FLOOR_FLAG_OPERATOR = 4,
		FLOOR_FLAG_SCHEDULE = 1,
		DOOR_FLAG_EMERGENCY = 2,
		DOOR_FLAG_OPERATOR = 4,
		DOOR_FLAG_SCHEDULE = 1,
		ACCESS_DENIED_UNMASKED_FACE = 21,
		ACCESS_DENIED_NO_TEMPERATURE = 20,
		ACCESS_DENIED_HIGH_TEMPERATURE = 19,
		ACCESS_DENIED_ANTI_TAILGATE = 18,
		ACCESS_DENIED_AUTH_LIMIT = 17,
		ACCESS_EXCUSED_AUTH_LIMIT = 16,
		ACCESS_DENIED_INTERLOCK = 15,
		ACCESS_DENIED_INTRUSION_ALARM = 14,
		ACCESS_DENIED_DEVICE_ZONE_ENTRANCE_LIMIT = 13,
		ACCESS_DENIED_FAKE_FINGER = 12,
		ACCESS_DENIED_CAMERA_CAPTURE = 11,
		ACCESS_DENIED_FACE_DETECTION = 10,
		ACCESS_EXCUSED_TIMED_APB = 9,
		ACCESS_EXCUSED_APB = 8,
		ACCESS_DENIED_SCHEDULED_LOCK = 7,
		ACCESS_DENIED_TIMED_APB = 6,
		ACCESS_DENIED_APB = 5,
		ACCESS_DENIED_ON_BLACKLIST = 4,
		ACCESS_DENIED_EXPIRED = 3,
		ACCESS_DENIED_DISABLED = 2,
		ACCESS_DENIED_ACCESS_GROUP = 1,
		AUTH_FAIL_MATCHING_REFUSAL = 4,
		AUTH_FAIL_TIMEOUT = 3,
		AUTH_FAIL_INVALID_CREDENTIAL = 2,
		AUTH_FAIL_INVALID_AUTH_MODE = 1,
		TOO_LONG_QR = 11,
		NON_PRINTABLE_QR = 10,
		NON_NUMERIC_QR = 9,
		CREDENTIAL_QR = 12,
		CREDENTIAL_MOBILE_CARD = 8,
		CREDENTIAL_AOC_FINGER = 7,
		CREDENTIAL_AOC_PIN = 6,
		CREDENTIAL_FACE = 5,
		CREDENTIAL_FINGER = 4,
		CREDENTIAL_PIN = 3,
		CREDENTIAL_CARD = 2,
		CREDENTIAL_ID = 1,
		UNMASKED_FACE = 2,
		NO_TEMPERATURE = 1,
		/// <summary>
		/// HIGH_TEMPERATURE shares 0 with BYPASS_NO_VIOLATION, UNDEFINED, NONE and BYPASS_NONE.
		/// </summary>
		HIGH_TEMPERATURE = 0,
		BYPASS_MASK_THERMAL_VIOLATION = 3,
		BYPASS_MASK_VIOLATION = 2,
		BYPASS_THERMAL_VIOLATION = 1,
		BYPASS_NO_VIOLATION = 0,
		DUAL_AUTH_FAIL_ACCESS_GROUP = 2,
		DUAL_AUTH_FAIL_TIMEOUT = 1,
		UPDATE_FAIL_INTERNAL_ERROR = 9,
		ENROLL_FAIL_INVALID_USER = 4,
		ENROLL_FAIL_FULL_CREDENTIAL = 3,
		ENROLL_FAIL_MISMATCHED_FORMAT = 2,
		ENROLL_FAIL_INVALID_FACE = 1,
		IDENTIFY_FINGER_FACE_PIN = 8,
		IDENTIFY_FINGER_FACE = 7,
		IDENTIFY_FACE_FINGER_PIN = 6,
		IDENTIFY_FACE_FINGER = 5,
		IDENTIFY_FACE_PIN = 4,
		IDENTIFY_FACE = 3,
		IDENTIFY_FINGER_PIN = 2,
		IDENTIFY_FINGER = 1,
		VERIFY_QR_FINGER_FACE = 44,
		VERIFY_QR_FACE_FINGER = 43,
		VERIFY_QR_FACE_PIN = 42,
		VERIFY_QR_FACE = 41,
		VERIFY_QR_FINGER_PIN = 40,
		VERIFY_QR_FINGER = 39,
		VERIFY_QR_PIN = 38,
		VERIFY_QR = 37,
		VERIFY_MOBILE_CARD_FINGER_FACE = 33,
		VERIFY_MOBILE_CARD_FACE_FINGER = 32,
		VERIFY_MOBILE_CARD_FACE_PIN = 27,
		VERIFY_MOBILE_CARD_FACE = 26,
		VERIFY_MOBILE_CARD_FINGER_PIN = 25,
		VERIFY_MOBILE_CARD_FINGER = 24,
		VERIFY_MOBILE_CARD_PIN = 23,
		VERIFY_MOBLIE_CARD = 22,
		VERIFY_ID_FINGER_FACE = 19,
		VERIFY_ID_FACE_FINGER = 18,
		VERIFY_CARD_FINGER_FACE = 17,
		VERIFY_CARD_FACE_FINGER = 16,
		VERIFY_AOC_FINGER_PIN = 15,
		VERIFY_AOC_FINGER = 14,
		VERIFY_AOC_PIN = 13,
		VERIFY_AOC = 12,
		VERIFY_CARD_FACE_PIN = 11,
		VERIFY_CARD_FACE = 10,
		VERIFY_CARD_FINGER_PIN = 9,
		VERIFY_CARD_FINGER = 8,
		VERIFY_CARD_PIN = 7,
		VERIFY_CARD = 6,
		VERIFY_ID_FACE_PIN = 5,
		VERIFY_ID_FACE = 4,
		VERIFY_ID_FINGER_PIN = 3,
		VERIFY_ID_FINGER = 2,
		VERIFY_ID_PIN = 1,
		UNDEFINED = 0,
		// Names the driver (041) uses for the same codes.
		NONE = 0, BYPASS_NONE = 0, TIMEZONE_SET = 1, CSN = 2, Authentication_failed_for_not_registered_card = 2,
	}

	/// <summary>
	/// Sequential, Pack = 1: 4 + 2 + 1 + 25 = 32 bytes, the same width as BS2Event.data. The byte[]
	/// field makes the struct non-blittable, so it is copied with Marshal rather than through a
	/// pointer cast.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1, Size = 32)]
	public struct BS2NetIOEventData
	{
		public UInt32 IODeviceID;
		public UInt16 Port;
		public byte Value;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 25)]
		public byte[] _reserved;
	}

	/// <summary>
	/// 4 + 4×4 + 12 = 32 bytes. DoorIDs marshals as four inline uints.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1, Size = 32)]
	public struct BS2NetInterlockZoneAlarmData
	{
		public UInt32 ZoneID;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
		public UInt32[] DoorIDs;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 12)]
		public byte[] _reserved;
	}

	/// <summary>
	/// 2 + 2 + 28 = 32 bytes.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1, Size = 32)]
	public struct BS2NetRelayActionData
	{
		public UInt16 InputPort;
		public UInt16 RelayPort;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 28)]
		public byte[] _reserved;
	}

	/// <summary>
	/// 4 + 4 + 4 + 2 + 18 = 32 bytes.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1, Size = 32)]
	public struct BS2NetZoneIntrusionAlarmData
	{
		public UInt32 ZoneID;
		public UInt32 DoorID;
		public UInt32 IODeviceID;
		public UInt16 Port;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 18)]
		public byte[] _reserved;
	}

	/// <summary>
	/// Byte-wide, the same width as BS2AuthConfig.faceDetectionLevel.
	/// </summary>
	public enum BS2NetFaceDetectionLevel : byte
	{
		None   = 0,
		Normal = 1,
		Strict = 2,
	}

	/// <summary>
	/// Values 0 to 9, each listed under two names. The byte fits the threshold parameter of
	/// BS2_ScanFace and BS2_ScanFaceEx.
	/// </summary>
	public enum BS2NetFaceEnrollThreshold : byte
	{
		Threshold9 = 9,
		Threshold8 = 8,
		Threshold7 = 7,
		Threshold6 = 6,
		Threshold5 = 5,
		Threshold4 = 4,
		Threshold3 = 3,
		Threshold2 = 2,
		Threshold1 = 1,
		Threshold0 = 0,
		// Names the driver (041) uses for the same codes.
		EnrollThreshold_Disabled = 0, EnrollThreshold_Level1 = 1, EnrollThreshold_Level2 = 2, EnrollThreshold_Level3 = 3,
		EnrollThreshold_Level4 = 4, EnrollThreshold_Level5 = 5, EnrollThreshold_Level6 = 6, EnrollThreshold_Level7 = 7,
		EnrollThreshold_Level8 = 8, EnrollThreshold_Level9 = 9,
	}

	/// <summary>
	/// Duress and DuressFinger are both 1. The byte width matches BS2Fingerprint.flag.
	/// </summary>
	public enum BS2NetFingerprintFlag : byte
	{
		Normal = 0,
		Duress = 1, /* use duress template */
		// Names the driver (041) uses for the same codes.
		Default = Normal, DuressFinger = Duress,
	}

	public enum BS2NetGlobalApbFailActionType : byte
	{
		None = 0,
		Soft = 1,
		Hard = 2
	}

	public enum BS2NetHolidayRecurrence : byte
	{
		NoRecurrence = 0,
		Yearly = 1,
		Monthly = 2,
		Weekly = 3,
	}

	public enum BS2NetLiftActionType : byte
	{
		ActivateFloors = 0,
		DeactivateFloors = 1,
		ReleaseFloors = 2
	}

	/// <summary>
	/// USER_ADMIN maps to User (3), not Admin, and MONITOR maps to Config (2). The width matches
	/// BS2Operator.level.
	/// </summary>
	public enum BS2NetOperatorLevel : byte
	{
		None = 0,
		Admin = 1,
		Config = 2,
		User = 3,
		// Names the driver (041) uses for the same codes.
		NONE = None, ADMIN = Admin, USER_ADMIN = User, MONITOR = Config,
	}

	/// <summary>
	/// The signed type lets Unknown (-1) fit the sbyte value fields of BS2Event and
	/// BS2EventExtIoDevice. Read as an unsigned byte, -1 would appear as 0xFF.
	/// </summary>
	public enum BS2NetPortValue : sbyte
	{
		Unknown = -1,
		Open = 0,
		Closed = 1,
		SupervisedShort = 2,
		SupervisedOpen = 3,
	}

	public enum BS2NetRS485Mode : byte
	{
		Disabled = 0,
		Master = 1,
		Slave = 2,
		Standalone = 3,
		BS2_RS485_MODE_SLAVE = 3,
	}

	public enum BS2NetStopFlag : byte
	{
		None = 0,
		OnDoorClosed = 1
	}

	public enum BS2NetSwitchType : byte
	{
		NormalOpen = 0,
		NormalClosed = 1
	}

	/// <summary>
	/// 0xFF and 0xFE are reused as in the BS2NetEx enums. CardOnly and CardOrPin both resolve to
	/// OnlyCard (2).
	/// </summary>
	public enum BS2NetUserCardAuthMode : byte
	{
		Undefined = 0xFF,
		CannotUse = 0xFE,
		OnlyCard = 2,
		CardAndFingerprint = 3,
		CardAndPin = 4,
		FingerprintOrPinAfterCard = 5,
		CardAndFingerprintAndPin = 6,
		// Names the driver (041) uses for the same codes.
		Default = Undefined, CardOnly = OnlyCard, CardOrPin = OnlyCard, CardPlusPin = CardAndPin,
		CardPlusFingerprint = CardAndFingerprint, CardFingerprintPlusPin = CardAndFingerprintAndPin, CardFingerprintOrPin = FingerprintOrPinAfterCard,
	}

	/// <summary>
	/// Here 0 is a real mode, OnlyFingerprint. A byte left zero, such as in memory from
	/// BS2.AllocMemory, reads as OnlyFingerprint, not Undefined (0xFF).
	/// </summary>
	public enum BS2NetUserFingerAuthMode : byte
	{
		Undefined = 0xFF,
		CannotUse = 0xFE,
		OnlyFingerprint = 0,
		FingerprintAndPin = 1,
		// Names the driver (041) uses for the same codes.
		Default = Undefined, FingerprintOnly = OnlyFingerprint, FingerprintOrCard = OnlyFingerprint, FingerprintPlusPin = FingerprintAndPin,
	}

	/// <summary>
	/// Bit flags. All is 0xFF, so it also sets bits 3 to 6, which have no names.
	/// </summary>
	[Flags]
	public enum BS2NetUserFlag : byte
	{
		None = 0x00,
		Created = 0x01,
		Updates = 0x02,
		Deleted = 0x04,
		Disabled = 0x80,
		All = 0xFF,
	}

	/// <summary>
	/// IDPlusFingerprintPlusCredential and IDPlusFingerprintPlusPin both equal
	/// FingerprintAndPinAfterId (10).
	/// </summary>
	public enum BS2NetUserIdAuthMode : byte
	{
		Undefined = 0xFF,
		CannotUse = 0xFE,
		FingerPrintAfterId = 7,
		PinAfterId = 8,
		FingerprintOrPinAfterId = 9,
		FingerprintAndPinAfterId = 10,
		// Names the driver (041) uses for the same codes.
		Default = Undefined, CustomMode = Undefined, IDPlusFingerprint = FingerPrintAfterId, IDPlusFingerprintOrCredential = FingerprintOrPinAfterId,
		IDPlusFingerprintPlusCredential = FingerprintAndPinAfterId, IDPlusFingerprintPlusPin = FingerprintAndPinAfterId,
	}

	/// <summary>
	/// Default (0) doubles as Inherited. Levels 1 to 5 run from Lower to Higher, and Secure and
	/// Secure_Level2 alias Hight (4) and Higher (5).
	/// </summary>
	public enum BS2NetUserSecurityLevel : byte
	{
		Default = 0,
		Lower  = 1,
		Low    = 2,
		Normal = 3,
		Hight  = 4,
		Higher = 5,
		// Names the driver (041) uses for the same codes.
		Inherited = Default, Lowest = Lower, Secure = Hight, Secure_Level2 = Higher,
	}
	
	/// <summary>
	/// Bit flags for BS2_SetDebugFileLog's uint level argument. OperationAll (0xFF) covers Fatal
	/// through Info but not Trace, which is bit 8 (0x100). All is ~0, which becomes 0xFFFFFFFF when
	/// cast to uint.
	/// </summary>
	[Flags]
	public enum DebugLevel : int
	{
		Fatal			= (1 << 0),
		Error			= (1 << 1),
		Warn			= (1 << 2),
		Info			= (1 << 3),
		Trace			= (1 << 8),
		OperationAll	= 0xFF,
		All				= ~0
	}

	/// <summary>
	/// Module bits 0–7, one per name. All = ~0 also sets every unnamed bit above them.
	/// </summary>
	[Flags]
	public enum DebugModule : int
	{
		KeepAlive			= (1 << 0),
		SocketManager		= (1 << 1),
		SocketHandler		= (1 << 2),
		Device				= (1 << 3),
		DeviceManager		= (1 << 4),
		EventDispatcher		= (1 << 5),
		Api					= (1 << 6),
		Misc				= (1 << 7),
		All					= ~0
	}

	/// <summary>
	/// No explicit values, so Bandwidth10 is 0 and Bandwidth100 is 1. The BASE_BAND_* aliases reuse
	/// those values.
	/// </summary>
	public enum BaseBand : byte
	{
		Bandwidth10,	// 10 Mbps band width
		Bandwidth100, // 100 Mbps band width
		// Names the driver (041) uses for the same codes.
		BASE_BAND_10MB = Bandwidth10, BASE_BAND_100MB = Bandwidth100,
	}
}
