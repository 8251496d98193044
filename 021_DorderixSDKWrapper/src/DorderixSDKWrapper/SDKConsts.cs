/*
 * Central table of fixed sizes, counts and numeric codes used across the wrapper, plus the date
 * range that times are clamped into. Length and count values set the SizeConst of fixed-length
 * arrays in the marshalled structs. Changing one therefore alters the marshalled size and every
 * later field offset of each struct that uses it. The uint values are named as GET/SET
 * counterparts and kept as a flat list.
 */
using System;

namespace DorderixSDKWrapper
{
    /// <summary>
    /// Being abstract, the class cannot be instantiated; all members are const or static readonly
    /// and are read through the type name.
    /// </summary>
    internal abstract class SDKConsts
    {
        /// <summary>
        /// The int values below are element counts or buffer lengths; several share the value 32
        /// but are separate names, so changing one leaves the others untouched.
        /// </summary>
        internal const int MAX_RIGHT = 32;
        internal const int NAME_LEN = 32;
        internal const int PASSWD_LEN = 16;
        internal const int MACADDR_LEN = 6;
        internal const int MAX_ALARMHOST_VIDEO_CHAN = 64;
        internal const int ACS_CARD_NO_LEN = 32;
        internal const int NET_SDK_EMPLOYEE_NO_LEN = 32;
        internal const int MAX_DEVNAME_LEN = 32;
        internal const int NET_SDK_UUID_LEN = 36;
        internal const int DEV_ID_LEN = 32;
        internal const int MAX_DOOR_CODE_LEN = 8;
        internal const int MAX_LOCK_CODE_LEN = 8;
        internal const int ERROR_MSG_LEN = 32;
        internal const int LOG_INFO_LEN = 11840;
        internal const int MAX_NAMELEN = 16;
        internal const int SERIALNO_LEN = 48;
        /// <summary>
        /// SERIALNO_LEN_SHORT is also used doubled (16 &lt;&lt; 1 = 32) to allocate byRes2 of the
        /// valid-period struct, matching that field's SizeConst of 32.
        /// </summary>
        internal const int SERIALNO_LEN_SHORT = 16;
        internal const int GROUP_NAME_LEN = 32;
        internal const int MAX_ALARMHOST_ALARMIN_NUM = 512;
        internal const int MAX_ALARMHOST_ALARMOUT_NUM = 512;
        internal const int MAX_SNEAK_PATH_NODE = 8;
        internal const int MAX_READER_ROUTE_NUM = 16;
        /// <summary>
        /// Where used, MAX_MULTI_DOOR_INTERLOCK_GROUP is shifted left by three: 8 &lt;&lt; 3 gives
        /// the 64 entries of dwMultiDoorGroup and of its byRes2 array.
        /// </summary>
        internal const int MAX_MULTI_DOOR_INTERLOCK_GROUP = 8;
        internal const int MAX_INTER_LOCK_DOOR_NUM = 8;
        internal const int DOOR_NAME_LEN = 32;
        internal const int NET_DEV_NAME_LEN = 64;
        internal const int STRESS_PASSWORD_LEN = 8;
        internal const int SUPER_PASSWORD_LEN = 8;
        internal const int UNLOCK_PASSWORD_LEN = 8;
        internal const int LOCAL_CONTROLLER_NAME_LEN = 32;
        internal const int NET_DEV_TYPE_NAME_LEN = 64;
        internal const int MAX_FILE_PATH_LEN = 256;
        internal const int MAX_DEV_NUMBER_LEN = 32;
        internal const int MAX_NOTICE_NUMBER_LEN = 32;
        internal const int MAX_LICENSE_LEN = 16;
        /// <summary>
        /// Sizes byCaseStatus in the ACS work-status struct, the array that alone drives the
        /// sensors flag of CompareStatus.
        /// </summary>
        internal const int MAX_CASE_SENSOR_NUM = 8;
        /// <summary>
        /// Door counts come in three sizes; MAX_DOOR_NUM_256 sizes the three per-door arrays of the
        /// ACS work-status struct, giving 256 entries each.
        /// </summary>
        internal const int MAX_DOOR_NUM_REAL = 4;
        internal const int MAX_DOOR_NUM_32 = 32;
        internal const int MAX_DOOR_NUM_256 = 256;
        internal const int MAX_GROUP_NUM_128 = 128;
        internal const int CARD_PASSWORD_LEN = 8;
        internal const int MAX_CARD_RIGHT_PLAN_NUM = 4;
        /// <summary>
        /// Sizes six arrays of the ACS work-status struct (reader online, anti-dismantle, verify
        /// mode, setup alarm, alarm in and alarm out), 6 × 512 = 3,072 elements in all.
        /// </summary>
        internal const int MAX_CARD_READER_NUM_512 = 512;
        internal const int MAX_CARD_READER_NUM_REAL = 8;
        internal const int MAX_FINGER_PRINT_LEN = 768;
        internal const int MAX_FINGER_PRINT_NUM = 10;
        internal const int NET_DVR_DEV_ADDRESS_MAX_LEN = 129;
        internal const int NET_DVR_LOGIN_USERNAME_MAX_LEN = 64;
        internal const int NET_DVR_LOGIN_PASSWD_MAX_LEN = 64;
        internal const int CARD_READER_DESCRIPTION = 32;
        internal const int GROUP_COMBINATION_NUM = 8;
        internal const int NET_SDK_MULTI_CARD_GROUP_NUM_20 = 20;
        /// <summary>
        /// From here the codes are typed uint. In most GET/SET pairs of this block the SET value is
        /// the GET value plus one, e.g. GET_GROUP_CFG 2112 and SET_GROUP_CFG 2113. Some names, such
        /// as GET_ACS_EVENT and CLEAR_ACS_PARAM, have no counterpart.
        /// </summary>
        internal const uint NET_DVR_GET_ACS_EVENT = 2514U;
        internal const uint NET_DVR_GET_GROUP_CFG = 2112U;
        internal const uint NET_DVR_SET_GROUP_CFG = 2113U;
        internal const uint NET_DVR_GET_MULTI_CARD_CFG = 2114U;
        internal const uint NET_DVR_SET_MULTI_CARD_CFG = 2115U;
        internal const uint NET_DVR_CLEAR_ACS_PARAM = 2118U;
        internal const uint NET_DVR_GET_SNEAK_CFG = 2119U;
        internal const uint NET_DVR_SET_SNEAK_CFG = 2120U;
        internal const uint NET_DVR_GET_MULTI_DOOR_INTERLOCK_CFG = 2121U;
        internal const uint NET_DVR_SET_MULTI_DOOR_INTERLOCK_CFG = 2122U;
        internal const uint NET_DVR_GET_VERIFY_WEEK_PLAN = 2124U;
        internal const uint NET_DVR_SET_VERIFY_WEEK_PLAN = 2125U;
        internal const uint NET_DVR_GET_CARD_READER_ANTI_SNEAK_CFG = 2146U;
        internal const uint NET_DVR_SET_CARD_READER_ANTI_SNEAK_CFG = 2147U;
        internal const uint NET_DVR_GET_FINGERPRINT_CFG = 2150U;
        internal const uint NET_DVR_SET_FINGERPRINT_CFG = 2151U;
        internal const uint NET_DVR_DEL_FINGERPRINT_CFG = 2152U;
        internal const uint NET_DVR_GET_ANTI_SNEAK_HOST_CFG = 2155U;
        internal const uint NET_DVR_SET_ANTI_SNEAK_HOST_CFG = 2156U;
        internal const uint NET_DVR_GET_READER_ANTI_SNEAK_HOST_CFG = 2157U;
        internal const uint NET_DVR_SET_READER_ANTI_SNEAK_HOST_CFG = 2158U;
        internal const uint NET_DVR_GET_CARD_PASSWD_CFG = 2161U;
        internal const uint NET_DVR_SET_CARD_PASSWD_CFG = 2162U;
        internal const uint NET_DVR_GET_CARD_CFG_V50 = 2178U;
        internal const uint NET_DVR_SET_CARD_CFG_V50 = 2179U;
        internal const uint NET_DVR_GET_ACS_WORK_STATUS_V50 = 2180U;
        internal const uint NET_DVR_GET_CARD_RIGHT_WEEK_PLAN_V50 = 2304U;
        internal const uint NET_DVR_SET_CARD_RIGHT_WEEK_PLAN_V50 = 2305U;
        internal const uint NET_DVR_GET_CARD_RIGHT_PLAN_TEMPLATE_V50 = 2322U;
        internal const uint NET_DVR_SET_CARD_RIGHT_PLAN_TEMPLATE_V50 = 2323U;
        internal const uint NET_DVR_JSON_CONFIG = 2550U;
        internal const uint NET_DVR_GET_ITS_EXDEVCFG = 5085U;
        internal const uint NET_DVR_GET_TIMECFG = 118U;
        internal const uint NET_DVR_SET_TIMECFG = 119U;
        internal const uint NET_DVR_GET_DEVICECFG_V50 = 3801U;
        internal const uint NET_DVR_SET_DEVICECFG_V50 = 3802U;
        internal const uint ALARMHOST_ABILITY = 1280U;
        internal const int MAX_SADP_NUM = 256;
        internal const int SOFTWARE_VERSION_LEN = 48;
        internal const int MAX_DAYS = 7;
        internal const int MAX_TIMESEGMENT_V30 = 8;
        internal const int MAX_TIMESEGMENT = 4;
        internal const int TEMPLATE_NAME_LEN = 32;
        internal const int MAX_HOLIDAY_GROUP_NUM = 16;
        /// <summary>
        /// Here most pairs flip, with SET first and GET one higher (SET_SENSOR_CFG 1180,
        /// GET_SENSOR_CFG 1181); the gateway pair keeps GET first.
        /// </summary>
        internal const uint NET_DVR_SET_SENSOR_CFG = 1180U;
        internal const uint NET_DVR_GET_SENSOR_CFG = 1181U;
        internal const uint NET_DVR_SET_ALARMOUT_PARAM = 1184U;
        internal const uint NET_DVR_GET_ALARMOUT_PARAM = 1185U;
        internal const uint NET_DVR_SET_SIREN_PARAM = 1186U;
        internal const uint NET_DVR_GET_SIREN_PARAM = 1187U;
        internal const uint NET_DVR_GET_GATEWAY_CFG = 1196U;
        internal const uint NET_DVR_SET_GATEWAY_CFG = 1197U;
        internal const uint NET_DVR_SET_ALARMIN_PARAM_V50 = 1200U;
        internal const uint NET_DVR_GET_ALARMIN_PARAM_V50 = 1201U;
        internal const uint NET_DVR_GET_DOOR_CFG = 2108U;
        internal const uint NET_DVR_SET_DOOR_CFG = 2109U;
        /// <summary>
        /// Listed out of numeric order: CAPTURE_FINGERPRINT_INFO (2504) sits between the
        /// card-reader GET (2505) and SET (2506), so position in the list does not reflect value.
        /// </summary>
        internal const uint NET_DVR_GET_CARD_READER_CFG_V50 = 2505U;
        internal const uint NET_DVR_CAPTURE_FINGERPRINT_INFO = 2504U;
        internal const uint NET_DVR_SET_CARD_READER_CFG_V50 = 2506U;
        internal const uint NET_DVR_GET_FACE_PARAM_CFG = 2507U;
        internal const uint NET_DVR_SET_FACE_PARAM_CFG = 2508U;
        internal const uint NET_DVR_DEL_FACE_PARAM_CFG = 2509U;
        internal const uint NET_DVR_CAPTURE_FACE_INFO = 2510U;
        internal const uint NET_DVR_DEL_FINGERPRINT_CFG_V50 = 2517U;
        internal const int ALARMHOST_DETECTOR_SERIAL_LEN_V50 = 16;
        /// <summary>
        /// The 16001–16026 codes form a separate block with consecutive GET/SET pairs; 16003,
        /// 16008, 16009, 16010 and 16026 have no counterpart.
        /// </summary>
        internal const uint NET_DVR_GET_VIDEO_INTERCOM_DEVICEID_CFG = 16001U;
        internal const uint NET_DVR_SET_VIDEO_INTERCOM_DEVICEID_CFG = 16002U;
        internal const uint NET_DVR_SET_PRIVILEGE_PASSWORD = 16003U;
        internal const uint NET_DVR_GET_OPERATION_TIME_CFG = 16004U;
        internal const uint NET_DVR_SET_OPERATION_TIME_CFG = 16005U;
        internal const uint NET_DVR_GET_VIDEO_INTERCOM_RELATEDEV_CFG = 16006U;
        internal const uint NET_DVR_SET_VIDEO_INTERCOM_RELATEDEV_CFG = 16007U;
        internal const uint NET_DVR_REMOTECONTROL_NOTICE_DATA = 16008U;
        internal const uint NET_DVR_REMOTECONTROL_GATEWAY = 16009U;
        internal const uint NET_DVR_REMOTECONTROL_OPERATION_AUTH = 16010U;
        internal const uint NET_DVR_GET_VIS_DEVINFO = 16026U;

        /// <summary>
        /// DateTime cannot be a C# const, so these bounds are static readonly. NET_DVR_TIME_EX
        /// clamps into the inclusive range 2010-01-01 00:00:00 to 2030-01-01 00:00:00. The
        /// valid-period struct substitutes MIN for a missing begin and MAX for a missing end.
        /// </summary>
        internal static readonly DateTime SDK_DATE_TIME_MIN = new DateTime(2010, 1, 1);
        internal static readonly DateTime SDK_DATE_TIME_MAX = new DateTime(2030, 1, 1);
    }
}
