/*
 * Wraps one native device handle, and each method passes that handle to RealScanNative and casts
 * the integer result to RSNetError. The constructor is internal, so code outside the assembly gets
 * a device from RSNetDeviceManager.InitDevice, and RSNetDeviceManager.ExitDevice later sets the
 * handle to -1. TakeImageDataSegment copies each native image buffer into a managed array and
 * frees the native copy.
 */
using System;
using System.Runtime.InteropServices;

namespace RSNet
{
    public class RSNetDevice
    {
        /// <summary>
        /// The handle returned by RS_InitDevice, read by every native call in this class.
        /// </summary>
        internal int m_deviceHandle;

        internal RSNetDevice(int deviceHandle)
        {
            this.m_deviceHandle = deviceHandle;
        }

        public RSNetError SetCaptureMode(RSNetCaptureMode captureMode, RSNetSensitivityMode sensitivityMode, bool withModeLed)
        {
            return (RSNetError)RealScanNative.RS_SetCaptureMode(m_deviceHandle, (int)captureMode, (int)sensitivityMode, withModeLed);
        }

        public RSNetError SetAutomaticCalibrate(bool automatic)
        {
            return (RSNetError)RealScanNative.RS_SetAutomaticCalibrate(m_deviceHandle, automatic);
        }

        public RSNetError Calibrate()
        {
            return (RSNetError)RealScanNative.RS_Calibrate(m_deviceHandle);
        }

        public RSNetError StartCapture(bool autoCapture, int timeout)
        {
            return (RSNetError)RealScanNative.RS_StartCapture(m_deviceHandle, autoCapture, timeout);
        }

        /// <summary>
        /// Captures one image and cuts it into the fingers of the slap type; captureResult tells how the capture
        /// went, the return value how the call went.
        /// </summary>
        public unsafe RSNetError TakeImageDataSegment(int timeout, ref byte[] imageData, ref int imageWidth, ref int imageHeight, ref RSNetError captureResult,
            RSNetSlapType slapType, ref int numOfFingers, ref RSNetSlapInfo[] slapInfo, ref byte[][] segmentImage, ref int[] segmentWidth, ref int[] segmentHeight)
        {
            // Stack buffers that the native call fills with per-finger records, image pointers and
            // sizes; they vanish on return, so everything needed is copied out below.
            RSSlapInfo* info = stackalloc RSSlapInfo[4];
            IntPtr* segments = stackalloc IntPtr[4];
            int* widths = stackalloc int[4];
            int* heights = stackalloc int[4];
            IntPtr image;
            int capture;
            int result = RealScanNative.RS_TakeImageDataSegment(m_deviceHandle, timeout, out image, out imageWidth, out imageHeight, out capture, (int)slapType, out numOfFingers, info, segments, widths, heights);
            // Set before the check, so callers see the capture outcome even when the method
            // returns early.
            captureResult = (RSNetError)capture;
            // On either failure the ref arrays keep the caller's values, while width, height and
            // finger count were already written through the out arguments.
            if (result != 0 || capture != 0)
                return (RSNetError)result;

            // The length is width times height at one byte per pixel, so a 500 by 400 image gives
            // 200000 bytes.
            imageData = take(image, imageWidth * imageHeight);
            slapInfo = new RSNetSlapInfo[numOfFingers];
            segmentImage = new byte[numOfFingers][];
            segmentWidth = new int[numOfFingers];
            segmentHeight = new int[numOfFingers];
            for (int i = 0; i < numOfFingers; i++)
            {
                // Creates the entry and fills it in place from the native record in one step.
                RSNetSlapInfo.FromRSSlapInfo(&info[i], slapInfo[i] = new RSNetSlapInfo());
                segmentImage[i] = take(segments[i], widths[i] * heights[i]);
                segmentWidth[i] = widths[i];
                segmentHeight[i] = heights[i];
            }
            return RSNetError.Success;
        }

        /// <summary>
        /// Frees the native buffer after copying, so each pointer must be passed here only once.
        /// </summary>
        private static byte[] take(IntPtr data, int length)
        {
            byte[] bytes = new byte[length];
            Marshal.Copy(data, bytes, 0, length);
            RealScanNative.RS_FreeImageData(data);
            return bytes;
        }

        public RSNetError AbortCapture()
        {
            return (RSNetError)RealScanNative.RS_AbortCapture(m_deviceHandle);
        }
    }
}
