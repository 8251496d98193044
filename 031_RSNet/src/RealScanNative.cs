// The scanner SDK's native side as the wrapper reaches it: its RS_* functions (here stubs/RealScan's
// libRealScan.so, a stand-in for the vendor's native library) and its structs.
using System;
using System.Runtime.InteropServices;

namespace RSNet
{
    internal struct RSPoint
    {
        public int x, y;
    }

    internal unsafe struct RSSlapInfo
    {
        public int fingerType;
        private RSPoint fingerPosition0, fingerPosition1, fingerPosition2, fingerPosition3;
        public int imageQuality;
        public int rotation;

        /// <summary>The four inline points (the struct is only ever reached through a pointer).</summary>
        public RSPoint* fingerPosition { get { fixed (RSPoint* p = &fingerPosition0) return p; } }
    }

    internal static unsafe class RealScanNative
    {
        private const string Lib = "RealScan";

        [DllImport(Lib)] public static extern int RS_InitSDK(out int deviceCount);
        [DllImport(Lib)] public static extern int RS_InitDevice(int deviceIndex, out int deviceHandle);
        [DllImport(Lib)] public static extern int RS_ExitDevice(int deviceHandle);
        [DllImport(Lib)] public static extern int RS_ExitAllDevices();
        [DllImport(Lib)] public static extern int RS_SetCaptureMode(int deviceHandle, int captureMode, int sensitivityMode, bool withModeLed);
        [DllImport(Lib)] public static extern int RS_SetAutomaticCalibrate(int deviceHandle, bool automatic);
        [DllImport(Lib)] public static extern int RS_Calibrate(int deviceHandle);
        [DllImport(Lib)] public static extern int RS_StartCapture(int deviceHandle, bool autoCapture, int timeout);
        [DllImport(Lib)] public static extern int RS_AbortCapture(int deviceHandle);
        [DllImport(Lib)] public static extern int RS_TakeImageDataSegment(int deviceHandle, int timeout, out IntPtr imageData, out int imageWidth, out int imageHeight,
            out int captureResult, int slapType, out int numOfFingers, RSSlapInfo* slapInfo, IntPtr* segmentImage, int* segmentWidth, int* segmentHeight);
        [DllImport(Lib)] public static extern void RS_FreeImageData(IntPtr imageData);
    }
}
