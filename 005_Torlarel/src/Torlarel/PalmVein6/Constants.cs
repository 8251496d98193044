/*
 * Declares the interop record and numeric codes used with the palm vein SDK. DeviceInfo mirrors
 * the native device record that SdkWrapper.get_device_list reads and that pvsdk6_scanner_create
 * receives by pointer. The enums name the integer codes for matching thresholds, results,
 * extractor algorithms and scanner messages.
 */
using System;
using System.Runtime.InteropServices;

namespace TorlaRel.PalmVein6
{
    [StructLayout(LayoutKind.Sequential)]
    public struct DeviceInfo
    {
        /// <summary>
        /// get_device_list treats 1 as USB and any other value as Ethernet.
        /// </summary>
        public int      type;
        public UInt32   serial;
        public UInt16   usb_pid;
        public UInt16   usb_vid;
        /// <summary>
        /// These are marshaled inline as exactly 7 bytes; Utils.literalFromByteArray turns them
        /// into digits up to the first zero byte.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 7)]
        public byte[]   usb_ports;
        /// <summary>
        /// These 16 inline bytes are read as ASCII up to the first zero byte by
        /// Utils.stringFromByteArray.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public byte[]   ip_addr;
        public byte   usb_io_bus;
        public byte   usb_io_addr;
    }; //  struct DeviceInfo

    /// <summary>
    /// The matching thresholds
    /// </summary>
    public enum MatchingLevel
    {
        Highest,
        High,
        Normal,
        Low,
        Lowest,
    };
    public enum Errors
    {
        OK,
        /// <summary>
        /// Numbering restarts at 3, so DEVICE_NOT_FOUND is 4, ENROLL_FAILED is 11 and LICENSE_ERROR
        /// is 17.
        /// </summary>
        ALREADY_OPENED = 3,
        DEVICE_NOT_FOUND,
        SCANNER_ERROR,
        DEVICE_NOT_OPENED,
        MEM,
        NOT_SUPPORTED,
        NOT_FOUND,
        BUSY,
        ENROLL_FAILED,
        INVALID_ARGUMENT,
        DEVICE_UNPLUGGED,
        CANCELED,
        TRIAL_EXPIRED,
        INIT_ERROR,
        LICENSE_ERROR
    };
    public enum AlgoType
    {
        InvalidAlgo = 0,
        Algo14 = 9,
        Algo23 = 12
    };

    public enum Messages
    {
        Unknown,
        /// <summary>
        /// Later members count up from here, so BadImage is 0x2001 and Captured is 0x2029;
        /// inserting a member shifts every value after it.
        /// </summary>
        NoHands = 0x2000,
        BadImage,
        DontMove,
        LessInfo,
        PalmMoveRight,
        PalmMoveLeft,
        PalmMoveDown,
        PalmMoveUp,
        PalmMoveFar,
        PalmMoveNear,
        Capturing,
        PalmRound,
        PalmPitchUp,
        PalmPitchDown,
        PalmRollLeft,
        PalmRollRight,
        PalmYawRight,
        PalmYawLeft,
        PhaseEnd,
        Finished,
        EnrollError,
        SenseError,
        MatchError,
        EnrollCancelled,
        SenseCancelled,
        MatchCancelled,
        CaptureError,
        CaptureCancelled,
        PalmMoveUpLeft,
        PalmMoveUpRight,
        PalmMoveDownLeft,
        PalmMoveDownRight,
        PalmThumbConnected,
        PalmTurn,
        LowQuality,
        UnsetYourHand,
        WrongPalm,
        LiftPalmOverStand,
        MoveUpCheckError,
        ModeUseStand,
        ModeNoStand,
        Captured
    };
}
