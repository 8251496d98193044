// The device SDK's native side as the wrapper reaches it: the BS2_* entry points of BS_SDK_V2 (here stubs/BS_SDK_V2's
// libBS_SDK_V2.so, a stand-in for the vendor's native library) and its structs, packed to 1 byte. An array of
// structs is a fixed byte buffer behind a pointer property, as these structs are only reached through pointers.
using System;
using System.Runtime.InteropServices;

namespace BS2Net
{
	/// <summary>
	/// P/Invoke entry points of the native SDK, plus a zeroing allocator for the packed structs
	/// below. Every struct parameter is a raw pointer, so callers supply memory themselves. That
	/// memory must stay at one address and stay alive for the whole call.
	/// </summary>
	internal static unsafe class BS2
	{
		/// <summary>
		/// DllImport resolves this bare name per platform, adding the usual prefix and extension
		/// (for example lib…so on Linux, .dll on Windows). One constant therefore serves each OS.
		/// </summary>
		private const string Lib = "BS_SDK_V2";

		/// <summary>
		/// Returns size bytes of unmanaged memory, all set to zero. It suits structs too large for
		/// the stack, such as BS2FaceEx (56,776 bytes). Release the result only with FreeMemory.
		/// </summary>
		internal static void* AllocMemory(uint size)
		{
			// Converting through long picks the 64-bit IntPtr conversion, so in a 64-bit process a
			// uint above int.MaxValue keeps its value.
			IntPtr p = Marshal.AllocHGlobal((IntPtr)(long)size);
			// AllocHGlobal leaves the contents undefined. This loop clears every byte, so reserved
			// fields, counts and embedded pointers start at 0 and null. A size of 0 runs no
			// iterations.
			for (uint i = 0; i < size; i++) ((byte*)p)[i] = 0;
			return p.ToPointer();
		}

		/// <summary>
		/// Frees through FreeHGlobal, so the pointer must come from AllocMemory.
		/// </summary>
		internal static void FreeMemory(void* p) { Marshal.FreeHGlobal((IntPtr)p); }

		/// <summary>
		/// The context pointer returned here is the first argument of most entry points below, and
		/// BS2_ReleaseContext takes that same pointer back.
		/// </summary>
		[DllImport(Lib)] internal static extern void* BS2_AllocateContext();
		[DllImport(Lib)] internal static extern int BS2_Initialize(void* context);
		[DllImport(Lib)] internal static extern void BS2_ReleaseContext(void* context);
		/// <summary>
		/// level and module are uint, so DebugLevel and DebugModule values are cast, and their All
		/// (~0) becomes 0xFFFFFFFF. logPath is a C char pointer into bytes the caller owns.
		/// </summary>
		[DllImport(Lib)] internal static extern int BS2_SetDebugFileLog(uint level, uint module, sbyte* logPath);
		[DllImport(Lib)] internal static extern int BS2_SetKeepAliveTimeout(void* context, int ms);
		/// <summary>
		/// Each delegate is marshaled to a native function pointer, but the runtime keeps the
		/// delegate reachable only for this call. Any callback the native side keeps must also be
		/// held in a managed field; otherwise a collected delegate's thunk gets invoked later.
		/// </summary>
		[DllImport(Lib)] internal static extern int BS2_SetDeviceEventListener(void* context, OnDeviceEventDelegate found, OnDeviceEventDelegate accepted, OnDeviceEventDelegate connected, OnDeviceEventDelegate disconnected);
		[DllImport(Lib)] internal static extern int BS2_ConnectDeviceViaIP(void* context, sbyte* address, ushort port, uint* deviceId);
		[DllImport(Lib)] internal static extern int BS2_DisconnectDevice(void* context, uint deviceId);
		[DllImport(Lib)] internal static extern int BS2_StartMonitoringLog(void* context, uint deviceId, OnLogReceivedDelegate cb);
		/// <summary>
		/// The Ex callback also receives a temperature argument, matching OnLogReceivedExDelegate.
		/// </summary>
		[DllImport(Lib)] internal static extern int BS2_StartMonitoringLogEx(void* context, uint deviceId, OnLogReceivedExDelegate cb);
		[DllImport(Lib)] internal static extern int BS2_StopMonitoringLog(void* context, uint deviceId);
		/// <summary>
		/// The ** parameter receives a pointer to an array allocated on the native side, and numLog
		/// receives its element count; the caller does not size a buffer. The other ** plus count
		/// calls below follow the same shape.
		/// </summary>
		[DllImport(Lib)] internal static extern int BS2_GetLogSmallBlobEx(void* context, uint deviceId, ushort eventMask, uint eventId, uint amount, BS2EventSmallBlobEx** logs, uint* numLog);
		[DllImport(Lib)] internal static extern int BS2_ClearLog(void* context, uint deviceId);
		[DllImport(Lib)] internal static extern void BS2_ReleaseObject(void* obj);
		[DllImport(Lib)] internal static extern int BS2_SetDeviceTime(void* context, uint deviceId, uint time);
		/// <summary>
		/// Both info structs are opaque fixed-size blocks here. The caller only needs 44 and 8
		/// bytes of storage, because no fields are declared to read.
		/// </summary>
		[DllImport(Lib)] internal static extern int BS2_GetDeviceInfoEx(void* context, uint deviceId, BS2SimpleDeviceInfo* info, BS2SimpleDeviceInfoEx* infoEx);
		[DllImport(Lib)] internal static extern int BS2_GetWiegandDevices(void* context, uint deviceId, uint** ids, uint* count);
		[DllImport(Lib)] internal static extern int BS2_GetSlaveDevice(void* context, uint deviceId, BS2Rs485SlaveDevice** slaves, uint* count);
		[DllImport(Lib)] internal static extern int BS2_GetAllDoor(void* context, uint deviceId, BS2Door** doors, uint* count);
		[DllImport(Lib)] internal static extern int BS2_GetAllDoorStatus(void* context, uint deviceId, BS2DoorStatus** status, uint* count);
		[DllImport(Lib)] internal static extern int BS2_RemoveAllHolidayGroup(void* context, uint deviceId);
		/// <summary>
		/// The Set calls read count packed structs placed back to back. With Pack = 1, the stride
		/// is the exact struct size, for example 1,176 bytes per BS2HolidayGroup.
		/// </summary>
		[DllImport(Lib)] internal static extern int BS2_SetHolidayGroup(void* context, uint deviceId, BS2HolidayGroup* groups, uint count);
		[DllImport(Lib)] internal static extern int BS2_SetAccessSchedule(void* context, uint deviceId, BS2Schedule* schedules, uint count);
		[DllImport(Lib)] internal static extern int BS2_RemoveAccessSchedule(void* context, uint deviceId, uint* ids, uint count);
		[DllImport(Lib)] internal static extern int BS2_RemoveAllAccessSchedule(void* context, uint deviceId);
		[DllImport(Lib)] internal static extern int BS2_SetAccessLevel(void* context, uint deviceId, BS2AccessLevel* levels, uint count);
		[DllImport(Lib)] internal static extern int BS2_RemoveAccessLevel(void* context, uint deviceId, uint* ids, uint count);
		[DllImport(Lib)] internal static extern int BS2_RemoveAllAccessLevel(void* context, uint deviceId);
		[DllImport(Lib)] internal static extern int BS2_SetAccessGroup(void* context, uint deviceId, BS2AccessGroup* groups, uint count);
		[DllImport(Lib)] internal static extern int BS2_RemoveAccessGroup(void* context, uint deviceId, uint* ids, uint count);
		[DllImport(Lib)] internal static extern int BS2_RemoveAllAccessGroup(void* context, uint deviceId);
		/// <summary>
		/// overwrite is passed as a raw byte rather than a marshaled bool. The two enrol calls take
		/// different blob types, whose layouts are not interchangeable.
		/// </summary>
		[DllImport(Lib)] internal static extern int BS2_EnrolUserEx(void* context, uint deviceId, BS2UserBlobEx* users, uint count, byte overwrite);
		[DllImport(Lib)] internal static extern int BS2_EnrolUserFaceEx(void* context, uint deviceId, BS2UserFaceExBlob* users, uint count, byte overwrite);
		[DllImport(Lib)] internal static extern int BS2_RemoveUser(void* context, uint deviceId, sbyte* uids, uint count);
		[DllImport(Lib)] internal static extern int BS2_RemoveAllUser(void* context, uint deviceId);
		/// <summary>
		/// The four door calls share one shape: a flag byte plus count door ids read from doorIds.
		/// </summary>
		[DllImport(Lib)] internal static extern int BS2_SetDoorAlarm(void* context, uint deviceId, byte flag, uint* doorIds, uint count);
		[DllImport(Lib)] internal static extern int BS2_LockDoor(void* context, uint deviceId, byte flag, uint* doorIds, uint count);
		[DllImport(Lib)] internal static extern int BS2_UnlockDoor(void* context, uint deviceId, byte flag, uint* doorIds, uint count);
		[DllImport(Lib)] internal static extern int BS2_ReleaseDoor(void* context, uint deviceId, byte flag, uint* doorIds, uint count);
		[DllImport(Lib)] internal static extern int BS2_SetAuthOperatorLevelEx(void* context, uint deviceId, BS2Operator* ops, uint count);
		[DllImport(Lib)] internal static extern int BS2_RemoveAllAuthOperatorLevelEx(void* context, uint deviceId);
		[DllImport(Lib)] internal static extern int BS2_GetAuthConfig(void* context, uint deviceId, BS2AuthConfig* config);
		[DllImport(Lib)] internal static extern int BS2_SetAuthConfig(void* context, uint deviceId, BS2AuthConfig* config);
		[DllImport(Lib)] internal static extern int BS2_SetScheduledLockUnlockZone(void* context, uint deviceId, BS2ScheduledLockUnlockZone* zones, uint count);
		[DllImport(Lib)] internal static extern int BS2_RemoveAllScheduledLockUnlockZone(void* context, uint deviceId);
		[DllImport(Lib)] internal static extern int BS2_ScanCard(void* context, uint deviceId, BS2Card* card);
		[DllImport(Lib)] internal static extern int BS2_ScanFingerprintEx(void* context, uint deviceId, BS2Fingerprint* finger, uint templateIndex, uint quality, byte templateFormat, uint* outQuality);
		[DllImport(Lib)] internal static extern int BS2_GetLastFingerprintImage(void* context, uint deviceId, byte** image, uint* width, uint* height);
		[DllImport(Lib)] internal static extern int BS2_VerifyFingerprint(void* context, uint deviceId, BS2Fingerprint* finger);
		/// <summary>
		/// BS2Face is 32,952 bytes and BS2FaceEx is 56,776, so storage from AllocMemory suits these
		/// calls better than the stack.
		/// </summary>
		[DllImport(Lib)] internal static extern int BS2_ScanFace(void* context, uint deviceId, BS2Face* face, byte threshold);
		[DllImport(Lib)] internal static extern int BS2_ScanFaceEx(void* context, uint deviceId, BS2FaceEx* face, byte threshold);
		[DllImport(Lib)] internal static extern int BS2_GetNormalizedImageFaceEx(void* context, uint deviceId, byte* image, uint imageLen, byte* normalized, uint* normalizedLen);
		/// <summary>
		/// isWarped is a byte flag. The result fills one 556-byte BS2TemplateEx.
		/// </summary>
		[DllImport(Lib)] internal static extern int BS2_ExtractTemplateFaceEx(void* context, uint deviceId, byte* image, uint imageLen, byte isWarped, BS2TemplateEx* template);
		[DllImport(Lib)] internal static extern int BS2_MakePinCode(void* context, sbyte* plaintext, byte* ciphertext);
		/// <summary>
		/// Takes no context or device id; the result goes into the BS2CSNCard the caller provides.
		/// </summary>
		[DllImport(Lib)] internal static extern int BS2_WriteQRCode(sbyte* qrText, BS2CSNCard* card);
	}

	/// <summary>
	/// Declares no members, so values are stored by cast. The type keeps BS2LiftAction.type one
	/// byte wide.
	/// </summary>
	internal enum BS2LiftActionType : byte { }

	/// <summary>
	/// 12 bytes: time, deviceId, subCode, mainCode and 2 reserved. Inside BS2EventBlob it occupies
	/// offsets 6–17, so the union after it starts at 18.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)] internal unsafe struct BS2EventExtInfo { public uint time; public uint deviceId; public byte subCode; public byte mainCode; fixed byte reserved[2]; }
	/// <summary>
	/// 16 bytes (4 + 2 + 1 + 9), half of BS2EventBlob's 32-byte union. value is signed, as in
	/// BS2NetPortValue, where -1 means Unknown.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)] internal unsafe struct BS2EventExtIoDevice { public uint ioDeviceId; public ushort port; public sbyte value; fixed byte reserved[9]; }

	/// <summary>
	/// Explicit offsets lay several views over one 48-byte record. Bytes 12–43 can be read as raw
	/// data, as a 32-char user id, or as the I/O triple (ioDeviceId at 12, port at 16, value at
	/// 18). Writing through one view overwrites the others.
	/// </summary>
	[StructLayout(LayoutKind.Explicit, Size = 48)]
	public unsafe struct BS2Event
	{
		[FieldOffset(0)] public uint id;
		[FieldOffset(4)] public uint dateTime;
		[FieldOffset(8)] public uint deviceID;
		[FieldOffset(12)] public fixed byte data[32];
		[FieldOffset(12)] public fixed sbyte userId[32];
		[FieldOffset(12)] public uint ioDeviceId;
		[FieldOffset(16)] public ushort port;
		[FieldOffset(18)] public sbyte value;
		/// <summary>
		/// code spans bytes 44–45. On a little-endian host its low byte is subCode and its high
		/// byte is mainCode; for example, mainCode 0x10 with subCode 0x02 reads as code 0x1002.
		/// </summary>
		[FieldOffset(44)] public ushort code;
		[FieldOffset(44)] public byte subCode;
		[FieldOffset(45)] public byte mainCode;
		[FieldOffset(46)] public byte param;
		[FieldOffset(47)] public byte image;
	}

	/// <summary>
	/// Packed offsets: mask 0–1, id 2–5, info 6–17, a 32-byte union at 18–49, tnaKey at 50 and
	/// jobCode at 51–54. jobCode is therefore unaligned and is read byte-exact through the pointer.
	/// </summary>
	[StructLayout(LayoutKind.Explicit, Pack = 1)]
	internal unsafe struct BS2EventBlob
	{
		[FieldOffset(0)] public ushort mask;
		[FieldOffset(2)] public uint id;
		[FieldOffset(6)] public BS2EventExtInfo info;
		[FieldOffset(18)] public fixed sbyte userId[32];
		[FieldOffset(18)] public fixed byte cardId[32];
		[FieldOffset(18)] public uint doorId;
		[FieldOffset(18)] public uint zoneId;
		[FieldOffset(18)] public BS2EventExtIoDevice ioDevice;
		[FieldOffset(50)] public byte tnaKey;
		[FieldOffset(51)] public uint jobCode;
	}

	/// <summary>
	/// Sequential with Pack = 1, so imageObj starts at offset 57. Its width follows the process (4
	/// bytes in 32-bit, 8 in 64-bit), which shifts the offsets of reserved and temperature.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	internal unsafe struct BS2EventSmallBlobEx
	{
		public ushort eventMask; public uint id; public BS2EventExtInfo info;
		public fixed byte data[32];
		public byte tnaKey; public uint jobCode; public ushort imageSize; public byte* imageObj; public byte reserved; public uint temperature;
	}

	/// <summary>
	/// Opaque blocks: only Size is declared, reserving 44 and 8 bytes for the native side to write.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1, Size = 44)] internal struct BS2SimpleDeviceInfo { }
	[StructLayout(LayoutKind.Sequential, Pack = 1, Size = 8)] internal struct BS2SimpleDeviceInfoEx { }
	/// <summary>
	/// 8 bytes per entry of the array that BS2_GetSlaveDevice returns.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)] internal struct BS2Rs485SlaveDevice { public uint deviceID; public ushort deviceType; public byte enableOSDP; public byte connected; }

	/// <summary>
	/// 34 bytes: a type byte and a size byte, followed by a 32-byte data buffer.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)] internal unsafe struct BS2CSNCard { public byte type; public byte size; public fixed byte data[32]; }
	[StructLayout(LayoutKind.Sequential, Pack = 1)] internal struct BS2Card { public byte isSmartCard; public BS2CSNCard csnCard; }
	/// <summary>
	/// 772 bytes: index, flag, 2 reserved bytes, then 768 data bytes sized as two 384-byte blocks.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)] internal unsafe struct BS2Fingerprint { public byte index; public byte flag; fixed byte reserved[2]; public fixed byte data[2 * 384]; }
	/// <summary>
	/// 32,952 bytes: an 8-byte header, a 16,384-byte image buffer, and 30 blocks of 552 bytes each,
	/// the same length as BS2TemplateEx.data. imageLen is a ushort, which can hold up to 65,535.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)] internal unsafe struct BS2Face { public byte faceIndex; public byte numOfTemplate; public byte flag; byte reserved; public ushort imageLen; fixed byte reserved2[2]; public fixed byte imageData[16384]; public fixed byte templateData[30 * 552]; }
	/// <summary>
	/// 556 bytes, which is the stride BS2FaceEx.templateEx steps by.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)] internal unsafe struct BS2TemplateEx { public fixed byte data[552]; public byte isIR; public fixed byte reserved[3]; }

	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	internal unsafe struct BS2FaceEx
	{
		/// <summary>
		/// The 16-byte header uses a 32-bit imageLen because imageData is 40,960 bytes, too large
		/// for a ushort.
		/// </summary>
		public byte faceIndex; public byte numOfTemplate; public byte flag; byte reserved; public uint imageLen; public ushort irImageLen; fixed byte reserved2[6];
		public fixed byte imageData[40960]; public fixed byte irImageData[10240]; fixed byte _templateEx[10 * 556];
		/// <summary>
		/// Returns the address of the fixed buffer inside this struct, viewed as BS2TemplateEx.
		/// Indexes step 556 bytes, so valid indexes are 0–9 (10 × 556 = 5,560). The pointer is
		/// valid only while this struct stays at one address, such as in AllocMemory memory, on the
		/// stack, or while pinned. The same rule holds for every pointer property below.
		/// </summary>
		public BS2TemplateEx* templateEx { get { fixed (byte* p = _templateEx) return (BS2TemplateEx*)p; } }
	}

	/// <summary>
	/// 48 bytes. The num* counts are stored only here; both user blobs expose them through
	/// read-only properties.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)] internal unsafe struct BS2User { public fixed sbyte userID[32]; public byte formatVersion; public byte flag; public ushort version; public byte numCards; public byte numFingers; public byte numFaces; byte reserved; public uint authGroupID; public uint faceChecksum; }
	/// <summary>
	/// 12 bytes: two uint times and four one-byte mode and level codes. These match the widths of
	/// the BS2NetUser*AuthMode and BS2NetUserSecurityLevel enums.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)] internal struct BS2UserSetting { public uint startTime; public uint endTime; public byte fingerAuthMode; public byte cardAuthMode; public byte idAuthMode; public byte securityLevel; }
	/// <summary>
	/// A 4-byte int size followed by a fixed 16,384-byte buffer, 16,388 bytes in all.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)] internal unsafe struct BS2UserPhoto { public int size; public fixed byte data[16384]; }
	/// <summary>
	/// 836 bytes: numJobs, 3 reserved bytes, 16 uint codes, and 16 labels of 48 chars each.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)] internal unsafe struct BS2Job { public byte numJobs; fixed byte reserved[3]; public fixed uint code[16]; public fixed sbyte label[16 * 48]; }

	/// <summary>
	/// Here photo is inline (16,388 bytes). cardObjs, fingerObjs and faceObjs point to storage
	/// outside the struct, which must stay valid while BS2_EnrolUserEx runs.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	internal unsafe struct BS2UserBlobEx
	{
		public BS2User user; public BS2UserSetting setting; public fixed sbyte name[192]; public BS2UserPhoto photo; public fixed byte pin[32];
		public BS2CSNCard* cardObjs; public BS2Fingerprint* fingerObjs; public BS2Face* faceObjs;
		public BS2Job job; public fixed sbyte phrase[128]; public fixed uint accessGroupId[16];
		/// <summary>
		/// Computed from user, these properties take no space in the layout. Change the counts
		/// through user.numCards, user.numFingers and user.numFaces.
		/// </summary>
		public byte numCard => user.numCards;
		public byte numFingerprint => user.numFingers;
		public byte numFace => user.numFaces;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	internal unsafe struct BS2UserFaceExBlob
	{
		/// <summary>
		/// Unlike BS2UserBlobEx, photo here is a pointer and the credential pointers are IntPtr.
		/// settingEx and faceExObjs also follow accessGroupId, so the two blobs cannot stand in for
		/// each other.
		/// </summary>
		public BS2User user; public BS2UserSetting setting; public fixed sbyte name[192]; public BS2UserPhoto* photo; public fixed byte pin[32];
		public IntPtr cardObjs; public IntPtr fingerObjs; public IntPtr faceObjs;
		public BS2Job job; public fixed sbyte phrase[128]; public fixed uint accessGroupId[16];
		public BS2NetEx.BS2UserSettingEx settingEx; public IntPtr faceExObjs;
		public byte numCard => user.numCards;
		public byte numFingerprint => user.numFingers;
		public byte numFace => user.numFaces;
	}

	/// <summary>
	/// 4 bytes: signed 16-bit start and end values.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)] internal struct BS2TimePeriod { public short startTime; public short endTime; }

	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	internal unsafe struct BS2DaySchedule
	{
		/// <summary>
		/// 24 bytes: a count, 3 reserved bytes, and room for five 4-byte BS2TimePeriod entries, so
		/// periods accepts indexes 0–4.
		/// </summary>
		public byte numPeriods; fixed byte reserved[3]; fixed byte _periods[5 * 4];
		public BS2TimePeriod* periods { get { fixed (byte* p = _periods) return (BS2TimePeriod*)p; } }
	}

	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	internal unsafe struct BS2DailySchedule
	{
		/// <summary>
		/// 2,160 bytes of storage holds 90 BS2DaySchedule records of 24 bytes each, so schedule
		/// accepts indexes 0–89.
		/// </summary>
		public uint startDate; public byte numDays; fixed byte reserved[3]; fixed byte _schedule[90 * 24];
		public BS2DaySchedule* schedule { get { fixed (byte* p = _schedule) return (BS2DaySchedule*)p; } }
	}

	/// <summary>
	/// Size 168 equals seven 24-byte BS2DaySchedule records. No fields are declared.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1, Size = 7 * 24)] internal struct BS2WeeklySchedule { }
	[StructLayout(LayoutKind.Sequential, Pack = 1)] internal struct BS2HolidaySchedule { public uint id; public BS2DaySchedule schedule; }
	/// <summary>
	/// An opaque 2,432-byte block. BS2_SetAccessSchedule reads count of them back to back.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1, Size = 2432)] internal struct BS2Schedule { }
	/// <summary>
	/// 8 bytes each, so 128 of them fill BS2HolidayGroup's 1,024-byte buffer.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)] internal struct BS2Holiday { public uint date; public byte recurrence; byte r0, r1, r2; }

	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	internal unsafe struct BS2HolidayGroup
	{
		/// <summary>
		/// 4 + 144 + 1 + 3 + 1,024 = 1,176 bytes. holidays accepts indexes 0–127.
		/// </summary>
		public uint id; public fixed sbyte name[144]; public byte numHolidays; fixed byte reserved[3]; fixed byte _holidays[128 * 8];
		public BS2Holiday* holidays { get { fixed (byte* p = _holidays) return (BS2Holiday*)p; } }
	}

	[StructLayout(LayoutKind.Sequential, Pack = 1)] internal struct BS2DoorSchedule { public uint doorId; public uint scheduleId; }

	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	internal unsafe struct BS2AccessLevel
	{
		/// <summary>
		/// Same 1,176-byte shape as BS2HolidayGroup. doorSchedules addresses 128 door/schedule
		/// pairs of 8 bytes each.
		/// </summary>
		public uint id; public fixed sbyte name[144]; public byte numDoorSchedules; fixed byte reserved[3]; fixed byte _doorSchedules[128 * 8];
		public BS2DoorSchedule* doorSchedules { get { fixed (byte* p = _doorSchedules) return (BS2DoorSchedule*)p; } }
	}

	/// <summary>
	/// accessLevels is a plain fixed uint array of 128 entries, so it needs no pointer property.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)] internal unsafe struct BS2AccessGroup { public uint id; public fixed sbyte name[144]; public byte numAccessLevels; fixed byte reserved[3]; public fixed uint accessLevels[128]; }
	[StructLayout(LayoutKind.Sequential, Pack = 1, Size = 620)] internal struct BS2ScheduledLockUnlockZone { }
	/// <summary>
	/// 36 bytes; ten of them fill BS2AuthConfig's 360-byte operator buffer. level has the width of
	/// BS2NetOperatorLevel.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)] internal unsafe struct BS2Operator { public fixed sbyte userID[32]; public byte level; fixed byte reserved[3]; }

	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	internal unsafe struct BS2AuthConfig
	{
		/// <summary>
		/// Layout: 44 bytes of schedule ids, ten one-byte settings, 2 reserved bytes, then ten
		/// 36-byte operators, 416 bytes in total. operators accepts indexes 0–9.
		/// </summary>
		public fixed uint authSchedule[11];
		public byte useGlobalAPB, globalAPBFailAction, useGroupMatching, usePrivateAuth, faceDetectionLevel, useServerMatching, useFullAccess, matchTimeout, authTimeout, numOperators;
		fixed byte reserved[2]; fixed byte _operators[10 * 36];
		public BS2Operator* operators { get { fixed (byte* p = _operators) return (BS2Operator*)p; } }
	}

	/// <summary>
	/// 12 bytes: a uint id followed by four ushort timings.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)] internal struct BS2Signal { public uint signalId; public ushort count; public ushort onDuration; public ushort offDuration; public ushort delay; }
	/// <summary>
	/// 16 bytes: the index, 3 padding bytes, then the 12-byte BS2Signal.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)] internal struct BS2RelayAction { public byte relayIndex; byte r0, r1, r2; public BS2Signal signal; }
	[StructLayout(LayoutKind.Sequential, Pack = 1)] internal struct BS2OutputPortAction { public byte portIndex; byte r0, r1, r2; public BS2Signal signal; }
	[StructLayout(LayoutKind.Sequential, Pack = 1)] internal struct BS2DisplayAction { public byte duration; byte r0, r1, r2; public uint displayId; public uint resourceId; }
	[StructLayout(LayoutKind.Sequential, Pack = 1)] internal struct BS2SoundAction { public byte count; byte r0; public ushort soundIndex; public ushort delay; }
	[StructLayout(LayoutKind.Sequential, Pack = 1)] internal struct BS2LedSignal { public byte color; byte r0; public ushort duration; public ushort delay; }
	/// <summary>
	/// Read through a pointer, bool is one byte, which makes this struct 6 bytes. The 18-byte
	/// buffer in BS2BuzzerAction assumes that 6-byte layout for its three entries.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)] internal struct BS2BuzzerSignal { public byte tone; public bool fadeout; public ushort duration; public ushort delay; }
	/// <summary>
	/// 5 bytes: liftId plus a one-byte type.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)] internal struct BS2LiftAction { public uint liftId; public BS2LiftActionType type; }

	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	internal unsafe struct BS2LedAction
	{
		/// <summary>
		/// 22 bytes: count, 2 reserved bytes, and three 6-byte BS2LedSignal entries, so signal
		/// accepts indexes 0–2.
		/// </summary>
		public ushort count; ushort r0; fixed byte _signal[3 * 6];
		public BS2LedSignal* signal { get { fixed (byte* p = _signal) return (BS2LedSignal*)p; } }
	}

	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	internal unsafe struct BS2BuzzerAction
	{
		public ushort count; ushort r0; fixed byte _signal[3 * 6];
		public BS2BuzzerSignal* signal { get { fixed (byte* p = _signal) return (BS2BuzzerSignal*)p; } }
	}

	/// <summary>
	/// Every member starts at offset 0. The largest members, BS2LedAction and BS2BuzzerAction, are
	/// 22 bytes, and Size pads the union to 24. The union itself records no kind, and writing one
	/// member overwrites the others.
	/// </summary>
	[StructLayout(LayoutKind.Explicit, Size = 24)]
	internal struct BS2ActionUnion
	{
		[FieldOffset(0)] public BS2RelayAction relay;
		[FieldOffset(0)] public BS2OutputPortAction output;
		[FieldOffset(0)] public BS2DisplayAction display;
		[FieldOffset(0)] public BS2SoundAction sound;
		[FieldOffset(0)] public BS2LedAction led;
		[FieldOffset(0)] public BS2BuzzerAction buzzer;
		[FieldOffset(0)] public BS2LiftAction lift;
	}

	/// <summary>
	/// 32 bytes: an 8-byte header plus the 24-byte union. This is the stride of the five-action
	/// alarm buffers in BS2AntiPassbackZone and BS2Door.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)] internal struct BS2Action { public uint deviceID; public byte type; public byte stopFlag; public ushort delay; public BS2ActionUnion action; }
	/// <summary>
	/// 8 bytes, so 64 of them fill the 512-byte readers buffer.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)] internal struct BS2ApbMember { public uint deviceID; public byte type; byte r0, r1, r2; }

	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	internal unsafe struct BS2AntiPassbackZone
	{
		/// <summary>
		/// 160-byte header, then alarm (5 × 32 = 160 bytes), readers (64 × 8 = 512 bytes) and 16
		/// bypass group ids, 896 bytes in all.
		/// </summary>
		public uint zoneID; public fixed sbyte name[144]; public byte type, numReaders, numBypassGroups, disabled, alarmed; fixed byte reserved[3]; public uint resetDuration;
		fixed byte _alarm[5 * 32]; fixed byte _readers[64 * 8]; public fixed uint bypassGroupIDs[16];
		/// <summary>
		/// alarm accepts indexes 0–4 and readers accepts indexes 0–63.
		/// </summary>
		public BS2Action* alarm { get { fixed (byte* p = _alarm) return (BS2Action*)p; } }
		public BS2ApbMember* readers { get { fixed (byte* p = _readers) return (BS2ApbMember*)p; } }
	}

	/// <summary>
	/// Relay, sensor and button are 8 bytes each. switchType has the byte width of
	/// BS2NetSwitchType.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)] internal struct BS2DoorRelay { public uint deviceID; public byte port; byte r0, r1, r2; }
	[StructLayout(LayoutKind.Sequential, Pack = 1)] internal struct BS2DoorSensor { public uint deviceID; public byte port; public byte switchType; byte r0, r1; }
	[StructLayout(LayoutKind.Sequential, Pack = 1)] internal struct BS2ExitButton { public uint deviceID; public byte port; public byte switchType; byte r0, r1; }

	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	internal unsafe struct BS2Door
	{
		/// <summary>
		/// Embeds two 160-byte alarm buffers and a whole 896-byte BS2AntiPassbackZone. Index the
		/// array from BS2_GetAllDoor through BS2Door*, so each step uses sizeof(BS2Door).
		/// </summary>
		public uint doorID; public fixed sbyte name[144]; public uint entryDeviceID; public uint exitDeviceID;
		public BS2DoorRelay relay; public BS2DoorSensor sensor; public BS2ExitButton button;
		public uint autoLockTimeout; public uint heldOpenTimeout; public byte instantLock, unlockFlags, lockFlags, unconditionalLock;
		fixed byte _forcedOpenAlarm[5 * 32]; fixed byte _heldOpenAlarm[5 * 32];
		/// <summary>
		/// r0 and r1–r3 are padding that keep dualAuthTimeout and dualAuthApprovalGroupID at their
		/// packed offsets.
		/// </summary>
		public uint dualAuthScheduleID; public byte dualAuthDevice, dualAuthApprovalType; ushort r0; public uint dualAuthTimeout; public byte numDualAuthApprovalGroups; byte r1, r2, r3;
		public fixed uint dualAuthApprovalGroupID[16]; public BS2AntiPassbackZone apbZone;
		public BS2Action* forcedOpenAlarm { get { fixed (byte* p = _forcedOpenAlarm) return (BS2Action*)p; } }
		public BS2Action* heldOpenAlarm { get { fixed (byte* p = _heldOpenAlarm) return (BS2Action*)p; } }
	}

	/// <summary>
	/// 16 bytes: id, six state bytes, 2 padding bytes, then lastOpenTime.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)] internal struct BS2DoorStatus { public uint id; public byte opened, unlocked, heldOpened, unlockFlags, lockFlags, alarmFlags; ushort r0; public uint lastOpenTime; }
}

namespace BS2NetEx
{
	[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1)]
	internal unsafe struct BS2UserSettingEx { public byte faceAuthMode; public byte fingerAuthMode; public byte cardAuthMode; public byte idAuthMode; fixed byte reserved[28]; }
}
