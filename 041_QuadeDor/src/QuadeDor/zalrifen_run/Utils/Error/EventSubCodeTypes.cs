/*
 * Builds a fixed table that pairs each listed BS2Event value with the Type of a sub-event class,
 * or with null where no such class is recorded. The static constructor fills the private
 * dictionary in runs grouped by event prefix: USER_TNA_, SYS_, SYS_OSDP_, CARD_, DOOR_,
 * APB_VIOLATION_, FLOOR_, BYPASS_, ZONE_, then a final mixed group. Nothing else in the class
 * writes to the dictionary. Several events share one sub-event type. A key set to null is still
 * present in the table, which differs from an event that is never listed. Only Type objects are
 * stored, and no sub-event instance is created here.
 */
using System;
using System.Collections.Generic;

namespace QuadeDor.zalrifen_run.Utils.Error
{
    /// <summary>
    /// Being static, the class holds a single copy of the table, which every caller in the assembly
    /// shares.
    /// </summary>
    internal static class EventSubCodeTypes
    {
        /// <summary>
        /// Maps an event to the Type of its sub-event class. The readonly modifier fixes the
        /// dictionary reference once the static constructor finishes, but entries could still be
        /// changed by code inside this class. A TryGetValue lookup returns true with a null Type
        /// for events assigned null below, and false for events never listed. Callers that must
        /// tell these two cases apart have to check the return value, not just the Type.
        /// </summary>
        private static readonly Dictionary<BS2Event, Type> _eventSubCodes;

        /// <summary>
        /// Runs once, before the first use of the class. An exception thrown here makes every later
        /// access to EventSubCodeTypes throw TypeInitializationException, so each entry is an indexer
        /// assignment, which overwrites instead of throwing on a repeated key as Add would.
        /// </summary>
        static EventSubCodeTypes()
        {
            // The dictionary is created with the default equality comparer for BS2Event and no
            // capacity hint, so it grows as the entries below are written.
            _eventSubCodes = new Dictionary<BS2Event, Type>();

            // USER_TNA_VERIFY and USER_TNA_AUTH_GROUP both map to SubEventVerify.
            // USER_TNA_CREDENTIAL and USER_TNA_SCH_JOB both map to SubEventCredential, and
            // USER_TNA_IDENTIFY and USER_TNA_INPUT_TNA_KEY both map to SubEventIdentify. A Type
            // read from this table therefore does not by itself show which event produced it.
            _eventSubCodes[BS2Event.USER_TNA_VERIFY]		= typeof(SubEventVerify);
            _eventSubCodes[BS2Event.USER_TNA_CREDENTIAL]	= typeof(SubEventCredential);
            _eventSubCodes[BS2Event.USER_TNA_AUTH_GROUP]	= typeof(SubEventVerify);
            _eventSubCodes[BS2Event.USER_TNA_IDENTIFY]		= typeof(SubEventIdentify);
            _eventSubCodes[BS2Event.USER_TNA_SCH_JOB]		= typeof(SubEventCredential);
            _eventSubCodes[BS2Event.USER_TNA_INPUT_TNA_KEY]	= typeof(SubEventIdentify);
            // A null value records the event as listed but with no sub-event type. From here on
            // most entries are null, and only the lines that assign a typeof expression carry a
            // Type.
            _eventSubCodes[BS2Event.USER_TNA_TIMED_ANTIPASSBACK] = null;
            _eventSubCodes[BS2Event.USER_TNA_DUAL_AUTH_FAIL] = typeof(SubEventDualAuthFail);
            _eventSubCodes[BS2Event.USER_TNA_AUTH_FAIL]		= typeof(SubEventAuthFail);
            _eventSubCodes[BS2Event.USER_TNA_ACCESS_DENIED] = typeof(SubEventAccessDenied);
            // Writing USER_TNA_ACCESS_DENIED a second time stores the same SubEventAccessDenied
            // type, so neither the entry nor the entry count changes. The same holds for the
            // repeated USER_TNA_ACCESS_ACQUIRED null two lines below.
            _eventSubCodes[BS2Event.USER_TNA_ACCESS_DENIED] = typeof(SubEventAccessDenied);
            _eventSubCodes[BS2Event.USER_TNA_ACCESS_DENIED_ANTIPASSBACK] = null;
            _eventSubCodes[BS2Event.USER_TNA_ACCESS_ACQUIRED] = null;
            _eventSubCodes[BS2Event.USER_TNA_ACCESS_ACQUIRED] = null;
            _eventSubCodes[BS2Event.USER_TNA_MANUAL_OPEN] = typeof(SubEventBypass);
            _eventSubCodes[BS2Event.USER_TNA_UNTIL_TIME_CHANGED] = null;
            _eventSubCodes[BS2Event.USER_TNA_EXIT] = null;
            _eventSubCodes[BS2Event.USER_TNA_ENTER]	= null;
            _eventSubCodes[BS2Event.USER_TNA_LOGON]	= null;
            _eventSubCodes[BS2Event.USER_TNA_LOGOFF] = null;
            _eventSubCodes[BS2Event.USER_TNA_SENSOR_IDLE]	= null;
            _eventSubCodes[BS2Event.USER_TNA_LATE_WARNING]	= null;
            _eventSubCodes[BS2Event.USER_TNA_OVERSTAY_WARNING]	= null;
            _eventSubCodes[BS2Event.USER_TNA_SABOTAGED]	= null;
            _eventSubCodes[BS2Event.USER_TNA_SABOTAGED_CLOSED]	= null;
            _eventSubCodes[BS2Event.USER_TNA_INTENTIONAL_LATE] = null;
            // Every SYS_ entry from here through the SYS_OSDP_ run is null, so none of these
            // system events has a sub-event type in the table.
            _eventSubCodes[BS2Event.SYS_ERC] = null;
            _eventSubCodes[BS2Event.SYS_APPLY_CONFIGURATION] = null;
            _eventSubCodes[BS2Event.SYS_POWER_ON] = null;
            _eventSubCodes[BS2Event.SYS_POWER_OFF] = null;
            _eventSubCodes[BS2Event.SYS_WATCHDOG_RESET] = null;
            _eventSubCodes[BS2Event.SYS_TAMPERED] = null;
            _eventSubCodes[BS2Event.SYS_TAMPERED_CLEARED] = null;
            _eventSubCodes[BS2Event.SYS_TEMPERATURE_HIGH] = null;
            _eventSubCodes[BS2Event.SYS_TEMPERATURE_NORMAL] = null;
            _eventSubCodes[BS2Event.SYS_SECURE_IO_FAIL] = null;
            _eventSubCodes[BS2Event.SYS_USER_SMALL] = null;
            _eventSubCodes[BS2Event.SYS_USER_NORMAL] = null;
            _eventSubCodes[BS2Event.SYS_USER_FULL] = null;
            _eventSubCodes[BS2Event.SYS_ADMIN_FAIL] = null;
            _eventSubCodes[BS2Event.SYS_CONFIG_CHANGE_FAIL] = null;
            _eventSubCodes[BS2Event.SYS_LOG_FULL] = null;
            _eventSubCodes[BS2Event.SYS_LOG_SMALL] = null;
            _eventSubCodes[BS2Event.SYS_LOG_NORMAL] = null;
            _eventSubCodes[BS2Event.SYS_PENDING_LOG_FULL] = null;
            _eventSubCodes[BS2Event.SYS_MALFORMED_ACK] = null;
            _eventSubCodes[BS2Event.SYS_PIR_SENSOR_SIGNAL] = null;

            _eventSubCodes[BS2Event.SYS_OSDP_FAILED_SC_HANDSHAKE] = null;
            _eventSubCodes[BS2Event.SYS_OSDP_INVALID_REPLY] = null;
            _eventSubCodes[BS2Event.SYS_OSDP_INVALID_FORMAT] = null;
            _eventSubCodes[BS2Event.SYS_OSDP_UNEXPECTED_REPLY] = null;
            _eventSubCodes[BS2Event.SYS_OSDP_TIMEOUT] = null;
            _eventSubCodes[BS2Event.SYS_OSDP_DECRYPTION_FAILURE] = null;
            _eventSubCodes[BS2Event.SYS_OSDP_MULTIPLE_REPLIES] = null;
            _eventSubCodes[BS2Event.SYS_OSDP_INVALID_REPLY_CHECKSUM_CRC] = null;

            // All four CARD_ entries are null.
            _eventSubCodes[BS2Event.CARD_INVALID_ID]		= null;
            _eventSubCodes[BS2Event.CARD_LIFT_CARD]		    = null;
            _eventSubCodes[BS2Event.CARD_NOT_IN_DATABASE]	= null;
            _eventSubCodes[BS2Event.CARD_NOT_READ_MIFARE]	= null;

            // Among the DOOR_ events, only the three DOOR_OPEN_BY_LOCAL_SERVER_GRANTED variants
            // carry a type, and each uses SubEventDoorFlag. Every other door-open event is null.
            _eventSubCodes[BS2Event.DOOR_OPEN]			= null;
            _eventSubCodes[BS2Event.DOOR_OPEN_BY_BUTTON] = null;
            _eventSubCodes[BS2Event.DOOR_OPEN_BY_COMMAND] = null;
            _eventSubCodes[BS2Event.DOOR_OPEN_BY_CARD]	= null;
            _eventSubCodes[BS2Event.DOOR_OPEN_BY_FINGERPRINT]	= null;
            _eventSubCodes[BS2Event.DOOR_OPEN_BY_CARD_ON_DEVICE]	= null;
            _eventSubCodes[BS2Event.DOOR_OPEN_BY_FINGERPRINT_ON_DEVICE]	= null;
            _eventSubCodes[BS2Event.DOOR_OPEN_BY_DUAL_AUTH_ON_DEVICE] = null;
            _eventSubCodes[BS2Event.DOOR_OPEN_BY_ID_FACE]	= null;
            _eventSubCodes[BS2Event.DOOR_OPEN_BY_ID_FINGERPRINT] = null;
            _eventSubCodes[BS2Event.DOOR_OPEN_BY_ID_FACE_FINGERPRINT]	= null;
            _eventSubCodes[BS2Event.DOOR_OPEN_BY_CARD_FACE]	= null;
            _eventSubCodes[BS2Event.DOOR_OPEN_BY_LOCAL_SERVER_GRANTED] = typeof(SubEventDoorFlag);
            _eventSubCodes[BS2Event.DOOR_OPEN_BY_LOCAL_SERVER_GRANTED_NO_USER] = typeof(SubEventDoorFlag);
            _eventSubCodes[BS2Event.DOOR_OPEN_BY_LOCAL_SERVER_GRANTED_NO_CREDENTIAL] = typeof(SubEventDoorFlag);

            // Only APB_VIOLATION_CARD_OPEN and APB_VIOLATION_CARD_RESET map to
            // SubEventApbViolation, and every other APB_VIOLATION_ key is null.
            _eventSubCodes[BS2Event.APB_VIOLATION_CARD_OPEN] = typeof(SubEventApbViolation);
            _eventSubCodes[BS2Event.APB_VIOLATION_FINGERPRINT_OPEN] = null;
            _eventSubCodes[BS2Event.APB_VIOLATION_CARD] = null;
            _eventSubCodes[BS2Event.APB_VIOLATION_CARD_RESET] = typeof(SubEventApbViolation);
            _eventSubCodes[BS2Event.APB_VIOLATION_FINGERPRINT] = null;
            _eventSubCodes[BS2Event.APB_VIOLATION_FINGERPRINT_RESET] = null;
            _eventSubCodes[BS2Event.APB_VIOLATION_DUAL_APPROACH] = null;
            _eventSubCodes[BS2Event.APB_VIOLATION_DUAL_APPROACH_RESET] = null;
            _eventSubCodes[BS2Event.APB_VIOLATION_STRICT] = null;
            _eventSubCodes[BS2Event.APB_VIOLATION_STRICT_RESET] = null;
            _eventSubCodes[BS2Event.APB_VIOLATION_TIMED_RESET] = null;
            _eventSubCodes[BS2Event.APB_VIOLATION_SOFT] = null;
            _eventSubCodes[BS2Event.APB_VIOLATION_SOFT_RESET] = null;
            _eventSubCodes[BS2Event.APB_VIOLATION_ON_MASTER] = null;
            _eventSubCodes[BS2Event.APB_VIOLATION_ON_MASTER_RESET] = null;
            _eventSubCodes[BS2Event.APB_VIOLATION_ON_MASTER_TIMED_RESET] = null;
            // These seven lines rewrite keys already set to null in the run just above, using the
            // same null value, so each of those keys still ends with one null entry.
            // APB_VIOLATION_RESET and APB_VIOLATION_DUAL, which follow, appear here for the first
            // time.
            _eventSubCodes[BS2Event.APB_VIOLATION_STRICT_RESET] = null;
            _eventSubCodes[BS2Event.APB_VIOLATION_TIMED_RESET] = null;
            _eventSubCodes[BS2Event.APB_VIOLATION_SOFT] = null;
            _eventSubCodes[BS2Event.APB_VIOLATION_SOFT_RESET] = null;
            _eventSubCodes[BS2Event.APB_VIOLATION_ON_MASTER] = null;
            _eventSubCodes[BS2Event.APB_VIOLATION_ON_MASTER_RESET] = null;
            _eventSubCodes[BS2Event.APB_VIOLATION_ON_MASTER_TIMED_RESET] = null;
            _eventSubCodes[BS2Event.APB_VIOLATION_RESET] = null;
            _eventSubCodes[BS2Event.APB_VIOLATION_DUAL] = null;

            // FLOOR_OPEN_BY_UNKNOWN, FLOOR_OPEN_BY_FINGERPRINT and FLOOR_OPEN_BY_CARD share
            // SubEventFloorFlag. The button, command, close, bell, scheduled and open-too-long
            // floor events are null.
            _eventSubCodes[BS2Event.FLOOR_OPEN_BY_UNKNOWN] = typeof(SubEventFloorFlag);
            _eventSubCodes[BS2Event.FLOOR_OPEN_BY_FINGERPRINT] = typeof(SubEventFloorFlag);
            _eventSubCodes[BS2Event.FLOOR_OPEN_BY_CARD] = typeof(SubEventFloorFlag);
            _eventSubCodes[BS2Event.FLOOR_OPEN_BY_BUTTON] = null;
            _eventSubCodes[BS2Event.FLOOR_OPEN_BY_COMMAND] = null;
            _eventSubCodes[BS2Event.FLOOR_CLOSE] = null;
            _eventSubCodes[BS2Event.FLOOR_CLOSED_BY_COMMAND] = null;
            _eventSubCodes[BS2Event.FLOOR_OVERRIDE_OPEN] = null;
            _eventSubCodes[BS2Event.FLOOR_BELL] = null;
            _eventSubCodes[BS2Event.FLOOR_SCHEDULED_OPEN] = null;
            _eventSubCodes[BS2Event.FLOOR_SCHEDULED_UNLOCK] = null;
            _eventSubCodes[BS2Event.FLOOR_SCHEDULED_SECURE] = null;
            _eventSubCodes[BS2Event.FLOOR_OPEN_TOO_LONG] = null;

            _eventSubCodes[BS2Event.BYPASS_ENTRANCE_LIMIT_AUTH_SUCCESS] = null;
            // Within the BYPASS_ run only the CARD variant carries a type,
            // SubEventEntranceLimitViolation. The plain, ID, fingerprint and face variants are
            // null.
            _eventSubCodes[BS2Event.BYPASS_ENTRANCE_LIMIT_AUTH_SUCCESS_CARD] = typeof(SubEventEntranceLimitViolation);
            _eventSubCodes[BS2Event.BYPASS_ENTRANCE_LIMIT_AUTH_SUCCESS_ID] = null; 
            _eventSubCodes[BS2Event.BYPASS_ENTRANCE_LIMIT_AUTH_SUCCESS_FINGERPRINT] = null;
            _eventSubCodes[BS2Event.BYPASS_ENTRANCE_LIMIT_AUTH_SUCCESS_FACE] = null;

            _eventSubCodes[BS2Event.EXIT_REQUEST_RECEIVED] = null;
            _eventSubCodes[BS2Event.FACE_REQUEST_RECEIVED] = null;
            _eventSubCodes[BS2Event.DS_LOCK_SUCCEED] = null;
            _eventSubCodes[BS2Event.ALARM_RESETED] = null;

            _eventSubCodes[BS2Event.ZONE_ENTRANCE_GRANTED] = null;
            _eventSubCodes[BS2Event.ZONE_EXIT_GRANTED] = null;
            // Only the entrance-direction interlock violation carries
            // SubEventInterlockZoneViolation. ZONE_EXIT_DENIED_INTERLOCK_VIOLATION and the
            // zone-level and capacity denials are null.
            _eventSubCodes[BS2Event.ZONE_ENTRANCE_DENIED_INTERLOCK_VIOLATION] = typeof(SubEventInterlockZoneViolation);
            _eventSubCodes[BS2Event.ZONE_EXIT_DENIED_INTERLOCK_VIOLATION] = null;
            _eventSubCodes[BS2Event.ZONE_ENTRANCE_DENIED_ZONE_LEVEL_VIOLATION] = null;
            _eventSubCodes[BS2Event.ZONE_EXIT_DENIED_ZONE_LEVEL_VIOLATION] = null;
            _eventSubCodes[BS2Event.ZONE_ENTRANCE_DENIED_ZONE_CAPACITY_VIOLATION] = null;

            // ZONE_ANTIPASSBACK_WARNING_SOFT maps to SubEventAuthLimitViolation, while the STRICT
            // warning on the next line is null.
            _eventSubCodes[BS2Event.ZONE_ANTIPASSBACK_WARNING_SOFT] = typeof(SubEventAuthLimitViolation);
            _eventSubCodes[BS2Event.ZONE_ANTIPASSBACK_WARNING_STRICT] = null;

            // The face-challenge, blacklist, input-device, USB, output-power and device entries
            // that close the table are all null, as are the four request and lock entries just
            // above.
            _eventSubCodes[BS2Event.FACE_CHALLENGE_FAILED] = null;
            _eventSubCodes[BS2Event.FACE_CHALLENGE_SUCCEED] = null;
            _eventSubCodes[BS2Event.FACE_CHALLENGE_NOT_MATCHED] = null;

            _eventSubCodes[BS2Event.BLACKLIST_VIOLATION] = null;
            _eventSubCodes[BS2Event.INPUT_DEVICE_INTERNAL_ANTIPASSBACK] = null;
            _eventSubCodes[BS2Event.INPUT_DEVICE_INTERNAL_MIRROR] = null;
            _eventSubCodes[BS2Event.INPUT_DEVICE_INTERNAL_FIRE_ALARM] = null;

            _eventSubCodes[BS2Event.USB_DEVICE_CONNECT] = null;
            _eventSubCodes[BS2Event.OUTPUT_POWER_LIMIT_EXCEEDED] = null;
            _eventSubCodes[BS2Event.OUTPUT_POWER_LIMIT_RECOVERED] = null;
            _eventSubCodes[BS2Event.DEVICE_OVERLOAD_LOCKED] = null;
            _eventSubCodes[BS2Event.DEVICE_OVERLOAD_RECOVERED] = null;
            _eventSubCodes[BS2Event.DEVICE_HW_FAULT_LOCKED] = null;
        }
    }
}
