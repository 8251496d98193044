using System;
using System.Linq;
using System.Text;
using System.Runtime.InteropServices;
using System.Collections.Generic;
 
namespace TorlaRel
{
	public partial class DeviceSDK
	{
		#region DSDK Constants
		/// <summary>
		/// Standard background
		/// </summary>
		public const int DSDK_BGR_STANDARD = 0;
		/// <summary>
		/// Entry background
		/// </summary>
		public const int DSDK_BGR_ENTER = 1;
		/// <summary>
		/// Exit background
		/// </summary>
		public const int DSDK_BGR_EXIT = 2;
		/// <summary>
		/// Button mode background
		/// </summary>
		public const int DSDK_BGR_BUTTON_MODE = 3;

		private const int DSDK_MAX_FIRMWARE_NAME_SIZE = 255;
		private const int DSDK_MAX_HOST_ADDR_SIZE = 16;
		private const int DSDK_MAC_ADDR_SIZE = 6;
		private const int DSDK_USER_NAME_LENGTH = 64;
		private const int DSDK_MAX_PARAMETES_COUNT = 255;
		private const int DSDK_MAX_IO_EVENT_COUNT = 255;
		private const int DSDK_MAX_USER_CARD_COUNT = 10;
		private const int DSDK_WORK_MODEL_NAME_SIZE = 256;
		private const int DSDK_MAX_LOCAL_CHANGES_TEMPLATES = 20;

		/// <summary>
		/// Unknown finger
		/// </summary>
		public const int DSDK_FINGER_UNKNOWN = 0;
		/// <summary>
		/// Left palm
		/// </summary>
		public const int DSDK_PALM_LEFT = 100;
		/// <summary>
		/// Right palm
		/// </summary>
		public const int DSDK_PALM_RIGHT = 101;
		/// <summary>
		/// Face
		/// </summary>
		public const int DSDK_FACE = 200;
		/// <summary>
		/// Maximum intervals per schedule day
		/// </summary>
		public const int DSDK_SCHEDULE_DAY_INTERVALS = 5;
		/// <summary>
		/// Days in schedule
		/// </summary>
		public const int DSDK_SCHEDULE_DAYS = 7;
		/// <summary>
		/// Maximum number of relay states
		/// </summary>
		public const int DSDK_RELAY_STATE_MAX = 6;
		#endregion
		#region DSDK Types
		/// <summary>
		/// Device types
		/// </summary>
		public enum DSDKTypes
		{
			/// <summary>
			/// Invalid device type
			/// </summary>
			DSDK_Type_Invalid          = 0,
			/// <summary>
			/// Torlarel X5 (WTC2)
			/// </summary>
			DSDK_Type_Torlarel_WTC2    = 1,
			/// <summary>
			/// Torlarel 4
			/// </summary>
			DSDK_Type_Torlarel_4       = 2,
			/// <summary>
			/// Torlarel PVWTC
			/// </summary>
			DSDK_Type_Torlarel_PVWTC   = 3,
			/// <summary>
			/// Torlarel 5M
			/// </summary>
			DSDK_Type_Torlarel_5M      = 4,
			/// <summary>
			/// Torlarel X3 (PVWTC2)
			/// </summary>
			DSDK_Type_Torlarel_PVWTC2  = 5,
			/// <summary>
			/// Torlarel UniPass2
			/// </summary>
			DSDK_Type_Torlarel_UniPass2  = 6,
			/// <summary>
			/// Torlarel ProxE
			/// </summary>
			DSDK_Type_Torlarel_ProxE  = 7,
			/// <summary>
			/// Torlarel Quasar
			/// </summary>
			DSDK_Type_Torlarel_Quasar  = 8,
			/// <summary>
			/// Torlarel IS
			/// </summary>
			DSDK_Type_Torlarel_IS  = 9,
			/// <summary>
			/// Torlarel UniPass Pro P8
			/// </summary>
			DSDK_Type_Torlarel_UniPass_Pro = 10,
			/// <summary>
			/// Torlarel Quasar 7''
			/// </summary>
			DSDK_Type_Torlarel_Quasar_7 = 11,
			/// <summary>
			/// Torlarel KeyPass
			/// </summary>
			DSDK_Type_Torlarel_KeyPass = 12,
			/// <summary>
			/// Torlarel Universal UniPass Pro
			/// </summary>
			DSDK_Type_Torlarel_UniPass_Pro_2 = 13,
			
			/// <summary>
			/// Torlarel Mini
			/// </summary>
			DSDK_Type_Torlarel_Mini    = 100,
			/// <summary>
			/// Torlarel RFID
			/// </summary>
			DSDK_Type_Torlarel_RFID    = 101,
			/// <summary>
			/// Torlarel PVWM
			/// </summary>
			DSDK_Type_Torlarel_PVWM    = 102,
			/// <summary>
			/// Torlarel PJ
			/// </summary>
			DSDK_Type_Torlarel_PJ      = 103,
			/// <summary>
			/// Torlarel OSDP
			/// </summary>
			DSDK_Type_Torlarel_OSDP    = 104,
			/// <summary>
			/// Torlarel PJ
			/// </summary>
			DSDK_Type_Torlarel_PJ_2      = 105,
			/// <summary>
			/// Torlarel RM-21
			/// </summary>
			DSDK_Type_Torlarel_RM_21     = 106,
		}
		#endregion
		#region DSDK Errors
		/// <summary>
		/// Device SDK error codes
		/// </summary>
		public enum BSSDKErrors
		{
			/// <summary>
			/// No error
			/// </summary>
			DSDK_ERR_OK       = 0,
			/// <summary>
			/// Timeout
			/// </summary>
			DSDK_ERR_TIMEOUT = 1,
			/// <summary>
			/// Not opened
			/// </summary>
			DSDK_ERR_NOT_OPENED = 2,
			/// <summary>
			/// Command error
			/// </summary>
			DSDK_ERR_COMMAND_ERROR = 3,
			/// <summary>
			/// Invalid parameter
			/// </summary>
			DSDK_ERR_INVALID_ARGUMENT = 4,
			/// <summary>
			/// Unknown error
			/// </summary>
			DSDK_ERR_UNKNOWN_ERROR = 5,
			/// <summary>
			/// Try again
			/// </summary>
			DSDK_ERR_TRY_AGAIN = 6,
			/// <summary>
			/// Not found
			/// </summary>
			DSDK_ERR_NOT_FOUND = 7,
			/// <summary>
			/// Not connected
			/// </summary>
			DSDK_ERR_NOT_CONNECTED = 8,
			/// <summary>
			/// Invalid packet
			/// </summary>
			DSDK_ERR_INVALID_PACKET = 9,
			/// <summary>
			/// Too big
			/// </summary>
			DSDK_ERR_TOO_BIG = 10,
			/// <summary>
			/// Unsupported
			/// </summary>
			DSDK_ERR_UNSUPPORTED = 11,
			/// <summary>
			/// Memory error
			/// </summary>
			DSDK_ERR_MEM = 12,
			/// <summary>
			/// Connection error
			/// </summary>
			DSDK_ERR_CONNECTION_ERROR = 13,
			/// <summary>
			/// Busy error
			/// </summary>
			DSDK_ERR_BUSY = 14,
			/// <summary>
			/// Licence error
			/// </summary>
			DSDK_ERR_LICENCE = 15,
			/// <summary>
			/// Child Device Not Found
			/// </summary>
			DSDK_ERR_CHILD_NOT_FOUND = 16,
			/// <summary>
			/// Already Exists
			/// </summary>
			DSDK_ERR_EXISTS = 17,
			/// <summary>
			/// Not Authorized
			/// </summary>
			DSDK_ERR_AUTH = 18,
			/// <summary>
			/// Device Resource Busy
			/// </summary>
			DSDK_ERR_RESOURCE_BUSY = 19,
		};
		#endregion
		#region DSDK Biometric templates
		/// <summary>
		/// Device SDK biometric templates format
		/// </summary>
		public enum DSDKTemplateFormat
		{
			/// <summary>
			/// Unknown format
			/// </summary>
			DSDK_TF_UNKNOWN = 0,	   
			/// <summary>
			/// Proprietary PVS format
			/// </summary>
			DSDK_TF_PB_PVS = 2,
			/// <summary>
			/// Proprietary updated PVS format
			/// </summary>
			DSDK_TF_PB_PVS3 = 3,
			/// <summary>
			/// Proprietary face template format
			/// </summary>
			DSDK_TF_FACE = 13,
			/// <summary>
			/// Proprietary 3DiVi face template format
			/// </summary>
			DSDK_TF_3DiVi = 400,	  
			/// <summary>
			/// Fingerprint template (IText)
			/// </summary>
			DSDK_TF_FINGER = 2001,
			/// <summary>
			/// Image format
			/// </summary>
			DSDK_TF_Image = 5000
		};
		#endregion
		#region DSDK IO Signals
		/// <summary>
		/// Device SDK IO signals
		/// </summary>
		public enum IOOut
		{
			/// <summary>
			/// Unknown output signal
			/// </summary>
			IOO_UNKNOWN				= 0,
			/// <summary>
			/// Relay #1 signal
			/// </summary>
			IOO_RELAY_1				= 1,
			/// <summary>
			/// Relay #2 signal
			/// </summary>
			IOO_RELAY_2				= 2,
			/// <summary>
			/// Red LED signal
			/// </summary>
			IOO_LED_RED				= 3,
			/// <summary>
			/// Green LED signal
			/// </summary>
			IOO_LED_GREEN			= 4,
			/// <summary>
			/// Blue LED signal
			/// </summary>
			IOO_LED_BLUE			= 5,
			/// <summary>
			/// Speaker signal.
			/// </summary>
			IOO_SPEAKER				= 6,
			/// <summary>
			/// Wiegand output signal #1.
			/// </summary>
			IOO_WIEGAND_1			= 7,
			/// <summary>
			/// Wiegand output signal #2.
			/// </summary>
			IOO_WIEGAND_2			= 8,
			/// <summary>
			/// Optorelay signal
			/// </summary>
			IOO_OPTORELAY			= 9,
			/// <summary>
			/// Relay #1 signal (Burglar Configuration)
			/// </summary>
			IOO_RELAY_BUR_1			= 10,
			/// <summary>
			/// Relay #2 signal (Burglar Configuration)
			/// </summary>
			IOO_RELAY_BUR_2			= 11,
		};

		/// <summary>
		/// Device SDK IO events
		/// </summary>
		public enum IOEvent
		{
			/// <summary>
			/// Unknown event
			/// </summary>
			IOE_UNKNOWN				= 0,
			/// <summary>
			/// The case of the device was violated
			/// </summary>
			IOE_HACK_CASE			= 1,
			/// <summary>
			/// Power supply failure.
			/// </summary>
			IOE_POWER_SUPPLY_FAILED	= 2,
			/// <summary>
			/// Fire alarm.
			/// </summary>
			IOE_FIRE_ALARM			= 3,
			/// <summary>
			/// Battery low.
			/// </summary>
			IOE_BATTERY_LOW			= 4,
			/// <summary>
			/// Successful identification.
			/// </summary>
			IOE_IDENTIFICATION_SUCCESSED = 5,
			/// <summary>
			/// Identification failure
			/// </summary>
			IOE_IDENTIFICATION_FAILED	= 6,
			/// <summary>
			/// Signal that we are waiting for biometrics
			/// </summary>
			IOE_WAIT_FINGERPRINT		= 7,
			/// <summary>
			/// Door sensor violation
			/// </summary>
			IOE_HACK_DOOR				= 8,
			/// <summary>
			/// Event «user blocked»
			/// </summary>
			IOE_USER_BLOCKED			= 9,
			/// <summary>
			/// User is blocked by schedule.
			/// </summary>
			IOE_USER_BLOCKED_SCHEDULE	= 10,
			/// <summary>
			/// User passed a double time in a row
			/// </summary>
			IOE_USER_ANTI_PASSBACK		= 11,
			/// <summary>
			/// System startup
			/// </summary>
			IOE_SYSTEM_START			= 12,
			/// <summary>
			/// Waiting for Wiegand-signal
			/// </summary>
			IOE_WAIT_WIEGAND			= 13,
			/// <summary>
			/// Processing of biometrics samples in progress.
			/// </summary>
			IOE_IDENT_PROCESSING		= 14,
			/// <summary>
			/// Emitted in MIXED mode - we wait for biometrics, but can check Wiegand ID, expecting biometrics
			/// </summary>
			IOE_WAIT_FINGER_WIEGAND		= 15,
			/// <summary>
			/// Event «user blocked due to a vacation period»
			/// </summary>
			IOE_USER_BLOCKED_HOLIDAY	= 16,
			/// <summary>
			/// Free passage to the exit was activated
			/// </summary>
			IOE_FREE_EXIT				= 17,
			/// <summary>
			/// Button of entry was pressed
			/// </summary>
			IOE_IN_BUTTON				= 18,
			/// <summary>
			/// Exit button was pressed
			/// </summary>
			IOE_OUT_BUTTON				= 19,
			/// <summary>
			/// Successful breathalyzer test
			/// </summary>
			IOE_ALCO_TEST_SUCCESS		= 20,
			/// <summary>
			/// Unsuccessful breathalyzer test
			/// </summary>
			IOE_ALCO_TEST_FAILED		= 21,
			/// <summary>
			/// Exit button was pressed
			/// </summary>
			IOE_EXIT_BUTTON				= 22,
			/// <summary>
			/// Entry closed within 2 minutes after open
			/// </summary>
			IOE_DOOR_WAS_NOT_CLOSED		= 23,
		}

		#endregion
		#region DSDK LOG
		/// <summary>
		/// Log record
		/// </summary>
		public struct DSDK_LOG_RECORD
		{
			/// <summary>
			/// Reader serial number
			/// </summary>
			public UInt32 serial;
			/// <summary>
			/// User id
			/// </summary>
			public UInt32 user;
			/// <summary>
			/// Event code
			/// </summary>
			public UInt16 event_code;
			/// <summary>
			/// Event date
			/// </summary>
			public DateTime date;
			/// <summary>
			/// Temperature value (grad C)
			/// </summary>
			public double temperature;
			/// <summary>
			/// Card number value
			/// </summary>
			public UInt64 card;
		}

		#endregion
		#region DSDK USER
		/// <summary>
		/// User data.
		/// </summary>
		public struct DSDK_USER_DATA
		{
			/// <summary>
			/// User ID in range from 1 to 4294967295
			/// </summary>
			public UInt32 uid;
			/// <summary>
			/// Set of presentation cards. You can bind several cards per user (At most 10)
			/// </summary>
			public List<UInt64> cards;
			/// <summary>
			/// User PIN-code (from 0 to 999999)
			/// </summary>
			public UInt32 pin;
			/// <summary>
			/// First name.
			/// </summary>
			public string first_name;
			/// <summary>
			/// Second name.
			/// </summary>
			public string second_name;
			/// <summary>
			/// Middle name.
			/// </summary>
			public string middle_name;
			/// <summary>
			/// Schedule ID.
			/// </summary>
			public UInt32 schedule;
			/// <summary>
			/// Is user blocked.
			/// </summary>
			public bool locked;
			/// <summary>
			/// User photo.
			/// </summary>
			public byte[] photo;
		}

		/// <summary>
		/// User template data
		/// </summary>
		public struct DSDK_USER_TEMPLATE
		{
			/// <summary>
			/// Biometric template raw data.
			/// </summary>
			public byte[] data;
			/// <summary>
			/// Finger Identifier. One of @ref DSDKFingerID
			/// </summary>
			public int finger_id;
			/// <summary>
			/// Quality.
			/// Value from 35 to 50.
			/// Specifies the quality or recommended identification threshold.
			/// Value 0 if not specified (Unknown format)
			/// </summary>
			public int quality ;
			/// <summary>
			/// Biometric template format. One of @ref DSDKTemplateFormat
			/// </summary>
			public int format;
		}

		/// <summary>
		/// Local change status
		/// </summary>
		public enum DSDKLocalChangeStatus
		{
			/// <summary>
			/// No changes.
			/// </summary>
			DSDK_CHANGES_NONE  = 0,
			/// <summary>
			/// Changes are read.
			/// </summary>
			DSDK_CHANGES_READ  = 1,
			/// <summary>
			/// Error reading changes.
			/// </summary>
			DSDK_CHANGES_ERROR = 2,
			/// <summary>
			/// The user was added to the device.
			/// </summary>
			DSDK_CHANGES_NEW   = 3,
		};

		/// <summary>
		/// Data on local changes of the user.
		/// </summary>
		public struct DSDK_USER_LOCAL_CHANGES
		{
			/// <summary>
			/// Status local changes. One of @ref DSDKLocalChangeStatus.
			/// </summary>
			public DSDKLocalChangeStatus status;

			/// <summary>
			/// A flag showing whether the template list has to be retained when changing user data.
			/// </summary>
			public bool keep_templates;

			/// <summary>
			/// User identifier.
			/// </summary>
			public UInt32 uid;

			/// <summary>
			/// Set of presentation cards = user card numbers.
			/// </summary>
			public List<UInt64> cards;

			/// <summary>
			/// PIN-code.
			/// </summary>
			public UInt32 pin;

			/// <summary>
			/// First name.
			/// </summary>
			public string first_name;

			/// <summary>
			/// Second name.
			/// </summary>
			public string second_name;

			/// <summary>
			/// Middle name.
			/// </summary>
			public string middle_name;

			/// <summary>
			/// Template data.
			/// </summary>
			public List<DSDK_USER_TEMPLATE> templates;

			/// <summary>
			/// User's photo.
			/// </summary>
			public byte[] photo;
		};
		#endregion
		#region DSDK IO Events
		/// <summary>
		/// Event signals in IO
		/// </summary>
		public struct DSDK_IO_EVENT
		{
			/// <summary>
			/// The device ID to which this IO event belongs
			/// </summary>
			public UInt32 device;
			/// <summary>
			/// IO signal source. One of @ref IOOut
			/// </summary>
			public UInt16 out_code;
			/// <summary>
			/// Event code in the device
			/// </summary>
			public UInt16 event_code;
			/// <summary>
			/// Signal start time in ms.
			/// </summary>
			public UInt16 start_value;
			/// <summary>
			/// Period of signal flashing in ms.
			/// </summary>
			public UInt16 period;
			/// <summary>
			/// Flashes count or 0 for permanent flashes.
			/// </summary>
			public UInt16 count;
		};
		#endregion
		#region DSDK DIAGNOSTICS
		/// <summary>
		/// Parameter ID
		/// </summary>
		public enum DSDKDiagnostics
		{
			/// <summary>
			/// Keyboard state
			/// </summary>
			DSDK_DIAGNOSTICS_KEYBOARD_STATE=0,
			/// <summary>
			/// Ethernet connection state
			/// </summary>
			DSDK_DIAGNOSTICS_ETHERNET_CTRL_STATE = 1,
			/// <summary>
			/// Reader state
			/// </summary>
			DSDK_DIAGNOSTICS_BIOMETRIC_READER_STATE = 2,
			/// <summary>
			/// FRAM state
			/// </summary>
			DSDK_DIAGNOSTICS_FRAM_STATE = 3,
			/// <summary>
			/// Flash state
			/// </summary>
			DSDK_DIAGNOSTICS_FLASH_STATE = 4,
			/// <summary>
			/// SDRAM state
			/// </summary>
			DSDK_DIAGNOSTICS_SDRAM_STATE = 5,
			/// <summary>
			/// Network link state
			/// </summary>
			DSDK_DIAGNOSTICS_LINK_STATE = 6,
			/// <summary>
			/// Identification server connection state
			/// </summary>
			DSDK_DIAGNOSTICS_IDENT_SERVER_CONNECTION = 7,
			/// <summary>
			/// Studio server connection state
			/// </summary>
			DSDK_DIAGNOSTICS_STUDIO_CONNECTION = 8,
			/// <summary>
			/// IP conflict state
			/// </summary>
			DSDK_DIAGNOSTICS_IP_CONFLICT = 9,
		};
		#endregion
		#region DSDK DEVICE ACTIONS
		/// <summary>
		/// Device action description.
		/// </summary>
		public struct DSDK_DEVICE_ACTION
		{
			/// <summary>
			/// Unique action number.
			/// </summary>
			public UInt32 action_id;
			/// <summary>
			/// Reader action.
			/// </summary>
			public DSDK_DEVICE_ACTION_READER reader;
			/// <summary>
			/// Relay action.
			/// </summary>
			public DSDK_DEVICE_ACTION_RELAY relay;
			/// <summary>
			/// Input action.
			/// </summary>
			public DSDK_DEVICE_ACTION_INPUT input;
		};

		/// <summary>
		/// Reader action of the device.
		/// </summary>
		public struct DSDK_DEVICE_ACTION_READER
		{
			/// <summary>
			/// Device serial number = entry serial number.
			/// </summary>
			public UInt32 serial;
		};

		/// <summary>
		/// Device relay action.
		/// </summary>
		public struct DSDK_DEVICE_ACTION_RELAY
		{
			/// <summary>
			/// Device serial number.
			/// </summary>
			public UInt32 serial;
			/// <summary>
			/// Relay number. 
			/// 1 - the first relay. 
			/// 2 - second relay.
			/// </summary>
			public int number;
			/// <summary>
			/// Opening time in milliseconds.
			/// If 0 - short.
			/// If -1 - closed until close.
			/// </summary>
			public int open_time;
		};

		/// <summary>
		/// Readers input signal handling action = calling action on input signal.
		/// </summary>
		public struct DSDK_DEVICE_ACTION_INPUT
		{
			/// <summary>
			/// Device serial number.
			/// </summary>
			public UInt32 serial;
			/// <summary>
			/// Input type/number.
			/// 1 - Entrance.
			/// 2 - Exit.
			/// </summary>
			public int number;
			/// <summary>
			/// The flag is set if the reader switches to the identification mode by signals 1 or 2 
			/// and waits for a presentation.
			/// </summary>
			public bool wait_pass;
		};
		#endregion
		#region DSDK DEVICE STATE
		/// <summary>
		/// State of relay
		/// </summary>
		public enum DSDKRelayState
		{
			/// <summary>
			/// Unknown state
			/// </summary>
			DSDK_RelayState_Unknown=0,
			/// <summary>
			/// Relay is closed
			/// </summary>
			DSDK_RelayState_Closed=1,
			/// <summary>
			/// Relay is opened
			/// </summary>
			DSDK_RelayState_Opened=2,
		};
		/// <summary>
		/// Free passage mode
		/// </summary>
		public enum DSDKPassMode
		{
			/// <summary>
			/// Normal operation with authentication
			/// </summary>
			DSDK_PASSMODE_NORMAL = 0,
			/// <summary>
			/// Free pass. All records are allowed. Log event is written.
			/// </summary>
			DSDK_PASSMODE_FREE = 1,
			/// <summary>
			/// Blocked pass. All records are blocked. Log event is written.
			/// </summary>
			DSDK_PASSMODE_BLOCKED = 2,
		};
		/// <summary>
		/// Device state
		/// </summary>
		public struct DSDK_RELAY_STATE
		{
			/// <summary>
			/// Door sensor state
			/// </summary>
			public DSDKRelayState door;
			/// <summary>
			/// Command relay state
			/// </summary>
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = DSDK_RELAY_STATE_MAX)]
			public DSDKRelayState[] relays;
			/// <summary>
			/// Out signal optorelay state
			/// </summary>
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = DSDK_RELAY_STATE_MAX)]
			public DSDKRelayState[] out_state;
			/// <summary>
			/// In signal state
			/// </summary>
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = DSDK_RELAY_STATE_MAX)]
			public DSDKRelayState[] in_state;
			/// <summary>
			/// Current free pass mode of device
			/// </summary>
			public DSDKPassMode freepass;
		};

		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
		private struct _DSDK_LOG_RECORD
		{
			public UInt32 serial;
			public UInt32 user;
			public UInt16 event_code;
			public UInt16 year;
			public byte month;
			public byte day;
			public byte hour;
			public byte minute;
			public byte second;
			public double temperature;
			public UInt64 card;
		};

		private struct _DSDK_DATETIME
		{
			public UInt16 year;
			public byte month;
			public byte day;
			public byte hour;
			public byte minute;
			public byte second;
		};
		#endregion
		#region device descriptor
		/// <summary>
		/// Device class descriptor
		/// </summary>
        public struct DSDK_DEVICE
        {
            /// <summary>
            /// Device type
            /// </summary>
            public DSDKTypes type;
            /// <summary>
            /// Device (device) serial number.
            /// </summary>
            public UInt32 serial;
            /// <summary>
            /// Firmware device version.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = DSDK_MAX_FIRMWARE_NAME_SIZE)]
            public string firmware;
            /// <summary>
            /// IP-address of the device.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = DSDK_MAX_HOST_ADDR_SIZE)]
            public string addr;
            /// <summary>
            /// Port device.
            /// </summary>
            public UInt16 port;
        };

		/// <summary>
		/// Connection options
		/// </summary>
		public struct DSDK_CONNECT_OPTIONS
		{
			/// <summary>
			/// Connection timeout
			/// </summary>
			public UInt16 connect_timeout;
			/// <summary>
			/// Exchange timeout
			/// </summary>
			public UInt16 exchange_timeout;
		};
		#endregion
		#region DSDK EVENT SCHEDULE
		/// <summary>
		/// Event schedule
		/// </summary>
		public struct DSDK_SCHEDULE_DATA
		{
			/// <summary>
			/// Schedule ID. ID cannot be 0. In the DSDK_ERR_EXISTS_ID error the height is occupied.
			/// </summary>
			public UInt32 id;
			/// <summary>
			/// Day counting from Monday to Saturday, Sunday is in the last place
			/// |Mon| |Tue| |Wed| |Thu| |Fri| |Sat| |Sun|
			/// </summary>
			public List<DSDK_SCHEDULE_DAY> days;
		};

		/// <summary>
		/// Schedule day
		/// </summary>
		public struct DSDK_SCHEDULE_DAY
		{
			/// <summary>
			/// Time intervals of the day
			/// </summary>
			public List<DSDK_SCHEDULE_INTERVAL> intervals;
		};

		/// <summary>
		/// Schedule time interval
		/// </summary>
		public struct DSDK_SCHEDULE_INTERVAL
		{
			/// <summary>
			/// Interval start minute
			/// </summary>
			public UInt32 start_minute;
			/// <summary>
			/// Interval end minute
			/// </summary>
			public UInt32 end_minute;
		};

		private struct _DSDK_SCHEDULE_DATA
		{
			public UInt32 id;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = DSDK_SCHEDULE_DAYS)]
			public _DSDK_SCHEDULE_DAY[] days;
		};

		private struct _DSDK_SCHEDULE_DAY
		{
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = DSDK_SCHEDULE_DAY_INTERVALS)]
			public _DSDK_SCHEDULE_INTERVAL[] intervals;
		};

		private struct _DSDK_SCHEDULE_INTERVAL
		{
			public UInt32 start_minute;
			public UInt32 end_minute;
		};
		#endregion
		#region DSDK SYSTEM SETTINGS
		/// <summary>
		/// Parameter.
		/// </summary>
		public struct DSDK_SYS_PARAMETER
		{
			/// <summary>
			/// Identifier. 
			/// System parameter list.
			/// </summary>
			public UInt32 id;
			/// <summary>
			/// Value.
			/// Each system parameter may need its own value.
			/// </summary>
			public UInt32 value;
		};

		/// <summary>
		/// Diagnostic parameter.
		/// </summary>
		public struct DSDK_DIAGNOSTIC_PARAMETER
		{
			/// <summary>
			/// Identifier.
			/// </summary>
			public DSDKDiagnostics id;
			/// <summary>
			/// Value.
			/// Each diagnostic parameter may need its own value.
			/// </summary>
			public UInt32 value;
		};

		/// <summary>
		/// Identifier states
		/// Firmware update process stage
		/// </summary>
		public enum DSDKFirwareUpdateState
		{
			/// <summary>
			/// Firmware update ended or hasn't been started
			/// </summary>
			DSDK_UFS_NONE		= 0,	
			/// <summary>
			/// Firmware update error
			/// </summary>
			DSDK_UFS_FAILED		= 1,	
			/// <summary>
			/// Firmware update started
			/// </summary>
			DSDK_UFS_STARTED	= 2,	
			/// <summary>
			/// Firmware update finished, device is rebooting
			/// </summary>
			DSDK_UFS_FINISHED	= 3,
			/// <summary>
			/// Updating
			/// </summary>
			DSDK_UFS_UPDATING	= 4
		};
		/// <summary>
		/// Firmware update status
		/// </summary>
		public struct DSDK_FIRMWARE_UPDATE_STATUS
		{
			/// <summary>
			/// Update process stage
			/// </summary>
			public DSDKFirwareUpdateState state;

			/// <summary>
			/// Update progress (1...100%)
			/// </summary>
			public int progress;
		};
		#endregion
		#region Dll import block [DLLImport("devicesdk5.dll")]
		#region Device creation and destroy

		/// <summary>
		/// Create device-handler.
		/// </summary>
		/// <returns>Device handle</returns>
		[DllImport("devicesdk5.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern IntPtr dsdk_create();
	  
		/// <summary>
		/// Release device-handler.
		/// </summary>
		/// <param name="handle">Device handle</param>
		[DllImport("devicesdk5.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern void dsdk_release(out IntPtr handle);
		/// <summary>
		/// Obtain device type by serial number.
		/// </summary>
		/// <param name="handle"> Device handle</param>
		/// <param name="id"> Device serial number</param>
		/// <returns>Device type @ref DSDKTypes</returns>
		[DllImport("devicesdk5.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern int dsdk_get_type(IntPtr handle, UInt32 id);



		/// <summary>
		/// Search for devices.
		/// Devices are collected in the consolidated list in @ref mgr_t. This procedure is non-blocking. 
		/// Devices can be found slowly, which takes 10-20 seconds for a full update of the list. 
		/// Over time, the number of devices in the list will increase as long as each device issues an answer to the search request (search timeout can be specified using the dsdk_config_set() function). 
		/// Devices that respond late will get to the list only in the next iteration of the search. 
		/// When dsdk_search_stop() is called, pending responses will not arrive, which will make it impossible to add late responding devices to the list. 
		/// If the search is stopped due to a problem in the user program, this may result in a handle leakage error because the device in the list contains a pointer handle to a device connection, 
		/// which will remain incomplete as long as the client and server are disabled. 
		/// To completely stop the search, call the dsdk_search_devices() manager and wait for the subsequent search function to return an empty list. 
		/// This guarantees that all handles to the devices in the new list are released and the search is stopped. 
		/// In this case, the connection to the old devices will not be closed. 
		/// Connections will be saved only as long as the manager is running or the device responds to the ping command 
		/// (if for some reason this was not done automatically, we recommend calling dsdk_ping() after the search is completed). 
		/// To clear all connections, after stopping the search, you must call the manager dsdk_release() again and wait until the new list 
		/// is the same as the old list (not only by type, but also by links of pointers). This guarantees that all connections to devices are closed.
		/// </summary>
		/// <param name="handle">Device manager.</param>
		/// <param name="device_list">List of found devices.</param>
		/// <returns>Error code. @ref DSDK_ERR_OK if success or error.</returns>
		public static int dsdk_search_devices(IntPtr handle, ref List<DSDK_DEVICE> device_list)
		{
			// Fixed capacity of 100 device records. The native call receives the capacity in
			// `count` and overwrites it with the number actually written, and only that many
			// records are read back.
			int count = 100;
			IntPtr p_devs = Marshal.AllocHGlobal(count * Marshal.SizeOf(typeof(DSDK_DEVICE)));
			int res;
			try
			{
				res = dsdk_search_devices(handle, p_devs, ref count);
				if (res == (int)BSSDKErrors.DSDK_ERR_OK)
				{
					IntPtr next = p_devs;
					for (int i = 0; i < count; i++)
					{
						DSDK_DEVICE dnfo = (DSDK_DEVICE)Marshal.PtrToStructure(next, typeof(DSDK_DEVICE));
						device_list.Add(dnfo);
						// Records are packed back to back, so the pointer advances by one
						// marshalled DSDK_DEVICE size. For example, record 2 starts at p_devs + 2
						// * SizeOf(DSDK_DEVICE).
						next += Marshal.SizeOf(typeof(DSDK_DEVICE));
					}
				}
			}
			finally
			{
				Marshal.FreeHGlobal(p_devs);
			}
			return res;
		}
		[DllImport("devicesdk5.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern int dsdk_search_devices(IntPtr handle, IntPtr devices, ref int count);

		/// <summary>
		/// Search for devices of level 2
		/// </summary>
		/// <param name="handle">Device manager</param>
		/// <param name="id">ID of the parent device</param>
		/// <param name="device_list">List of child devices found</param>
		/// <returns>Error code. @ref DSDK_ERR_OK if success or error.</returns>
		internal static int dsdk_search_child(IntPtr handle, UInt32 id, ref List<UInt32> device_list)
		{
			// Room for 100 child serials of 4 bytes each, 400 bytes. `count` goes in as capacity
			// and comes back as the number found.
			int count = 100;
			IntPtr p_devs = Marshal.AllocHGlobal(count * Marshal.SizeOf(typeof(UInt32)));
			int res;
			try
			{
				res = dsdk_search_child(handle, id, p_devs, ref count);
				if (res == (int)BSSDKErrors.DSDK_ERR_OK)
				{
					// This prints to the console on every successful child search.
					Console.WriteLine("Found children device count: {0}", count);
					IntPtr next = p_devs;
					for (int i = 0; i < count; i++)
					{
						UInt32 dnfo = (UInt32)Marshal.PtrToStructure(next, typeof(UInt32));
						device_list.Add(dnfo);
						next += Marshal.SizeOf(typeof(UInt32));
					}
				}
			}
			finally
			{
				Marshal.FreeHGlobal(p_devs);
			}
			return res;
		}

		[DllImport("devicesdk5.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern int dsdk_search_child(IntPtr handle, UInt32 id, IntPtr devices, ref int count);


		/// <summary>
		/// Function adds a specific device.
		/// </summary>
		/// <param name="handle">Device manager</param>
		/// <param name="type">Specific type of device.@ref DSDKTypes</param>
		/// <param name="serial">Device serial number</param>
		/// <returns>Device identifier</returns>
		[DllImport("devicesdk5.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern UInt32 dsdk_add_device(IntPtr handle, int type, UInt32 serial);
		
		/// <summary>
		/// Remove device from the manager
		/// After the device is removed from the list,
		/// the device object in it will not be removed from the memory.
		/// It is recommended to disconnect the device when removing.
		/// </summary>
		/// <param name="handle">Device manager.</param>
		/// <param name="id">Device serial number</param>
		/// <returns>Error code @ref DSDK_ERR_OK if success or error</returns>
		[DllImport("devicesdk5.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern int dsdk_remove_device(IntPtr handle, UInt32 id);


		#endregion

		#region Device connection function

		/// <summary>
		/// Connect to device.
		/// </summary>
		/// <param name="handle">Device handler.</param>
		/// <param name="id">Device serial.</param>
		/// <param name="addr">IP-address of the device.</param>
		/// <param name="port">Port.</param>
		/// <param name="timeout">Timeout.</param>
		/// <returns>Error code @ref DSDK_ERR_OK if success or error.</returns>
		[DllImport("devicesdk5.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern int dsdk_connect(IntPtr handle, UInt32 id, [MarshalAs(UnmanagedType.LPStr)] string addr, UInt16 port, UInt16 timeout);

		/// <summary>
		/// Connection with parameters.
		/// Extended connection with options.
		/// </summary>
		/// <param name="handle">Device handler.</param>
		/// <param name="id">Device Serial.</param>
		/// <param name="addr">IP-Address of the device.</param>
		/// <param name="port">Port.</param>
		/// <param name="connect_options">Connecting options.</param>
		/// <returns>Error code @ref DSDK_ERR_OK if success or error</returns>
        [DllImport("devicesdk5.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern int dsdk_connect_opt(IntPtr handle, UInt32 id, [MarshalAs(UnmanagedType.LPStr)] string addr, UInt16 port, ref DSDK_CONNECT_OPTIONS connect_options);


		/// <summary>
		/// Disconnect device
		/// </summary>
		/// <param name="handle">Device handle</param>
		/// <param name="id">Device serial number</param>
		/// <returns>Error code. @ref DSDK_ERR_OK if success or error.</returns>
		[DllImport("devicesdk5.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern int dsdk_disconnect(IntPtr handle, UInt32 id);


		/// <summary>
		/// Init device.
		/// Accept all settings, work models, users from the workstation to the device.
		/// </summary>
		/// <param name="handle">Device handler</param>
		/// <param name="id">Device serial</param>
		/// <returns>Error code @ref DSDK_ERR_OK if success or error.</returns>
		[DllImport("devicesdk5.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern int dsdk_init_device(IntPtr handle, UInt32 id);

		/// <summary>
		/// Reset device.
		/// After resetting the device, the connection to the device will break.
		/// The user must reconnect to the device after the specified time.
		/// </summary>
		/// <param name="handle">Device handler.</param>
		/// <param name="id">Device serial.</param>
		/// <returns>Error code. @ref DSDK_ERR_OK if success or error.</returns>
		[DllImport("devicesdk5.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern int dsdk_reset_device(IntPtr handle, UInt32 id);


		/// <summary>
		/// Get device firmware version.
		/// </summary>
		/// <param name="handle">Device handler.</param>
		/// <param name="device_id">Device serial.</param>
		/// <param name="version">Device firmware version.</param>
		/// <returns>Error code. @ref DSDK_ERR_OK if success or error.</returns>
		public static int dsdk_get_firmware_version(IntPtr handle, UInt32 device_id , out string version)
		{
			// Buffer of DSDK_MAX_FIRMWARE_NAME_SIZE (255) bytes for a zero-terminated ANSI string
			// written by the native call. The same size is copied back whole and cut at the first
			// zero.
			IntPtr ptr = Marshal.AllocHGlobal(DSDK_MAX_FIRMWARE_NAME_SIZE);
			int res = 0;
			version = string.Empty;
			try
			{
				res = dsdk_get_firmware_version(handle, device_id, ptr);
				if (res == (int)BSSDKErrors.DSDK_ERR_OK)
				{
					byte[] arr = new byte[DSDK_MAX_FIRMWARE_NAME_SIZE];
					Marshal.Copy(ptr, arr, 0, DSDK_MAX_FIRMWARE_NAME_SIZE);
					version = stringFromASCIIBytes(arr);
				}
			}
			finally
			{
				Marshal.FreeHGlobal(ptr);
			}
			return res;
		}
		[DllImport("devicesdk5.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern int dsdk_get_firmware_version(IntPtr handle, UInt32 id, IntPtr version);

		/// <summary>
		/// Get the serial number of the device.
		/// </summary>
		/// <param name="handle">Device handler.</param>
		/// <param name="id">Device serial.</param>
		/// <param name="serial">Device serial number.</param>
		/// <returns>Error code. @ref DSDK_ERR_OK if success or error.</returns>
		[DllImport("devicesdk5.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern int dsdk_get_serial(IntPtr handle, UInt32 id, out UInt32 serial);

		/// <summary>
		/// Get network settings of device
		/// </summary>
		/// <param name="handle">Device handler.</param>
		/// <param name="device_id">Device serial.</param>
		/// <param name="address">IP-address of the device.</param>
		/// <param name="port">Port.</param>
		/// <returns>Error code. @ref DSDK_ERR_OK if success or error.</returns>
		public static int dsdk_get_network_config(IntPtr handle, UInt32 device_id, out string address, out UInt16 port)
		{
			IntPtr res = Marshal.AllocHGlobal(DSDK_MAX_HOST_ADDR_SIZE);
			address = string.Empty;
			port = 0;
			int retval = 0;
			try
			{
				retval = dsdk_get_network_config(handle, device_id, res, out port);
				if (retval == (int)BSSDKErrors.DSDK_ERR_OK)
				{
					byte[] arr = new byte[DSDK_MAX_HOST_ADDR_SIZE];
					Marshal.Copy(res, arr, 0, DSDK_MAX_HOST_ADDR_SIZE);
					address = stringFromASCIIBytes(arr);
				}
			}
			finally
			{
				Marshal.FreeHGlobal(res);
			}
			return retval;
		}
		[DllImport("devicesdk5.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern int dsdk_get_network_config(IntPtr handle, UInt32 id, IntPtr addr, out UInt16 port);

		/// <summary>
		/// Get the full network settings of the device.
		/// </summary>
		/// <param name="handle">Device handler.</param>
		/// <param name="device_id">Device serial.</param>
		/// <param name="address">IP-address of the device.</param>
		/// <param name="port">Port.</param>
		/// <param name="mask">IP-mask.</param>
		/// <param name="gate">IP-address of the gateway.</param>
		/// <param name="mac">MAC-address.</param>
		/// <returns>Error code. @ref DSDK_ERR_OK if success or error.</returns>
		public static int dsdk_get_network_config_full(IntPtr handle, UInt32 device_id, out string address, out UInt16 port, out string mask, out string gate, out string mac)
		{
			IntPtr res = Marshal.AllocHGlobal(DSDK_MAX_HOST_ADDR_SIZE);
			IntPtr msk = Marshal.AllocHGlobal(DSDK_MAX_HOST_ADDR_SIZE);
			IntPtr gw = Marshal.AllocHGlobal(DSDK_MAX_HOST_ADDR_SIZE);
			// The MAC buffer is DSDK_MAC_ADDR_SIZE (6) bytes, and the text decode stops at the
			// first zero byte, so the result depends on what those 6 bytes hold.
			IntPtr mac_addr = Marshal.AllocHGlobal(DSDK_MAC_ADDR_SIZE);
			int retval;
			// Outputs are preset to empty strings and port 0 so that callers get defined values
			// when the native call fails.
			address = mask = gate = mac = string.Empty;
			port = 0;
			retval = 0;
			try
			{
				retval = dsdk_get_network_config_full(handle, device_id, res, out port, msk, gw, mac_addr);
				if (retval == (int)BSSDKErrors.DSDK_ERR_OK)
				{
					byte[] arr = new byte[DSDK_MAX_HOST_ADDR_SIZE];
					Marshal.Copy(res, arr, 0, DSDK_MAX_HOST_ADDR_SIZE);
					address = stringFromASCIIBytes(arr);
					byte[] arrMsk = new byte[DSDK_MAX_HOST_ADDR_SIZE];
					Marshal.Copy(msk, arrMsk, 0, DSDK_MAX_HOST_ADDR_SIZE);
					mask = stringFromASCIIBytes(arrMsk);
					byte[] arrGw = new byte[DSDK_MAX_HOST_ADDR_SIZE];
					Marshal.Copy(gw, arrGw, 0, DSDK_MAX_HOST_ADDR_SIZE);
					gate = stringFromASCIIBytes(arrGw);
					byte[] arrMac = new byte[DSDK_MAC_ADDR_SIZE];
					Marshal.Copy(mac_addr, arrMac, 0, DSDK_MAC_ADDR_SIZE);
					mac = stringFromASCIIBytes(arrMac);
				}
			}
			finally
			{
				Marshal.FreeHGlobal(res);
				Marshal.FreeHGlobal(msk);
				Marshal.FreeHGlobal(gw);
				Marshal.FreeHGlobal(mac_addr);
			}
			return retval;
		}
		[DllImport("devicesdk5.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern int dsdk_get_network_config_full(IntPtr handle, UInt32 id, IntPtr addr, out UInt16 port, IntPtr mask, IntPtr gate, IntPtr mac);

		/// <summary>
		/// Set network settings of device
		/// </summary>
		/// <param name="handle">Device handler.</param>
		/// <param name="id">Device serial.</param>
		/// <param name="addr">IP-address of the device.</param>
		/// <param name="port">Port.</param>
		/// <returns>Error code. @ref DSDK_ERR_OK if success or error.</returns>
		[DllImport("devicesdk5.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern int dsdk_set_network_config(IntPtr handle, UInt32 id, [MarshalAs(UnmanagedType.LPStr)] string addr, UInt16 port);

		/// <summary>
		/// Set full network settings
		/// Extended version of network settings change
		/// </summary>
		/// <param name="handle">Device handler.</param>
		/// <param name="id">Device serial.</param>
		/// <param name="addr">IP-address of the device.</param>
		/// <param name="port">Port.</param>
		/// <param name="mask">IP-mask.</param>
		/// <param name="gate">IP-address of the gateway.</param>
		/// <param name="mac">MAC-address.</param>
		/// <returns>Error code. @ref DSDK_ERR_OK if success or error.</returns>
		[DllImport("devicesdk5.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern int dsdk_set_network_config_full(IntPtr handle, UInt32 id, [MarshalAs(UnmanagedType.LPStr)] string addr, UInt16 port, [MarshalAs(UnmanagedType.LPStr)]  string mask, [MarshalAs(UnmanagedType.LPStr)] string gate, [MarshalAs(UnmanagedType.LPStr)] string mac);

	  
		/// <summary>
		/// Add an action to the device.
		/// </summary>
		/// <param name="handle">Device handler.</param>
		/// <param name="id">Device serial.</param>
		/// <param name="action">Added action.</param>
		/// <returns>Error code. @ref DSDK_ERR_OK if success or error</returns>
		[DllImport("devicesdk5.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern int dsdk_add_device_action(IntPtr handle, UInt32 id, ref DSDK_DEVICE_ACTION action);

		/// <summary>
		/// Remove an action from the device.
		/// </summary>
		/// <param name="handle">Device handler.</param>
		/// <param name="id">Device serial.</param>
		/// <param name="action_id">Action.</param>
		/// <returns>Error code. @ref DSDK_ERR_OK if success or error</returns>
		[DllImport("devicesdk5.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern int dsdk_remove_device_action(IntPtr handle, UInt32 id, UInt32 action_id);

		/// <summary>
		/// Set time on the device.
		/// </summary>
		/// <param name="handle">Device handler.</param>
		/// <param name="device_id">Device serial.</param>
		/// <param name="dt">Time value.</param>
		/// <returns>Error code. @ref DSDK_ERR_OK if success or error</returns>
		public static int dsdk_set_time(IntPtr handle, UInt32 device_id, DateTime dt)
		{
			_DSDK_DATETIME time;
			time = new _DSDK_DATETIME();
			// Each component is narrowed to the native byte/UInt16 fields. A DateTime always keeps
			// them in range: year 1 to 9999, month up to 12, second up to 59.
			time.year = (UInt16)dt.Year;
			time.month = (Byte)dt.Month;
			time.day = (Byte)dt.Day;
			time.hour = (Byte)dt.Hour;
			time.minute = (Byte)dt.Minute;
			time.second = (Byte)dt.Second;
			// The local variable's wall-clock fields are sent as-is. No conversion between local
			// time and UTC takes place here.
			return dsdk_set_time(handle, device_id, ref time);
		}
		[DllImport("devicesdk5.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern int dsdk_set_time(IntPtr handle, UInt32 id, ref _DSDK_DATETIME devtime);

		/// <summary>
		/// Get the settings of the device.
		/// </summary>
		/// <param name="handle">Device handler.</param>
		/// <param name="id">Device serial.</param>
		/// <param name="parameters">Settings</param>
		/// <returns>Error code. @ref DSDK_ERR_OK if success or error.</returns>
		public static int dsdk_get_system_parameters(IntPtr handle, UInt32 id, ref List<DSDK_SYS_PARAMETER> parameters)
		{
			// The native call writes into a contiguous block that starts at arr[0], so the array
			// must hold DSDK_MAX_PARAMETES_COUNT (255) entries. Passing ref arr[0] pins the array
			// and passes its address.
			DSDK_SYS_PARAMETER[] arr = new DSDK_SYS_PARAMETER[DSDK_MAX_PARAMETES_COUNT];
			int count = DSDK_MAX_PARAMETES_COUNT;
			// `count` is declared `out`, so the native call sees no capacity from here. It gets
			// only the array's start, and the 255-entry array has to be large enough for what it
			// writes.
			int ret = dsdk_get_system_parameters(handle, id, ref arr[0], out count);
			if (ret == (int)BSSDKErrors.DSDK_ERR_OK)
			{
				for (int i = 0; i < count; i++)
				{
					parameters.Add(arr[i]);
				}
			}
			return ret;
		}
		[DllImport("devicesdk5.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern int dsdk_get_system_parameters(IntPtr handle, UInt32 id, ref DSDK_SYS_PARAMETER param, out int count);


		/// <summary>
		/// Set system settings.
		/// </summary>
		/// <param name="handle">Device handler.</param>
		/// <param name="id">Device serial.</param>
		/// <param name="parameters">Settings</param>
		/// <returns>Error code. @ref DSDK_ERR_OK if success or error.</returns>
		public static int dsdk_set_system_parameters(IntPtr handle, UInt32 id, List<DSDK_SYS_PARAMETER> parameters)
		{
            // An empty list returns OK without a native call, because ref arr[0] on an empty array
            // would throw IndexOutOfRangeException.
            if (parameters.Count == 0)
                return (int)BSSDKErrors.DSDK_ERR_OK;
			DSDK_SYS_PARAMETER[] arr = parameters.ToArray();
			// ref arr[0] passes the whole array as a contiguous block of arr.Length parameter
			// pairs.
			int ret = dsdk_set_system_parameters(handle, id, ref arr[0], arr.Length);

			return ret;
		}
		[DllImport("devicesdk5.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern int dsdk_set_system_parameters(IntPtr handle, UInt32 id, ref DSDK_SYS_PARAMETER param, int count);

		/// <summary>
		/// Get device diagnostics.
		/// </summary>
		/// <param name="handle">Device handler.</param>
		/// <param name="device_id">Device serial.</param>
		/// <param name="diagnostics">Diagnostics parameters</param>
		/// <returns>Error code. @ref DSDK_ERR_OK if success or error.</returns>
		public static int dsdk_get_diagnostics(IntPtr handle, UInt32 device_id, ref  List<DSDK_DIAGNOSTIC_PARAMETER> diagnostics)
		{
			// Diagnostics come back in the same id/value layout as system parameters. The raw id
			// is then cast to DSDKDiagnostics, and unknown ids become unnamed enum values.
			DSDK_SYS_PARAMETER[] arr = new DSDK_SYS_PARAMETER[DSDK_MAX_PARAMETES_COUNT];
			int count = DSDK_MAX_PARAMETES_COUNT;
			int ret = dsdk_get_diagnostics(handle, device_id, ref arr[0], out count);
			if (ret == (int)BSSDKErrors.DSDK_ERR_OK)
			{
				for (int i = 0; i < count; i++)
				{
					DSDK_DIAGNOSTIC_PARAMETER p = new DSDK_DIAGNOSTIC_PARAMETER();
					p.id = (DSDKDiagnostics)arr[i].id;
					p.value = arr[i].value;
					diagnostics.Add(p);
				}
			}
			return ret;
		}
		[DllImport("devicesdk5.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern int dsdk_get_diagnostics(IntPtr handle, UInt32 id, ref DSDK_SYS_PARAMETER param, out int count);

		/// <summary>
		/// Get the table of IO signals and responses to them.
		/// </summary>
		/// <param name="handle">Device handler.</param>
		/// <param name="id">Device serial.</param>
		/// <param name="events">IO signals table</param>
		/// <returns>Error code. @ref DSDK_ERR_OK if success or error.</returns>
		public static int dsdk_get_io_config(IntPtr handle, UInt32 id, ref List<DSDK_IO_EVENT> events)
		{
			// Fixed 255-entry buffer for IO events. The native call writes from arr[0] and reports
			// how many in count.
			DSDK_IO_EVENT[] arr = new DSDK_IO_EVENT[DSDK_MAX_IO_EVENT_COUNT];
			int count = DSDK_MAX_IO_EVENT_COUNT;
			int ret = dsdk_get_io_config(handle, id, ref arr[0], out count);
			if (ret == (int)BSSDKErrors.DSDK_ERR_OK)
			{
				for (int i = 0; i < count; i++)
				{
					events.Add(arr[i]);
				}
			}
			return ret;
		}
		[DllImport("devicesdk5.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern int dsdk_get_io_config(IntPtr handle, UInt32 id, ref DSDK_IO_EVENT events, out int count);

	  
		/// <summary>
		/// Set the table of IO signals and responses to them.
		/// </summary>
		/// <param name="handle">Device handler.</param>
		/// <param name="id">Device serial.</param>
		/// <param name="events">IO signals table</param>
		/// <returns>Error code. @ref DSDK_ERR_OK if success or error.</returns>
		public static int dsdk_set_io_config(IntPtr handle, UInt32 id, List<DSDK_IO_EVENT> events)
		{
            // Empty input returns OK because arr[0] of an empty array would throw.
            if (events.Count == 0)
                return (int)BSSDKErrors.DSDK_ERR_OK;
			DSDK_IO_EVENT[] arr = events.ToArray();
			return dsdk_set_io_config(handle , id ,ref arr[0],arr.Length);
		}
		[DllImport("devicesdk5.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern int dsdk_set_io_config(IntPtr handle, UInt32 id, ref DSDK_IO_EVENT events, int count);

	  
		/// <summary>
		/// Update firmware on device.
		/// Updating the device process is asynchronous.
		/// You can track the progress by calling the status request function dsdk_get_update_firmware_status()
		/// </summary>
		/// <param name="handle">Device handler.</param>
		/// <param name="device_id">Device serial.</param>
		/// <param name="firmware">Firmware.</param>
		/// <returns>Error code. @ref DSDK_ERR_OK if success or error.</returns>
		public static int dsdk_update_firmware(IntPtr handle, UInt32 device_id, byte[] firmware)
		{
			// The firmware image is copied into unmanaged memory for the call and freed
			// afterwards. The update itself continues asynchronously on the device.
			IntPtr ptr = Marshal.AllocHGlobal(firmware.Length);
			// This copy runs before the try block, so an exception here leaves ptr allocated.
			Marshal.Copy(firmware, 0, ptr, firmware.Length);
		    int res = 0;
			try
			{
				res = dsdk_update_firmware(handle, device_id, ptr, firmware.Length);
			}
			finally
			{
				Marshal.FreeHGlobal(ptr);
			}
			return res;
		}
		[DllImport("devicesdk5.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern int dsdk_update_firmware(IntPtr handle, UInt32 id, IntPtr data, int size);

		/// <summary>
		/// Update firmware on device from url.
		/// Updating the device process is asynchronous.
		/// You can track the progress by calling the status request function dsdk_get_update_firmware_status()
		/// </summary>
		/// <param name="handle">Device handler.</param>
		/// <param name="device_id">Device serial.</param>
		/// <param name="url">url to firmware file</param>
		/// <returns>Error code. @ref DSDK_ERR_OK if success or error.</returns>
		[DllImport("devicesdk5.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern int dsdk_update_firmware_url(IntPtr handle, UInt32 device_id, [MarshalAs(UnmanagedType.LPStr)] string url);
	  
		/// <summary>
		/// Get update status.
		/// </summary>
		/// <param name="handle">Device handler.</param>
		/// <param name="device_id">Device serial.</param>
		/// <param name="status">Update status.</param>
		/// <returns>Error code. @ref DSDK_ERR_OK if success or error.</returns>
		public static int dsdk_get_update_firmware_status(IntPtr handle, UInt32 device_id, ref DSDK_FIRMWARE_UPDATE_STATUS status)
		{
			// The native call fills plain ints, which are then mapped to the enum. A state outside
			// DSDKFirwareUpdateState keeps its raw number.
			int state = 0, progress = 0;
			int retval = dsdk_get_update_firmware_status(handle, device_id, ref state, ref progress);
			status.state = (DSDKFirwareUpdateState)state;
			status.progress = progress;
			return retval;
		}
		[DllImport("devicesdk5.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern int dsdk_get_update_firmware_status(IntPtr handle, UInt32 device_id, ref int state, ref int progress);

	  
		/// <summary>
		/// 
		/// Get access logs.
		/// Log records are added in the order from the last recorded record into the list: the last entry will be at the beginning of the list. 
		/// In this case, we do not chase the log, so if the last record has been overwritten at the time of filling the list, then the first record in the list will be the record that has just been overwritten, and not the actual record.
		/// </summary>
		/// <param name="handle">Device handler.</param>
		/// <param name="device_id">Device serial.</param>
		/// <param name="maxcount">No more entries than the specified amount.</param>
		/// <param name="logs">Log list.</param>
		/// <returns>Error code. @ref DSDK_ERR_OK if success or error.</returns>
		public static int dsdk_get_logs(IntPtr handle, UInt32 device_id, int maxcount, ref List<DSDK_LOG_RECORD> logs)
		{
			// A non-positive maxcount is rejected up front, because a zero-length array has no
			// arr[0] to pass and a negative length would throw.
			if (maxcount <= 0)
				return (int)BSSDKErrors.DSDK_ERR_INVALID_ARGUMENT;
			_DSDK_LOG_RECORD[] arr = new _DSDK_LOG_RECORD[maxcount];
			int count = 0;
			// maxcount tells the native call the array capacity. count returns how many records it
			// filled.
			int retval = dsdk_get_logs(handle, device_id, maxcount, ref arr[0], out count);
			if (retval == (int)BSSDKErrors.DSDK_ERR_OK)
			{
				for (int i = 0; i < count; i++)
				{
					DSDK_LOG_RECORD rec;
					rec = new DSDK_LOG_RECORD();
					rec.serial = arr[i].serial;
					rec.user = arr[i].user;
					rec.event_code = arr[i].event_code;
					try
					{
						// Device timestamps are treated as local time. A record with an impossible
						// date, for example month 0 or February 30, throws here.
						rec.date = new DateTime(arr[i].year, arr[i].month, arr[i].day, arr[i].hour, arr[i].minute, arr[i].second, DateTimeKind.Local);
					}
					catch (ArgumentOutOfRangeException) { continue; }
					rec.temperature = arr[i].temperature;
					rec.card = arr[i].card;
					logs.Add(rec);
				}
			}
			return retval;
		}
		[DllImport("devicesdk5.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern int dsdk_get_logs(IntPtr handle, UInt32 id, int maxcount, ref _DSDK_LOG_RECORD logs, out int count);
		/// <summary>
		/// Get a log record from the device's cache.
		/// </summary>
		/// <param name="handle">Device handler</param>
		/// <param name="device_id">Device serial</param>
		/// <param name="maxcount">The number of requested records</param>
		/// <param name="logs">List of requested records</param>
		/// <param name="relays_state">The state of the device.</param>
		/// <returns>Error code. @ref DSDK_ERR_OK if success or error.</returns>
		public static int dsdk_get_log_cache(IntPtr handle, UInt32 device_id, int maxcount, ref List<DSDK_LOG_RECORD> logs, ref DSDK_RELAY_STATE relays_state)
		{
			if (maxcount <= 0)
				return (int)BSSDKErrors.DSDK_ERR_INVALID_ARGUMENT;
			_DSDK_LOG_RECORD[] arr = new _DSDK_LOG_RECORD[maxcount];
			int count = 0;
			// relays_state is filled through the same call. Its arrays are marshalled by value
			// with DSDK_RELAY_STATE_MAX (6) entries each.
			int retval = dsdk_get_log_cache(handle, device_id, maxcount, ref arr[0], out count , ref relays_state );
			if (retval == (int)BSSDKErrors.DSDK_ERR_OK)
			{
				for (int i = 0; i < count; i++)
				{
					DSDK_LOG_RECORD rec;
					rec = new DSDK_LOG_RECORD();
					rec.serial = arr[i].serial;
					rec.user = arr[i].user;
					rec.event_code = arr[i].event_code;
					try
					{
						rec.date = new DateTime(arr[i].year, arr[i].month, arr[i].day, arr[i].hour, arr[i].minute, arr[i].second, DateTimeKind.Local);
					}
					catch (ArgumentOutOfRangeException) { continue; }
					rec.temperature = arr[i].temperature;
					rec.card = arr[i].card;
					logs.Add(rec);
				}
			}
			return retval;
		}
		[DllImport("devicesdk5.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern int dsdk_get_log_cache(IntPtr handle, UInt32 id, int maxcount, ref _DSDK_LOG_RECORD logs, out int count , ref DSDK_RELAY_STATE relays_state );

	  
		/// <summary>
		/// Add a schedule event on the device.
		/// </summary>
		/// <param name="handle">Device handler.</param>
		/// <param name="id">Device serial.</param>
		/// <param name="schedule">The schedule</param>
		/// <returns>Error code. @ref DSDK_ERR_OK if success or error.</returns>
		public static int dsdk_add_schedule(IntPtr handle, UInt32 id, DSDK_SCHEDULE_DATA schedule)
		{
			// A list can never have a negative Count, so in effect this checks only the upper
			// bound of 7 days. A null days list throws NullReferenceException.
			if (schedule.days.Count <0 || schedule.days.Count > DSDK_SCHEDULE_DAYS)
				return (int)BSSDKErrors.DSDK_ERR_INVALID_ARGUMENT;
			foreach (DSDK_SCHEDULE_DAY d in schedule.days)
			{
				// Each day may hold at most DSDK_SCHEDULE_DAY_INTERVALS (5) intervals. A null
				// intervals list throws.
				if (d.intervals.Count < 0 || d.intervals.Count > DSDK_SCHEDULE_DAY_INTERVALS)
					return (int)BSSDKErrors.DSDK_ERR_INVALID_ARGUMENT;
			}
			_DSDK_SCHEDULE_DATA sd;
			sd = new _DSDK_SCHEDULE_DATA();
			// The native struct always has 7 days of 5 intervals. Every slot is preallocated so
			// the fixed-size ByValArray marshalling gets arrays of exactly SizeConst length.
			sd.days = new _DSDK_SCHEDULE_DAY[DSDK_SCHEDULE_DAYS];
			for (int i = 0; i < DSDK_SCHEDULE_DAYS; i++)
			{
				sd.days[i].intervals = new _DSDK_SCHEDULE_INTERVAL[DSDK_SCHEDULE_DAY_INTERVALS];
			}
			sd.id = schedule.id;
			// Days and intervals the caller does not supply stay zeroed: start 0 and end 0. For
			// example, passing 5 days leaves Saturday and Sunday with all-zero intervals.
			for (int i = 0; i < schedule.days.Count; i++)
			{
				for (int j = 0; j < schedule.days[i].intervals.Count; j++)
				{
					sd.days[i].intervals[j].start_minute = schedule.days[i].intervals[j].start_minute;
					sd.days[i].intervals[j].end_minute = schedule.days[i].intervals[j].end_minute;
				}
			}
			int res;
			res = dsdk_add_schedule(handle, id, ref sd);
			return res;
		}
		[DllImport("devicesdk5.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern int dsdk_add_schedule(IntPtr handle, UInt32 id, ref _DSDK_SCHEDULE_DATA scheduledata);

		/// <summary>
		/// Remove schedule event from device.
		/// To remove the event, specify its ID in the ID.
		/// </summary>
		/// <param name="handle">Device handler.</param>
		/// <param name="id">Device serial.</param>
		/// <param name="schedule">The schedule</param>
		/// <returns>Error code. @ref DSDK_ERR_OK if success or error.</returns>
		public static int dsdk_remove_schedule(IntPtr handle, UInt32 id, DSDK_SCHEDULE_DATA schedule)
		{
			_DSDK_SCHEDULE_DATA sd;
			sd = new _DSDK_SCHEDULE_DATA();
			// Only the schedule id is sent. days stays null, and the marshaller has to turn it
			// into the fixed 7-day block.
			sd.id = schedule.id;
			int res;
			res = dsdk_remove_schedule(handle, id, ref sd);
			return res;
		}

		[DllImport("devicesdk5.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern int dsdk_remove_schedule(IntPtr handle, UInt32 id, ref _DSDK_SCHEDULE_DATA scheduledata);

		#endregion

		#region Работа с пользователями
		/// <summary>
		/// Get the count of users and templates.
		/// </summary>
		/// <param name="handle">Device handler.</param>
		/// <param name="id">Device serial.</param>
		/// <param name="user_count">Count of users.</param>
		/// <param name="biometric_count">Count of templates.</param>
		/// <returns>Error code. @ref DSDK_ERR_OK if success or error.</returns>
		[DllImport("devicesdk5.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern int dsdk_get_user_count(IntPtr handle, UInt32 id, out UInt32 user_count, out UInt32 biometric_count);


		/// <summary>
		/// Add user.
		/// If the required user uid already exists in the database, its settings will be updated.
		/// </summary>
		/// <param name="handle">Device handler.</param>
		/// <param name="device_id">Device serial.</param>
		/// <param name="user_data">User settings.</param>
		/// <param name="templs">User templates table</param>
		/// <param name="accesses">Available readers serial</param>
		/// <returns>Error code. @ref DSDK_ERR_OK if success or error.</returns>
		public static int dsdk_add_user(IntPtr handle, UInt32 device_id, DSDK_USER_DATA user_data, List<DSDK_USER_TEMPLATE> templs, List<UInt32> accesses)
		{
			_DSDK_USER_DATA ud;
			ud = new _DSDK_USER_DATA();
			ud.uid = user_data.uid;
			// The native struct has exactly 10 card slots. Unused slots stay 0, and extra cards
			// beyond 10 are silently ignored.
			ud.cards = new UInt64[DSDK_MAX_USER_CARD_COUNT];
			ud.name = new byte[DSDK_USER_NAME_LENGTH];
			ud.midname = new byte[DSDK_USER_NAME_LENGTH];
			ud.surname = new byte[DSDK_USER_NAME_LENGTH];
			ud.pin = user_data.pin;
			ud.schedule = user_data.schedule;
			// The native side uses an int flag: 1 means locked, 0 means unlocked.
			ud.locked = user_data.locked ? 1 : 0;
			// template_count is set from templs. A null templs list throws here, and so does a
			// null accesses list below.
			ud.template_count = (uint)templs.Count();
			ud.photo = IntPtr.Zero;
			ud.photo_size = 0;
			if (user_data.cards != null)
			{
				for (int i = 0; i < user_data.cards.Count() && i < DSDK_MAX_USER_CARD_COUNT; i++) 
					ud.cards[i] = user_data.cards[i];
			}
			if (user_data.photo != null && user_data.photo.Count() > 0)
			{
				// The photo is copied to unmanaged memory that every branch below frees in its
				// finally block. An exception before those try blocks leaves it allocated.
				ud.photo = Marshal.AllocHGlobal(user_data.photo.Count());
				ud.photo_size = user_data.photo.Count();
				Marshal.Copy(user_data.photo, 0, ud.photo, user_data.photo.Count());
			}
			if (user_data.first_name != null)
			{
				string name = user_data.first_name;
				// Names are cut to 32 UTF-16 characters before encoding. This keeps typical
				// multi-byte UTF-8 text, for example Cyrillic at 2 bytes each giving 64 bytes,
				// within the 64-byte field.
				if (name.Length > 32)
					name = name.Substring(0, 32);
				byte[] namebytes = Encoding.UTF8.GetBytes( name );
                // The copy is capped at 64 bytes. Four-byte characters can still exceed that and
                // be cut mid-sequence, and a 64-byte name leaves no terminating zero.
                Buffer.BlockCopy(namebytes, 0, ud.name, 0, Math.Min(namebytes.Length, DSDK_USER_NAME_LENGTH));
			}
			if (user_data.middle_name != null)
			{
				string name = user_data.middle_name;
				if (name.Length > 32)
					name = name.Substring(0, 32);
				byte[] namebytes = Encoding.UTF8.GetBytes( name );
                Buffer.BlockCopy(namebytes, 0, ud.midname, 0, Math.Min(namebytes.Length, DSDK_USER_NAME_LENGTH));
			}
			if (user_data.second_name != null)
			{
				string name = user_data.second_name;
				if (name.Length > 32)
					name = name.Substring(0, 32);
				byte[] namebytes =  Encoding.UTF8.GetBytes(name);
                Buffer.BlockCopy(namebytes, 0, ud.surname, 0, Math.Min(namebytes.Length, DSDK_USER_NAME_LENGTH));
			}
			int ret = 0;
			// Four overloads exist because an empty array has no element 0 to pass by ref. Empty
			// lists are sent as IntPtr.Zero with a count of 0.
			if (templs.Count == 0 && accesses.Count == 0)
			{
				try 
				{
					ret = dsdk_add_user(handle, device_id, ref ud, 0, IntPtr.Zero, 0, IntPtr.Zero);
				}
				finally
				{
					if (ud.photo != IntPtr.Zero) Marshal.FreeHGlobal(ud.photo);
				}
			}
			else if (accesses.Count == 0)
			{
				_DSDK_USER_TEMPLATE[] temps = new _DSDK_USER_TEMPLATE[templs.Count()];
				for (int i = 0; i < templs.Count(); i++)
				{
					// Each template's bytes get their own unmanaged block. All blocks are freed
					// after the call, even on failure. A null data field throws before the try
					// block, leaving earlier blocks and the photo allocated.
					temps[i].data = Marshal.AllocHGlobal(templs[i].data.Length);
					temps[i].size = templs[i].data.Length;
					temps[i].finger_id = templs[i].finger_id;
					temps[i].format = templs[i].format;
					Marshal.Copy(templs[i].data, 0, temps[i].data, templs[i].data.Length);
				}
				try
				{
					// ref temps[0] passes the template array as one contiguous block. Each element
					// embeds a pointer to its own data.
					ret = dsdk_add_user(handle, device_id,ref ud,templs.Count(),ref temps[0],0,IntPtr.Zero);
				}
				finally
				{
					for (int i = 0; i < templs.Count(); i++) 
						Marshal.FreeHGlobal(temps[i].data);
					if (ud.photo != IntPtr.Zero) Marshal.FreeHGlobal(ud.photo);
				}
			}
			else if (templs.Count == 0)
			{
				// Allowed readers are sent as an array of single-serial structs, one per entry in
				// accesses.
				_DSDK_USER_ACCESS[] acc = new _DSDK_USER_ACCESS[accesses.Count];
				for (int i = 0; i < accesses.Count; i++) 
					acc[i].serial = accesses[i];
				
				try
				{
					ret = dsdk_add_user(handle, device_id,ref ud, 0,IntPtr.Zero ,accesses.Count,ref acc[0]);
				}
				finally
				{
					if (ud.photo != IntPtr.Zero) Marshal.FreeHGlobal(ud.photo);
				}
			}
			else
			{
				_DSDK_USER_TEMPLATE[] temps = new _DSDK_USER_TEMPLATE[templs.Count()];
				for (int i = 0; i < templs.Count(); i++)
				{
					temps[i].data = Marshal.AllocHGlobal(templs[i].data.Length);
					temps[i].size = templs[i].data.Length;
					temps[i].finger_id = templs[i].finger_id;
					temps[i].format = templs[i].format;
					Marshal.Copy(templs[i].data, 0, temps[i].data, templs[i].data.Length);
				}
				_DSDK_USER_ACCESS[] acc = new _DSDK_USER_ACCESS[accesses.Count];
				for (int i = 0; i < accesses.Count; i++) 
					acc[i].serial = accesses[i];
				
				try
				{
					ret = dsdk_add_user(handle, device_id,ref ud, templs.Count(),ref temps[0],accesses.Count,ref acc[0]);
				}
				finally
				{
					for (int i = 0; i < templs.Count(); i++) 
						Marshal.FreeHGlobal(temps[i].data);
					if (ud.photo != IntPtr.Zero) Marshal.FreeHGlobal(ud.photo);
				}
			}
		  
			return ret;
		}

		[DllImport("devicesdk5.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern int dsdk_add_user(IntPtr handle, UInt32 id, ref _DSDK_USER_DATA userdata, int tcount, IntPtr templates, int acount, IntPtr accesses );

		[DllImport("devicesdk5.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern int dsdk_add_user(IntPtr handle, UInt32 id, ref _DSDK_USER_DATA userdata, int tcount, ref _DSDK_USER_TEMPLATE templates, int acount, IntPtr accesses );
		[DllImport("devicesdk5.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern int dsdk_add_user(IntPtr handle, UInt32 id, ref _DSDK_USER_DATA userdata, int tcount, IntPtr templates ,int acount, ref _DSDK_USER_ACCESS accesses );
		[DllImport("devicesdk5.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern int dsdk_add_user(IntPtr handle, UInt32 id, ref _DSDK_USER_DATA userdata, int tcount, ref _DSDK_USER_TEMPLATE templates ,int acount, ref _DSDK_USER_ACCESS accesses );


		/// <summary>
		/// Native layout of a user record. Field order and sizes must match the native definition,
		/// because the struct is passed by reference.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
		private struct _DSDK_USER_DATA
		{
			public UInt32 uid;

			/// <summary>
			/// This single-card field is never set by the code shown and is sent as 0. Cards go
			/// through the cards array.
			/// </summary>
			public UInt32 card;

			/// <summary>
			/// The size here is a literal 10, which matches DSDK_MAX_USER_CARD_COUNT. The arrays
			/// assigned to cards must be exactly this length.
			/// </summary>
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
			public UInt64[] cards;

			public UInt32 pin;

			/// <summary>
			/// 64-byte UTF-8 name fields, matching DSDK_USER_NAME_LENGTH.
			/// </summary>
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
			public byte[] name;

			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
			public byte[] midname;

			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
			public byte[] surname;

			public UInt32 schedule;

			public UInt32 template_count;

			public int locked;

			public int photo_size;

			public IntPtr photo;
		}
		/// <summary>
		/// Native template record. size and data describe one unmanaged byte block, and id and
		/// quality are also read back from scans.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
		private struct _DSDK_USER_TEMPLATE
		{
			public int size;

			public IntPtr data;

			public int finger_id;

			public int format;

			public int id;

			public int quality;
		};

		/// <summary>
		/// Native local-changes record, returned with memory the library owns. It is released by
		/// dsdk_free_user_local_changes.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
		private struct _DSDK_USER_LOCAL_CHANGES
		{
			public int status;

			public int keep_templates;

			public UInt32 uid;

			/// <summary>
			/// Only one card is carried here, so a change reports at most one card.
			/// </summary>
			public UInt64 card;

			public UInt32 pin;

			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
			public byte[] name;

			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
			public byte[] midname;

			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
			public byte[] surname;

			public int template_count;

			/// <summary>
			/// The record holds at most 20 templates inline. template_count indicates how many are
			/// filled.
			/// </summary>
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = DSDK_MAX_LOCAL_CHANGES_TEMPLATES)]
			public _DSDK_USER_TEMPLATE[] templates;

			public int photo_size;

			public IntPtr photo;
		};
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
		private struct _DSDK_USER_ACCESS
		{
			public UInt32 serial;
		};

		/// <summary>
		/// Remove user.
		/// </summary>
		/// <param name="handle">Device handler.</param>
		/// <param name="id">Device serial.</param>
		/// <param name="user_data">User data.</param>
		/// <returns>Error code. @ref DSDK_ERR_OK if success or error.</returns>
		public static int dsdk_remove_user(IntPtr handle, UInt32 id, DSDK_USER_DATA user_data)
		{
			_DSDK_USER_DATA ud;
			ud = new _DSDK_USER_DATA();
			ud.uid = user_data.uid;
			// Removal identifies the user by uid and cards. The name, pin and other fields stay
			// zero or null.
			ud.cards = new UInt64[DSDK_MAX_USER_CARD_COUNT];
			if (user_data.cards != null)
			{
				for (int i = 0; i < user_data.cards.Count() && i < DSDK_MAX_USER_CARD_COUNT; i++) ud.cards[i] = user_data.cards[i];
			}
			return dsdk_remove_user(handle, id, ref ud);
		}

		[DllImport("devicesdk5.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern int dsdk_remove_user(IntPtr handle, UInt32 id, ref _DSDK_USER_DATA userdata);

		/// <summary>
		/// Block user.
		/// </summary>
		/// <param name="handle">Device handler.</param>
		/// <param name="id">Device serial.</param>
		/// <param name="user_data">User data.</param>
		/// <returns>Error code. @ref DSDK_ERR_OK if success or error.</returns>
		public static int dsdk_block_user(IntPtr handle, UInt32 id, DSDK_USER_DATA user_data)
		{
			_DSDK_USER_DATA ud;
			ud = new _DSDK_USER_DATA();
			ud.uid = user_data.uid;
			ud.cards = new UInt64[DSDK_MAX_USER_CARD_COUNT];
			if (user_data.cards != null)
			{
				for (int i = 0; i < user_data.cards.Count() && i < DSDK_MAX_USER_CARD_COUNT; i++) ud.cards[i] = user_data.cards[i];
			}
			return dsdk_block_user(handle, id, ref ud);
		}
		[DllImport("devicesdk5.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern int dsdk_block_user(IntPtr handle, UInt32 id, ref _DSDK_USER_DATA userdata);
		/// <summary>
		/// Unblock user.
		/// </summary>
		/// <param name="handle">Device handler.</param>
		/// <param name="id">Device serial.</param>
		/// <param name="user_data">User data.</param>
		/// <returns>Error code. @ref DSDK_ERR_OK if success or error.</returns>
		public static int dsdk_unblock_user(IntPtr handle, UInt32 id, DSDK_USER_DATA user_data)
		{
			_DSDK_USER_DATA ud;
			ud = new _DSDK_USER_DATA();
			ud.uid = user_data.uid;
			ud.cards = new UInt64[DSDK_MAX_USER_CARD_COUNT];
			if (user_data.cards != null)
			{
				for (int i = 0; i < user_data.cards.Count() && i < DSDK_MAX_USER_CARD_COUNT; i++) ud.cards[i] = user_data.cards[i];
			}
			return dsdk_unblock_user(handle, id, ref ud);
		}
		[DllImport("devicesdk5.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern int dsdk_unblock_user(IntPtr handle, UInt32 id, ref _DSDK_USER_DATA userdata);
		#endregion

		#region Device control commands

		/// <summary>
		/// Open relay.
		/// The relay opens for a period defined by the "Strike period" system setting.
		/// After the specified period, the relay will close.
		/// </summary>
		/// <param name="handle">Device handler.</param>
		/// <param name="id">Device serial.</param>
		/// <returns>Error code. @ref DSDK_ERR_OK if success or error.</returns>
		[DllImport("devicesdk5.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern int dsdk_open_relay(IntPtr handle, UInt32 id);
		
		/// <summary>
		/// Close relay.
		/// </summary>
		/// <param name="handle">Device handler.</param>
		/// <param name="id">Device serial.</param>
		/// <returns>Error code. @ref DSDK_ERR_OK if success or error.</returns>
		[DllImport("devicesdk5.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern int dsdk_close_relay(IntPtr handle, UInt32 id);

		/// <summary>
		/// Set the free pass mode.
		/// In this mode, the service regime or opening of the relay is not available.
		/// In the event of entry being open, allow violation events cannot be triggered.
		/// Anti-passback works as intended.
		/// </summary>
		/// <param name="handle">Device handler.</param>
		/// <param name="id">Device serial.</param>
		/// <param name="mode">Access mode. @ref DSDKPassMode</param>
		/// <returns>Error code. @ref DSDK_ERR_OK if success or error.</returns>
		[DllImport("devicesdk5.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern int dsdk_set_pass_mode(IntPtr handle, UInt32 id, int mode);

		/// <summary>
		/// Set the background image of the user registration screen on the device screen.
		/// </summary>
		/// <param name="handle">Device handler.</param>
		/// <param name="id">Device serial.</param>
		/// <param name="mode">1-custom 0-default.</param>
		/// <param name="data">JPEG/PNG image.</param>
		/// <param name="size">Image size.</param>
		/// <returns>Error code. @ref DSDK_ERR_OK if success or error.</returns>
		[DllImport("devicesdk5.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern int dsdk_set_background(IntPtr handle, UInt32 id, int mode, IntPtr data, int size);
		#endregion

		#region Scanning biometrics and cards
		/// <summary>
		/// Request card identification.
		/// </summary>
		/// <param name="handle">Device handler.</param>
		/// <param name="id">Device serial.</param>
		/// <param name="card">Card number.</param>
		/// <returns>Error code. @ref DSDK_ERR_OK if success or error.</returns>
		[DllImport("devicesdk5.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern int dsdk_scan_card(IntPtr handle, UInt32 id, out UInt64 card);

		/// <summary>
		/// Identify the card in the database.
		/// </summary>
		/// <param name="handle">Device handler.</param>
		/// <param name="id">Device serial.</param>
		/// <param name="card">Card number.</param>
		/// <returns>Error code. @ref DSDK_ERR_OK if success or error.</returns>
		[DllImport("devicesdk5.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern int dsdk_identify_card(IntPtr handle, UInt32 id, UInt64 card);


		/// <summary>
		/// Biometric scan settings.
		/// </summary>
		public struct DSDK_SCAN_SETTINGS
		{
			/// <summary>
			/// Finger Identifier. One of @ref DSDKFingerID
			/// </summary>
			public int finger_id;
			/// <summary>
			/// Required template quality.
			/// The value of the template quality (from 35 to 50), when scanned, is then included in the template.
			/// If required_quality = 0, the reader will choose quality (its own threshold) to scan the template.
			/// </summary>
			public int required_quality;
		};

		/// <summary>
		/// Request finger or palm sample to identify.
		/// If successful, the function allocates the memory for the templates.
		/// The function does not perform identification of the sample according to the database of the device.
		/// </summary>
		/// <param name="handle">Device handler.</param>
		/// <param name="id">Device serial.</param>
		/// <param name="scan_settings">Scan settings.</param>
		/// <param name="count">Buffer size</param>
		/// <param name="templs">Templates, no more than count</param>
		/// <returns>Error code. @ref DSDK_ERR_OK if success or error.</returns>
		public static int dsdk_scan_biometric ( IntPtr handle, UInt32 id, ref DSDK_SCAN_SETTINGS scan_settings , int count ,ref List<DSDK_USER_TEMPLATE> templs )
		{
			// Room for `count` native template records. The native call fills up to `count`
			// entries and reports how many in readcount, so `count` must be positive and match the
			// size passed below.
			IntPtr ptr = Marshal.AllocHGlobal( Marshal.SizeOf( typeof(_DSDK_USER_TEMPLATE) ) * count );
			int readcount = 0;
			int ret = 0;
			try
			{
				// scan_settings is passed by reference with the managed layout of
				// DSDK_SCAN_SETTINGS, two ints in order, so those fields must not be reordered or
				// retyped.
				ret = dsdk_scan_biometric ( handle ,  id ,ref scan_settings , ptr , count , out readcount );
				// With an error or zero templates there is nothing to copy. The finally block
				// still frees the buffer, and dsdk_free_biometric is skipped because no template
				// memory was handed back.
				if ( ret != (int)BSSDKErrors.DSDK_ERR_OK || readcount == 0 )
				{
					return ret;
				}
				IntPtr curptr = ptr;
				for ( int i = 0; i < readcount; i++ )
				{
					_DSDK_USER_TEMPLATE res = (_DSDK_USER_TEMPLATE)Marshal.PtrToStructure ( curptr , typeof(_DSDK_USER_TEMPLATE) );
					// Entries with size 0 carry no template data and are skipped, so the result
					// list can be shorter than readcount.
					if ( res.size > 0 )
					{
						DSDK_USER_TEMPLATE templ;
						templ = new DSDK_USER_TEMPLATE();
						templ.finger_id = res.finger_id;
						templ.quality = res.quality;
						templ.format = res.format;
						templ.data = new byte[res.size];
						// The bytes must be copied into managed memory before dsdk_free_biometric
						// runs, because res.data points at memory handed back by the native call.
						Marshal.Copy ( res.data , templ.data , 0 , res.size);
						templs.Add(templ);
					}
					curptr += Marshal.SizeOf( typeof(_DSDK_USER_TEMPLATE) );
				}
				// This releases the template data the native scan allocated. It has to run after
				// every template is copied and before the outer buffer is freed. An early return
				// or an exception during the copy skips it.
				dsdk_free_biometric ( ptr , readcount );
			}
			finally
			{
				Marshal.FreeHGlobal( ptr );
			}
			return ret;
		}
	  
		[DllImport("devicesdk5.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern int dsdk_scan_biometric ( IntPtr handle, UInt32 id, ref DSDK_SCAN_SETTINGS scan_settings, IntPtr templs, int count,out int readcount) ;
	  
		[DllImport("devicesdk5.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern int dsdk_free_biometric ( IntPtr templs, int count) ;
		#endregion

		#region Work with local DB
		[DllImport("devicesdk5.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern int dsdk_get_local_changes ( IntPtr handle, UInt32 device_id,ref _DSDK_USER_LOCAL_CHANGES changes);
		/// <summary>
		/// Obtain the result of a previous biometric identification or card presentation.
		/// </summary>
		/// <param name="handle">Handle of the device.</param>
		/// <param name="device_id">Device serial.</param>
		/// <param name="changes">Re-query result.</param>
		/// <returns>Error code. @ref DSDK_ERR_OK if success or error.</returns>
		public static int dsdk_get_local_changes(IntPtr handle, UInt32 device_id, ref DSDK_USER_LOCAL_CHANGES changes)
		{
			_DSDK_USER_LOCAL_CHANGES lc;
			lc = new _DSDK_USER_LOCAL_CHANGES();
			// lc is filled by the native call, and its embedded pointers (template data, photo)
			// point into native memory. This memory is copied below before it is freed.
			int ret =  dsdk_get_local_changes( handle , device_id ,ref lc );
			if ( ret != (int)BSSDKErrors.DSDK_ERR_OK )
				return ret;
			changes.status = (DSDKLocalChangeStatus)lc.status;
			changes.keep_templates = ( lc.keep_templates != 0 );
			changes.uid = lc.uid;
			changes.pin = lc.pin;
			changes.cards = new List<UInt64>();
			// A card of 0 is treated as "no card" and left out of the list.
			if ( lc.card != 0 )
				changes.cards.Add (lc.card);
			changes.first_name = stringFromUTF8Bytes(lc.name);
			changes.second_name = stringFromUTF8Bytes(lc.surname);
			changes.middle_name = stringFromUTF8Bytes(lc.midname);
			changes.templates = new List<DSDK_USER_TEMPLATE>();
			// template_count is trusted as an index into the 20-slot templates array. A larger
			// value would throw IndexOutOfRangeException.
			for ( int i = 0 ; i < lc.template_count ; i++ )
			{
				if ( lc.templates[i].size > 0 )
				{
					DSDK_USER_TEMPLATE templ;
					templ = new DSDK_USER_TEMPLATE();
					templ.finger_id = lc.templates[i].finger_id;
					templ.quality = lc.templates[i].quality;
					templ.format = lc.templates[i].format;
					templ.data = new byte[lc.templates[i].size];
					Marshal.Copy ( lc.templates[i].data , templ.data , 0 , lc.templates[i].size);
					changes.templates.Add(templ);
				}
			}
			if ( lc.photo_size > 0 )
			{
				changes.photo = new byte[lc.photo_size];
				Marshal.Copy ( lc.photo , changes.photo , 0 , lc.photo_size );
			}
			// This frees the native memory that lc refers to. It runs only after all data is
			// copied, and it is skipped if a copy throws.
			dsdk_free_user_local_changes ( ref lc );
			return ret;
		}
		/// <summary>
		/// Reset the previous result (to prevent it from obtaining again).
		/// </summary>
		/// <param name="handle">Device handler.</param>
		/// <param name="device_id">Device serial.</param>
		/// <param name="uid">The user ID.</param>
		/// <param name="card">Card number.</param>
		/// <returns>Error code. @ref DSDK_ERR_OK if success or error.</returns>
		[DllImport("devicesdk5.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern int dsdk_reset_local_changes( IntPtr handle, UInt32 device_id , UInt32 uid , UInt64 card) ;
		[DllImport("devicesdk5.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern int dsdk_get_local_changes_new_user(IntPtr handle, UInt32 device_id, UInt32 uid, ref _DSDK_USER_LOCAL_CHANGES changes);

		/// <summary>
		/// Get the local changes of a new user.
		/// </summary>
		/// <param name="handle">Handle of the device.</param>
		/// <param name="device_id">Device serial.</param>
		/// <param name="uid">The user ID.</param>
		/// <param name="changes">Result</param>
		/// <returns>Error code. @ref DSDK_ERR_OK if success or error.</returns>
		public static int dsdk_get_local_changes_new_user(IntPtr handle, UInt32 device_id, UInt32 uid, ref DSDK_USER_LOCAL_CHANGES changes)
		{
			_DSDK_USER_LOCAL_CHANGES lc;
			lc = new _DSDK_USER_LOCAL_CHANGES();
			int ret = dsdk_get_local_changes_new_user(handle, device_id, uid, ref lc);
			if (ret != (int)BSSDKErrors.DSDK_ERR_OK)
				return ret;
			changes.status = (DSDKLocalChangeStatus)lc.status;
			changes.keep_templates = (lc.keep_templates != 0);
			changes.uid = lc.uid;
			changes.pin = lc.pin;
			changes.cards = new List<UInt64>();
			if (lc.card != 0)
				changes.cards.Add(lc.card);
			changes.first_name = stringFromUTF8Bytes(lc.name);
			changes.second_name = stringFromUTF8Bytes(lc.surname);
			changes.middle_name = stringFromUTF8Bytes(lc.midname);
			changes.templates = new List<DSDK_USER_TEMPLATE>();
			for (int i = 0; i < lc.template_count; i++)
			{
				if (lc.templates[i].size > 0)
				{
					DSDK_USER_TEMPLATE templ;
					templ = new DSDK_USER_TEMPLATE();
					templ.finger_id = lc.templates[i].finger_id;
					templ.quality = lc.templates[i].quality;
					templ.format = lc.templates[i].format;
					templ.data = new byte[lc.templates[i].size];
					Marshal.Copy(lc.templates[i].data, templ.data, 0, lc.templates[i].size);
					changes.templates.Add(templ);
				}
			}
			if (lc.photo_size > 0)
			{
				changes.photo = new byte[lc.photo_size];
				Marshal.Copy(lc.photo, changes.photo, 0, lc.photo_size);
			}
			dsdk_free_user_local_changes(ref lc);
			return ret;
		}

		[DllImport("devicesdk5.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern int dsdk_free_user_local_changes ( ref _DSDK_USER_LOCAL_CHANGES changes) ;
		#endregion

		#region identification mode

		/// <summary>
		/// Get identification mode
		/// </summary>
		/// <param name="handle">Device handler.</param>
		/// <param name="id">Device serial.</param>
		/// <param name="is_server_mode">if true use global server mode </param>
		/// <param name="srv_address">Server Address</param>
		/// <param name="srv_port">Server Port</param>
		/// <returns>Error code. @ref DSDK_ERR_OK if success or error</returns>
		public static int dsdk_get_identification_mode(IntPtr handle, UInt32 id, out bool is_server_mode , out string srv_address , out UInt16 srv_port )
		{
			srv_address = string.Empty;
			srv_port = 0;
			is_server_mode = false;
			// Buffer sized by DSDK_WORK_MODEL_NAME_SIZE (256) for the server address. Its length
			// is passed so the native side can stay within it.
			IntPtr addr_ptr = Marshal.AllocHGlobal ( DSDK_WORK_MODEL_NAME_SIZE );
			int ret = 0;
			try
			{
				ret = dsdk_get_identification_mode(handle, id, out is_server_mode, addr_ptr, DSDK_WORK_MODEL_NAME_SIZE, out srv_port);
				// The address is decoded even when the call failed, so on an error srv_address
				// holds whatever the buffer contained.
				byte[] arr = new byte[DSDK_WORK_MODEL_NAME_SIZE];
				Marshal.Copy ( addr_ptr , arr , 0 , DSDK_WORK_MODEL_NAME_SIZE );
				srv_address = stringFromASCIIBytes(arr);
			}
			finally
			{
				Marshal.FreeHGlobal(addr_ptr);
			}
			return ret;
		}
		[DllImport("devicesdk5.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern int dsdk_get_identification_mode(IntPtr handle, UInt32 id, out bool is_server_mode, IntPtr srv_address, int srv_address_length, out UInt16 srv_port);

		/// <summary>
		/// Set the identification mode.
		/// </summary>
		/// <param name="handle">Device handler.</param>
		/// <param name="id">Device serial.</param>
		/// <param name="srv_address">Server address</param>
		/// <param name="srv_port">Server port</param>
		/// <returns>Error code. @ref DSDK_ERR_OK if success or error</returns>
		[DllImport("devicesdk5.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern int dsdk_set_identification_mode(IntPtr handle, UInt32 id, [MarshalAs(UnmanagedType.LPStr)] string srv_address, UInt16 srv_port);
		/// <summary>
		/// A private overload with an IntPtr address, so a null pointer can be passed. This is used
		/// to switch to local mode.
		/// </summary>
		[DllImport("devicesdk5.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern int dsdk_set_identification_mode(IntPtr handle, UInt32 id, IntPtr srv_address, UInt16 srv_port);
		/// <summary>
		/// Sets identification on the device itself by local working model.
		/// </summary>
		/// <param name="handle">Device handler.</param>
		/// <param name="id">Device serial</param>
		/// <returns>Error code. @ref DSDK_ERR_OK if success or error</returns>
		public static int dsdk_set_local_identification_mode(IntPtr handle, UInt32 id )
		{
			// A null address and port 0 select local identification, as opposed to a server.
			return dsdk_set_identification_mode ( handle , id , IntPtr.Zero , 0 );
		}

		#endregion

		#region Child Devices

		/// <summary>
		/// Add device as child.
		/// </summary>
		/// <param name="handle">Device handler</param>
		/// <param name="id">Device serial</param>
		/// <param name="type">Device type  @ref DSDKTypes</param>
		/// <param name="input">Input signal type</param>
		/// <returns>Error code. @ref DSDK_ERR_OK if success or error</returns>
		[DllImport("devicesdk5.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern int dsdk_add_child_device(IntPtr handle, uint id, int type, int input);


        /// <summary>
        /// Add device as child by serial
        /// </summary>
        /// <param name="handle">Device handler</param>
        /// <param name="id">Device serial</param>
        /// <param name="type">Device type  @ref DSDKTypes</param>
        /// <param name="serial">Device serial</param>
        /// <returns>Error code. @ref DSDK_ERR_OK if success or error</returns>
        [DllImport("devicesdk5.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern int dsdk_add_child_device_by_serial(IntPtr handle, uint id, int type, uint serial);
		#endregion

		#region Work Models
		private struct _DSDK_WORK_MODEL
		{
			public UInt32 id ;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = DSDK_WORK_MODEL_NAME_SIZE)]
			public byte[] name;
		};
		/// <summary>
		/// Work model description.
		/// </summary>
		public struct DSDK_WORK_MODEL
		{
			/// <summary>
			/// Work model ID
			/// </summary>
			public uint id;
			/// <summary>
			/// Name of the work model.
			/// </summary>
			public string name;
		};
      
		/// <summary>
		/// Get the list of working models on the device.
		/// </summary>
		/// <param name="handle">Device handler</param>
		/// <param name="devid">Device serial</param>
		/// <param name="list">List of working models</param>
		/// <returns>Error code. @ref DSDK_ERR_OK if success or error</returns>
		public static int dsdk_get_work_models_list ( IntPtr handle , UInt32 devid , ref List< DSDK_WORK_MODEL > list )
		{
			// Room for 256 work-model records. DSDK_WORK_MODEL_NAME_SIZE is used here as the
			// record capacity, not as a name length.
			IntPtr rests = Marshal.AllocHGlobal( DSDK_WORK_MODEL_NAME_SIZE* Marshal.SizeOf( typeof(_DSDK_WORK_MODEL) ) );
			int retval = 0;
			try
			{
				int count = DSDK_WORK_MODEL_NAME_SIZE;
				retval = dsdk_get_work_models_list ( handle , devid , rests , ref count );
				if ( retval == (int) BSSDKErrors.DSDK_ERR_OK )
				{
					IntPtr curptr = rests;
					// The count is clamped to the buffer capacity, so a larger count reported by
					// the native side cannot read past the allocation.
					for ( int i = 0 ; i < Math.Min(count, DSDK_WORK_MODEL_NAME_SIZE) ; i++ )
					{
						_DSDK_WORK_MODEL r = (_DSDK_WORK_MODEL) Marshal.PtrToStructure ( curptr , typeof(_DSDK_WORK_MODEL) );
						DSDK_WORK_MODEL wm;
						wm = new DSDK_WORK_MODEL();
						wm.id = r.id;
						wm.name = stringFromUTF8Bytes(r.name);
						list.Add(wm);
						curptr+= Marshal.SizeOf( typeof(_DSDK_WORK_MODEL) );
					}
				}
			}
			finally
			{
				Marshal.FreeHGlobal(rests);
			}
			return retval;
		}

		[DllImport("devicesdk5.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern int dsdk_get_work_models_list ( IntPtr handle , UInt32 devid , IntPtr wmodels , ref int count );

		/// <summary>
		/// Add WORK Model
		/// </summary>
		/// <param name="handle">Device handler</param>
		/// <param name="devid">Device serial</param>
		/// <param name="wmid">Work model ID</param>
		/// <param name="data">Work model data</param>
		/// <returns>Error code. @ref DSDK_ERR_OK if success or error</returns>
		public static int dsdk_add_work_model ( IntPtr handle, UInt32 devid, UInt32 wmid , byte[] data )
		{
			// The data is copied to unmanaged memory before the try block, so an exception in Copy
			// leaves ptr allocated.
			IntPtr ptr = Marshal.AllocHGlobal( data.Length);
			Marshal.Copy( data , 0 , ptr, data.Length);

			int rets = 0;
			try
			{
				// The size is passed as UIntPtr to match a native size_t on both 32- and 64-bit
				// processes.
				rets = dsdk_add_work_model(handle , devid, wmid , ptr , (UIntPtr)data.Length);
			}
			finally
			{
				Marshal.FreeHGlobal(ptr);
			}
			return rets;
		}
		[DllImport("devicesdk5.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern int dsdk_add_work_model ( IntPtr handle , UInt32 devid , UInt32 wmid ,IntPtr data , UIntPtr size  );
		/// <summary>
		/// Remove work model
		/// </summary>
		/// <param name="handle">Device handler</param>
		/// <param name="devid">Device serial</param>
		/// <param name="wmid">Work model id</param>
		/// <returns>Error code. @ref DSDK_ERR_OK if success or error</returns>
		[DllImport("devicesdk5.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern int dsdk_remove_work_model ( IntPtr handle , UInt32 devid , UInt32 wmid );
		#endregion

		#endregion

		#region String helpers
		/// <summary>
		/// This decodes a fixed-size, zero-terminated buffer. With no zero byte the whole array is
		/// used, and a leading zero gives an empty string.
		/// </summary>
		private static string stringFromASCIIBytes(byte[] arr)
		{
			int len = Array.IndexOf<byte>(arr, 0);
			if (len == -1)
				return Encoding.ASCII.GetString(arr);
			return len > 0 ? Encoding.ASCII.GetString(arr, 0, len) : string.Empty;
		}

		/// <summary>
		/// This is the UTF-8 version of the same rule. It cuts at the first zero byte, so a name
		/// truncated mid-sequence decodes with a replacement character.
		/// </summary>
		private static string stringFromUTF8Bytes(byte[] arr)
		{
			int len = Array.IndexOf<byte>(arr, 0);
			if (len == -1)
				return Encoding.UTF8.GetString(arr);
			return len > 0 ? Encoding.UTF8.GetString(arr, 0, len) : string.Empty;
		}
		#endregion
	}
}
