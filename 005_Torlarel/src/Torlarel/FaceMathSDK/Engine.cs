/*
 * Wraps one native face-analysis library handle that is opened with Role.Any when the object is
 * built and released once on Dispose or finalization. Each estimate or extract call copies the
 * managed Detection into unmanaged memory and hands the handle, a local copy of the frame's
 * sdk_img and that buffer to the native function. The native output is then read back into a
 * managed value, and the buffers are freed in finally. Every such call stores the native return
 * code in LastError and reports success as that code being ReturnCode.OK. The estimate and extract
 * methods take a Detection of the type that DetectFace fills in.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Torlarel.FaceMathSDK
{
    public class Engine : IDisposable
    {
        /// <summary>
        /// Whether the object is initialized is judged by the handle, not by LastError. Because
        /// Uninit zeroes the handle, this turns false after Dispose.
        /// </summary>
        public bool IsInited { get { return _facesdk_handle != IntPtr.Zero; } }
        public int LastError { get; private set; }

        /// <summary>
        /// Native handle owned by this instance; zero means it was never opened or has already been
        /// released.
        /// </summary>
        private IntPtr _facesdk_handle = IntPtr.Zero;

        /// <summary>
        /// The constructor does not throw when initialization fails; check IsInited or LastError
        /// afterwards.
        /// </summary>
        public Engine(string data_path)
        {
            Init(data_path);
        }

        /// <summary>
        /// Releases the handle if Dispose was never called; the guard in Uninit makes a second
        /// release a no-op.
        /// </summary>
        ~Engine()
        {
            Uninit();
        }

        public void Dispose()
        {
            Uninit();
        }

        private bool Init(string data_path="")
        {
            LastError = SdkWrapper.facesdk5_math_init_library(out _facesdk_handle,
                                                              data_path,
                                                              SdkWrapper.Role.Any);
            return (LastError == (int)ReturnCode.OK);
        }

        private void Uninit()
        {
            // This guard makes Uninit safe to call twice, so Dispose followed by the finalizer
            // releases the native handle only once.
            if (!IsInited) return;
            SdkWrapper.facesdk5_math_uninit_library(_facesdk_handle);
            _facesdk_handle = IntPtr.Zero;
        }

        public bool DetectFace(RGBImage frame, ref List<Detection> detections)
        {
            // SdkWrapper.Detect fills the caller's list; the return value only says whether the
            // native code was OK.
            LastError = SdkWrapper.Detect(_facesdk_handle, frame, ref detections);
            return (LastError == (int)ReturnCode.OK);
        }

        public bool EstimateHeadPose(RGBImage frame,
                                     Detection detection,
                                     ref HeadPose headPose)
        {
            // When not initialized, returns false without touching LastError or headPose.
            if (!IsInited) return false;

            IntPtr ptr_headpose = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(HeadPose)));
            IntPtr ptr_detection = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(Detection)));
            // -1 is stored before the native call so that an earlier OK code is not left in
            // LastError if marshaling throws first.
            LastError = -1;

            try
            {
                // fDeleteOld is false because the freshly allocated buffer holds no earlier
                // structure to release.
                Marshal.StructureToPtr(detection, ptr_detection, false);

                // The native call takes the image by ref, so the descriptor is first read into a
                // local variable.
                FaceSdkImage img_ = frame.sdk_img;
                LastError = SdkWrapper.facesdk5_math_estimate_head_pose(_facesdk_handle,
                                                                        ref img_,
                                                                        ptr_detection,
                                                                        ptr_headpose);
                // headPose is overwritten whatever the return code, so callers should rely on it
                // only when the method returns true.
                headPose = (HeadPose)Marshal.PtrToStructure(ptr_headpose, typeof(HeadPose));
            }
            finally
            {
                // The finally block frees both unmanaged buffers even if marshaling or the native
                // call throws.
                Marshal.FreeHGlobal(ptr_headpose);
                Marshal.FreeHGlobal(ptr_detection);
            }
            return (LastError == (int)ReturnCode.OK);
        }

        public bool EstimateQuality(RGBImage frame,
                                    Detection detection,
                                    ref Quality quality)
        {
            // Same rule as head pose: an uninitialized engine returns false and leaves quality and
            // LastError unchanged.
            if (!IsInited) return false;

            IntPtr ptr_quality = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(Quality)));
            IntPtr ptr_detection = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(Detection)));
            LastError = -1;

            try
            {
                Marshal.StructureToPtr(detection, ptr_detection, false);

                FaceSdkImage img_ = frame.sdk_img;
                LastError = SdkWrapper.facesdk5_math_estimate_quality(_facesdk_handle,
                                                                      ref img_,
                                                                      ptr_detection,
                                                                      ptr_quality);
                // As with head pose, quality is assigned regardless of the return code.
                quality = (Quality)Marshal.PtrToStructure(ptr_quality, typeof(Quality));
            }
            finally
            {
                Marshal.FreeHGlobal(ptr_quality);
                Marshal.FreeHGlobal(ptr_detection);
            }
            return (LastError == (int)ReturnCode.OK);
        }

        public bool EstimateMaskResult(RGBImage frame,
                                       Detection detection,
                                       ref MaskResult maskResult)
        {
            // An uninitialized engine returns false and leaves maskResult and LastError unchanged.
            if (!IsInited) return false;

            IntPtr ptr_quality = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(Quality)));
            IntPtr ptr_detection = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(Detection)));
            LastError = -1;

            try
            {
                Marshal.StructureToPtr(detection, ptr_detection, false);

                FaceSdkImage img_ = frame.sdk_img;
                // Same marshal, call and copy-back sequence as the head-pose method, with the
                // native result read back as a MaskResult.
                LastError = SdkWrapper.facesdk5_math_estimate_mask_present(_facesdk_handle,
                                                                           ref img_,
                                                                           ptr_detection,
                                                                           ptr_quality);
                maskResult = (MaskResult)Marshal.PtrToStructure(ptr_quality, typeof(MaskResult));
            }
            finally
            {
                Marshal.FreeHGlobal(ptr_quality);
                Marshal.FreeHGlobal(ptr_detection);
            }
            return (LastError == (int)ReturnCode.OK);
        }

        public bool ExtractTemplate(RGBImage frame,
                                    Detection detection,
                                    out byte[] templ)
        {
            // Only the detection needs an unmanaged buffer here; the template bytes come back from
            // SdkWrapper.ExtractTemplate through the out parameter.
            IntPtr ptr_detection = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(Detection)));
            LastError = -1;

            try
            {
                Marshal.StructureToPtr(detection, ptr_detection, false);
                FaceSdkImage img_ = frame.sdk_img;
                LastError = SdkWrapper.ExtractTemplate(_facesdk_handle,
                                                       ref img_,
                                                       ptr_detection,
                                                       out templ);
            }
            finally
            {
                Marshal.FreeHGlobal(ptr_detection);
            }
            return (LastError == (int)ReturnCode.OK);
        }

        /// <summary>
        /// The native return code is discarded and LastError is left unchanged; the int is cast to
        /// Algo without a range check.
        /// </summary>
        public void SetExtractorAlgo(int algo)
        {
            SdkWrapper.facesdk5_math_set_extractor_algo(_facesdk_handle, (Algo)algo);
        }

        /// <summary>
        /// As with the extractor setting, the return code is ignored and the int is cast to
        /// MatchingLevel as given.
        /// </summary>
        public void SetMatchingLevel(int level)
        {
            SdkWrapper.facesdk5_math_set_matching_level(_facesdk_handle, (MatchingLevel)level);
        }
    }
}
