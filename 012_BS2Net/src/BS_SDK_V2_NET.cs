/*
 * Managed wrapper classes mirror native door and event structures, and internal unsafe static
 * methods copy fields between a native pointer and an existing managed instance. The From methods
 * overwrite an object the caller already made, so nested objects and fixed-size arrays built in
 * each constructor must exist before conversion. Enums are cast to and from bytes, booleans become
 * 1 or 0 bytes, and fixed character buffers go through BS2NetUtils. Native timestamps are turned
 * into local time on read and back to universal time on write. BS2NetDoor chains the conversions
 * of its nested relay, sensor, button, alarm and zone objects, and BS2NetEventBlob copies only the
 * members whose mask bits are set.
 */
using System;
using System.Text;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace BS2Net
{
	//-----------------------------------------------------------------
	//	BS2NetExitButton
	//-----------------------------------------------------------------

	public class BS2NetExitButton
	{
		private uint m_deviceId;
		private byte m_port;
		private BS2NetSwitchType m_switchType;

		public BS2NetExitButton()
		{
			m_deviceId = 0;
			m_port = 0;
			m_switchType = BS2NetSwitchType.NormalOpen;
		}

		/// <summary>
		/// Overwrites the fields of an existing object and allocates nothing. A switch byte with no
		/// matching BS2NetSwitchType member is kept as an undefined enum value, because C# casts do
		/// not check the range.
		/// </summary>
		internal unsafe static void FromBS2ExitButton(BS2ExitButton* source, BS2NetExitButton result)
		{
			result.m_deviceId = source->deviceID;
			result.m_port = source->port;
			result.m_switchType = (BS2NetSwitchType)(source->switchType);
		}

		/// <summary>
		/// The switch type is narrowed to a byte, so only enum values from 0 to 255 keep their
		/// value on the native side.
		/// </summary>
		internal unsafe static void ToBS2ExitButton(BS2NetExitButton source, BS2ExitButton* result)
		{
			result->deviceID = source.m_deviceId;
			result->port = source.m_port;
			result->switchType = (byte)(source.m_switchType);
		}

		public uint DeviceId
		{
			get {
				return m_deviceId;
			}
			set {
				m_deviceId = value;
			}
		}

		public byte Port
		{
			get {
				return m_port;
			}
			set {
				m_port = value;
			}
		}

		public BS2NetSwitchType SwitchType
		{
			get {
				return m_switchType;
			}
			set {
				m_switchType = value;
			}
		}
	}

	//-----------------------------------------------------------------
	//	BS2NetDoor
	//-----------------------------------------------------------------

	public class BS2NetDoor
	{
		private uint m_doorId;
		/// <summary>
		/// Holds at most what fits in the 144-character native name buffer used by both
		/// conversions.
		/// </summary>
		private string m_name;
		private uint m_entryDeviceId;
		private uint m_exitDeviceId;
		private BS2NetDoorRelay m_relay;
		private BS2NetDoorSensor m_sensor;
		private BS2NetExitButton m_button;
		private uint m_autoLockTimeout;
		private uint m_heldOpenTimeout;
		private bool m_instantLock;
		private BS2NetDoorFlag m_unlockFlags;
		private BS2NetDoorFlag m_lockFlags;
		private bool m_unconditionalLock;
		/// <summary>
		/// Both alarm arrays have 5 slots, and the conversions walk every slot, so the native alarm
		/// arrays must hold at least 5 entries.
		/// </summary>
		private BS2NetRefArray<BS2NetAction> m_forcedOpenAlarm;
		private BS2NetRefArray<BS2NetAction> m_heldOpenAlarm;
		private uint m_dualAuthScheduleId;
		private BS2NetDualAuthType m_dualAuthDevice;
		private BS2NetDualAuthApprovalType m_dualAuthApprovalType;
		private uint m_dualAuthTimeout;
		/// <summary>
		/// Stored apart from the group ID array and never checked against its 16 slots; both
		/// conversions copy it as is.
		/// </summary>
		private byte m_numDualAuthApprovalGroups;
		private BS2NetValueArray<uint> m_dualAuthApprovalGroupId;
		private BS2NetAntiPassbackZone m_apbZone;

		/// <summary>
		/// Builds every nested object and fixed-length array up front, because FromBS2Door and
		/// ToBS2Door write into these instances and take their loop bounds from the array Count
		/// values.
		/// </summary>
		public BS2NetDoor()
		{
			m_doorId = 0;
			m_name = String.Empty;
			m_entryDeviceId = 0;
			m_exitDeviceId = 0;
			m_relay = new BS2NetDoorRelay();
			m_sensor = new BS2NetDoorSensor();
			m_button = new BS2NetExitButton();
			m_autoLockTimeout = 0;
			m_heldOpenTimeout = 0;
			m_instantLock = false;
			m_unlockFlags = BS2NetDoorFlag.None;
			m_lockFlags = BS2NetDoorFlag.None;
			m_unconditionalLock = false;
			m_forcedOpenAlarm = new BS2NetRefArray<BS2NetAction>(5);
			m_heldOpenAlarm = new BS2NetRefArray<BS2NetAction>(5);
			m_dualAuthScheduleId = 0;
			m_dualAuthDevice = BS2NetDualAuthType.NoDevice;
			m_dualAuthApprovalType = BS2NetDualAuthApprovalType.None;
			m_dualAuthTimeout = 0;
			m_numDualAuthApprovalGroups = 0;
			m_dualAuthApprovalGroupId = new BS2NetValueArray<uint>(16);
			m_apbZone = new BS2NetAntiPassbackZone();
		}

		/// <summary>
		/// Fills the scalar fields and then passes pointers to the native sub-structures into the
		/// nested From methods. Each nested object keeps its identity, so references callers took
		/// from Relay, Sensor or Button stay current after a refresh.
		/// </summary>
		internal unsafe static void FromBS2Door(BS2Door* source, BS2NetDoor result)
		{
			result.m_doorId = source->doorID;
			BS2NetUtils.CharArrayToString(source->name, 144, out result.m_name);
			result.m_entryDeviceId = source->entryDeviceID;
			result.m_exitDeviceId = source->exitDeviceID;
			BS2NetDoorRelay.FromBS2DoorRelay(&source->relay, result.m_relay);
			BS2NetDoorSensor.FromBS2DoorSensor(&source->sensor, result.m_sensor);
			BS2NetExitButton.FromBS2ExitButton(&source->button, result.m_button);
			result.m_autoLockTimeout = source->autoLockTimeout;
			result.m_heldOpenTimeout = source->heldOpenTimeout;
			// Any nonzero native byte reads as true, not just 1.
			result.m_instantLock = source->instantLock != 0;
			result.m_unlockFlags = (BS2NetDoorFlag)(source->unlockFlags);
			result.m_lockFlags = (BS2NetDoorFlag)(source->lockFlags);
			result.m_unconditionalLock = source->unconditionalLock != 0;

			// Each slot is converted into the BS2NetAction already stored in the ref array, not
			// into a new one.
			for (int i = 0; i < result.m_forcedOpenAlarm.Count; ++i)
			{
				BS2NetAction.FromBS2Action(&source->forcedOpenAlarm[i], result.m_forcedOpenAlarm[i]);
			}

			for (int i = 0; i < result.m_heldOpenAlarm.Count; ++i)
			{
				BS2NetAction.FromBS2Action(&source->heldOpenAlarm[i], result.m_heldOpenAlarm[i]);
			}

			result.m_dualAuthScheduleId = source->dualAuthScheduleID;
			result.m_dualAuthDevice = (BS2NetDualAuthType)(source->dualAuthDevice);
			result.m_dualAuthApprovalType = (BS2NetDualAuthApprovalType)(source->dualAuthApprovalType);
			result.m_dualAuthTimeout = source->dualAuthTimeout;
			result.m_numDualAuthApprovalGroups = source->numDualAuthApprovalGroups;

			// Copies all 16 IDs whatever numDualAuthApprovalGroups says. With 2 groups, slots 2 to
			// 15 still receive whatever the native array holds.
			for (int i = 0; i < result.m_dualAuthApprovalGroupId.Count; ++i)
			{
				result.m_dualAuthApprovalGroupId[i] = source->dualAuthApprovalGroupID[i];
			}

			BS2NetAntiPassbackZone.FromBS2AntiPassbackZone(&source->apbZone, result.m_apbZone);
		}

		/// <summary>
		/// Mirrors FromBS2Door field for field, writing into native memory the caller owns. Nested
		/// objects are converted through their own To methods in the same order.
		/// </summary>
		internal unsafe static void ToBS2Door(BS2NetDoor source, BS2Door* result)
		{
			result->doorID = source.m_doorId;
			BS2NetUtils.StringToCharArray(source.m_name, result->name, 144);
			result->entryDeviceID = source.m_entryDeviceId;
			result->exitDeviceID = source.m_exitDeviceId;
			BS2NetDoorRelay.ToBS2DoorRelay(source.m_relay, &result->relay);
			BS2NetDoorSensor.ToBS2DoorSensor(source.m_sensor, &result->sensor);
			BS2NetExitButton.ToBS2ExitButton(source.m_button, &result->button);
			result->autoLockTimeout = source.m_autoLockTimeout;
			result->heldOpenTimeout = source.m_heldOpenTimeout;
			// True is written as 1 and false as 0.
			result->instantLock = (byte)(source.m_instantLock ? 1 : 0);
			// The flag enum is cast to a byte, so only its low eight bits reach the native field.
			result->unlockFlags = (byte)(source.m_unlockFlags);
			result->lockFlags = (byte)(source.m_lockFlags);
			result->unconditionalLock = (byte)(source.m_unconditionalLock ? 1 : 0);

			for (int i = 0; i < source.m_forcedOpenAlarm.Count; ++i)
			{
				BS2NetAction.ToBS2Action(source.m_forcedOpenAlarm[i], &result->forcedOpenAlarm[i]);
			}

			for (int i = 0; i < source.m_heldOpenAlarm.Count; ++i)
			{
				BS2NetAction.ToBS2Action(source.m_heldOpenAlarm[i], &result->heldOpenAlarm[i]);
			}

			result->dualAuthScheduleID = source.m_dualAuthScheduleId;
			result->dualAuthDevice = (byte)(source.m_dualAuthDevice);
			result->dualAuthApprovalType = (byte)(source.m_dualAuthApprovalType);
			result->dualAuthTimeout = source.m_dualAuthTimeout;
			result->numDualAuthApprovalGroups = source.m_numDualAuthApprovalGroups;

			// Writes all 16 slots, so unused group IDs go out with whatever the managed array
			// holds.
			for (int i = 0; i < source.m_dualAuthApprovalGroupId.Count; ++i)
			{
				result->dualAuthApprovalGroupID[i] = source.m_dualAuthApprovalGroupId[i];
			}

			BS2NetAntiPassbackZone.ToBS2AntiPassbackZone(source.m_apbZone, &result->apbZone);
		}

		public uint DoorId
		{
			get {
				return m_doorId;
			}
			set {
				m_doorId = value;
			}
		}

		public string Name
		{
			get {
				return m_name;
			}
			set {
				m_name = value;
			}
		}

		public uint EntryDeviceId
		{
			get {
				return m_entryDeviceId;
			}
			set {
				m_entryDeviceId = value;
			}
		}

		public uint ExitDeviceId
		{
			get {
				return m_exitDeviceId;
			}
			set {
				m_exitDeviceId = value;
			}
		}

		/// <summary>
		/// Has no setter. Callers edit the returned relay in place, and ToBS2Door then writes that
		/// same instance.
		/// </summary>
		public BS2NetDoorRelay Relay
		{
			get {
				return m_relay;
			}
		}

		public BS2NetDoorSensor Sensor
		{
			get {
				return m_sensor;
			}
		}

		public BS2NetExitButton Button
		{
			get {
				return m_button;
			}
		}

		public uint AutoLockTimeout
		{
			get {
				return m_autoLockTimeout;
			}
			set {
				m_autoLockTimeout = value;
			}
		}

		public uint HeldOpenTimeout
		{
			get {
				return m_heldOpenTimeout;
			}
			set {
				m_heldOpenTimeout = value;
			}
		}

		public bool InstantLock
		{
			get {
				return m_instantLock;
			}
			set {
				m_instantLock = value;
			}
		}

		public BS2NetDoorFlag UnlockFlags
		{
			get {
				return m_unlockFlags;
			}
			set {
				m_unlockFlags = value;
			}
		}

		public BS2NetDoorFlag LockFlags
		{
			get {
				return m_lockFlags;
			}
			set {
				m_lockFlags = value;
			}
		}

		public bool UnconditionalLock
		{
			get {
				return m_unconditionalLock;
			}
			set {
				m_unconditionalLock = value;
			}
		}

		public BS2NetRefArray<BS2NetAction> ForcedOpenAlarm
		{
			get {
				return m_forcedOpenAlarm;
			}
		}

		public BS2NetRefArray<BS2NetAction> HeldOpenAlarm
		{
			get {
				return m_heldOpenAlarm;
			}
		}

		public uint DualAuthScheduleId
		{
			get {
				return m_dualAuthScheduleId;
			}
			set {
				m_dualAuthScheduleId = value;
			}
		}

		public BS2NetDualAuthType DualAuthDevice
		{
			get {
				return m_dualAuthDevice;
			}
			set {
				m_dualAuthDevice = value;
			}
		}

		public BS2NetDualAuthApprovalType DualAuthApprovalType
		{
			get {
				return m_dualAuthApprovalType;
			}
			set {
				m_dualAuthApprovalType = value;
			}
		}

		public uint DualAuthTimeout
		{
			get {
				return m_dualAuthTimeout;
			}
			set {
				m_dualAuthTimeout = value;
			}
		}

		/// <summary>
		/// Not validated. A value above 16 passes through to the native side unchanged.
		/// </summary>
		public byte NumDualAuthApprovalGroups
		{
			get {
				return m_numDualAuthApprovalGroups;
			}
			set {
				m_numDualAuthApprovalGroups = value;
			}
		}

		/// <summary>
		/// Fixed at 16 entries. Only the element values change, never the array instance.
		/// </summary>
		public BS2NetValueArray<uint> DualAuthApprovalGroupId
		{
			get {
				return m_dualAuthApprovalGroupId;
			}
		}

		/// <summary>
		/// The anti-passback zone object is fixed for the life of the door. Both conversions read
		/// or write it in place.
		/// </summary>
		public BS2NetAntiPassbackZone ApbZone
		{
			get {
				return m_apbZone;
			}
		}
	}

	//-----------------------------------------------------------------
	//	BS2NetDoorStatus
	//-----------------------------------------------------------------

	public class BS2NetDoorStatus
	{
		private uint m_id;
		private bool m_opened;
		private bool m_unlocked;
		private bool m_heldOpened;
		private BS2NetDoorFlag m_unlockFlags;
		private BS2NetDoorFlag m_lockFlags;
		private BS2NetDoorAlarmFlag m_alarmFlags;
		private DateTime m_lastOpenTime;

		/// <summary>
		/// LastOpenTime starts at DateTime.MinValue, which marks a status that has not been filled
		/// from native data.
		/// </summary>
		public BS2NetDoorStatus()
		{
			m_id = 0;
			m_opened = false;
			m_unlocked = false;
			m_heldOpened = false;
			m_unlockFlags = BS2NetDoorFlag.None;
			m_lockFlags = BS2NetDoorFlag.None;
			m_alarmFlags = BS2NetDoorAlarmFlag.None;
			m_lastOpenTime = DateTime.MinValue;
		}

		/// <summary>
		/// Nonzero bytes become true, and the native timestamp is decoded and then shifted to local
		/// time.
		/// </summary>
		internal unsafe static void FromBS2NetDoorStatus(BS2DoorStatus* source, BS2NetDoorStatus result)
		{
			result.m_id = source->id;
			result.m_opened = source->opened != 0;
			result.m_unlocked = source->unlocked != 0;
			result.m_heldOpened = source->heldOpened != 0;
			result.m_unlockFlags = (BS2NetDoorFlag)(source->unlockFlags);
			result.m_lockFlags = (BS2NetDoorFlag)(source->lockFlags);
			result.m_alarmFlags = (BS2NetDoorAlarmFlag)(source->alarmFlags);
			result.m_lastOpenTime = BS2NetUtils.BS2TimeStampToDateTime(source->lastOpenTime).ToLocalTime();
		}

		/// <summary>
		/// Shifts LastOpenTime to universal time before encoding, so a value read by
		/// FromBS2NetDoorStatus goes back as the same instant.
		/// </summary>
		internal unsafe static void ToBS2NetDoorStatus(BS2NetDoorStatus source, BS2DoorStatus* result)
		{
			result->id = source.m_id;
			result->opened = (byte)(source.m_opened ? 1 : 0);
			result->unlocked = (byte)(source.m_unlocked ? 1 : 0);
			result->heldOpened = (byte)(source.m_heldOpened ? 1 : 0);
			result->unlockFlags = (byte)(source.m_unlockFlags);
			result->lockFlags = (byte)(source.m_lockFlags);
			result->alarmFlags = (byte)(source.m_alarmFlags);
			result->lastOpenTime = BS2NetUtils.DateTimeToBS2TimeStamp(source.m_lastOpenTime.ToUniversalTime());
		}

		/// <summary>
		/// Every status property is read-only. Values arrive only through FromBS2NetDoorStatus.
		/// </summary>
		public uint Id
		{
			get {
				return m_id;
			}
		}

		public bool Opened
		{
			get {
				return m_opened;
			}
		}

		public bool Unlocked
		{
			get {
				return m_unlocked;
			}
		}

		public bool HeldOpened
		{
			get {
				return m_heldOpened;
			}
		}

		public BS2NetDoorFlag UnlockFlags
		{
			get {
				return m_unlockFlags;
			}
		}

		public BS2NetDoorFlag LockFlags
		{
			get {
				return m_lockFlags;
			}
		}

		public BS2NetDoorAlarmFlag AlarmFlags
		{
			get {
				return m_alarmFlags;
			}
		}

		public DateTime LastOpenTime
		{
			get {
				return m_lastOpenTime;
			}
		}

		/// <summary>
		/// Produces a brace-wrapped list of name:value pairs with flags shown as enum text. Because
		/// each pair ends in a space, the output looks like "{Id:3 Opened:True ... LastOpenTime:...
		/// }".
		/// </summary>
		public override string ToString()
		{
			StringBuilder sb = null;

			sb = new StringBuilder();

			sb.Append("{");

			sb.AppendFormat("Id:{0} ", m_id);
			sb.AppendFormat("Opened:{0} ", m_opened);
			sb.AppendFormat("Unlocked:{0} ", m_unlocked);
			sb.AppendFormat("HeldOpened:{0} ", m_heldOpened);
			sb.AppendFormat("UnlockFlags:{0} ", m_unlockFlags);
			sb.AppendFormat("LockFlags:{0} ", m_lockFlags);
			sb.AppendFormat("AlarmFlags:{0} ", m_alarmFlags);
			sb.AppendFormat("LastOpenTime:{0} ", m_lastOpenTime);

			sb.Append("}");

			return sb.ToString();
		}
	}

	//-----------------------------------------------------------------
	//	BS2NetEventExtInfo
	//-----------------------------------------------------------------

	public class BS2NetEventExtInfo
	{
		private DateTime m_time;
		private uint m_deviceId;
		private BS2NetEventSubCode m_subCode;
		private BS2NetEventMainCode m_mainCode;

		/// <summary>
		/// The default time is native timestamp 0, decoded without the local-time shift that the
		/// From methods apply. A fresh object and a converted one can therefore differ in DateTime
		/// kind.
		/// </summary>
		public BS2NetEventExtInfo()
		{
			m_time = BS2NetUtils.BS2TimeStampToDateTime(0);
			m_deviceId = 0;
			m_subCode = BS2NetEventSubCode.HIGH_TEMPERATURE;
			m_mainCode = BS2NetEventMainCode.INVALID_EVENT_ID;
		}

		public DateTime Time 
		{
			get {
				return m_time;
			}
		}

		public uint DeviceID 
		{
			get {
				return m_deviceId;
			}
		}

		public BS2NetEventSubCode SubCode
		{
			get {
				return m_subCode;
			}
		}

		public BS2NetEventMainCode MainCode
		{
			get {
				return m_mainCode;
			}
		}

		/// <summary>
		/// Prints the codes as hexadecimal with at least two digits, so a code of 10 appears as
		/// 0x0A. The last pair has no trailing space.
		/// </summary>
		public override string ToString()
		{
			StringBuilder sb = null;

			sb = new StringBuilder();

			sb.Append("{");

			sb.AppendFormat("Time:'{0}' ", m_time);
			sb.AppendFormat("DeviceID:{0} ", m_deviceId);
			sb.AppendFormat("SubCode:0x{0:X2} ", (int)m_subCode);
			sb.AppendFormat("MainCode:0x{0:X2}", (int)m_mainCode);

			sb.Append("}");

			return sb.ToString();
		}

		/// <summary>
		/// Fills the object from the compact extended-info struct. Like FromBS2Event, it converts
		/// the time to local time.
		/// </summary>
		internal unsafe static void FromBS2EventExtInfo(BS2EventExtInfo* source, BS2NetEventExtInfo result)
		{
			result.m_time = BS2NetUtils.BS2TimeStampToDateTime(source->time).ToLocalTime();
			result.m_deviceId = source->deviceId;
			result.m_subCode = (BS2NetEventSubCode)(source->subCode);
			result.m_mainCode = (BS2NetEventMainCode)(source->mainCode);
		}

		/// <summary>
		/// Takes the same four values straight from a full native event, using its dateTime and
		/// deviceID fields.
		/// </summary>
		internal unsafe static void FromBS2Event(BS2Event* source, BS2NetEventExtInfo result)
		{
			result.m_time = BS2NetUtils.BS2TimeStampToDateTime(source->dateTime).ToLocalTime();
			result.m_deviceId = source->deviceID;
			result.m_subCode = (BS2NetEventSubCode)(source->subCode);
			result.m_mainCode = (BS2NetEventMainCode)(source->mainCode);
		}
	}

	//-----------------------------------------------------------------
	//	BS2NetEventExtIoDevice
	//-----------------------------------------------------------------

	public class BS2NetEventExtIoDevice
	{
		private uint m_ioDeviceId;
		private ushort m_port;
		private BS2NetPortValue m_value;

		public BS2NetEventExtIoDevice()
		{
			m_ioDeviceId = 0;
			m_port = 0;
			m_value = BS2NetPortValue.Unknown;
		}

		public uint IODeviceId 
		{
			get {
				return m_ioDeviceId;
			}
		}

		public ushort Port 
		{
			get {
				return m_port;
			}
		}

		public BS2NetPortValue Value
		{
			get {
				return m_value;
			}
		}

		public override string ToString()
		{
			StringBuilder sb = null;

			sb = new StringBuilder();

			sb.Append("{");

			sb.AppendFormat("IODeviceId:{0} ", m_ioDeviceId);
			sb.AppendFormat("Port:{0} ", m_port);
			sb.AppendFormat("Value:{0}", m_value);

			sb.Append("}");

			return sb.ToString();
		}

		/// <summary>
		/// The native value is cast to BS2NetPortValue without a range check.
		/// </summary>
		internal unsafe static void FromBS2EventExtIoDevice(BS2EventExtIoDevice* source, BS2NetEventExtIoDevice result)
		{
			result.m_ioDeviceId = source->ioDeviceId;
			result.m_port = source->port;
			result.m_value = (BS2NetPortValue)(source->value);
		}

		/// <summary>
		/// Reads the same three values from a full native event instead of the IO-device
		/// sub-struct.
		/// </summary>
		internal unsafe static void FromBS2Event(BS2Event* source, BS2NetEventExtIoDevice result)
		{
			result.m_ioDeviceId = source->ioDeviceId;
			result.m_port = source->port;
			result.m_value = (BS2NetPortValue)(source->value);
		}
	}

	//-----------------------------------------------------------------
	//	BS2NetEventBlob
	//-----------------------------------------------------------------

	public class BS2NetEventBlob
	{
		/// <summary>
		/// Records which optional members the last conversion copied. Members whose bit is clear
		/// keep their earlier values.
		/// </summary>
		private BS2NetEventMask m_eventMask;
		private uint m_id;
		private BS2NetEventExtInfo m_info;
		private string m_userId;
		/// <summary>
		/// A 32-byte card ID buffer, copied in full when the CardId mask bit is set.
		/// </summary>
		private BS2NetValueArray<byte> m_cardId;
		private uint m_doorId;
		private uint m_zoneId;
		private BS2NetEventExtIoDevice m_ioDevice;
		private byte m_tnaKey;
		private uint m_jobCode;

		/// <summary>
		/// Every nested object is built here because FromBS2EventBlob writes into these instances,
		/// not into new ones.
		/// </summary>
		public BS2NetEventBlob()
		{
			m_eventMask = BS2NetEventMask.None;
			m_id = 0;
			m_info = new BS2NetEventExtInfo();
			m_userId = String.Empty;
			m_cardId = new BS2NetValueArray<byte>(32);
			m_doorId = 0;
			m_zoneId = 0;
			m_ioDevice = new BS2NetEventExtIoDevice();
			m_tnaKey = 0;
			m_jobCode = 0;
		}

		public BS2NetEventMask EventMask 
		{
			get {
				return m_eventMask;
			}
		}

		public uint Id 
		{
			get {
				return m_id;
			}
		}

		public BS2NetEventExtInfo Info
		{
			get {
				return m_info;
			}
		}

		public string UserId
		{
			get {
				return m_userId;
			}
		}

		public BS2NetValueArray<byte> CardId
		{
			get {
				return m_cardId;
			}
		}

		public uint DoorId
		{
			get {
				return m_doorId;
			}
		}
		
		public uint ZoneId
		{
			get {
				return m_zoneId;
			}
		}
		
		public BS2NetEventExtIoDevice IoDevice
		{
			get {
				return m_ioDevice;
			}
		}
		
		public byte TnaKey
		{
			get {
				return m_tnaKey;
			}
		}
		
		public uint JobCode
		{
			get {
				return m_jobCode;
			}
		}

		/// <summary>
		/// Nested Info and IoDevice are formatted through their own ToString. UserId is wrapped in
		/// double quotes.
		/// </summary>
		public override string ToString()
		{
			StringBuilder sb = null;

			sb = new StringBuilder();

			sb.Append("{");

			sb.AppendFormat("EventMask:'{0}' ", m_eventMask);
			sb.AppendFormat("Id:{0} ", m_id);
			sb.AppendFormat("Info:{0} ", m_info);
			sb.AppendFormat("UserId:\"{0}\" ", m_userId);
			sb.AppendFormat("CardId:{0} ", m_cardId);
			sb.AppendFormat("DoorId:{0} ", m_doorId);
			sb.AppendFormat("ZoneId:{0} ", m_zoneId);
			sb.AppendFormat("IoDevice:{0} ", m_ioDevice);
			sb.AppendFormat("TnaKey:{0} ", m_tnaKey);
			sb.AppendFormat("JobCode:{0}", m_jobCode);

			sb.Append("}");

			return sb.ToString();
		}

		/// <summary>
		/// Copies the ID and mask first, then each optional member only if its mask bit is set.
		/// With only UserId and DoorId set, the info, card, zone, IO, key and job fields keep their
		/// earlier contents, which are the constructor defaults on a fresh object.
		/// </summary>
		internal unsafe static void FromBS2EventBlob(BS2EventBlob* source, BS2NetEventBlob result)
		{
			result.m_eventMask = (BS2NetEventMask)(source->mask);
			result.m_id = source->id;
			// The test passes only when every bit of the flag is present in the mask.
			if((source->mask & (ushort)BS2NetEventMask.EventInfo) == (ushort)BS2NetEventMask.EventInfo)
				BS2NetEventExtInfo.FromBS2EventExtInfo(&source->info, result.m_info);

			if((source->mask & (ushort)BS2NetEventMask.UserId) == (ushort)BS2NetEventMask.UserId)
				BS2NetUtils.CharArrayToString(source->userId, 32, out result.m_userId);

			if((source->mask & (ushort)BS2NetEventMask.CardId) == (ushort)BS2NetEventMask.CardId)
			{
				// Copies all 32 bytes, with no length taken from the native side.
				for (int i = 0; i < result.m_cardId.Count; ++i)
				{
					result.m_cardId[i] = source->cardId[i];
				}
			}

			if((source->mask & (ushort)BS2NetEventMask.DoorId) == (ushort)BS2NetEventMask.DoorId)
				result.m_doorId = source->doorId;
			
			if((source->mask & (ushort)BS2NetEventMask.ZoneId) == (ushort)BS2NetEventMask.ZoneId)
				result.m_zoneId = source->zoneId;

			if((source->mask & (ushort)BS2NetEventMask.IoDevice) == (ushort)BS2NetEventMask.IoDevice)
				BS2NetEventExtIoDevice.FromBS2EventExtIoDevice(&source->ioDevice, result.m_ioDevice);

			if((source->mask & (ushort)BS2NetEventMask.TnaKey) == (ushort)BS2NetEventMask.TnaKey)
				result.m_tnaKey = source->tnaKey;

			if((source->mask & (ushort)BS2NetEventMask.JobCode) == (ushort)BS2NetEventMask.JobCode)
				result.m_jobCode = source->jobCode;
		}
	}

	//-----------------------------------------------------------------
	//	BS2NetEvent
	//-----------------------------------------------------------------

	public class BS2NetEvent
	{
		private uint m_id;
		/// <summary>
		/// Kept as the raw native timestamp. Time decodes it on every read.
		/// </summary>
		private uint m_dateTime;
		private uint m_deviceID;
		private uint m_uid;
		private string m_userId;
		/// <summary>
		/// 32-byte raw payload, and Uid and the typed Get methods reinterpret it.
		/// </summary>
		private byte[] m_data;
		private ushort m_code;
		private byte m_param;
		private byte m_image;

		/// <summary>
		/// Fills the event in place. The payload must be copied before Uid is computed from it.
		/// </summary>
		public static unsafe void FromBS2Event(BS2Event* source, BS2NetEvent result)
		{
			result.m_id = source->id;
			result.m_dateTime = source->dateTime;
			result.m_deviceID = source->deviceID;

			for (int i = 0; i < 32; ++i)
			{
				result.m_data[i] = (byte)(source->data[i]);
			}

			BS2NetUtils.CharArrayToString(source->userId, 32, out result.m_userId);

			// Uid is read from the first four payload bytes in machine byte order. On a
			// little-endian machine, the bytes 01 00 00 00 give 1.
			result.m_uid = BitConverter.ToUInt32(result.m_data, 0);
			result.m_code = source->code;
			result.m_param = source->param;
			result.m_image = source->image;
		}

		/// <summary>
		/// Only the payload array is allocated. Until FromBS2Event runs, the numbers are zero and
		/// UserID is null.
		/// </summary>
		public BS2NetEvent()
		{
			m_data = new byte[32];
		}

		public uint Id
		{
			get {
				return m_id;
			}
		}

		/// <summary>
		/// Decoded and shifted to local time on each access, not cached.
		/// </summary>
		public DateTime Time
		{
			get {
				return BS2NetUtils.BS2TimeStampToDateTime(m_dateTime).ToLocalTime();
			}
		}

		public uint DeviceID
		{
			get {
				return m_deviceID;
			}
		}

		/// <summary>
		/// Returns the internal array itself, so changes made through it also change what Uid and
		/// the Get methods read after the next refresh.
		/// </summary>
		public byte[] Data
		{
			get {
				return m_data;
			}
		}

		public string UserID
		{
			get {
				return m_userId;
			}
		}

		public uint Uid
		{
			get {
				return m_uid;
			}
		}

		/// <summary>
		/// DoorID, LiftID and ZoneID all return the same value as Uid, the first four payload
		/// bytes.
		/// </summary>
		public uint DoorID
		{
			get {
				return m_uid;
			}
		}

		public uint LiftID
		{
			get {
				return m_uid;
			}
		}

		public uint ZoneID
		{
			get {
				return m_uid;
			}
		}

		/// <summary>
		/// Reinterprets the same 32-byte payload as the requested structure. No check ties the
		/// chosen type to the event code.
		/// </summary>
		public BS2NetIOEventData GetIOEventData()
		{
			return BS2NetUtils.MarshalAs<BS2NetIOEventData>(m_data);
		}

		public BS2NetZoneIntrusionAlarmData GetZoneIntrusionAlarmData()
		{
			return BS2NetUtils.MarshalAs<BS2NetZoneIntrusionAlarmData>(m_data);
		}

		public BS2NetInterlockZoneAlarmData GetInterlockZoneAlarmData()
		{
			return BS2NetUtils.MarshalAs<BS2NetInterlockZoneAlarmData>(m_data);
		}

		public BS2NetRelayActionData GetRelayActionData()
		{
			return BS2NetUtils.MarshalAs<BS2NetRelayActionData>(m_data);
		}

		public ushort Code
		{
			get {
				return m_code;
			}
		}

		/// <summary>
		/// The high byte of Code. For code 0x1234, MainCode is 0x12 and SubCode is 0x34.
		/// </summary>
		public byte MainCode
		{
			get {
				return (byte)(m_code >> 8);
			}
		}

		public byte SubCode
		{
			get {
				return (byte)(m_code & 0xFF);
			}
		}

		public byte Param
		{
			get {
				return m_param;
			}
		}

		/// <summary>
		/// True for any nonzero native byte.
		/// </summary>
		public bool Image
		{
			get {
				return m_image != 0;
			}
		}
	}
}
