/*
 * Numeric codes used by the wrapper's structures. Most of these enums are byte-backed,
 * SDKLogMajorTypesEnum is uint, and SDKRLogTypesEnum is int by default. Casts between an enum and
 * its raw number use the value, not the name, so renumbering or reordering members changes what a
 * given number means.
 */
using System;

namespace DorderixSDKWrapper {
	#region Supportive structures and enums 
	internal enum SelfReadMode : byte
	{
		EXTERNAL_FILE = 0,
        INTERNAL_DATA = 1
	}

    internal enum TimeOutMethod : byte
    {
        TRIGGER  = 0,
        RECOVERY = 1
    }
    internal enum SchedulePlanTypesEnum : byte
    {
        NO_MEAN = 0,
        PERSONAL = 1,
        DEPARTMENT = 2
    }

    internal enum TerminalOperationMode : byte
    {
        ANTI_CUT_SHORT_CIRCUIT = 0, 
        NORMAL = 1,
    }

    internal enum ZoneSignalType : byte {   
        WIRED = 0,     
        WIRELESS = 1
    }

    internal enum ZoneResistor : byte { 
        /// <summary>
        /// A raw byte from 6 to 254 still casts to this type but matches no member, so
        /// Enum.IsDefined returns false and ToString prints the number.
        /// </summary>
        INVALID = 0, 
        RES_2_POINT_2 = 1,
        RES_3_POINT_3 = 2,
        RES_4_POINT_7 = 3,
        RES_5_POINT_6 = 4,
        RES_8_POINT_2 = 5,
        CUSTOM = 255 
    }

    internal enum ZoneTypesEnum : byte {  
        INSTANT_ZONE = 0,
        ZONE_24_HOUR = 1,
        DELAY_ZONE = 2,
        INTERNAL_ZONE = 3,
        KEY_ZONE = 4,
        FIRE_ALARM_ZONE = 5,
        PERIMETER_ZONE = 6,
        ZONE_24_HOUR_SILENCE = 7,
        ZONE_24_HOUR_AUXILIARY = 8,
        ZONE_24_HOUR_SHOCKING = 9,
        EMERGENCY_DOOR_OPEN = 10,
        EMERGENCY_DOOR_CLOSED_ZONE = 11,
        TIMEOUT_ZONE = 12,
        /// <summary>
        /// SHIELD_ZONE at 255 leaves the values 13 to 254 without a name.
        /// </summary>
        SHIELD_ZONE = 255 
    }

    internal enum SDKUserTypesEnum : byte {
            USER_GENERAL = 0, 
            USER_ADMIN = 1 
    }

    internal enum VerifyMethods : byte 
	{     
	 INVAILD = 0,   
	 SLEEP = 1,  
	 CARD_AND_PASS = 2,    
	 CARD = 3,     
	 CARD_OR_PASS = 4,
	 FINGERPRINT = 5,
	 FINGERPRINT_AND_PASSWD = 6,
     FINGERPRINT_OR_SWIPE_CARD = 7,
     FINGERPRINT_AND_SWIPE_CARD = 8, 
     FINGERPRINT_AND_PASSWD_AND_SWIPE_CARD = 9,
     FACE_OR_FINGERPRINT_OR_SWIPE_CARD_OR_PASSWORD = 10,
     FACE_AND_FINGER_PRINT = 11,
     FACE_AND_PASSWORD = 12,
     FACE_AND_SWIPE_CARD = 13, 
     FACE = 14,
     EMPLOYEE_NO_AND_PASSWORD = 15,
     FINGER_PRINT_OR_PASSWORD = 16,
     EMPLOYEE_NO_AND_FINGER_PRINT = 17,
     EMPLOYEE_NO_AND_FINGER_PRINT_AND_PASSWORD = 18,
     FACE_AND_FINGER_PRINT_AND_SWIPE_CARD = 19,
     FACE_AND_PASSWORD_AND_FINGERPRINT = 20,
     EMPLOYEE_NO_AND_FACE = 21,
     FACE_OR_FACE_AND_SWIPE_CARD = 22,
     FINGERPRINT_OR_FACE = 23,
     CARD_OR_FACE_OR_PASSWORD = 24,
     CARD_OR_FACE = 25,
     CARD_OR_FACE_OR_FINGERPRINT = 26,
     CARD_OR_FINGERPRINT_OR_PASSWORD = 27
	} 
	
	internal enum SDKRLogTypesEnum {
		RLOG_ALL = 0,					// Without conditions
		RLOG_BY_TYPE = 1,				// search by log type
		RLOG_BY_TIME = 2,				// Searching by time
		/// <summary>
		/// 3 equals 1 | 2, but the enum has no Flags attribute, so 3 is a member of its own rather
		/// than a combination of the two.
		/// </summary>
		RLOG_BY_TIME_AND_TYPE = 3,		// Searching By Time and log Type
	}

	internal enum SDKLogMajorTypesEnum : uint {
		MAJOR_ALL					= 0x0,	// Any.

		// Log Typs Major
		MAJOR_ALARM					= 0x1,	// Alarm massages
		MAJOR_EXCEPTION				= 0x2,	// Exception message
		MAJOR_OPERATION				= 0x3,	// Operational message
		MAJOR_INFORMATION			= 0x4,	// Instructions messages	
		MAJOR_EVENT					= 0x5,	// Event messages
	}

    internal enum UploadReportChannelsEnum : byte { 
        INVALID = 0, 
        ARMING_INFORMATION = 1, 
        CENTRAL_GROUP_1 = 2, 
        CENTRAL_GROUP_2 = 3
    }
	
    internal enum ThermometryUnit : byte {
        CELSIUS = 0,
        /// <summary>
        /// Members without an initializer count up from the one before, so FAHRENHEIT is 1 and
        /// KELVIN is 2.
        /// </summary>
        FAHRENHEIT,
        KELVIN
    }

    internal enum WearMaskEnum : byte {
        INVALID = 0,
        /// <summary>
        /// Implicit numbering gives UNKNOWN 1, NO 2 and YES 3, so a zero byte reads as INVALID
        /// rather than NO.
        /// </summary>
        UNKNOWN,
        NO,
        YES
    }

    #endregion

}
