/*
 * Turns status codes from the Suprema matcher (UFM_STATUS), the extractor (UFE_STATUS) and the
 * RSNet scanner SDK (RSNetError) into user-facing text taken from the project resources. Each
 * overload looks up its code in its own static dictionary. If there is no usable entry, it falls
 * back to a formatted unknown-error message, so every call returns a string. The three
 * dictionaries are filled once, when the class is first touched, and no shown code changes them
 * afterwards. Success and warning codes go through the same path as errors and have their own
 * texts.
 */
using System;
using System.Collections.Generic;

using RSNet;
using Suprema;

namespace QuadeDor.suprema_realscan_run
{
    /// <summary>
    /// Holds no state besides the lookup tables below. Callers pass whatever code an SDK call
    /// returned, including the OK and success values, so one helper serves both failure messages
    /// and normal status text.
    /// </summary>
    internal static class ErrorHelper
    {
        /// <summary>
        /// Returns the matcher message. The table text is used only when both conditions hold: the
        /// code is a key and its resource string is non-empty. Otherwise the generic unknown-error
        /// format is used, so a blank resource behaves the same as a missing entry.
        /// </summary>
        public static string GetString(UFM_STATUS status)
        {
            // Whatever this starts as, TryGetValue overwrites it. The && short-circuit means the
            // emptiness test runs only after a successful lookup.
            string str = null;
            // This is the only exit that returns table text. A code mapped to an empty or null
            // string falls through exactly like an unknown code.
            if (_ufmStatusDictionary.TryGetValue(status, out str) && !String.IsNullOrEmpty(str))
                return str;

            // The status is passed boxed as an enum to String.Format. If the format string has a
            // {0} placeholder, it receives the member name when the value is a declared member and
            // the bare number otherwise. For example, an undeclared value 42 is written as 42.
            return String.Format(Properties.Resources.UnknownErrorN, status);
        }

        /// <summary>
        /// Same lookup-then-fallback pattern for extractor statuses. SupremaDevice.Extract returns
        /// these codes, including UFE_OK, so success has a table entry here too.
        /// </summary>
        public static string GetString(UFE_STATUS status)
        {
            string str = null;
            // Both a present key and non-empty text are required before the stored message is
            // returned.
            if (_ufeStatusDictionary.TryGetValue(status, out str) && !String.IsNullOrEmpty(str))
                return str;

            // Reached for extractor codes missing from the table or mapped to empty text. The enum
            // is formatted by name or number as in the matcher overload.
            return String.Format(Properties.Resources.UnknownErrorN, status);
        }

        /// <summary>
        /// Overload for scanner results. SupremaDevice.GetAllDevices, ExitAllDevices, Init,
        /// Calibrate, Scan and Exit all return RSNetError, so any of their results can be passed
        /// here directly.
        /// </summary>
        public static string GetString(RSNetError error)
        {
            string str = null;
            // The same two-part check as the other overloads. The RSNet table is much larger, but
            // a missing key costs the same as in the smaller tables.
            if (_rsNetErrorStatusDictionary.TryGetValue(error, out str) && !String.IsNullOrEmpty(str))
                return str;

            // Reached for any RSNetError value without an entry below, or whose resource text is
            // empty.
            return String.Format(Properties.Resources.UnknownErrorN, error);
        }

        #region errorDictionaries
        /// <summary>
        /// Matcher table. The collection initializer calls Add for each entry, so an entry whose
        /// key is already present throws. Because this is a static field initializer, that failure
        /// surfaces as a TypeInitializationException on the first use of ErrorHelper, and every
        /// GetString overload becomes unusable, not just this one.
        /// </summary>
        static Dictionary<Suprema.UFM_STATUS, string> _ufmStatusDictionary = new Dictionary<UFM_STATUS, string>()
        {
            { UFM_STATUS.UFM_ERR_TEMPLATE_TYPE, Properties.Resources.UFM_ERR_TEMPLATE_TYPE },
            { UFM_STATUS.UFM_ERR_MATCH_ABORTED, Properties.Resources.UFM_ERR_MATCH_ABORTED },
            { UFM_STATUS.UFM_ERR_MATCH_TIMEOUT, Properties.Resources.UFM_ERR_MATCH_TIMEOUT },
            { UFM_STATUS.UFM_ERR_INVALID_PARAMETERS, Properties.Resources.UFM_ERR_INVALID_PARAMETERS },
            { UFM_STATUS.UFM_ERR_NOT_SUPPORTED, Properties.Resources.UFM_ERR_NOT_SUPPORTED },
            { UFM_STATUS.UFM_ERR_LICENSE_EXPIRED, Properties.Resources.UFM_ERR_LICENSE_EXPIRED },
            { UFM_STATUS.UFM_ERR_LICENSE_NOT_MATCH, Properties.Resources.UFM_ERR_LICENSE_NOT_MATCH },
            { UFM_STATUS.UFM_ERR_NO_LICENSE, Properties.Resources.UFM_ERR_NO_LICENSE },
            { UFM_STATUS.UFM_ERROR, Properties.Resources.UFM_ERROR },
            { UFM_STATUS.UFM_OK, Properties.Resources.UFM_OK },
        };

        /// <summary>
        /// Extractor table. Resource values are read when the type initializes and stored as plain
        /// strings. A change of UI culture made after ErrorHelper is first used will not alter
        /// these messages. Program.Main runs the localizer on Properties.Resources as its first
        /// step, before this class can be reached.
        /// </summary>
        static Dictionary<Suprema.UFE_STATUS, string> _ufeStatusDictionary = new Dictionary<UFE_STATUS, string>()
        {
            { UFE_STATUS.UFE_ERR_CORE_TO_LEFT_BOTTOM, Properties.Resources.UFE_ERR_CORE_TO_LEFT_BOTTOM },
            { UFE_STATUS.UFE_ERR_CORE_TO_BOTTOM, Properties.Resources.UFE_ERR_CORE_TO_BOTTOM },
            { UFE_STATUS.UFE_ERR_CORE_TO_RIGHT_BOTTOM, Properties.Resources.UFE_ERR_CORE_TO_RIGHT_BOTTOM },
            { UFE_STATUS.UFE_ERR_CORE_TO_RIGHT, Properties.Resources.UFE_ERR_CORE_TO_RIGHT },
            { UFE_STATUS.UFE_ERR_CORE_TO_RIGHT_TOP, Properties.Resources.UFE_ERR_CORE_TO_RIGHT_TOP },
            { UFE_STATUS.UFE_ERR_CORE_TO_TOP, Properties.Resources.UFE_ERR_CORE_TO_TOP },
            { UFE_STATUS.UFE_ERR_CORE_TO_LEFT_TOP, Properties.Resources.UFE_ERR_CORE_TO_LEFT_TOP },
            { UFE_STATUS.UFE_ERR_CORE_TO_LEFT, Properties.Resources.UFE_ERR_CORE_TO_LEFT },
            { UFE_STATUS.UFE_ERR_CORE_NOT_DETECTED, Properties.Resources.UFE_ERR_CORE_NOT_DETECTED },
            { UFE_STATUS.UFE_ERR_UNDEFINED_MODE, Properties.Resources.UFE_ERR_UNDEFINED_MODE },
            { UFE_STATUS.UFE_ERR_EXTRACTION_FAILED, Properties.Resources.UFE_ERR_EXTRACTION_FAILED },
            { UFE_STATUS.UFE_ERR_NOT_GOOD_IMAGE, Properties.Resources.UFE_ERR_NOT_GOOD_IMAGE },
            { UFE_STATUS.UFE_ERR_INVALID_PARAMETERS, Properties.Resources.UFE_ERR_INVALID_PARAMETERS },
            { UFE_STATUS.UFE_ERR_NOT_SUPPORTED, Properties.Resources.UFE_ERR_NOT_SUPPORTED },
            { UFE_STATUS.UFE_ERR_LICENSE_EXPIRED, Properties.Resources.UFE_ERR_LICENSE_EXPIRED },
            { UFE_STATUS.UFE_ERR_LICENSE_NOT_MATCH, Properties.Resources.UFE_ERR_LICENSE_NOT_MATCH },
            { UFE_STATUS.UFE_ERR_NO_LICENSE, Properties.Resources.UFE_ERR_NO_LICENSE },
            { UFE_STATUS.UFE_ERROR, Properties.Resources.UFE_ERROR },
            { UFE_STATUS.UFE_OK, Properties.Resources.UFE_OK },
        };

        /// <summary>
        /// RSNet table, grouped into sections by the existing comments. Order inside the
        /// initializer does not affect lookups; only key uniqueness matters, and a repeated key
        /// breaks type initialization as described for the matcher table. Any code added to the SDK
        /// enum needs an entry here and a matching resource, or it will be shown through the
        /// unknown-error format.
        /// </summary>
        static Dictionary<RSNet.RSNetError, string> _rsNetErrorStatusDictionary = new Dictionary<RSNetError, string>()
        {
            { RSNetError.RSNET_SUCCESS, Properties.Resources.RSNetError_Success },
            { RSNetError.RSNET_ERROR_SDK_UNINITIALIZED, Properties.Resources.RSNetError_ErrorSdkUninitialized },
            { RSNetError.RSNET_ERROR_SDK_ALREADY_INITIALIZED, Properties.Resources.RSNetError_ErrorSdkAlreadyInitialized },
            { RSNetError.RSNET_ERROR_INSUFFICIENT_HARDWARE, Properties.Resources.RSNetError_ErrorInsufficientHardware },
            { RSNetError.RSNET_ERROR_INVALID_PARAM, Properties.Resources.RSNetError_ErrorInvalidParam },
            { RSNetError.RSNET_ERROR_MEM_FULL, Properties.Resources.RSNetError_ErrorMemFull },
            { RSNetError.RSNET_ERROR_NOT_YET_SUPPORTED, Properties.Resources.RSNetError_ErrorNotYetSupported },
            { RSNetError.RSNET_ERROR_CANNOT_OPEN_FILE, Properties.Resources.RSNetError_ErrorCannotOpenFile },
            { RSNetError.RSNET_ERROR_CANNOT_READ_FILE, Properties.Resources.RSNetError_ErrorCannotReadFile },
            { RSNetError.RSNET_ERROR_CANNOT_WRITE_FILE, Properties.Resources.RSNetError_ErrorCannotWriteFile },
            // 디바이스 에러
            { RSNetError.RSNET_ERROR_NO_DEVICE, Properties.Resources.RSNetError_ErrorNoDevice },
            { RSNetError.RSNET_ERROR_INVALID_DEV_INDEX, Properties.Resources.RSNetError_ErrorInvalidDeviceIndex },
            { RSNetError.RSNET_ERROR_INVALID_HANDLE, Properties.Resources.RSNetError_ErrorInvalidHandle },
            { RSNetError.RSNET_ERROR_CANNOT_INIT_DEV, Properties.Resources.RSNetError_ErrorCannotInitDevice },
            { RSNetError.RSNET_ERROR_UNSUPPORTED_DEV, Properties.Resources.RSNetError_ErrorUnsupportedDevice },
            { RSNetError.RSNET_ERROR_CANNOT_GET_USB_DEVICE, Properties.Resources.RSNetError_ErrorCannotGetUsbDevice },
            { RSNetError.RSNET_ERROR_DEVICE_ALREADY_INIT, Properties.Resources.RSNetError_ErrorDeviceAlreadyInitialized },
            { RSNetError.RSNET_ERROR_CANNOT_OPEN_DEVICE, Properties.Resources.RSNetError_ErrorCannotOpenDevice },
            { RSNetError.RSNET_ERROR_CANNOT_USB_WRITE, Properties.Resources.RSNetError_ErrorCannotWriteUsb },
            { RSNetError.RSNET_ERROR_USB_WRITE_TIMEOUT, Properties.Resources.RSNetError_ErrorWriteUsbTimeout },
            { RSNetError.RSNET_ERROR_CANNOT_USB_READ, Properties.Resources.RSNetError_ErrorCannotReadUsb },
            { RSNetError.RSNET_ERROR_USB_READ_TIMEOUT, Properties.Resources.RSNetError_ErrorReadUsbTimeout },
            { RSNetError.RSNET_ERROR_INVALID_CAMERA_MODE, Properties.Resources.RSNetError_ErrorInvalidCameraMode },
            { RSNetError.RSNET_ERROR_UNSUPPORTED_WAV_FORMAT, Properties.Resources.RSNetError_ErrorUnsupportedWavFormat },
            { RSNetError.RSNET_ERROR_UNSUPPORTED_CMD, Properties.Resources.RSNetError_ErrorUnsupportedCommand },
            { RSNetError.RSNET_ERROR_SENSOR_DIRTY, Properties.Resources.RSNetError_ErrorSensorDirty },
            { RSNetError.RSNET_ERROR_FINGER_EXIST, Properties.Resources.RSNetError_ErrorFingerExist },
            { RSNetError.RSNET_ERROR_TOO_STRONG_SUNLIGHT, Properties.Resources.RSNetError_ErrorTooStrongLight },
            { RSNetError.RSNET_ERROR_INVALID_DEVICE_CONNECTION, Properties.Resources.RSNetError_ErrorInvalidDeviceConnection },
            // 캡쳐 에러
            { RSNetError.RSNET_ERROR_INVALID_CAPTURE_MODE, Properties.Resources.RSNetError_ErrorInvalidCaptureMode },
            { RSNetError.RSNET_ERROR_CAPTURE_DISABLED, Properties.Resources.RSNetError_ErrorCaptureDisabled },
            { RSNetError.RSNET_ERROR_CAPTURE_TIMEOUT, Properties.Resources.RSNetError_ErrorCaptureTimeout },
            { RSNetError.RSNET_ERROR_CAPTURE_ABORTED, Properties.Resources.RSNetError_ErrorCaptureAborted },
            { RSNetError.RSNET_ERROR_CAPTURE_CAMERA, Properties.Resources.RSNetError_ErrorCaptureCamera },
            { RSNetError.RSNET_ERROR_CAPTURE_NO_PREVIEW, Properties.Resources.RSNetError_ErrorCaptureNoPreview },
            { RSNetError.RSNET_ERROR_ROLL_PART_LIFT, Properties.Resources.RSNetError_ErrorRollPartLift },
            { RSNetError.RSNET_ERROR_ROLL_DIRTY, Properties.Resources.RSNetError_ErrorRollDirty },
            { RSNetError.RSNET_ERROR_ROLL_TOO_FAST, Properties.Resources.RSNetError_ErrorRollTooFast },
            { RSNetError.RSNET_ERROR_ROLL_SHIFTED, Properties.Resources.RSNetError_ErrorRollShifted },
            { RSNetError.RSNET_ERROR_ROLL_DRY, Properties.Resources.RSNetError_ErrorRollDry },
            { RSNetError.RSNET_ERROR_ROLL_WRONG_DIR, Properties.Resources.RSNetError_ErrorRollWrongDir },
            { RSNetError.RSNET_ERROR_CAPTURE_IS_RUNNING, Properties.Resources.RSNetError_ErrorCaptureIsRunning },
            { RSNetError.RSNET_ERROR_CAPTURE_IS_NOT_RUNNING, Properties.Resources.RSNetError_ErrorCaptureIsNotRunning },
            { RSNetError.RSNET_ERROR_ROLL_TOO_SHORT, Properties.Resources.RSNetError_ErrorRollTooShort },
            { RSNetError.RSNET_ERROR_CANNOT_SEGMENT, Properties.Resources.RSNetError_ErrorCannotSegment },
            { RSNetError.RSNET_ERROR_CANNOT_GET_QUALITY, Properties.Resources.RSNetError_ErrorCannotGetQuality },
            { RSNetError.RSNET_ERROR_SEGMENT_FEWER_FINGER, Properties.Resources.RSNetError_ErrorSegmentFewerFinger },
            { RSNetError.RSNET_ERROR_SEGMENT_WRONG_HAND, Properties.Resources.RSNetError_ErrorSegmentWrongHand },
            { RSNetError.RSNET_ERROR_CANNOT_EXTRACT_TEMPLATE, Properties.Resources.RSNetError_ErrorCannotExtractTemplate },
            { RSNetError.RSNET_ERROR_NO_MATCH, Properties.Resources.RSNetError_ErrorNoMatch },
            { RSNetError.RSNET_ERROR_ROLL_NO_FINGER, Properties.Resources.RSNetError_ErrorRollNoFinger },
            { RSNetError.RSNET_ERROR_CAPTURE_FINGERS_MOVING, Properties.Resources.RSNetError_ErrorCaptureFingersMoving },
            { RSNetError.RSNET_ERROR_CAPTURE_NOTENOUGH_FINGERS, Properties.Resources.RSNetError_ErrorCaptureNotenoughFingers },
            { RSNetError.RSNET_ERROR_CAPTURE_TOOSMALL_FINGERSAREA, Properties.Resources.RSNetError_ErrorCaptureToosmallFingersarea },
            { RSNetError.RSNET_ERROR_CAPTURE_TOOWEAK_PRINT, Properties.Resources.RSNetError_ErrorCaptureTooweakPrint },
            { RSNetError.RSNET_ERROR_CAPTURE_TOOSTRONG_PRINT, Properties.Resources.RSNetError_ErrorCaptureToostrongPrint },
            { RSNetError.RSNET_ERROR_CAPTURE_TOOMUCH_PRESSURE, Properties.Resources.RSNetError_ErrorCaptureToomuchPressure },
            { RSNetError.RSNET_ERROR_CAPTURE_NOTENOUGH_FRAMES, Properties.Resources.RSNetError_ErrorCaptureNotenoughFrames },
            { RSNetError.RSNET_ERROR_CAPTURE_WRONG_MINFINGER, Properties.Resources.RSNetError_ErrorCaptureWrongMinfinger },

            // 디바이스 설정 에러
            { RSNetError.RSNET_ERROR_CANNOT_SET_VIEWWINDOW, Properties.Resources.RSNetError_ErrorCannotSetViewWindow },
            { RSNetError.RSNET_ERROR_NO_MORE_OVERLAY, Properties.Resources.RSNetError_ErrorNoMoreOverlay },
            { RSNetError.RSNET_ERROR_INVALID_OVERLAY_HANDLE, Properties.Resources.RSNetError_ErrorInvalidOverlayHandle },
            { RSNetError.RSNET_ERROR_CANNOT_SHOW_OVERLAY, Properties.Resources.RSNetError_ErrorCannotShowOverlay },
            { RSNetError.RSNET_ERROR_CANNOT_SHOW_PREVIEW, Properties.Resources.RSNetError_ErrorCannotShowPreview },

            // 슬레이브 에러
            { RSNetError.RSNET_ERROR_CANNOT_SET_KEYPAD_CALLBACK,  Properties.Resources.RSNetError_ErrorCannotSetKeypadCallback },
            { RSNetError.RSNET_ERROR_CANNOT_MAKE_LCDDATA,  Properties.Resources.RSNetError_ErrorCannotMakeLcdData },
            { RSNetError.RSNET_ERROR_INVALID_LCDDATA, Properties.Resources.RSNetError_ErrorInvalidLcdData },
            
            // 캡쳐경고 메시지
            { RSNetError.RSNET_WARNING_STRONG_SUNLIGHT, Properties.Resources.RSNetError_WarningStrongLight },
            { RSNetError.RSNET_WARNING_FAKE_FINGER, Properties.Resources.RSNetError_WarningFakeFinger },
            { RSNetError.RSNET_WARNING_TOO_POOR_QUALITY, Properties.Resources.RSNetError_WarningTooPoorQuality },
            { RSNetError.RSNET_WARNING_BAD_SCAN, Properties.Resources.RSNetError_WarningBadScan },
            
            // 이미지 위치 체크에러
            { RSNetError.RSNET_ERROR_BAD_IMAGE, Properties.Resources.RSNetError_BadImage },
            { RSNetError.RSNET_ERROR_FINGER_ON_LEFTSIDE, Properties.Resources.RSNetError_FingerOnLeftSide },
            { RSNetError.RSNET_ERROR_FINGER_ON_RIGHTSIDE, Properties.Resources.RSNetError_FingerOnRightSide },
            { RSNetError.RSNET_ERROR_FINGER_ON_UPSIDE, Properties.Resources.RSNetError_FingerOnTopSide },
            { RSNetError.RSNET_ERROR_FINGER_ON_DOWNSIDE, Properties.Resources.RSNetError_FingerOnBottomSide },
            { RSNetError.RSNET_ERROR_FINGER_ON_UPLEFTSIDE, Properties.Resources.RSNetError_FingerOnTopLeftSide },
            { RSNetError.RSNET_ERROR_FINGER_ON_UPRIGHTSIDE, Properties.Resources.RSNetError_FingerOnTopRightSide },
            { RSNetError.RSNET_ERROR_FINGER_ON_DOWNLEFTSIDE, Properties.Resources.RSNetError_FingerOnBottomLeftSide },
            { RSNetError.RSNET_ERROR_FINGER_ON_DOWNRIGHTSIDE, Properties.Resources.RSNetError_FingerOnBottomRightSide },
            { RSNetError.RSNET_ERROR_PALM_ON_LEFTSIDE, Properties.Resources.RSNetError_PalmOnLeftSide },
            { RSNetError.RSNET_ERROR_PALM_ON_RIGHTSIDE, Properties.Resources.RSNetError_PalmOnRightSide },
            { RSNetError.RSNET_ERROR_PALM_ON_UPSIDE, Properties.Resources.RSNetError_PalmOnTopSide },
            { RSNetError.RSNET_ERROR_PALM_ON_DOWNSIDE, Properties.Resources.RSNetError_PalmOnBottomSide },
            { RSNetError.RSNET_ERROR_PALM_ON_UPLEFTSIDE, Properties.Resources.RSNetError_PalmOnTopLeftSide },
            { RSNetError.RSNET_ERROR_PALM_ON_UPRIGHTSIDE, Properties.Resources.RSNetError_PalmOnTopRightSide },
            { RSNetError.RSNET_ERROR_PALM_ON_DOWNLEFTSIDE, Properties.Resources.RSNetError_PalmOnBottomLeftSide },
            { RSNetError.RSNET_ERROR_PALM_ON_DOWNRIGHTSIDE, Properties.Resources.RSNetError_PalmOnBottomRightSide },
            { RSNetError.RSNET_ERROR_PALM_EXIST, Properties.Resources.RSNetError_ErrorPalmExist },
        };
        #endregion
    }
}
