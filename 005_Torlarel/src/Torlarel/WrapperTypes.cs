// Stands in for the parts of the devicesdk5 .NET wrapper (TorlaRel namespace) that the bundled code uses but does not carry:
// the models' parameter key sets, the DSDK_PARAM_* ids, the value enums and IOUtil. Numeric values are not known: each name
// gets its own number , the same on both sides since stubs/TorlarelSdk stores them as given.
using System;
using System.Collections.Generic;
using System.Linq;

namespace TorlaRel
{
    /// <summary>
    /// Members take 0, 1, 2 and so on in listed order, so DSDK_PARAM_ACCESS_WITHOUT_FINGER is 0 and
    /// DSDK_PARAM_WORK_MODEL is 41. Inserting or reordering a name shifts every later value.
    /// </summary>
    public enum SysParam : uint { DSDK_PARAM_ACCESS_WITHOUT_FINGER, DSDK_PARAM_ACTIVE_STATE, DSDK_PARAM_ADMIN_PASSWORD, DSDK_PARAM_ALARM, DSDK_PARAM_ALARM_MODE, DSDK_PARAM_BIO_LEVEL, DSDK_PARAM_BYPASS_MODE, DSDK_PARAM_CARD_CODE, DSDK_PARAM_CARD_ID_ADDRESS, DSDK_PARAM_CARD_ID_LENGTH, DSDK_PARAM_CARD_MODE, DSDK_PARAM_DEBUG_MODE, DSDK_PARAM_DETECT_TAMPERING, DSDK_PARAM_DINPUT_MODE, DSDK_PARAM_IDENT_MODE, DSDK_PARAM_INOUT, DSDK_PARAM_LOCK_DURATION, DSDK_PARAM_MATH_MODE, DSDK_PARAM_MATH_OPTIONS, DSDK_PARAM_MONITORING_ACCESS, DSDK_PARAM_NO_OF_TRIES_BEF_LOCK, DSDK_PARAM_POWER_SAVE_WAIT, DSDK_PARAM_RELAY, DSDK_PARAM_RELAY_TIMEOUT, DSDK_PARAM_RELAY_UNLOCK_MODE, DSDK_PARAM_SCAN_MODE, DSDK_PARAM_SDK_VER_MAJOR, DSDK_PARAM_SDK_VER_MINOR, DSDK_PARAM_SENSOR_SENSE, DSDK_PARAM_SENSOR_TYPE, DSDK_PARAM_SESSION_TIMEOUT, DSDK_PARAM_TEMPLATES, DSDK_PARAM_TEST_MODE, DSDK_PARAM_TIME_SENSOR, DSDK_PARAM_TRIGGER_MODE, DSDK_PARAM_TURN_ANGLE, DSDK_PARAM_USED_TEMPLATES, DSDK_PARAM_USED_USERS, DSDK_PARAM_USERS, DSDK_PARAM_WAITING_TIMEOUT, DSDK_PARAM_WIEGAND_MODE, DSDK_PARAM_WORK_MODEL }
    /// <summary>
    /// NO and OFF are 0 and YES and ON are 1, so default(TypeYesNo) and default(TypeOffOn) read as
    /// no and off.
    /// </summary>
    public enum TypeYesNo { NO, YES }
    public enum TypeOffOn { OFF, ON }
    /// <summary>
    /// Values follow the listed order, which is alphabetical, not the ratio in the name:
    /// FAR_1by100K is 3, FAR_1by100M is 4 and FAR_1by10K is 5. Comparing two levels numerically
    /// therefore says nothing about their ratios.
    /// </summary>
    public enum BioLevel { Auto0, Auto1, Auto2, FAR_1by100K, FAR_1by100M, FAR_1by10K, FAR_1by10M, FAR_1by1M }
    public enum MathMode { USE_AUTO, USE_FAST_1, USE_FAST_2, USE_FAST_3, USE_FAST_4, USE_FAST_5, USE_NORMAL }
    /// <summary>
    /// ANGLE_90 is listed last and so is 5, above ANGLE_540 at 4, so the numbers do not grow with
    /// the angle.
    /// </summary>
    public enum RotateSensitivy { ANGLE_180, ANGLE_270, ANGLE_360, ANGLE_450, ANGLE_540, ANGLE_90 }
    public enum CardMode { CARD_DATA, CARD_EM_HID, CARD_ID, CARD_MF_UID, CARD_OFF }
    public enum WiegandMode { NONE_INTERFACE, WGND26, WGND32, WGND58 }
    public enum ScannerType { AS_CAPACITY, AS_OPTICAL, AS_UNKNOWT }
    public enum RelayNo { ONBOARD, RELAY1, RELAY2 }
    public enum DInputMode { ALARM_SENSOR, BUTTON_OPEN_DOOR, OFF, PASSAGE_SENSOR }
    public enum DIOMode { DIN1_Passage, DIN2_Passage, NODIRECTION }
    /// <summary>
    /// ONE is 0, THREE is 1 and TWO is 2, so the numeric value is not the level's count.
    /// </summary>
    public enum IrLevel { ONE, THREE, TWO }
    public enum RelayUnlockMode { ON_CLOSE_DOOR, ON_OPEN_DOOR }
    public enum IdentifyMode { PASShandAndCARD, PASShandOrCARD }
    public enum DataRepresentation { BigEndian, LittleEndian }
    public enum CardIdLength { LEN_24, LEN_32 }
    public enum AlarmMode { ALARM_AUTO, ALARM_HAND }
    public enum ActiveState { HIGH_LEVEL, LOW_LEVEL }
    /// <summary>
    /// AccessWoFinger has the same NO = 0, YES = 1 layout as TypeYesNo but is a separate type, so
    /// converting between the two needs an explicit cast.
    /// </summary>
    public enum AccessWoFinger { NO, YES }
    /// <summary>
    /// The six work models are numbered 0 to 5 in listed order, with CardContainsTemplate at 0.
    /// </summary>
    public enum UniPassWorkModel { CardContainsTemplate, WiegandCardAndPalm, WiegandCardAndPalmOut, WiegandIrCurtain, WiegandIrCurtainAndOut, WiegandWithPassageSensor }
    public static class BS4Params
    {
        /// <summary>
        /// Each model's SystemParametersKeys is its own enum numbered from 0, so keys with the same
        /// name on different models are different types and usually different numbers. For example,
        /// SYS_KEY_BYPASS_MODE is 3 in BS4Params and 1 in BS5MParams.
        /// </summary>
        public enum SystemParametersKeys : uint { SYS_KEY_BUTTON_RELAY, SYS_KEY_BUTTON_RELAY_INPUT, SYS_KEY_BUTTON_RELAY_TIMEOUT, SYS_KEY_BYPASS_MODE, SYS_KEY_CRACK_COUNT, SYS_KEY_CRACK_TIMEOUT, SYS_KEY_IDENT_MODE, SYS_KEY_IDENT_TYPE, SYS_KEY_PORT_2_DEVICE, SYS_KEY_RELAY_OUT, SYS_KEY_RELAY_OUT_BLOCK_FROM_HOST, SYS_KEY_RELAY_OUT_TIMEOUT, SYS_KEY_RELAY_OUT_TRIGGER_MODE, SYS_KEY_SCAN_FAR, SYS_KEY_SCAN_FINGER_ROTATE, SYS_KEY_SCAN_SPEED, SYS_KEY_SCAN_TYPE, SYS_KEY_SENSOR, SYS_KEY_SENSOR_CRACK_DOOR_ON, SYS_KEY_SENSOR_MODE, SYS_KEY_SENSOR_RELAY_MODE, SYS_KEY_SENSOR_WTC, SYS_KEY_TAMPER_ON, SYS_KEY_WIEGAND_IN_MODE, SYS_KEY_WIEGAND_OUT_MODE }
        /// <summary>
        /// Every model returns all members of DeviceSDK.IOEvent and DeviceSDK.IOOut through
        /// IOUtil.All, so these lists do not tell the models apart.
        /// </summary>
        public static IEnumerable<DeviceSDK.IOEvent> SupportedIOEvents() => IOUtil.All<DeviceSDK.IOEvent>();
        public static IEnumerable<DeviceSDK.IOOut> SupportedIOOutputs() => IOUtil.All<DeviceSDK.IOOut>();
    }
    public static class BS5MParams
    {
        public enum SystemParametersKeys : uint { SYS_KEY_BUTTON_RELAY_TIMEOUT, SYS_KEY_BYPASS_MODE, SYS_KEY_CARD_ID_ADDRESS, SYS_KEY_CARD_ID_LENGTH, SYS_KEY_CARD_PASSWORD, SYS_KEY_CRACK_COUNT, SYS_KEY_CRACK_TIMEOUT, SYS_KEY_DIRECTION, SYS_KEY_IDENT_TYPE, SYS_KEY_INPUT_MODE, SYS_KEY_PASS_WITHOUT_FINGERS, SYS_KEY_RELAY_OUT_BLOCK_FROM_HOST, SYS_KEY_RELAY_OUT_INVERT, SYS_KEY_RELAY_OUT_TIMEOUT, SYS_KEY_RELAY_OUT_TRIGGER_MODE, SYS_KEY_RFID_MODE, SYS_KEY_SCAN_FAR, SYS_KEY_SCAN_FINGER_ROTATE, SYS_KEY_SCAN_SPEED, SYS_KEY_SCAN_TYPE, SYS_KEY_SENSITIVITY, SYS_KEY_SENSOR_CRACK_DOOR_ON, SYS_KEY_SENSOR_MODE, SYS_KEY_SENSOR_RELAY_MODE, SYS_KEY_SENSOR_WTC, SYS_KEY_TAMPER_ON, SYS_KEY_WIEGAND_BYTE_ORDER, SYS_KEY_WIEGAND_OUT_MODE }
        public static IEnumerable<DeviceSDK.IOEvent> SupportedIOEvents() => IOUtil.All<DeviceSDK.IOEvent>();
        public static IEnumerable<DeviceSDK.IOOut> SupportedIOOutputs() => IOUtil.All<DeviceSDK.IOOut>();
    }
    public static class ProxEParams
    {
        public enum SystemParametersKeys : uint { SYS_KEY_ACCESS_TYPE, SYS_KEY_BREAK_COUNT, SYS_KEY_BREAK_TIMER, SYS_KEY_BYPASS_MODE, SYS_KEY_DOOR_BREAK_CTL, SYS_KEY_FIRE_ALARM_MODE, SYS_KEY_IDENT_MODE, SYS_KEY_IO_0, SYS_KEY_IO_1, SYS_KEY_IO_2, SYS_KEY_IO_3, SYS_KEY_IO_4, SYS_KEY_IO_5, SYS_KEY_RELAY_BLOCK_FROM_HOST, SYS_KEY_SHELL_BREAK_CTL, SYS_KEY_WOUT_MODE }
        public static IEnumerable<DeviceSDK.IOEvent> SupportedIOEvents() => IOUtil.All<DeviceSDK.IOEvent>();
        public static IEnumerable<DeviceSDK.IOOut> SupportedIOOutputs() => IOUtil.All<DeviceSDK.IOOut>();
    }
    public static class QuasarParams
    {
        public enum SystemParametersKeys : uint { SYS_KEY_DIRECTION, SYS_KEY_IDENT_MODE, SYS_KEY_MATCHING_LEVEL, SYS_KEY_MATH_TYPE, SYS_KEY_RELAY_INTERVAL, SYS_KEY_WIEGAND0_DIRECTION, SYS_KEY_WIEGAND0_INTERVAL, SYS_KEY_WIEGAND0_MODE, SYS_KEY_WIEGAND0_PULSE, SYS_KEY_WIEGAND0_TYPE, SYS_KEY_WIEGAND1_DIRECTION, SYS_KEY_WIEGAND1_INTERVAL, SYS_KEY_WIEGAND1_MODE, SYS_KEY_WIEGAND1_PULSE, SYS_KEY_WIEGAND1_TYPE, SYS_KEY_WORK_MODE }
        public static IEnumerable<DeviceSDK.IOEvent> SupportedIOEvents() => IOUtil.All<DeviceSDK.IOEvent>();
        public static IEnumerable<DeviceSDK.IOOut> SupportedIOOutputs() => IOUtil.All<DeviceSDK.IOOut>();
    }
    public static class PVWTC2Params
    {
        public enum SystemParametersKeys : uint { SYS_KEY_IDENT_MODE, SYS_KEY_IDENT_TYPE, SYS_KEY_PING_LIVE_MAX, SYS_KEY_TEMPLATES_PER_USER_MAX, SYS_KEY_TEMPLATE_MAX, SYS_KEY_USER_MAX }
        public static IEnumerable<DeviceSDK.IOEvent> SupportedIOEvents() => IOUtil.All<DeviceSDK.IOEvent>();
        public static IEnumerable<DeviceSDK.IOOut> SupportedIOOutputs() => IOUtil.All<DeviceSDK.IOOut>();
    }
    public static class UniPass2Params
    {
        public enum SystemParametersKeys : uint { SYS_KEY_IDENT_MODE, SYS_KEY_PING_LIVE_MAX, SYS_KEY_TEMPLATES_PER_USER_MAX, SYS_KEY_TEMPLATE_MAX, SYS_KEY_USER_MAX, SYS_KEY_WORK_MODEL }
        public static IEnumerable<DeviceSDK.IOEvent> SupportedIOEvents() => IOUtil.All<DeviceSDK.IOEvent>();
        public static IEnumerable<DeviceSDK.IOOut> SupportedIOOutputs() => IOUtil.All<DeviceSDK.IOOut>();
    }
    public static class UniPassProParams
    {
        public enum SystemParametersKeys : uint { SYS_KEY_CARD_NUMBER_LENGTH }
        public static IEnumerable<DeviceSDK.IOEvent> SupportedIOEvents() => IOUtil.All<DeviceSDK.IOEvent>();
        public static IEnumerable<DeviceSDK.IOOut> SupportedIOOutputs() => IOUtil.All<DeviceSDK.IOOut>();
    }
    /// <summary>
    /// WTC2Params, RFIDParams and MiniParams have no SystemParametersKeys enum, only the two I/O
    /// lists.
    /// </summary>
    public static class WTC2Params
    {
        public static IEnumerable<DeviceSDK.IOEvent> SupportedIOEvents() => IOUtil.All<DeviceSDK.IOEvent>();
        public static IEnumerable<DeviceSDK.IOOut> SupportedIOOutputs() => IOUtil.All<DeviceSDK.IOOut>();
    }
    public static class RFIDParams
    {
        public static IEnumerable<DeviceSDK.IOEvent> SupportedIOEvents() => IOUtil.All<DeviceSDK.IOEvent>();
        public static IEnumerable<DeviceSDK.IOOut> SupportedIOOutputs() => IOUtil.All<DeviceSDK.IOOut>();
    }
    public static class MiniParams
    {
        public static IEnumerable<DeviceSDK.IOEvent> SupportedIOEvents() => IOUtil.All<DeviceSDK.IOEvent>();
        public static IEnumerable<DeviceSDK.IOOut> SupportedIOOutputs() => IOUtil.All<DeviceSDK.IOOut>();
    }
    /// <summary>
    /// OFFLINE is the only member and is 0.
    /// </summary>
    public enum Workmodel { OFFLINE }
    public static class IOUtil
    {
        /// <summary>
        /// Enum.GetValues returns every defined member in ascending value order, and each All call
        /// builds a fresh array, so callers never share one sequence.
        /// </summary>
        internal static IEnumerable<T> All<T>() => Enum.GetValues(typeof(T)).Cast<T>();
        /// <summary>
        /// ToString gives the member's name, or its decimal number when the value has no named
        /// member, so a code outside the enum still yields text instead of failing.
        /// </summary>
        public static string EventName(DeviceSDK.IOEvent e) => e.ToString();
        public static string OutName(DeviceSDK.IOOut o) => o.ToString();
    }
    public partial class DeviceSDK
    {
        /// <summary>
        /// DSDK_ERROR_SUCCESS is 0 and is the only named code; any other code converts to its
        /// number when printed.
        /// </summary>
        public enum DSDKErrors { DSDK_ERROR_SUCCESS }
        public enum DeviceTemplates { DSDK_Template_BayOrSqip, DSDK_Template_Facial, DSDK_Template_Facial_Ext, DSDK_Template_Torlarel_Iris, DSDK_Template_WSQ }
        /// <summary>
        /// This enum is numbered from 0 in listed order: DSDK_SysParam_Identification_Strictness is
        /// 0 and DSDK_SysParam_Wiegand_Type_1 is 18. It is a separate type from SysParam, so
        /// equal-sounding names do not share values.
        /// </summary>
        public enum SysParamCodes : uint { DSDK_SysParam_Identification_Strictness, DSDK_SysParam_OpMath_Mode, DSDK_SysParam_Reader_Mode, DSDK_SysParam_Reader_Pincode, DSDK_SysParam_Reader_Pincode_Length, DSDK_SysParam_Search_Ident_Direction, DSDK_SysParam_Search_Ident_Mode, DSDK_SysParam_Switch_Multiplexer, DSDK_SysParam_Switch_Time, DSDK_SysParam_Wiegand_Direction_0, DSDK_SysParam_Wiegand_Direction_1, DSDK_SysParam_Wiegand_Interval_0, DSDK_SysParam_Wiegand_Interval_1, DSDK_SysParam_Wiegand_Mode, DSDK_SysParam_Wiegand_Mode_2, DSDK_SysParam_Wiegand_Pulse_0, DSDK_SysParam_Wiegand_Pulse_1, DSDK_SysParam_Wiegand_Type_0, DSDK_SysParam_Wiegand_Type_1 }
        public enum TemplateType { DSDK_T_EXT_25, PREC_PVW }
    }
}
namespace TorlaRel.Interop
{
    /// <summary>
    /// Both Interop enums number from 0: FIX_FINGER_NONE is 0, FORMAT_FACE is 0 and FORMAT_JPEG is
    /// 1.
    /// </summary>
    public enum enumFinger { FIX_FINGER_NONE }
    public enum enumTemplateFormat { FORMAT_FACE, FORMAT_JPEG }
}
namespace TorlaRel.PalmVein6 { public static class AirPalm_v2 { public enum pvs_far { PVS_FAR_01 = 1 } } }
namespace Torlarel.FaceMathSDK { public enum ReturnCode { OK } }
namespace com.ComOcx { }
namespace Ocx.ReaderOsdp { }
namespace ExecutiveModule { }
namespace SharpUtils.Visitor { }
