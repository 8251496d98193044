namespace RSNet
{
    /// <summary>
    /// Codes returned by native calls: zero is success, negative values are errors, positive values
    /// are warnings or placement hints.
    /// </summary>
    public enum RSNetError
    {
        Success = 0,
        /// <summary>
        /// Codes -10 to -18 are general errors, -100 to -124 device and USB errors, -200 to -229
        /// capture errors, -300 to -304 view and overlay errors, and -400 to -402 keypad and LCD
        /// errors.
        /// </summary>
        ErrorSdkUninitialized = -10,
        ErrorSdkAlreadyInitialized = -11,
        ErrorInsufficientHardware = -12,
        ErrorInvalidParam = -13,
        ErrorMemFull = -14,
        ErrorNotYetSupported = -15,
        ErrorCannotOpenFile = -16,
        ErrorCannotReadFile = -17,
        ErrorCannotWriteFile = -18,
        ErrorNoDevice = -100,
        ErrorInvalidDeviceIndex = -101,
        ErrorInvalidHandle = -102,
        ErrorCannotInitDevice = -103,
        ErrorUnsupportedDevice = -104,
        ErrorCannotGetUsbDevice = -105,
        ErrorDeviceAlreadyInitialized = -106,
        ErrorCannotOpenDevice = -107,
        ErrorCannotWriteUsb = -108,
        ErrorWriteUsbTimeout = -109,
        ErrorCannotReadUsb = -110,
        ErrorReadUsbTimeout = -111,
        ErrorInvalidCameraMode = -112,
        ErrorUnsupportedWavFormat = -113,
        ErrorUnsupportedCommand = -114,
        ErrorSensorDirty = -115,
        ErrorFingerExist = -116,
        ErrorTooStrongLight = -117,
        ErrorInvalidDeviceConnection = -124,
        ErrorInvalidCaptureMode = -200,
        ErrorCaptureDisabled = -201,
        ErrorCaptureTimeout = -202,
        ErrorCaptureAborted = -203,
        ErrorCaptureCamera = -204,
        ErrorCaptureNoPreview = -205,
        ErrorRollPartLift = -206,
        ErrorRollDirty = -207,
        ErrorRollTooFast = -208,
        ErrorRollShifted = -209,
        ErrorRollDry = -210,
        ErrorRollWrongDir = -211,
        ErrorCaptureIsRunning = -212,
        ErrorCaptureIsNotRunning = -213,
        ErrorRollTooShort = -214,
        ErrorCannotSegment = -215,
        ErrorCannotGetQuality = -216,
        ErrorSegmentFewerFinger = -217,
        ErrorSegmentWrongHand = -218,
        ErrorCannotExtractTemplate = -219,
        ErrorNoMatch = -220,
        ErrorRollNoFinger = -221,
        ErrorCaptureFingersMoving = -222,
        ErrorCaptureNotenoughFingers = -223,
        ErrorCaptureToosmallFingersarea = -224,
        ErrorCaptureTooweakPrint = -225,
        ErrorCaptureToostrongPrint = -226,
        ErrorCaptureToomuchPressure = -227,
        ErrorCaptureNotenoughFrames = -228,
        ErrorCaptureWrongMinfinger = -229,
        ErrorCannotSetViewWindow = -300,
        ErrorNoMoreOverlay = -301,
        ErrorInvalidOverlayHandle = -302,
        ErrorCannotShowOverlay = -303,
        ErrorCannotShowPreview = -304,
        ErrorCannotSetKeypadCallback = -400,
        ErrorCannotMakeLcdData = -401,
        ErrorInvalidLcdData = -402,

        /// <summary>
        /// Positive codes are not failures in the same sense, so a check for "result &lt; 0" leaves
        /// these out while "result != Success" includes them.
        /// </summary>
        WarningStrongLight = 117,
        WarningFakeFinger = 133,
        WarningTooPoorQuality = 134,
        WarningBadScan = 601,

        BadImage = 701,

        /// <summary>
        /// Named as an error but given a positive value, so a sign check treats it like the
        /// warnings.
        /// </summary>
        ErrorPalmExist = 720,

        /// <summary>
        /// Finger hints run 702 to 709 and palm hints 712 to 719; corner hints follow the four
        /// straight sides in each range.
        /// </summary>
        FingerOnLeftSide = 702,
        FingerOnRightSide = 703,
        FingerOnTopSide = 704,
        FingerOnBottomSide = 705,
        FingerOnTopLeftSide = 706,
        FingerOnTopRightSide = 707,
        FingerOnBottomLeftSide = 708,
        FingerOnBottomRightSide = 709,
        PalmOnLeftSide = 712,
        PalmOnRightSide = 713,
        PalmOnTopSide = 714,
        PalmOnBottomSide = 715,
        PalmOnTopLeftSide = 716,
        PalmOnTopRightSide = 717,
        PalmOnBottomLeftSide = 718,
        PalmOnBottomRightSide = 719
    }
}
