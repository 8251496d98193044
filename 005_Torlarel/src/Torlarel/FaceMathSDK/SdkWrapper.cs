/*
 * Binds the native face math library facebsmathsdk.dll through cdecl P/Invoke and adds managed
 * helpers for detection, template extraction and identification. facesdk5_math_init_library
 * returns a handle through its out parameter, and the helpers take an IntPtr handle as their first
 * argument. Each helper allocates unmanaged buffers with AllocHGlobal, calls the native function,
 * copies the results into managed structs or arrays, and frees the buffers in finally. Detect and
 * ExtractTemplate treat native return code 0 as success.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

namespace Torlarel.FaceMathSDK
{
    class SdkWrapper
    {
        /// <summary>
        /// Returns a status as Int32 and the library handle through out; data_path is marshaled as
        /// an ANSI string.
        /// </summary>
        [DllImport("facebsmathsdk.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern Int32 facesdk5_math_init_library(out IntPtr handle, [MarshalAs(UnmanagedType.LPStr)] string data_path, Role role);

        [DllImport("facebsmathsdk.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern Int32 facesdk5_math_uninit_library(IntPtr handle);

        [DllImport("facebsmathsdk.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern Int32 facesdk5_math_set_extractor_algo(IntPtr handle, Algo algo);

        [DllImport("facebsmathsdk.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern Int32 facesdk5_math_get_extractor_algo(IntPtr handle, out Algo algo);

        [DllImport("facebsmathsdk.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern Int32 facesdk5_math_set_matching_level(IntPtr handle, MatchingLevel level);

        [DllImport("facebsmathsdk.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern Int32 facesdk5_math_get_matching_level(IntPtr handle, out MatchingLevel level);

        /// <summary>
        /// load_image fills a FaceSdkImage through out, and free_image takes such a struct by ref.
        /// </summary>
        [DllImport("facebsmathsdk.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int facesdk5_math_load_image([MarshalAs(UnmanagedType.LPStr)] string path, out FaceSdkImage image);

        [DllImport("facebsmathsdk.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int facesdk5_math_save_image([MarshalAs(UnmanagedType.LPStr)]string path, ref FaceSdkImage image);

        [DllImport("facebsmathsdk.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int facesdk5_math_free_image(ref FaceSdkImage image);

        //
        // detection
        //

        [DllImport("facebsmathsdk.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern int facesdk5_math_detect_face(
            IntPtr handle,
            ref FaceSdkImage image,
            IntPtr detections,
            Int32 max_detection_count,
            ref Int32 detection_count
            );

        [DllImport("facebsmathsdk.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern Int32 facesdk5_math_estimate_quality(IntPtr handle, ref FaceSdkImage image, IntPtr detection, IntPtr quality);

        [DllImport("facebsmathsdk.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern Int32 facesdk5_math_estimate_head_pose(IntPtr handle, ref FaceSdkImage image, IntPtr detection, IntPtr pose);

        [DllImport("facebsmathsdk.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int facesdk5_math_estimate_mask_present(IntPtr handle, ref FaceSdkImage image, IntPtr detection,
                IntPtr maskResult);

        //
        // matching
        //

        [DllImport("facebsmathsdk.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern Int32 facesdk5_math_extract_template(
            IntPtr handle, ref FaceSdkImage image, IntPtr detection, out TemplateData templateData);

        [DllImport("facebsmathsdk.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern Int32 facesdk5_math_free_template(ref TemplateData templateData);

        [DllImport("facebsmathsdk.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern Int32 facesdk5_math_template_info(TemplateData tdata, ref TemplinfoPrivate info);

        [DllImport("facebsmathsdk.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern Int32 facesdk5_math_compare_templates(IntPtr handle, TemplateData t1, TemplateData t2, ref CompareResultPrivate result);

        [DllImport("facebsmathsdk.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern Int32 facesdk5_math_identify_candidates(IntPtr handle, IntPtr t, ref TemplateData templs, int templs_size, IntPtr candidates, Int32 max_count, ref Int32 count);


        //
        // detections
        //

        internal static int Detect(IntPtr handle, RGBImage image, ref List<Detection> detections)
        {
            // Room is allocated for at most 5 detections; the native call reports how many it
            // wrote through det_count.
            Int32 max_det_count = 5;
            Int32 det_count = 0;
            IntPtr detsPtr = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(Detection)) * max_det_count);
            Int32 res = -1;
            try
            {
                // A local copy is passed by ref, so any change the native call makes to the struct
                // is not written back to image.
                FaceSdkImage raw_img = image.sdk_img;
                res = facesdk5_math_detect_face(
                    handle,
                    ref raw_img,
                    detsPtr,
                    max_det_count,
                    ref det_count);
                // Detections are read only on return code 0. Each PtrToStructure copy advances the
                // pointer by one Detection size, and results are appended, so entries already in
                // the list stay.
                if(res == 0)
                {
                    IntPtr dets = detsPtr;
                    for(Int32 i = 0; i < det_count; ++i)
                    {
                        Detection det = (Detection)Marshal.PtrToStructure(dets, typeof(Detection));
                        detections.Add(det);
                        dets += Marshal.SizeOf(typeof(Detection));
                    }
                }
  
            }
            finally
            {
                // Freed in finally, after each detection has been copied out by PtrToStructure.
                Marshal.FreeHGlobal(detsPtr);
            }
            return res;
        }
       
        /// <summary>
        /// On a nonzero code, template is an empty array and the native template is not freed. On
        /// success its bytes are copied into a managed array before facesdk5_math_free_template
        /// releases it.
        /// </summary>
        internal static int ExtractTemplate(IntPtr handle, ref FaceSdkImage image, IntPtr detection, out byte[] template)
        {
            IntPtr templPtr = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(TemplateData)));

            Int32 res = -1;

            try
            {
                TemplateData tData;
                res = facesdk5_math_extract_template(handle, ref image, detection, out tData);
                if (res != 0)
                {
                    template = new byte[0];
                    return res;
                }

                template = new byte[tData.size];
                Marshal.Copy(tData.data, template, 0, tData.size);

                facesdk5_math_free_template(ref tData);
                

            }
            finally
            {
                Marshal.FreeHGlobal(templPtr);
            }

            return res;
        }

        /// <summary>
        /// Copies templ into unmanaged memory, wraps it in a TemplateData marshaled at queryPtr,
        /// and passes pdb by reference to its first element along with pdb.Count() as the size. pdb
        /// needs at least one element, because pdb[0] throws IndexOutOfRangeException on an empty
        /// array.
        /// </summary>
        internal static int identify(IntPtr handle, byte[] templ, TemplateData[] pdb, ref List<IdentifyCandidate> candidates, int max_count)
        {
            TemplateData queryData = new TemplateData();
            queryData.size = templ.Count();
            queryData.data = Marshal.AllocHGlobal(templ.Length);
            Marshal.Copy(templ, 0, queryData.data, templ.Length);


            IntPtr queryPtr = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(TemplateData)));
            Marshal.StructureToPtr(queryData, queryPtr, false);


            // Room for max_count candidates; the native call reports how many it filled through
            // cand_count.
            IntPtr candArray = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(IdentifyCandidate)) * max_count);
            int cand_count = 0;
            int res = 0;


            

            try
            {
                
                res = facesdk5_math_identify_candidates(handle, queryPtr, ref pdb[0], pdb.Count(), candArray, max_count, ref cand_count);

                Console.WriteLine("cand_count {0}", cand_count);
                
                IntPtr cPtr = candArray;


                // Candidates are read whatever res is, using cand_count, which starts at 0, and
                // they are appended to the caller's list.
                for (int i = 0; i < cand_count; ++i)
                {
                    IdentifyCandidate res_data = (IdentifyCandidate)Marshal.PtrToStructure(cPtr, typeof(IdentifyCandidate));
                    candidates.Add(res_data);
                    cPtr += Marshal.SizeOf(typeof(IdentifyCandidate));
                }

                

            }
            finally
            {
                // queryPtr and queryData.data are separate allocations, so both are freed along
                // with the candidate buffer.
                Marshal.FreeHGlobal(queryPtr);
                Marshal.FreeHGlobal(queryData.data);
                Marshal.FreeHGlobal(candArray);

            }

            return res;
        }


        //
        // common
        //

        internal enum Role
        {
            /// <summary>
            /// The role passed to facesdk5_math_init_library; the values are sent as native
            /// integers.
            /// </summary>
            Any = 0,
            Matcher = 1,

        }

        internal enum FaceSdkImageFormat
        {
            Invalid_Format = 0,
            RGB24_Format = 1,
        }

        /// <summary>
        /// Filled through ref by facesdk5_math_template_info.
        /// </summary>
        internal struct TemplinfoPrivate
        {
            internal UInt32 lib_ver;
            internal UInt32 algo_ver;
        }

        internal struct CompareResultPrivate
        {
            bool matched;
            Single score;
        }

        /// <summary>
        /// Field order and types must match the native candidate record, since PtrToStructure reads
        /// it with the default sequential layout.
        /// </summary>
        internal struct IdentifyCandidate
        {
            internal Int32 index;
            internal Int32 distance;
        }


        public const int max_landmark_count = 68;
        
    }


    /// <summary>
    /// The fields keep the C# default sequential layout, so their order must match the native image
    /// struct passed by ref to the facesdk5_math image calls.
    /// </summary>
    public struct FaceSdkImage
    {
        public Int32 width;
        public Int32 height;
        public Int32 bytesPerLine;
        public Int32 format;
        public IntPtr data;

        /// <summary>
        /// Passes this struct by ref to facesdk5_math_save_image and returns true when that call
        /// returns a nonzero code.
        /// </summary>
        public bool save(String path)
        {
            Int32 ok = SdkWrapper.facesdk5_math_save_image(path, ref this);
            return ok != 0; 
        }
    }

}
