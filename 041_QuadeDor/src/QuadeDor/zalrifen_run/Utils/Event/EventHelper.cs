/*
 * Translates a BS2Net device event, given as a main code plus a sub code, into an action key and
 * an optional localized detail text, and sorts main codes into the kind of object the event
 * concerns. All lookup data sits in static tables built once, when the class is first used:
 * sub-code dictionaries that map sub codes to resource texts, an ordered list that ties each main
 * code to an action key and at most one of those dictionaries, and a set of main codes counted as
 * access-in. GetAction walks that list in order, IsAccessIn tests the set, and GetEventObject
 * classifies by comparing enum values against fixed ranges. Nothing changes these tables after
 * initialization, so the public methods only read shared state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BS2Net;

namespace QuadeDor.zalrifen_run.Utils.Event
{
    /// <summary>
    /// Static lookup helper with no instance state. Static field initializers run in textual order,
    /// so every dictionary must stay declared above _eventDataList; a dictionary moved below it
    /// would still be null when the list captures it.
    /// </summary>
    internal static class EventHelper
    {
        #region private
        #region verify

        /// <summary>
        /// Sub-code texts for successful or duress verification, shared by the VERIFY_SUCCESS and
        /// VERIFY_DURESS entries. Every value is read from Properties.Resources once, at type
        /// initialization, so the texts stay in the culture that was active at that moment.
        /// </summary>
        private static Dictionary<BS2NetEventSubCode, string> _verifySubEventDictionary = new Dictionary<BS2NetEventSubCode, string>
        {
            {BS2NetEventSubCode.VERIFY_ID_PIN, Properties.Resources.BS2NetEventSubCode_VERIFY_ID_PIN},
            {BS2NetEventSubCode.VERIFY_ID_FINGER, Properties.Resources.BS2NetEventSubCode_VERIFY_ID_FINGER},
            {BS2NetEventSubCode.VERIFY_ID_FINGER_PIN, Properties.Resources.BS2NetEventSubCode_VERIFY_ID_FINGER_PIN},
            {BS2NetEventSubCode.VERIFY_ID_FACE, Properties.Resources.BS2NetEventSubCode_VERIFY_ID_FACE},
            {BS2NetEventSubCode.VERIFY_ID_FACE_PIN, Properties.Resources.BS2NetEventSubCode_VERIFY_ID_FACE_PIN},
            {BS2NetEventSubCode.VERIFY_CARD, Properties.Resources.BS2NetEventSubCode_VERIFY_CARD},
            {BS2NetEventSubCode.VERIFY_CARD_PIN, Properties.Resources.BS2NetEventSubCode_VERIFY_CARD_PIN},
            {BS2NetEventSubCode.VERIFY_CARD_FINGER, Properties.Resources.BS2NetEventSubCode_VERIFY_CARD_FINGER},
            {BS2NetEventSubCode.VERIFY_CARD_FINGER_PIN, Properties.Resources.BS2NetEventSubCode_VERIFY_CARD_FINGER_PIN},
            {BS2NetEventSubCode.VERIFY_CARD_FACE, Properties.Resources.BS2NetEventSubCode_VERIFY_CARD_FACE},
            {BS2NetEventSubCode.VERIFY_CARD_FACE_PIN, Properties.Resources.BS2NetEventSubCode_VERIFY_CARD_FACE_PIN},
            {BS2NetEventSubCode.VERIFY_AOC, Properties.Resources.BS2NetEventSubCode_VERIFY_AOC},
            {BS2NetEventSubCode.VERIFY_AOC_PIN, Properties.Resources.BS2NetEventSubCode_VERIFY_AOC_PIN},
            {BS2NetEventSubCode.VERIFY_AOC_FINGER, Properties.Resources.BS2NetEventSubCode_VERIFY_AOC_FINGER},
            {BS2NetEventSubCode.VERIFY_AOC_FINGER_PIN, Properties.Resources.BS2NetEventSubCode_VERIFY_AOC_FINGER_PIN},
            {BS2NetEventSubCode.VERIFY_CARD_FACE_FINGER, Properties.Resources.BS2NetEventSubCode_VERIFY_CARD_FACE_FINGER},
            {BS2NetEventSubCode.VERIFY_CARD_FINGER_FACE, Properties.Resources.BS2NetEventSubCode_VERIFY_CARD_FINGER_FACE},
            {BS2NetEventSubCode.VERIFY_ID_FACE_FINGER, Properties.Resources.BS2NetEventSubCode_VERIFY_ID_FACE_FINGER},
            {BS2NetEventSubCode.VERIFY_ID_FINGER_FACE, Properties.Resources.BS2NetEventSubCode_VERIFY_ID_FINGER_FACE},
            {BS2NetEventSubCode.VERIFY_MOBLIE_CARD, Properties.Resources.BS2NetEventSubCode_VERIFY_MOBLIE_CARD},
            {BS2NetEventSubCode.VERIFY_MOBILE_CARD_PIN, Properties.Resources.BS2NetEventSubCode_VERIFY_MOBILE_CARD_PIN},
            {BS2NetEventSubCode.VERIFY_MOBILE_CARD_FINGER, Properties.Resources.BS2NetEventSubCode_VERIFY_MOBILE_CARD_FINGER},
            {BS2NetEventSubCode.VERIFY_MOBILE_CARD_FINGER_PIN, Properties.Resources.BS2NetEventSubCode_VERIFY_MOBILE_CARD_FINGER_PIN},
            {BS2NetEventSubCode.VERIFY_MOBILE_CARD_FACE, Properties.Resources.BS2NetEventSubCode_VERIFY_MOBILE_CARD_FACE},
            {BS2NetEventSubCode.VERIFY_MOBILE_CARD_FACE_PIN, Properties.Resources.BS2NetEventSubCode_VERIFY_MOBILE_CARD_FACE_PIN},
            {BS2NetEventSubCode.VERIFY_MOBILE_CARD_FACE_FINGER, Properties.Resources.BS2NetEventSubCode_VERIFY_MOBILE_CARD_FACE_FINGER},
            {BS2NetEventSubCode.VERIFY_MOBILE_CARD_FINGER_FACE, Properties.Resources.BS2NetEventSubCode_VERIFY_MOBILE_CARD_FINGER_FACE},
            {BS2NetEventSubCode.VERIFY_QR, Properties.Resources.BS2NetEventSubCode_VERIFY_QR},
            {BS2NetEventSubCode.VERIFY_QR_PIN, Properties.Resources.BS2NetEventSubCode_VERIFY_QR_PIN},
            {BS2NetEventSubCode.VERIFY_QR_FINGER, Properties.Resources.BS2NetEventSubCode_VERIFY_QR_FINGER},
            {BS2NetEventSubCode.VERIFY_QR_FINGER_PIN, Properties.Resources.BS2NetEventSubCode_VERIFY_QR_FINGER_PIN},
            {BS2NetEventSubCode.VERIFY_QR_FACE, Properties.Resources.BS2NetEventSubCode_VERIFY_QR_FACE},
            {BS2NetEventSubCode.VERIFY_QR_FACE_PIN, Properties.Resources.BS2NetEventSubCode_VERIFY_QR_FACE_PIN},
            {BS2NetEventSubCode.VERIFY_QR_FACE_FINGER, Properties.Resources.BS2NetEventSubCode_VERIFY_QR_FACE_FINGER},
            {BS2NetEventSubCode.VERIFY_QR_FINGER_FACE, Properties.Resources.BS2NetEventSubCode_VERIFY_QR_FINGER_FACE},
        };

        #endregion

        #region identify

        /// <summary>
        /// Sub-code texts for the IDENTIFY_SUCCESS and IDENTIFY_DURESS entries; one shared
        /// instance, so an edit here changes both.
        /// </summary>
        private static Dictionary<BS2NetEventSubCode, string> _identifySubEventDictionary = new Dictionary<BS2NetEventSubCode, string>
        {
            {BS2NetEventSubCode.IDENTIFY_FINGER, Properties.Resources.BS2NetEventSubCode_IDENTIFY_FINGER},
            {BS2NetEventSubCode.IDENTIFY_FINGER_PIN, Properties.Resources.BS2NetEventSubCode_IDENTIFY_FINGER_PIN},
            {BS2NetEventSubCode.IDENTIFY_FACE, Properties.Resources.BS2NetEventSubCode_IDENTIFY_FACE},
            {BS2NetEventSubCode.IDENTIFY_FACE_PIN, Properties.Resources.BS2NetEventSubCode_IDENTIFY_FACE_PIN},
            {BS2NetEventSubCode.IDENTIFY_FACE_FINGER, Properties.Resources.BS2NetEventSubCode_IDENTIFY_FACE_FINGER},
            {BS2NetEventSubCode.IDENTIFY_FACE_FINGER_PIN, Properties.Resources.BS2NetEventSubCode_IDENTIFY_FACE_FINGER_PIN},
            {BS2NetEventSubCode.IDENTIFY_FINGER_FACE, Properties.Resources.BS2NetEventSubCode_IDENTIFY_FINGER_FACE},
            {BS2NetEventSubCode.IDENTIFY_FINGER_FACE_PIN, Properties.Resources.BS2NetEventSubCode_IDENTIFY_FINGER_FACE_PIN}
        };

        #endregion

        #region dual authentication fail

        /// <summary>
        /// One dictionary serves both DUAL_AUTH_SUCCESS and DUAL_AUTH_FAIL, so either main code
        /// paired with one of these two sub codes resolves to the same text.
        /// </summary>
        private static Dictionary<BS2NetEventSubCode, string> _dualAuthSubEventDictionary = new Dictionary<BS2NetEventSubCode, string>
        {
            {BS2NetEventSubCode.DUAL_AUTH_FAIL_TIMEOUT, Properties.Resources.BS2NetEventSubCode_DUAL_AUTH_FAIL_TIMEOUT},
            {BS2NetEventSubCode.DUAL_AUTH_FAIL_ACCESS_GROUP, Properties.Resources.BS2NetEventSubCode_DUAL_AUTH_FAIL_ACCESS_GROUP}
        };

        #endregion

        #region credential

        /// <summary>
        /// Credential-type texts shared by five failure entries: VERIFY_FAIL, IDENTIFY_FAIL,
        /// USER_ENROLL_FAIL, USER_UPDATE_FAIL and USER_DELETE_FAIL.
        /// </summary>
        private static Dictionary<BS2NetEventSubCode, string> _credentialSubEventDictionary = new Dictionary<BS2NetEventSubCode, string>
        {
            {BS2NetEventSubCode.CREDENTIAL_ID, Properties.Resources.BS2NetEventSubCode_CREDENTIAL_ID},
            {BS2NetEventSubCode.CREDENTIAL_CARD, Properties.Resources.BS2NetEventSubCode_CREDENTIAL_CARD},
            {BS2NetEventSubCode.CREDENTIAL_PIN, Properties.Resources.BS2NetEventSubCode_CREDENTIAL_PIN},
            {BS2NetEventSubCode.CREDENTIAL_FINGER, Properties.Resources.BS2NetEventSubCode_CREDENTIAL_FINGER},
            {BS2NetEventSubCode.CREDENTIAL_FACE, Properties.Resources.BS2NetEventSubCode_CREDENTIAL_FACE},
            {BS2NetEventSubCode.CREDENTIAL_AOC_PIN, Properties.Resources.BS2NetEventSubCode_CREDENTIAL_AOC_PIN},
            {BS2NetEventSubCode.CREDENTIAL_AOC_FINGER, Properties.Resources.BS2NetEventSubCode_CREDENTIAL_AOC_FINGER},
            {BS2NetEventSubCode.CREDENTIAL_MOBILE_CARD, Properties.Resources.BS2NetEventSubCode_CREDENTIAL_MOBILE_CARD},
            {BS2NetEventSubCode.CREDENTIAL_QR, Properties.Resources.BS2NetEventSubCode_CREDENTIAL_QR}
        };

        #endregion

        #region auth fail

        /// <summary>
        /// Reason texts looked up only for the AUTH_FAILED main code.
        /// </summary>
        private static Dictionary<BS2NetEventSubCode, string> _authFailSubEventDictionary = new Dictionary<BS2NetEventSubCode, string>
        {
            {BS2NetEventSubCode.AUTH_FAIL_INVALID_AUTH_MODE, Properties.Resources.BS2NetEventSubCode_AUTH_FAIL_INVALID_AUTH_MODE},
            {BS2NetEventSubCode.AUTH_FAIL_INVALID_CREDENTIAL, Properties.Resources.BS2NetEventSubCode_AUTH_FAIL_INVALID_CREDENTIAL},
            {BS2NetEventSubCode.AUTH_FAIL_TIMEOUT, Properties.Resources.BS2NetEventSubCode_AUTH_FAIL_TIMEOUT},
            {BS2NetEventSubCode.AUTH_FAIL_MATCHING_REFUSAL, Properties.Resources.BS2NetEventSubCode_AUTH_FAIL_MATCHING_REFUSAL}
        };

        #endregion

        #region access denied

        /// <summary>
        /// Reason texts for the ACCESS_DENIED entry; the table also holds several ACCESS_EXCUSED
        /// sub codes, which resolve the same way under that main code.
        /// </summary>
        private static Dictionary<BS2NetEventSubCode, string> _accessDeniedSubEventDictionary = new Dictionary<BS2NetEventSubCode, string>
        {
            {BS2NetEventSubCode.ACCESS_DENIED_ACCESS_GROUP, Properties.Resources.BS2NetEventSubCode_ACCESS_DENIED_ACCESS_GROUP},
            {BS2NetEventSubCode.ACCESS_DENIED_DISABLED, Properties.Resources.BS2NetEventSubCode_ACCESS_DENIED_DISABLED},
            {BS2NetEventSubCode.ACCESS_DENIED_EXPIRED, Properties.Resources.BS2NetEventSubCode_ACCESS_DENIED_EXPIRED},
            {BS2NetEventSubCode.ACCESS_DENIED_ON_BLACKLIST, Properties.Resources.BS2NetEventSubCode_ACCESS_DENIED_ON_BLACKLIST},
            {BS2NetEventSubCode.ACCESS_DENIED_APB, Properties.Resources.BS2NetEventSubCode_ACCESS_DENIED_APB},
            {BS2NetEventSubCode.ACCESS_DENIED_TIMED_APB, Properties.Resources.BS2NetEventSubCode_ACCESS_DENIED_TIMED_APB},
            {BS2NetEventSubCode.ACCESS_DENIED_SCHEDULED_LOCK, Properties.Resources.BS2NetEventSubCode_ACCESS_DENIED_SCHEDULED_LOCK},
            {BS2NetEventSubCode.ACCESS_EXCUSED_APB, Properties.Resources.BS2NetEventSubCode_ACCESS_EXCUSED_APB},
            {BS2NetEventSubCode.ACCESS_EXCUSED_TIMED_APB, Properties.Resources.BS2NetEventSubCode_ACCESS_EXCUSED_TIMED_APB},
            {BS2NetEventSubCode.ACCESS_DENIED_FACE_DETECTION, Properties.Resources.BS2NetEventSubCode_ACCESS_DENIED_FACE_DETECTION},
            {BS2NetEventSubCode.ACCESS_DENIED_CAMERA_CAPTURE, Properties.Resources.BS2NetEventSubCode_ACCESS_DENIED_CAMERA_CAPTURE},
            {BS2NetEventSubCode.ACCESS_DENIED_FAKE_FINGER, Properties.Resources.BS2NetEventSubCode_ACCESS_DENIED_FAKE_FINGER},
            {BS2NetEventSubCode.ACCESS_DENIED_DEVICE_ZONE_ENTRANCE_LIMIT, Properties.Resources.BS2NetEventSubCode_ACCESS_DENIED_DEVICE_ZONE_ENTRANCE_LIMIT},
            {BS2NetEventSubCode.ACCESS_DENIED_INTRUSION_ALARM, Properties.Resources.BS2NetEventSubCode_ACCESS_DENIED_INTRUSION_ALARM},
            {BS2NetEventSubCode.ACCESS_DENIED_INTERLOCK, Properties.Resources.BS2NetEventSubCode_ACCESS_DENIED_INTERLOCK},
            {BS2NetEventSubCode.ACCESS_EXCUSED_AUTH_LIMIT, Properties.Resources.BS2NetEventSubCode_ACCESS_EXCUSED_AUTH_LIMIT},
            {BS2NetEventSubCode.ACCESS_DENIED_AUTH_LIMIT, Properties.Resources.BS2NetEventSubCode_ACCESS_DENIED_AUTH_LIMIT},
            {BS2NetEventSubCode.ACCESS_DENIED_ANTI_TAILGATE, Properties.Resources.BS2NetEventSubCode_ACCESS_DENIED_ANTI_TAILGATE},
            {BS2NetEventSubCode.ACCESS_DENIED_HIGH_TEMPERATURE, Properties.Resources.BS2NetEventSubCode_ACCESS_DENIED_HIGH_TEMPERATURE},
            {BS2NetEventSubCode.ACCESS_DENIED_NO_TEMPERATURE, Properties.Resources.BS2NetEventSubCode_ACCESS_DENIED_NO_TEMPERATURE},
            {BS2NetEventSubCode.ACCESS_DENIED_UNMASKED_FACE, Properties.Resources.BS2NetEventSubCode_ACCESS_DENIED_UNMASKED_FACE}
        };

        #endregion

        #region bypass

        /// <summary>
        /// Shared by BY_PASS_SUCCESS and BY_PASS_FAIL. BYPASS_NONE is the only entry here set to a
        /// literal empty string rather than a resource, so a lookup with it returns that string
        /// instead of the null a missing key gives.
        /// </summary>
        private static Dictionary<BS2NetEventSubCode, string> _bypassSubEventDictionary = new Dictionary<BS2NetEventSubCode, string>
        {
            {BS2NetEventSubCode.BYPASS_NONE, ""},
            {BS2NetEventSubCode.BYPASS_THERMAL_VIOLATION, Properties.Resources.BS2NetEventSubCode_BYPASS_THERMAL_VIOLATION},
            {BS2NetEventSubCode.BYPASS_MASK_VIOLATION, Properties.Resources.BS2NetEventSubCode_BYPASS_MASK_VIOLATION},
            {BS2NetEventSubCode.BYPASS_MASK_THERMAL_VIOLATION, Properties.Resources.BS2NetEventSubCode_BYPASS_MASK_THERMAL_VIOLATION}
        };

        #endregion

        #region temperature

        /// <summary>
        /// Used only by ABNORMAL_TEMP_DETECTED; the UNMASKED_FACE_DETECTED entry has no dictionary,
        /// so this table's UNMASKED_FACE text is reached only through the temperature main code.
        /// </summary>
        private static Dictionary<BS2NetEventSubCode, string> _temperatureSubEventDictionary = new Dictionary<BS2NetEventSubCode, string>
        {
            {BS2NetEventSubCode.HIGH_TEMPERATURE, Properties.Resources.BS2NetEventSubCode_HIGH_TEMPERATURE},
            {BS2NetEventSubCode.NO_TEMPERATURE, Properties.Resources.BS2NetEventSubCode_NO_TEMPERATURE},
            {BS2NetEventSubCode.UNMASKED_FACE, Properties.Resources.BS2NetEventSubCode_UNMASKED_FACE}
        };

        #endregion

        #region doorFlag

        /// <summary>
        /// Shared by every door entry in _eventDataList, from DOOR_UNLOCKED through DOOR_UNLOCK.
        /// </summary>
        private static Dictionary<BS2NetEventSubCode, string> _doorFlagSubEventDictionary = new Dictionary<BS2NetEventSubCode, string>
        {
            {BS2NetEventSubCode.DOOR_FLAG_SCHEDULE, Properties.Resources.BS2NetEventSubCode_DOOR_FLAG_SCHEDULE},
            {BS2NetEventSubCode.DOOR_FLAG_EMERGENCY, Properties.Resources.BS2NetEventSubCode_DOOR_FLAG_EMERGENCY},
            {BS2NetEventSubCode.DOOR_FLAG_OPERATOR, Properties.Resources.BS2NetEventSubCode_DOOR_FLAG_OPERATOR}
        };
        #endregion

        #region devResetFlag

        /// <summary>
        /// Sub-code texts for the DEV_CONFIG_RESET entry only.
        /// </summary>
        private static Dictionary<BS2NetEventSubCode, string> _devResetFlagSubEventDictionary = new Dictionary<BS2NetEventSubCode, string>
        {
            {BS2NetEventSubCode.DEVICE_DATABASE_RESET, Properties.Resources.BS2NetEventSubCode_DEVICE_DATABASE_RESET},
            {BS2NetEventSubCode.DEVICE_FACTORY_RESET, Properties.Resources.BS2NetEventSubCode_DEVICE_FACTORY_RESET},
            {BS2NetEventSubCode.DEVICE_CONFIG_RESET_EX, Properties.Resources.BS2NetEventSubCode_DEVICE_CONFIG_RESET_EX}
        };

        #endregion

        #region licenseFlag

        /// <summary>
        /// Sub-code texts for LICENSE_EVENT, whose action key stays the same whichever of these sub
        /// codes arrives.
        /// </summary>
        private static Dictionary<BS2NetEventSubCode, string> _licenseFlagSubEventDictionary = new Dictionary<BS2NetEventSubCode, string>
        {
            {BS2NetEventSubCode.LICENSE_ENABLE_FAIL, Properties.Resources.BS2NetEventSubCode_LICENSE_ENABLE_FAIL},
            {BS2NetEventSubCode.LICENSE_DISABLE_SUCCESS, Properties.Resources.BS2NetEventSubCode_LICENSE_DISABLE_SUCCESS},
            {BS2NetEventSubCode.LICENSE_DISABLE_FAIL, Properties.Resources.BS2NetEventSubCode_LICENSE_DISABLE_FAIL},
            {BS2NetEventSubCode.LICENSE_EXPIRED, Properties.Resources.BS2NetEventSubCode_LICENSE_EXPIRED}
        };

        #endregion

        #region floorFlag

        /// <summary>
        /// Shared by the seven floor entries: the activate and deactivate variants, FLOOR_RELEASE
        /// and the two all-floor entries.
        /// </summary>
        private static Dictionary<BS2NetEventSubCode, string> _floorFlagSubEventDictionary = new Dictionary<BS2NetEventSubCode, string>
        {
            {BS2NetEventSubCode.FLOOR_FLAG_SCHEDULE, Properties.Resources.BS2NetEventSubCode_FLOOR_FLAG_SCHEDULE},
            {BS2NetEventSubCode.FLOOR_FLAG_OPERATOR, Properties.Resources.BS2NetEventSubCode_FLOOR_FLAG_OPERATOR},
            {BS2NetEventSubCode.FLOOR_FLAG_ACTION, Properties.Resources.BS2NetEventSubCode_FLOOR_FLAG_ACTION},
            {BS2NetEventSubCode.FLOOR_FLAG_EMERGENCY, Properties.Resources.BS2NetEventSubCode_FLOOR_FLAG_EMERGENCY}
        };
        #endregion

        #region antipassback

        /// <summary>
        /// Shared by the six zone APB and timed-APB entries and by GLOBAL_APB_EXCUSED.
        /// </summary>
        private static Dictionary<BS2NetEventSubCode, string> _antipassbackSubEventDictionary = new Dictionary<BS2NetEventSubCode, string>
        {
            {BS2NetEventSubCode.ZONE_HARD_APB, Properties.Resources.BS2NetEventSubCode_ZONE_HARD_APB},
            {BS2NetEventSubCode.ZONE_SOFT_APB, Properties.Resources.BS2NetEventSubCode_ZONE_SOFT_APB}
        };

        #endregion

        #region event data

        /// <summary>
        /// Ordered event table searched by GetAction. Each entry holds a main code, a sub code, an
        /// action key and either a shared sub-code dictionary or null. Order matters when a main
        /// code appears more than once: DEV_TIME_SET and EXIT_BUTTON each have a NONE entry and a
        /// specific sub-code entry. Both have null dictionaries, so the sub code chooses between
        /// them. For a main code whose first entry has a dictionary, any later entries for that
        /// code are never reached.
        /// </summary>
        private static List<EventData> _eventDataList = new List<EventData>
        {
            new EventData(BS2NetEventMainCode.VERIFY_SUCCESS, BS2NetEventSubCode.NONE, "BS_VERIFY_SUCCESS", _verifySubEventDictionary),
            new EventData(BS2NetEventMainCode.VERIFY_FAIL, BS2NetEventSubCode.NONE, "BS_VERIFY_FAIL", _credentialSubEventDictionary),
            new EventData(BS2NetEventMainCode.VERIFY_DURESS, BS2NetEventSubCode.NONE, "BS_VERIFY_DURESS", _verifySubEventDictionary),
            new EventData(BS2NetEventMainCode.IDENTIFY_SUCCESS, BS2NetEventSubCode.NONE, "BS_IDENTIFY_SUCCESS", _identifySubEventDictionary),
            new EventData(BS2NetEventMainCode.IDENTIFY_FAIL, BS2NetEventSubCode.NONE, "BS_IDENTIFY_FAIL", _credentialSubEventDictionary),
            new EventData(BS2NetEventMainCode.IDENTIFY_DURESS, BS2NetEventSubCode.NONE, "BS_IDENTIFY_DURESS", _identifySubEventDictionary),
            new EventData(BS2NetEventMainCode.DUAL_AUTH_SUCCESS, BS2NetEventSubCode.NONE, "BS_DUAL_AUTH_SUCCESS", _dualAuthSubEventDictionary),
            new EventData(BS2NetEventMainCode.DUAL_AUTH_FAIL, BS2NetEventSubCode.NONE, "BS_DUAL_AUTH_FAIL", _dualAuthSubEventDictionary),
            new EventData(BS2NetEventMainCode.AUTH_FAILED, BS2NetEventSubCode.NONE, "BS_AUTH_FAILED", _authFailSubEventDictionary),
            new EventData(BS2NetEventMainCode.ACCESS_DENIED, BS2NetEventSubCode.NONE, "BS_ACCESS_DENIED", _accessDeniedSubEventDictionary),
            new EventData(BS2NetEventMainCode.ACCESS_GRANTED, BS2NetEventSubCode.NONE, "BS_ACCESS_DENIED", null),
            new EventData(BS2NetEventMainCode.BY_PASS_SUCCESS, BS2NetEventSubCode.NONE, "BS_BYPASS_SUCCESS", _bypassSubEventDictionary),
            new EventData(BS2NetEventMainCode.BY_PASS_FAIL, BS2NetEventSubCode.NONE, "BS_BYPASS_FAIL", _bypassSubEventDictionary),
            new EventData(BS2NetEventMainCode.ABNORMAL_TEMP_DETECTED, BS2NetEventSubCode.NONE, "BS_ABNORMAL_TEMP_DETECTED", _temperatureSubEventDictionary),
            new EventData(BS2NetEventMainCode.UNMASKED_FACE_DETECTED, BS2NetEventSubCode.NONE, "BS_UNMASKED_FACE_DETECTED", null),

            new EventData(BS2NetEventMainCode.USER_ENROLL_SUCCESS, BS2NetEventSubCode.NONE, "BS_USER_ENROLL_SUCCESS", null),
            new EventData(BS2NetEventMainCode.USER_ENROLL_FAIL, BS2NetEventSubCode.NONE, "BS_USER_ENROLL_FAIL", _credentialSubEventDictionary),
            new EventData(BS2NetEventMainCode.USER_UPDATE_SUCCESS, BS2NetEventSubCode.NONE, "BS_USER_UPDATE_SUCCESS", null),
            new EventData(BS2NetEventMainCode.USER_UPDATE_FAIL, BS2NetEventSubCode.NONE, "BS_USER_UPDATE_FAIL", _credentialSubEventDictionary),
            new EventData(BS2NetEventMainCode.USER_DELETE_SUCCESS, BS2NetEventSubCode.NONE, "BS_USER_DELETE_SUCCESS", null),
            new EventData(BS2NetEventMainCode.USER_DELETE_FAIL, BS2NetEventSubCode.NONE, "BS_USER_DELETE_FAIL", _credentialSubEventDictionary),
            new EventData(BS2NetEventMainCode.USER_DELETE_ALL_SUCCESS, BS2NetEventSubCode.NONE, "BS_USER_DELETE_ALL_SUCCESS", null),

            new EventData(BS2NetEventMainCode.USER_ISSUE_AOC_SUCCESS, BS2NetEventSubCode.NONE, "BS_USER_ISSUE_AOC_SUCCESS", null),
            new EventData(BS2NetEventMainCode.USER_DUPLICATE_CRED, BS2NetEventSubCode.NONE, "BS_USER_DUPLICATE_CRED", null),

            new EventData(BS2NetEventMainCode.USER_UPDATE_PART_SUCCESS, BS2NetEventSubCode.NONE, "BS_USER_UPDATE_PART_SUCCESS", null),
            new EventData(BS2NetEventMainCode.USER_UPDATE_PART_FAIL, BS2NetEventSubCode.NONE, "BS_USER_UPDATE_PART_FAIL", null),
            new EventData(BS2NetEventMainCode.USER_RELOADED, BS2NetEventSubCode.NONE, "BS_USER_RELOADED", null),

            new EventData(BS2NetEventMainCode.DEV_SYSTEM_RESET, BS2NetEventSubCode.NONE, "BS_DEVICE_SYSTEM_RESET", null),
            new EventData(BS2NetEventMainCode.DEV_SYSTEM_STARTED, BS2NetEventSubCode.NONE, "BS_DEVICE_SYSTEM_STARTED", null),
            new EventData(BS2NetEventMainCode.DEV_TIME_SET, BS2NetEventSubCode.NONE, "BS_DEVICE_TIME_SET", null),
            new EventData(BS2NetEventMainCode.DEV_TIME_SET, BS2NetEventSubCode.TIMEZONE_SET, "BS_DEVICE_TIMEZONE_SET", null),
            new EventData(BS2NetEventMainCode.DEV_ETH_LINK_UP, BS2NetEventSubCode.NONE, "BS_DEVICE_LINK_CONNECTED", null),
            new EventData(BS2NetEventMainCode.DEV_ETH_LINK_DOWN, BS2NetEventSubCode.NONE, "BS_DEVICE_LINK_DISCONNETED", null),
            new EventData(BS2NetEventMainCode.DEV_DHCP_SUCCESS, BS2NetEventSubCode.NONE, "BS_DEVICE_DHCP_SUCCESS", null),
            new EventData(BS2NetEventMainCode.DEV_ADMIN_MENU, BS2NetEventSubCode.NONE, "BS_DEVICE_ADMIN_MENU", null),
            new EventData(BS2NetEventMainCode.DEV_UI_LOCK, BS2NetEventSubCode.NONE, "BS_DEVICE_UI_LOCKED", null),
            new EventData(BS2NetEventMainCode.DEV_UI_UNLOCK, BS2NetEventSubCode.NONE, "BS_DEVICE_UI_UNLOCKED", null),
            new EventData(BS2NetEventMainCode.DEV_COMM_LOCK, BS2NetEventSubCode.NONE, "BS_DEVICE_COMM_LOCKED", null),
            new EventData(BS2NetEventMainCode.DEV_COMM_UNLOCK, BS2NetEventSubCode.NONE, "BS_DEVICE_COMM_UNLOCKED", null),
            new EventData(BS2NetEventMainCode.DEV_TCP_CONNECTED, BS2NetEventSubCode.NONE, "BS_DEVICE_TCP_CONNECTED", null),
            new EventData(BS2NetEventMainCode.DEV_TCP_DISCONNECTED, BS2NetEventSubCode.NONE, "BS_DEVICE_TCP_DISCONNECTED", null),
            new EventData(BS2NetEventMainCode.DEV_RS485_CONNECTED, BS2NetEventSubCode.NONE, "BS_DEVICE_RS485_CONNECTED", null),
            new EventData(BS2NetEventMainCode.DEV_RS485_DISCONNECTED, BS2NetEventSubCode.NONE, "BS_DEVICE_RS485_DISCONNCTED", null),
            new EventData(BS2NetEventMainCode.DEV_INPUT_DETECTED, BS2NetEventSubCode.NONE, "BS_DEVICE_INPUT_DETECTED", null),
            new EventData(BS2NetEventMainCode.DEV_TAMPER_ON, BS2NetEventSubCode.NONE, "BS_DEVICE_TAMPER_ON", null),
            new EventData(BS2NetEventMainCode.DEV_TAMPER_OFF, BS2NetEventSubCode.NONE, "BS_DEVICE_TAMPER_OFF", null),
            new EventData(BS2NetEventMainCode.DEV_EVENT_LOG_CLEARED, BS2NetEventSubCode.NONE, "BS_DEVICE_EVENT_LOG_CLEARED", null),
            new EventData(BS2NetEventMainCode.DEV_FIRMWARE_UPGRADED, BS2NetEventSubCode.NONE, "BS_DEVICE_FIRMWARE_UPGRADED", null),
            new EventData(BS2NetEventMainCode.DEV_RESOURCE_UPGRADED, BS2NetEventSubCode.NONE, "BS_DEVICE_RESOURCE_UPGRADED", null),
            new EventData(BS2NetEventMainCode.DEV_CONFIG_RESET, BS2NetEventSubCode.NONE, "BS_DEVICE_CONFIG_RESET", _devResetFlagSubEventDictionary),
            new EventData(BS2NetEventMainCode.DEV_SUP_INPUT_SHORT, BS2NetEventSubCode.NONE, "BS_SUPERVISED_INPUT_SHORT", null),
            new EventData(BS2NetEventMainCode.DEV_SUP_INPUT_OPEN, BS2NetEventSubCode.NONE, "BS_SUPERVISED_INPUT_OPEN", null),
            new EventData(BS2NetEventMainCode.DEV_AC_FAIL, BS2NetEventSubCode.NONE, "BS_DEVICE_AC_FAIL", null),
            new EventData(BS2NetEventMainCode.DEV_AC_SUCCESS, BS2NetEventSubCode.NONE, "BS_DEVICE_AC_SUCCESS", null),
            new EventData(BS2NetEventMainCode.EXIT_BUTTON, BS2NetEventSubCode.NONE, "BS_EXIT_BUTTON", null),
            new EventData(BS2NetEventMainCode.EXIT_BUTTON, BS2NetEventSubCode.SIMULATED_EXIT_BUTTON, "BS_SIMULATED_EXIT_BUTTON", null),
            new EventData(BS2NetEventMainCode.OPERATOR_OPEN, BS2NetEventSubCode.NONE, "BS_OPERATOR_OPEN", null),
            new EventData(BS2NetEventMainCode.VOIP_OPEN, BS2NetEventSubCode.NONE, "BS_VOIP_OPEN", null),
            new EventData(BS2NetEventMainCode.LICENSE_EVENT, BS2NetEventSubCode.NONE, "BS_LICENSE_ENABLE_SUCCESS", _licenseFlagSubEventDictionary),


            //Door                                                                                                                                                            
            new EventData(BS2NetEventMainCode.DOOR_UNLOCKED,  BS2NetEventSubCode.NONE, "BS_DOOR_UNLOCKED", _doorFlagSubEventDictionary),
            new EventData(BS2NetEventMainCode.DOOR_LOCKED,  BS2NetEventSubCode.NONE, "BS_DOOR_LOCKED", _doorFlagSubEventDictionary),
            new EventData(BS2NetEventMainCode.DOOR_OPENED,  BS2NetEventSubCode.NONE, "BS_DOOR_OPENED" , _doorFlagSubEventDictionary),
            new EventData(BS2NetEventMainCode.DOOR_CLOSED,  BS2NetEventSubCode.NONE, "BS_DOOR_CLOSED", _doorFlagSubEventDictionary),
            new EventData(BS2NetEventMainCode.DOOR_FORCED_OPEN,  BS2NetEventSubCode.NONE, "BS_DOOR_FORCED_OPEN", _doorFlagSubEventDictionary),
            new EventData(BS2NetEventMainCode.DOOR_HELD_OPEN,  BS2NetEventSubCode.NONE, "BS_DOOR_HELD_OPEN", _doorFlagSubEventDictionary),
            new EventData(BS2NetEventMainCode.DOOR_FORCED_OPEN_ALARM,  BS2NetEventSubCode.NONE, "BS_DOOR_FORCED_OPEN_ALARM", _doorFlagSubEventDictionary),
            new EventData(BS2NetEventMainCode.DOOR_FORCED_OPEN_ALARM_CLEAR,  BS2NetEventSubCode.NONE, "BS_DOOR_FORCED_OPEN_ALARM_CLEAR", _doorFlagSubEventDictionary),
            new EventData(BS2NetEventMainCode.DOOR_HELD_OPEN_ALARM,  BS2NetEventSubCode.NONE, "BS_DOOR_HELD_OPEN_ALARM", _doorFlagSubEventDictionary),
            new EventData(BS2NetEventMainCode.DOOR_HELD_OPEN_ALARM_CLEAR,  BS2NetEventSubCode.NONE, "BS_DOOR_HELD_OPEN_ALARM_CLEAR", _doorFlagSubEventDictionary),
            new EventData(BS2NetEventMainCode.DOOR_APB_ALARM,  BS2NetEventSubCode.NONE, "BS_DOOR_APB_ALARM", _doorFlagSubEventDictionary),
            new EventData(BS2NetEventMainCode.DOOR_APB_ALARM_CLEAR,  BS2NetEventSubCode.NONE, "BS_DOOR_APB_ALARM_CLEAR", _doorFlagSubEventDictionary),
            new EventData(BS2NetEventMainCode.DOOR_RELEASE,  BS2NetEventSubCode.NONE, "BS_DOOR_RELEASE", _doorFlagSubEventDictionary),
            new EventData(BS2NetEventMainCode.DOOR_LOCK,  BS2NetEventSubCode.NONE, "BS_DOOR_LOCK", _doorFlagSubEventDictionary),
            new EventData(BS2NetEventMainCode.DOOR_UNLOCK,  BS2NetEventSubCode.NONE, "BS_DOOR_UNLOCK", _doorFlagSubEventDictionary),

            //Antipassback, Scheduled apb
            new EventData(BS2NetEventMainCode.ZONE_APB_VIOLATION,  BS2NetEventSubCode.NONE, "BS_ZONE_APB_VIOLATION", _antipassbackSubEventDictionary),
            new EventData(BS2NetEventMainCode.ZONE_APB_ALARM,  BS2NetEventSubCode.NONE, "BS_ZONE_APB_ALARM", _antipassbackSubEventDictionary),
            new EventData(BS2NetEventMainCode.ZONE_APB_ALARM_CLEAR,  BS2NetEventSubCode.NONE, "BS_ZONE_APB_ALARM_CLEAR", _antipassbackSubEventDictionary),
            new EventData(BS2NetEventMainCode.ZONE_TIMED_APB_VIOLATION,  BS2NetEventSubCode.NONE, "BS_ZONE_TIMED_APB_VIOLATION", _antipassbackSubEventDictionary),
            new EventData(BS2NetEventMainCode.ZONE_TIMED_APB_ALARM,  BS2NetEventSubCode.NONE, "BS_ZONE_TIMED_APB_ALARM", _antipassbackSubEventDictionary),
            new EventData(BS2NetEventMainCode.ZONE_TIMED_APB_ALARM_CLEAR,  BS2NetEventSubCode.NONE, "BS_ZONE_TIMED_APB_ALARM_CLEAR", _antipassbackSubEventDictionary),
            new EventData(BS2NetEventMainCode.ZONE_FIRE_ALARM_INPUT,  BS2NetEventSubCode.NONE, "BS_ZONE_FIRE_ALARM_INPUT", null),
            new EventData(BS2NetEventMainCode.ZONE_FIRE_ALARM,  BS2NetEventSubCode.NONE, "BS_ZONE_FIRE_ALARM", null),
            new EventData(BS2NetEventMainCode.ZONE_FIRE_ALARM_CLEAR,  BS2NetEventSubCode.NONE, "BS_ZONE_FIRE_ALARM_CLEAR", null),
            new EventData(BS2NetEventMainCode.ZONE_SCHEDULED_LOCK_VIOLATION,  BS2NetEventSubCode.NONE, "BS_ZONE_SCHEDULED_LOCK_VIOLATION", null),
            new EventData(BS2NetEventMainCode.ZONE_SCHEDULED_LOCK_START,  BS2NetEventSubCode.NONE, "BS_ZONE_SCHEDULED_LOCK_START", null),
            new EventData(BS2NetEventMainCode.ZONE_SCHEDULED_LOCK_END,  BS2NetEventSubCode.NONE, "BS_ZONE_SCHEDULED_LOCK_END", null),
            new EventData(BS2NetEventMainCode.ZONE_SCHEDULED_UNLOCK_START,  BS2NetEventSubCode.NONE, "BS_ZONE_SCHEDULED_UNLOCK_START", null),
            new EventData(BS2NetEventMainCode.ZONE_SCHEDULED_UNLOCK_END,  BS2NetEventSubCode.NONE, "BS_ZONE_SCHEDULED_UNLOCK_END", null),
            new EventData(BS2NetEventMainCode.ZONE_SCHEDULED_LOCK_ALARM,  BS2NetEventSubCode.NONE, "BS_ZONE_SCHEDULED_LOCK_ALARM", null),
            new EventData(BS2NetEventMainCode.ZONE_SCHEDULED_LOCK_ALARM_CLEAR,  BS2NetEventSubCode.NONE, "BS_ZONE_SCHEDULED_LOCK_ALARM_CLEAR", null),
            new EventData(BS2NetEventMainCode.FLOOR_ACTIVATED,  BS2NetEventSubCode.NONE, "BS_FLOOR_ACTIVATED", _floorFlagSubEventDictionary),
            new EventData(BS2NetEventMainCode.FLOOR_DEACTIVATED,  BS2NetEventSubCode.NONE, "BS_FLOOR_DEACTIVATED", _floorFlagSubEventDictionary),
            new EventData(BS2NetEventMainCode.FLOOR_RELEASE,  BS2NetEventSubCode.NONE, "BS_FLOOR_RELEASE", _floorFlagSubEventDictionary),
            new EventData(BS2NetEventMainCode.FLOOR_ACTIVATE,  BS2NetEventSubCode.NONE, "BS_FLOOR_ACTIVATE", _floorFlagSubEventDictionary),
            new EventData(BS2NetEventMainCode.FLOOR_DEACTIVATE,  BS2NetEventSubCode.NONE, "BS_FLOOR_DEACTIVATE", _floorFlagSubEventDictionary),
            new EventData(BS2NetEventMainCode.LIFT_ALARM_INPUT,  BS2NetEventSubCode.NONE, "BS_LIFT_ALARM_INPUT", null),
            new EventData(BS2NetEventMainCode.LIFT_ALARM,  BS2NetEventSubCode.NONE, "BS_LIFT_ALARM", null),
            new EventData(BS2NetEventMainCode.LIFT_ALARM_CLEAR,  BS2NetEventSubCode.NONE, "BS_LIFT_ALARM_CLEAR", null),
            new EventData(BS2NetEventMainCode.ALL_FLOOR_ACTIVATED,  BS2NetEventSubCode.NONE, "BS_ALL_FLOOR_ACTIVATED", _floorFlagSubEventDictionary),
            new EventData(BS2NetEventMainCode.ALL_FLOOR_DEACTIVATED,  BS2NetEventSubCode.NONE, "BS_ALL_FLOOR_DEACTIVATED", _floorFlagSubEventDictionary),

            new EventData(BS2NetEventMainCode.GLOBAL_APB_EXCUSED,  BS2NetEventSubCode.NONE, "BS_GLOBAL_APB_EXCUSED", _antipassbackSubEventDictionary),

            new EventData(BS2NetEventMainCode.DEV_ZONE_ENTR_LIM_VIOLATION,  BS2NetEventSubCode.NONE, "BS_DEV_ZONE_ENTR_LIM_VIOLATION", null),
            new EventData(BS2NetEventMainCode.DEV_ZONE_ENTR_LIM_ALARM,  BS2NetEventSubCode.NONE, "BS_DEV_ZONE_ENTR_LIM_ALARM", null),
            new EventData(BS2NetEventMainCode.DEV_ZONE_ENTR_LIM_ALARM_CLEAR,  BS2NetEventSubCode.NONE, "BS_DEV_ZONE_ENTR_LIM_ALARM_CLEAR", null),

            //디바이스풀 Zone
            // Intrusion alarm
            new EventData(BS2NetEventMainCode.ZONE_INTRUSION_ALRM_VIOLATION,             BS2NetEventSubCode.NONE, "BS_ZONE_INTRUSION_ALRM_VIOLATION", null),
            new EventData(BS2NetEventMainCode.ZONE_INTRUS_ALRM_ARM_GRANTED,              BS2NetEventSubCode.NONE, "BS_ZONE_INTRUS_ALRM_ARM_GRANTED", null),
            new EventData(BS2NetEventMainCode.ZONE_INTRUS_ALRM_ARM_SUCCESS,              BS2NetEventSubCode.NONE, "BS_ZONE_INTRUS_ALRM_ARM_SUCCESS", null),
            new EventData(BS2NetEventMainCode.ZONE_INTRUS_ALRM_ARM_FAIL,                 BS2NetEventSubCode.NONE, "BS_ZONE_INTRUS_ALRM_ARM_FAIL", null),
            new EventData(BS2NetEventMainCode.ZONE_INTRUS_ALRM_DARM_GRANTED,             BS2NetEventSubCode.NONE, "BS_ZONE_INTRUS_ALRM_DARM_GRANTED", null),
            new EventData(BS2NetEventMainCode.ZONE_INTRUS_ALRM_DARM_SUCCESS,             BS2NetEventSubCode.NONE, "BS_ZONE_INTRUS_ALRM_DARM_SUCCESS", null),
            new EventData(BS2NetEventMainCode.ZONE_INTRUS_ALRM_DARM_FAIL,                BS2NetEventSubCode.NONE, "BS_ZONE_INTRUS_ALRM_DARM_FAIL", null),
            new EventData(BS2NetEventMainCode.ZONE_INTRUSION_ALARM,                      BS2NetEventSubCode.NONE, "BS_ZONE_INTRUSION_ALARM", null),
            new EventData(BS2NetEventMainCode.ZONE_INTRUSION_ALARM_CLEAR,                BS2NetEventSubCode.NONE, "BS_ZONE_INTRUSION_ALARM_CLEAR", null),
            new EventData(BS2NetEventMainCode.ZONE_INTRUS_ALRM_ARM_DENIED,               BS2NetEventSubCode.NONE, "BS_ZONE_INTRUS_ALRM_ARM_DENIED", null),
            new EventData(BS2NetEventMainCode.ZONE_INTRUS_ALRM_DARM_DENIED,              BS2NetEventSubCode.NONE, "BS_ZONE_INTRUS_ALRM_DARM_DENIED", null),

            // Interlock
            new EventData(BS2NetEventMainCode.ZONE_ILCK_VIOLATION,                       BS2NetEventSubCode.NONE, "BS_ZONE_ILCK_VIOLATION", null),
            new EventData(BS2NetEventMainCode.ZONE_ILCK_ALARM,                           BS2NetEventSubCode.NONE, "BS_ZONE_ILCK_ALARM", null),
            new EventData(BS2NetEventMainCode.ZONE_ILCK_ALARM_DROPEN_DENIED,             BS2NetEventSubCode.NONE, "BS_ZONE_ILCK_ALARM_DROPEN_DENIED", null),
            new EventData(BS2NetEventMainCode.ZONE_ILCK_ALARM_INDOOR_DENIED,             BS2NetEventSubCode.NONE, "BS_ZONE_ILCK_ALARM_INDOOR_DENIED", null),
            new EventData(BS2NetEventMainCode.ZONE_ILCK_ALARM_CLEAR,                     BS2NetEventSubCode.NONE, "BS_ZONE_ILCK_ALARM_CLEAR", null),

            // Auth limits count
            new EventData(BS2NetEventMainCode.ZONE_AUTH_LIMIT_VIOLATION,                 BS2NetEventSubCode.NONE, "BS_ZONE_AUTH_LIMIT_VIOLATION", null),
            new EventData(BS2NetEventMainCode.GLOBAL_AUTH_LIMIT_EXCUSED,                 BS2NetEventSubCode.NONE, "BS_GLOBAL_AUTH_LIMIT_EXCUSED", null),

            // Muster zone events
            new EventData(BS2NetEventMainCode.ZONE_MUSTER_VIOLATION,                      BS2NetEventSubCode.NONE, "BS_ZONE_MUSTER_VIOLATION", null),
            new EventData(BS2NetEventMainCode.ZONE_MUSTER_ALARM,                          BS2NetEventSubCode.NONE, "BS_ZONE_MUSTER_ALARM", null),
            new EventData(BS2NetEventMainCode.ZONE_MUSTER_ALARM_CLEAR,                    BS2NetEventSubCode.NONE, "BS_ZONE_MUSTER_ALARM_CLEAR", null),

            //Elevator group Zone. TA lift lock, unlock by lift
            new EventData(BS2NetEventMainCode.ZONE_LIFT_LOCK_VIOLATION,                   BS2NetEventSubCode.NONE, "BS_ZONE_LIFT_LOCK_VIOLATION", null),
            new EventData(BS2NetEventMainCode.ZONE_LIFT_LOCK_START,                       BS2NetEventSubCode.NONE, "BS_ZONE_LIFT_LOCK_START", null),
            new EventData(BS2NetEventMainCode.ZONE_LIFT_LOCK_END,                         BS2NetEventSubCode.NONE, "BS_ZONE_LIFT_LOCK_END", null),
            new EventData(BS2NetEventMainCode.ZONE_LIFT_UNLOCK_START,                     BS2NetEventSubCode.NONE, "BS_ZONE_LIFT_UNLOCK_START", null),
            new EventData(BS2NetEventMainCode.ZONE_LIFT_UNLOCK_END,                       BS2NetEventSubCode.NONE, "BS_ZONE_LIFT_UNLOCK_END", null),
            new EventData(BS2NetEventMainCode.ZONE_LIFT_LOCK_ALARM,                       BS2NetEventSubCode.NONE, "BS_ZONE_LIFT_LOCK_ALARM", null),
            new EventData(BS2NetEventMainCode.ZONE_LIFT_LOCK_ALARM_CLEAR,                 BS2NetEventSubCode.NONE, "BS_ZONE_LIFT_LOCK_ALARM_CLEAR", null),


            new EventData(BS2NetEventMainCode.DEV_USR_SYNC_TO_SRV_FAIL,                   BS2NetEventSubCode.NONE, "BS_DEV_USR_SYNC_TO_SRV_FAIL", null),


            new EventData(BS2NetEventMainCode.BREAK_GLASS,                                BS2NetEventSubCode.NONE, "BS_BREAK_GLASS", null),
            new EventData(BS2NetEventMainCode.MIGRATION_EVENT,                            BS2NetEventSubCode.NONE, "BS_MEMORY_FULL_MIGRATION", null),

            //IO device
            new EventData(BS2NetEventMainCode.RELAY_ON,                                   BS2NetEventSubCode.NONE, "BS_RELAY_ACTION_ON", null),
            new EventData(BS2NetEventMainCode.RELAY_OFF,                                  BS2NetEventSubCode.NONE, "BS_RELAY_ACTION_OFF", null),
            new EventData(BS2NetEventMainCode.RELAY_KEEP,                                 BS2NetEventSubCode.NONE, "BS_RELAY_ACTION_KEEP", null),
        };

        /// <summary>
        /// Main codes IsAccessIn reports as true. The duress and failure variants of verify and
        /// identify are left out, so they report false.
        /// </summary>
        private static HashSet<BS2NetEventMainCode> _accessInMainCodes = new HashSet<BS2NetEventMainCode>
        {
            BS2NetEventMainCode.VERIFY_SUCCESS,
            BS2NetEventMainCode.IDENTIFY_SUCCESS
        };

        /// <summary>
        /// Immutable row of the event table; the private setters mean only the constructor assigns
        /// these values.
        /// </summary>
        private class EventData
        {
            /// <summary>
            /// Key that GetAction filters on with an equality test.
            /// </summary>
            internal BS2NetEventMainCode MainCode { get; private set; }
            /// <summary>
            /// Compared with the caller's sub code only when ParamDictionary is null; for entries
            /// with a dictionary this value is ignored.
            /// </summary>
            internal BS2NetEventSubCode SubCode { get; private set; }
            /// <summary>
            /// Key returned as the tuple's first item.
            /// </summary>
            internal string Action { get; private set; }

            /// <summary>
            /// Optional, shared sub-code-to-text map. When it is non-null it makes the entry match
            /// every sub code, and the sub code then only chooses the detail text.
            /// </summary>
            internal Dictionary<BS2NetEventSubCode, string> ParamDictionary { get; private set; }

            /// <summary>
            /// Stores the arguments unchanged. The dictionary is kept by reference, not copied, so
            /// entries that pass the same field share one instance.
            /// </summary>
            public EventData(BS2NetEventMainCode mainEvent, BS2NetEventSubCode subEvent, string action,
                Dictionary<BS2NetEventSubCode, string> paramDictionary)
            {
                MainCode = mainEvent;
                SubCode = subEvent;
                Action = action;
                ParamDictionary = paramDictionary;
            }
        }

        #endregion

        #endregion

        /// <summary>
        /// Returns a tuple whose first item is the action key and whose second item is the detail
        /// text, or null for both when no entry matches. The first entry with this main code
        /// decides the result if it has a dictionary; otherwise entries are tried in list order
        /// until one has an equal sub code. For example, (VERIFY_SUCCESS, VERIFY_CARD) gives
        /// ("BS_VERIFY_SUCCESS", that card resource text), and (VERIFY_SUCCESS, an unlisted sub
        /// code) gives ("BS_VERIFY_SUCCESS", null).
        /// </summary>
        public static Tuple<string, string> GetAction(BS2NetEventMainCode mainCode, BS2NetEventSubCode subCode)
        {
            // Lazy LINQ filter. It is evaluated by the foreach below and stops as soon as an entry
            // returns, so later entries with the same main code are not visited.
            var findMainCodeEvents = _eventDataList.Where(ed => ed.MainCode == mainCode);
            
            // Each pass either returns or skips one entry with the requested main code, in the
            // order the entries appear in the list.
            foreach (var findMainCodeEvent in findMainCodeEvents)
            {
                // Stays null unless a dictionary lookup finds the sub code, so a missing detail
                // reaches the caller as a null second item.
                string param = null;

                // An entry with a dictionary is a catch-all for its main code: the method returns
                // here whether or not the sub code is found.
                if (findMainCodeEvent.ParamDictionary != null)
                {
                    // On a miss, TryGetValue sets param to null, so the tuple still carries the
                    // action key with no detail text.
                    findMainCodeEvent.ParamDictionary?.TryGetValue(subCode, out param);
                    // Returns at once, so the entry's own SubCode is never compared on this path.
                    return new Tuple<string, string>(findMainCodeEvent.Action, param);
                }
                // An entry without a dictionary applies only to its exact sub code. For
                // (DEV_TIME_SET, TIMEZONE_SET) the NONE entry is skipped here and the next entry,
                // with TIMEZONE_SET, matches.
                if (findMainCodeEvent.SubCode != subCode)
                {
                    // Moves on to the next entry with the same main code; if none remains, the
                    // loop ends and the method returns null.
                    continue;
                }
                // Exact sub-code match on an entry without a dictionary; param is still null, so
                // only the action key is meaningful. Example: (EXIT_BUTTON, SIMULATED_EXIT_BUTTON)
                // gives ("BS_SIMULATED_EXIT_BUTTON", null).
                return new Tuple<string, string>(findMainCodeEvent.Action, param);
            }
            // Returned when the main code has no entry, or when it has only entries without a
            // dictionary and none of their sub codes is equal, for example EXIT_BUTTON with any
            // sub code other than NONE or SIMULATED_EXIT_BUTTON. Callers must handle a null tuple,
            // not only a null second item.
            return null;
        }

        /// <summary>
        /// True only for VERIFY_SUCCESS and IDENTIFY_SUCCESS; the sub code plays no part.
        /// </summary>
        public static bool IsAccessIn(BS2NetEventMainCode mainCode)
        {
            // HashSet lookup, a constant-time membership test on the static set.
            return _accessInMainCodes.Contains(mainCode);
        }

        /// <summary>
        /// Classifies a main code by ordered range tests and returns at the first one that holds.
        /// Each range compares underlying enum values, so the result depends on how
        /// BS2NetEventMainCode numbers its members, not on the order of _eventDataList. Adding a
        /// code to the enum between two bounds silently moves it into that category.
        /// </summary>
        public static EventObject GetEventObject(BS2NetEventMainCode mainCode)
        {
            // Inclusive range with both ends fixed by door member names; this test runs first, so
            // a code in this range is a Door even if a later range would also hold.
            if (mainCode >= BS2NetEventMainCode.DOOR_UNLOCKED && mainCode <= BS2NetEventMainCode.DOOR_UNLOCK)
            {
                return EventObject.Door;
            }

            // Inclusive range from ZONE_APB_ALARM to ZONE_SCHEDULED_LOCK_ALARM_CLEAR. A zone code
            // with a value outside these bounds does not become Zone here and falls through to the
            // later tests.
            if (mainCode >= BS2NetEventMainCode.ZONE_APB_ALARM && mainCode <= BS2NetEventMainCode.ZONE_SCHEDULED_LOCK_ALARM_CLEAR)
            {
                return EventObject.Zone;
            }

            // Intrusion-alarm range, bounded by ZONE_INTRUSION_ALRM_VIOLATION and
            // ZONE_INTRUS_ALRM_DARM_DENIED, so any codes whose enum values lie between those two
            // are included.
            if(mainCode >= BS2NetEventMainCode.ZONE_INTRUSION_ALRM_VIOLATION && mainCode <= BS2NetEventMainCode.ZONE_INTRUS_ALRM_DARM_DENIED)
            {
                return EventObject.ZoneIntrusionAlarm;
            }

            // Interlock range, bounded by ZONE_ILCK_VIOLATION and ZONE_ILCK_ALARM_CLEAR.
            if(mainCode >= BS2NetEventMainCode.ZONE_ILCK_VIOLATION && mainCode <= BS2NetEventMainCode.ZONE_ILCK_ALARM_CLEAR)
            {
                return EventObject.ZoneInterlockAlarm;
            }

            // Single-value test for DEV_INPUT_DETECTED combined with the inclusive SUP_INPUT_SHORT
            // to SUP_INPUT_OPEN range. It comes before the broad Device test at the end, which
            // would otherwise take these codes.
            if (mainCode == BS2NetEventMainCode.DEV_INPUT_DETECTED || (mainCode >= BS2NetEventMainCode.DEV_SUP_INPUT_SHORT && mainCode <= BS2NetEventMainCode.DEV_SUP_INPUT_OPEN))
            {
                return EventObject.IODevice;
            }

            // Inclusive range from USER_ENROLL_SUCCESS to USER_DELETE_FAIL. Other user codes count
            // as User only if their enum values fall inside these bounds.
            if(mainCode >= BS2NetEventMainCode.USER_ENROLL_SUCCESS && mainCode <= BS2NetEventMainCode.USER_DELETE_FAIL)
            {
                return EventObject.User;
            }

            // Verify and identify codes, from VERIFY_SUCCESS to IDENTIFY_DURESS, are classed as
            // UserAndTnaKey rather than User.
            if (mainCode >= BS2NetEventMainCode.VERIFY_SUCCESS && mainCode <= BS2NetEventMainCode.IDENTIFY_DURESS)
            {
                return EventObject.UserAndTnaKey;
            }

            // Relay range bounded by RELAY_ON and RELAY_KEEP; it is checked before the open-ended
            // Device test below.
            if(mainCode >= BS2NetEventMainCode.RELAY_ON && mainCode <= BS2NetEventMainCode.RELAY_KEEP)
            {
                return EventObject.Relay;
            }

            // Open-ended lower bound: any code whose value is at least DEV_SYSTEM_RESET and was
            // not caught above becomes Device.
            if (mainCode >= BS2NetEventMainCode.DEV_SYSTEM_RESET)
            {
                return EventObject.Device;
            }

            // Default for every remaining code. Because the test above also returns Device, any
            // main code that matches none of the earlier ranges is classed as Device.
            return EventObject.Device;
        }


    }
}
