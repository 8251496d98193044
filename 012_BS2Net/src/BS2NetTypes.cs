/*
 * Mirrors the device SDK's native records as managed classes and moves data between them in both
 * directions. Each class with From... and To... methods takes a raw pointer to a native struct and
 * a managed object that already exists, and fills one from the other field by field. Nothing here
 * allocates native memory, so the caller owns both sides and must keep the pointer valid for the
 * call. Fixed-size native buffers are walked by pointer offset, such as the t-th template at data
 * + t * size. Nested records go through the nested class's own method, called on the field's
 * address. The enums name the byte and word codes these records carry.
 */
using System;
using System.Collections.Generic;

namespace BS2Net
{
	/// <summary>List the wrapper takes and returns (collection initializer, copy from a sequence).</summary>
	public class BS2NetList<T> : List<T>
	{
		public BS2NetList() { }
		/// <summary>
		/// Takes the sequence's items in order through the List&lt;T&gt; base constructor, so later
		/// changes to the sequence do not reach this list.
		/// </summary>
		public BS2NetList(IEnumerable<T> items) : base(items) { }
	}

	/// <summary>
	/// Bit flags that combine: a door that is both scheduled and operator-held is 0x01 | 0x04 =
	/// 0x05, and None (0) means no bit is set.
	/// </summary>
	[Flags] public enum BS2NetDoorFlag : byte { None = 0, Scheduled = 0x01, Emergency = 0x02, Operator = 0x04 }
	/// <summary>
	/// Alarm bits combine the same way, so ForcedOpen together with APB gives 0x05.
	/// </summary>
	[Flags] public enum BS2NetDoorAlarmFlag : byte { None = 0, ForcedOpen = 0x01, HeldOpen = 0x02, APB = 0x04 }

	/// <summary>
	/// Tells which parts of a log record are present, with bits ORed together: a record with user
	/// and card ids carries 0x0002 | 0x0004 = 0x0006. All sets every bit of the 16-bit word,
	/// including bits that no member names.
	/// </summary>
	[Flags]
	public enum BS2NetEventMask : ushort
	{
		None = 0, EventInfo = 0x0001, UserId = 0x0002, CardId = 0x0004, DoorId = 0x0008, ZoneId = 0x0010, IoDevice = 0x0020,
		TnaKey = 0x0040, JobCode = 0x0080, Image = 0x0100, LogWithTemperature = 0x0200, All = 0xFFFF
	}

	/// <summary>High byte of an event code, grouped in ranges: authentication 0x1x, user 0x2x, device 0x3x-0x4x,
	/// door 0x5x, zone 0x6x, lift 0x7x-0x8x, intrusion 0x9x, interlock 0xAx, others 0xBx, relay 0xCx.</summary>
	public enum BS2NetEventMainCode : byte
	{
		/// <summary>
		/// A member without a value takes the previous value plus one, so each block counts up from
		/// its explicit start. USER_RELOADED lands at 0x2B and DEV_TAMPER_ON at 0x40, which is why
		/// the device block runs on into 0x4x.
		/// </summary>
		INVALID_EVENT_ID = 0,
		/// <summary>
		/// The sixteen authentication codes fill 0x10 to 0x1F exactly, ending with
		/// UNMASKED_FACE_DETECTED.
		/// </summary>
		VERIFY_SUCCESS = 0x10, VERIFY_FAIL, VERIFY_DURESS, IDENTIFY_SUCCESS, IDENTIFY_FAIL, IDENTIFY_DURESS, DUAL_AUTH_SUCCESS, DUAL_AUTH_FAIL,
		AUTH_FAILED, ACCESS_GRANTED, ACCESS_DENIED, FAKE_FINGER_DETECTED, BY_PASS_SUCCESS, BY_PASS_FAIL, ABNORMAL_TEMP_DETECTED, UNMASKED_FACE_DETECTED,
		USER_ENROLL_SUCCESS = 0x20, USER_ENROLL_FAIL, USER_UPDATE_SUCCESS, USER_UPDATE_FAIL, USER_DELETE_SUCCESS, USER_DELETE_FAIL,
		USER_DELETE_ALL_SUCCESS, USER_ISSUE_AOC_SUCCESS, USER_DUPLICATE_CRED, USER_UPDATE_PART_SUCCESS, USER_UPDATE_PART_FAIL, USER_RELOADED,
		DEV_SYSTEM_RESET = 0x30, DEV_SYSTEM_STARTED, DEV_TIME_SET, DEV_ETH_LINK_UP, DEV_ETH_LINK_DOWN, DEV_DHCP_SUCCESS, DEV_ADMIN_MENU,
		DEV_UI_LOCK, DEV_UI_UNLOCK, DEV_COMM_LOCK, DEV_COMM_UNLOCK, DEV_TCP_CONNECTED, DEV_TCP_DISCONNECTED, DEV_RS485_CONNECTED,
		DEV_RS485_DISCONNECTED, DEV_INPUT_DETECTED, DEV_TAMPER_ON, DEV_TAMPER_OFF, DEV_EVENT_LOG_CLEARED, DEV_FIRMWARE_UPGRADED,
		DEV_RESOURCE_UPGRADED, DEV_CONFIG_RESET, DEV_ZONE_ENTR_LIM_VIOLATION, DEV_ZONE_ENTR_LIM_ALARM, DEV_ZONE_ENTR_LIM_ALARM_CLEAR,
		DEV_SUP_INPUT_SHORT, DEV_SUP_INPUT_OPEN, DEV_AC_FAIL, DEV_AC_SUCCESS, EXIT_BUTTON, DEV_USR_SYNC_TO_SRV_FAIL,
		DOOR_UNLOCKED = 0x50, DOOR_LOCKED, DOOR_OPENED, DOOR_CLOSED, DOOR_FORCED_OPEN, DOOR_HELD_OPEN, DOOR_FORCED_OPEN_ALARM,
		DOOR_FORCED_OPEN_ALARM_CLEAR, DOOR_HELD_OPEN_ALARM, DOOR_HELD_OPEN_ALARM_CLEAR, DOOR_APB_ALARM, DOOR_APB_ALARM_CLEAR, DOOR_RELEASE,
		DOOR_LOCK, DOOR_UNLOCK,
		ZONE_APB_VIOLATION = 0x60, ZONE_APB_ALARM, ZONE_APB_ALARM_CLEAR, ZONE_TIMED_APB_VIOLATION, ZONE_TIMED_APB_ALARM,
		ZONE_TIMED_APB_ALARM_CLEAR, ZONE_FIRE_ALARM_INPUT, ZONE_FIRE_ALARM, ZONE_FIRE_ALARM_CLEAR, ZONE_SCHEDULED_LOCK_VIOLATION,
		ZONE_SCHEDULED_LOCK_START, ZONE_SCHEDULED_LOCK_END, ZONE_SCHEDULED_UNLOCK_START, ZONE_SCHEDULED_UNLOCK_END,
		ZONE_SCHEDULED_LOCK_ALARM, ZONE_SCHEDULED_LOCK_ALARM_CLEAR,
		/// <summary>
		/// The lift block runs from FLOOR_ACTIVATED at 0x70 up to ZONE_LIFT_LOCK_ALARM_CLEAR at
		/// 0x80.
		/// </summary>
		FLOOR_ACTIVATED = 0x70, FLOOR_DEACTIVATED, FLOOR_RELEASE, FLOOR_ACTIVATE, FLOOR_DEACTIVATE, ALL_FLOOR_ACTIVATED, ALL_FLOOR_DEACTIVATED,
		LIFT_ALARM_INPUT, LIFT_ALARM, LIFT_ALARM_CLEAR, ZONE_LIFT_LOCK_VIOLATION, ZONE_LIFT_LOCK_START, ZONE_LIFT_LOCK_END,
		ZONE_LIFT_UNLOCK_START, ZONE_LIFT_UNLOCK_END, ZONE_LIFT_LOCK_ALARM, ZONE_LIFT_LOCK_ALARM_CLEAR,
		ZONE_INTRUSION_ALRM_VIOLATION = 0x90, ZONE_INTRUS_ALRM_ARM_GRANTED, ZONE_INTRUS_ALRM_ARM_SUCCESS, ZONE_INTRUS_ALRM_ARM_FAIL,
		ZONE_INTRUS_ALRM_DARM_GRANTED, ZONE_INTRUS_ALRM_DARM_SUCCESS, ZONE_INTRUS_ALRM_DARM_FAIL, ZONE_INTRUSION_ALARM,
		ZONE_INTRUSION_ALARM_CLEAR, ZONE_INTRUS_ALRM_ARM_DENIED, ZONE_INTRUS_ALRM_DARM_DENIED,
		ZONE_ILCK_VIOLATION = 0xA0, ZONE_ILCK_ALARM_DROPEN_DENIED, ZONE_ILCK_ALARM_INDOOR_DENIED, ZONE_ILCK_ALARM, ZONE_ILCK_ALARM_CLEAR,
		ZONE_MUSTER_VIOLATION = 0xB0, ZONE_MUSTER_ALARM, ZONE_MUSTER_ALARM_CLEAR, ZONE_AUTH_LIMIT_VIOLATION, GLOBAL_APB_EXCUSED,
		GLOBAL_AUTH_LIMIT_EXCUSED, OPERATOR_OPEN, VOIP_OPEN, BREAK_GLASS, LICENSE_EVENT, MIGRATION_EVENT,
		/// <summary>
		/// RELAY_ON is 0xC0, RELAY_OFF 0xC1 and RELAY_KEEP 0xC2. The aliases that follow reuse
		/// 0x11, so turning that value back into a name may give any of VERIFY_FAIL, Card or
		/// Authentication.
		/// </summary>
		RELAY_ON = 0xC0, RELAY_OFF, RELAY_KEEP,
		/// <summary>A card the device does not know: verification failed on the card credential.</summary>
		Card = VERIFY_FAIL, Authentication = VERIFY_FAIL,
	}

	/// <summary>
	/// Entry and Exit are separate bits, so Both (3) is their union.
	/// </summary>
	public enum BS2NetDualAuthType : byte { NoDevice = 0, Entry = 1, Exit = 2, Both = 3 }
	public enum BS2NetDualAuthApprovalType : byte { None = 0, Last = 1 }
	public enum BS2NetConnectionMode : byte { ServerToDevice = 0, DeviceToServer = 1 }
	public enum BS2NetCardType : byte { Unknown = 0, CSN = 0x01, Secure = 0x02, Access = 0x03, CSNMobile = 0x04, WiegandMobile = 0x05, QR = 0x06 }
	public enum BS2NetApbZoneType : byte { None = 0, Soft = 1, Hard = 2 }
	public enum BS2NetApbZoneReaderType : byte { None = 0, Entry = 1, Exit = 2 }
	/// <summary>
	/// The values are not contiguous: codes 1 to 5 and 14 have no member, so casting such a byte
	/// gives an unnamed enum value rather than an error.
	/// </summary>
	public enum BS2NetActionType : byte { None = 0, Relay = 6, OutputPort = 7, Sound = 8, Display = 9, Buzzer = 10, Led = 11, TriggerAction = 12, WlanAction = 13, Lift = 15, ThermalCamera = 16 }

	/// <summary>
	/// Backed by ushort so the native device-type field converts with a plain cast. The numbering
	/// jumps from 0x0E to 0x30 for the ACU models.
	/// </summary>
	public enum BS2NetDeviceType : ushort
	{
		Unknown = 0, BioEntryPlus = 0x01, BioEntryW = 0x02, BioLiteNet = 0x03, XPass = 0x04, XPassS2 = 0x05, SecureIO2 = 0x06,
		DoorModule20 = 0x07, BioStation2 = 0x08, BioStationA2 = 0x09, FaceStation2 = 0x0A, IODevice = 0x0B, BioStationL2 = 0x0C,
		BioEntryW2 = 0x0D, CoreStation40 = 0x0E, ACU_32 = 0x30, ACU_320 = 0x31, ACU_320_SA = 0x32
	}

	/// <summary>
	/// Read-only view of one device on the RS-485 bus. Its private setters mean only
	/// FromBS2Rs485SlaveDevice fills it.
	/// </summary>
	public class BS2NetRs485SlaveDevice
	{
		public uint DeviceId { get; private set; }
		public BS2NetDeviceType DeviceType { get; private set; }
		public bool EnableOSDP { get; private set; }
		public bool Connected { get; private set; }

		internal static unsafe void FromBS2Rs485SlaveDevice(BS2Rs485SlaveDevice* source, BS2NetRs485SlaveDevice result)
		{
			result.DeviceId = source->deviceID;
			// A device type code with no member still casts through and keeps its number.
			result.DeviceType = (BS2NetDeviceType)source->deviceType;
			// Any nonzero byte in enableOSDP or connected reads as true, not only 1.
			result.EnableOSDP = source->enableOSDP != 0;
			result.Connected = source->connected != 0;
		}
	}

	/// <summary>A user's job codes with their labels (up to 16).</summary>
	public class BS2NetJob
	{
		/// <summary>
		/// Kept as given: both conversion loops below always move all 16 codes and labels, whatever
		/// NumJobs says.
		/// </summary>
		public byte NumJobs { get; set; }
		public BS2NetValueArray<uint> Codes { get; } = new BS2NetValueArray<uint>(16);
		/// <summary>
		/// Starts as 16 null entries until FromBS2Job or the caller fills them.
		/// </summary>
		public string[] Labels { get; } = new string[16];

		internal static unsafe void FromBS2Job(BS2Job* source, BS2NetJob result)
		{
			result.NumJobs = source->numJobs;
			for (int i = 0; i < 16; i++)
			{
				result.Codes[i] = source->code[i];
				// The labels sit back to back in one buffer of 48 bytes per slot, so slot i starts
				// at byte i * 48; slot 2, for example, begins at byte 96.
				BS2NetUtils.CharArrayToString(source->label + i * 48, 48, out result.Labels[i]);
			}
		}

		internal static unsafe void ToBS2Job(BS2NetJob source, BS2Job* result)
		{
			result->numJobs = source.NumJobs;
			for (int i = 0; i < 16; i++)
			{
				result->code[i] = source.Codes[i];
				// Writes label i into its 48-byte slot at offset i * 48, the same layout
				// FromBS2Job reads.
				BS2NetUtils.StringToUTF8CharArray(source.Labels[i], result->label + i * 48, 48);
			}
		}
	}

	/// <summary>One enrolled finger: two 384-byte templates of the same finger.</summary>
	public class BS2NetFingerprint
	{
		public byte Index { get; set; }
		public BS2NetFingerprintFlag Flag { get; set; }
		/// <summary>
		/// Two 384-byte buffers built up front by the factory, so Data[0] and Data[1] already exist
		/// when a conversion writes into them.
		/// </summary>
		public BS2NetRefArray<BS2NetValueArray<byte>> Data { get; } = new BS2NetRefArray<BS2NetValueArray<byte>>(2, i => new BS2NetValueArray<byte>(384));

		internal static unsafe void FromBS2Fingerprint(BS2Fingerprint* source, BS2NetFingerprint result)
		{
			result.Index = source->index;
			result.Flag = (BS2NetFingerprintFlag)source->flag;
			// The native data field holds both templates back to back, so template 1 starts 384
			// bytes in.
			for (int t = 0; t < 2; t++) BS2NetUtils.Copy(source->data + t * 384, result.Data[t]);
		}

		internal static unsafe void ToBS2Fingerprint(BS2NetFingerprint source, BS2Fingerprint* result)
		{
			result->index = source.Index;
			// Flag goes back as its byte value, the reverse of the cast on the way in.
			result->flag = (byte)source.Flag;
			for (int t = 0; t < 2; t++) BS2NetUtils.Copy(source.Data[t], result->data + t * 384);
		}
	}

	/// <summary>A face: its image (ImageLen bytes meaningful) and up to 30 templates of 552 bytes.</summary>
	public class BS2NetFace
	{
		public byte FaceIndex { get; set; }
		public byte NumOfTemplate { get; set; }
		public byte Flag { get; set; }
		/// <summary>
		/// Counts the meaningful bytes of ImageData; both conversions still move the whole
		/// 16384-byte buffer.
		/// </summary>
		public ushort ImageLen { get; set; }
		public BS2NetValueArray<byte> ImageData { get; } = new BS2NetValueArray<byte>(16384);
		/// <summary>
		/// Thirty 552-byte buffers created at construction, matching the 30 fixed slots of the
		/// native record.
		/// </summary>
		public BS2NetRefArray<BS2NetValueArray<byte>> TemplateData { get; } = new BS2NetRefArray<BS2NetValueArray<byte>>(30, i => new BS2NetValueArray<byte>(552));

		internal static unsafe void FromBS2Face(BS2Face* source, BS2NetFace result)
		{
			result.FaceIndex = source->faceIndex;
			result.NumOfTemplate = source->numOfTemplate;
			result.Flag = source->flag;
			result.ImageLen = source->imageLen;
			BS2NetUtils.Copy(source->imageData, result.ImageData);
			// Template t sits t * 552 bytes into the native block, so the last one, t = 29, starts
			// at byte 16008.
			for (int t = 0; t < 30; t++) BS2NetUtils.Copy(source->templateData + t * 552, result.TemplateData[t]);
		}

		internal static unsafe void ToBS2Face(BS2NetFace source, BS2Face* result)
		{
			result->faceIndex = source.FaceIndex;
			result->numOfTemplate = source.NumOfTemplate;
			result->flag = source.Flag;
			result->imageLen = source.ImageLen;
			BS2NetUtils.Copy(source.ImageData, result->imageData);
			for (int t = 0; t < 30; t++) BS2NetUtils.Copy(source.TemplateData[t], result->templateData + t * 552);
		}
	}

	public class BS2NetTemplateEx
	{
		/// <summary>
		/// Has a setter, so a caller can swap in another array; both copy methods then use
		/// whichever array is set.
		/// </summary>
		public BS2NetValueArray<byte> Data { get; set; } = new BS2NetValueArray<byte>(552);
		public bool IsIR { get; set; }
		public BS2NetValueArray<byte> Reserved { get; set; } = new BS2NetValueArray<byte>(3);

		internal static unsafe void FromBS2TemplateEx(BS2TemplateEx* source, BS2NetTemplateEx result)
		{
			BS2NetUtils.Copy(source->data, result.Data);
			result.IsIR = source->isIR != 0;
			BS2NetUtils.Copy(source->reserved, result.Reserved);
		}

		internal static unsafe void ToBS2TemplateEx(BS2NetTemplateEx source, BS2TemplateEx* result)
		{
			BS2NetUtils.Copy(source.Data, result->data);
			// Written as exactly 1 or 0, although reading accepts any nonzero byte as true.
			result->isIR = (byte)(source.IsIR ? 1 : 0);
			BS2NetUtils.Copy(source.Reserved, result->reserved);
		}
	}

	/// <summary>
	/// An extended face: warped image, IR image and up to 10 templates. A face with Flag 0 that carries RawImageData
	/// sends that raw image in the image area instead, for the device to process.
	/// </summary>
	public class BS2NetFaceEx
	{
		public byte FaceIndex { get; set; }
		public byte NumOfTemplate { get; set; }
		public byte Flag { get; set; }
		public uint ImageLen { get; set; }
		public ushort IrImageLen { get; set; }
		public BS2NetValueArray<byte> ImageData { get; } = new BS2NetValueArray<byte>(40960);
		public BS2NetValueArray<byte> IrImageData { get; } = new BS2NetValueArray<byte>(10240);
		/// <summary>
		/// Ten template slots, matching the native array; FromBS2FaceEx fills each one in place.
		/// </summary>
		public BS2NetRefArray<BS2NetTemplateEx> TemplateEx { get; } = new BS2NetRefArray<BS2NetTemplateEx>(10);
		/// <summary>
		/// Only ToBS2FaceEx reads this. FromBS2FaceEx never sets it, so after a read from the
		/// device it still holds whatever it held before.
		/// </summary>
		public BS2NetValueArray<byte> RawImageData { get; set; }

		internal static unsafe void FromBS2FaceEx(BS2FaceEx* source, BS2NetFaceEx result)
		{
			result.FaceIndex = source->faceIndex;
			result.NumOfTemplate = source->numOfTemplate;
			result.Flag = source->flag;
			result.ImageLen = source->imageLen;
			result.IrImageLen = source->irImageLen;
			BS2NetUtils.Copy(source->imageData, result.ImageData);
			BS2NetUtils.Copy(source->irImageData, result.IrImageData);
			// templateEx + t steps over whole native BS2TemplateEx records, so each slot converts
			// through the template class's own method.
			for (int t = 0; t < 10; t++) BS2NetTemplateEx.FromBS2TemplateEx(source->templateEx + t, result.TemplateEx[t]);
		}

		internal static unsafe void ToBS2FaceEx(BS2NetFaceEx source, BS2FaceEx* result)
		{
			// Raw mode needs both a raw image and Flag 0. With any other Flag the raw image is
			// ignored and ImageData goes out as usual.
			bool raw = source.RawImageData != null && source.Flag == 0;
			result->faceIndex = source.FaceIndex;
			result->numOfTemplate = source.NumOfTemplate;
			result->flag = source.Flag;
			// In raw mode the length is the raw image's size capped at the 40960-byte buffer:
			// 30000 bytes gives 30000, and 50000 gives 40960. ImageLen is not used in that case.
			result->imageLen = raw ? (uint)Math.Min(source.RawImageData.Count, 40960) : source.ImageLen;
			result->irImageLen = source.IrImageLen;
			// The 40960 limit matches the native image area and is the same cap used for imageLen
			// above.
			BS2NetUtils.Copy(raw ? source.RawImageData : source.ImageData, result->imageData, 40960);
			BS2NetUtils.Copy(source.IrImageData, result->irImageData);
			for (int t = 0; t < 10; t++) BS2NetTemplateEx.ToBS2TemplateEx(source.TemplateEx[t], result->templateEx + t);
		}
	}

	public class BS2NetHoliday
	{
		/// <summary>
		/// Only the calendar day is sent, because ToBS2HolidayGroup drops the time of day.
		/// </summary>
		public DateTime Date { get; set; }
		public BS2NetHolidayRecurrence Recurrence { get; set; }
	}

	/// <summary>A named group of up to 128 holidays.</summary>
	public class BS2NetHolidayGroup
	{
		public uint Id { get; set; }
		public string Name { get; set; } = String.Empty;
		/// <summary>
		/// Empty by default, so ToBS2HolidayGroup can read Length without first checking for null.
		/// </summary>
		public BS2NetHoliday[] Holidays { get; set; } = new BS2NetHoliday[0];

		internal static unsafe void ToBS2HolidayGroup(BS2NetHolidayGroup source, BS2HolidayGroup* result)
		{
			result->id = source.Id;
			BS2NetUtils.StringToUTF8CharArray(source.Name, result->name, 144);
			// At most 128 holidays go out: with 200 in the array, numHolidays is 128 and the last
			// 72 are left behind.
			result->numHolidays = (byte)Math.Min(source.Holidays.Length, 128);
			// Loops over the capped count, so the native array is never written past index 127.
			for (int i = 0; i < result->numHolidays; i++)
			{
				// Date.Date truncates to midnight before conversion, so 14:30 on a day and 00:00
				// on that day give the same stamp.
				result->holidays[i].date = BS2NetUtils.DateTimeToBS2TimeStamp(source.Holidays[i].Date.Date);
				result->holidays[i].recurrence = (byte)source.Holidays[i].Recurrence;
			}
		}
	}

	/// <summary>The periods of one holiday group (by its id) within a schedule.</summary>
	public class BS2NetHolidaySchedule
	{
		public uint Id { get; set; }
		public BS2NetDaySchedule Schedule { get; } = new BS2NetDaySchedule();

		internal static unsafe void FromBS2HolidaySchedule(BS2HolidaySchedule* source, BS2NetHolidaySchedule result)
		{
			result.Id = source->id;
			// Passes the address of the nested native field, so the day schedule converts straight
			// from that field.
			BS2NetDaySchedule.FromBS2DaySchedule(&source->schedule, result.Schedule);
		}

		internal static unsafe void ToBS2HolidaySchedule(BS2NetHolidaySchedule source, BS2HolidaySchedule* result)
		{
			result->id = source.Id;
			// Writes into the schedule field inside the native record, through its address.
			BS2NetDaySchedule.ToBS2DaySchedule(source.Schedule, &result->schedule);
		}
	}

	/// <summary>
	/// A log record as the device keeps it: the mask tells which parts are filled; the 32 data bytes hold the user id,
	/// card id, door id, zone id or I/O device, by event; Temperature is filled when LogWithTemperature is set.
	/// </summary>
	public class BS2NetEventSmallBlobEx
	{
		public uint Id { get; private set; }
		public BS2NetEventMask EventMask { get; private set; }
		public BS2NetEventExtInfo Info { get; } = new BS2NetEventExtInfo();
		/// <summary>
		/// The raw 32 data bytes. Every typed view below reads this same array, and EventMask tells
		/// which part the record actually filled.
		/// </summary>
		public byte[] Data { get; } = new byte[32];
		public string UserID { get; private set; } = String.Empty;
		/// <summary>
		/// DoorID and ZoneID both read the first four bytes, in the machine's byte order, because
		/// the data area holds one id or the other depending on the event.
		/// </summary>
		public uint DoorID => BitConverter.ToUInt32(Data, 0);
		public uint ZoneID => BitConverter.ToUInt32(Data, 0);
		public BS2NetEventExtIoDevice IoDevice { get; } = new BS2NetEventExtIoDevice();
		public byte TnaKey { get; private set; }
		public uint JobCode { get; private set; }
		public uint Temperature { get; private set; }

		/// <summary>
		/// Each Get method reads the same 32 bytes as a different record type. Nothing here checks
		/// that the event actually carries that record.
		/// </summary>
		public BS2NetIOEventData GetIOEventData() { return BS2NetUtils.MarshalAs<BS2NetIOEventData>(Data); }
		public BS2NetZoneIntrusionAlarmData GetZoneIntrusionAlarmData() { return BS2NetUtils.MarshalAs<BS2NetZoneIntrusionAlarmData>(Data); }
		public BS2NetInterlockZoneAlarmData GetInterlockZoneAlarmData() { return BS2NetUtils.MarshalAs<BS2NetInterlockZoneAlarmData>(Data); }
		public BS2NetRelayActionData GetRelayActionData() { return BS2NetUtils.MarshalAs<BS2NetRelayActionData>(Data); }

		internal static unsafe void FromBS2EventSmallBlobEx(BS2EventSmallBlobEx* source, BS2NetEventSmallBlobEx result)
		{
			result.Id = source->id;
			result.EventMask = (BS2NetEventMask)source->eventMask;
			BS2NetEventExtInfo.FromBS2EventExtInfo(&source->info, result.Info);
			// Copies the data area byte by byte into the managed array that DoorID, ZoneID and the
			// Get methods read.
			for (int i = 0; i < 32; i++) result.Data[i] = source->data[i];
			string userId;
			// UserID is decoded from the data bytes on every call, even when the record holds a
			// door, zone or device instead.
			BS2NetUtils.CharArrayToString(source->data, 32, out userId);
			result.UserID = userId;
			// Reads the I/O device view by treating the start of the data area as a native
			// BS2EventExtIoDevice.
			BS2NetEventExtIoDevice.FromBS2EventExtIoDevice((BS2EventExtIoDevice*)source->data, result.IoDevice);
			result.TnaKey = source->tnaKey;
			result.JobCode = source->jobCode;
			result.Temperature = source->temperature;
		}
	}
}
