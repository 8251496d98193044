/*
 * Binds the native palmveinsdk6.dll through Cdecl P/Invoke declarations and wraps the calls whose
 * arguments need hand marshaling: struct arrays read from unmanaged memory, templates copied
 * between managed byte arrays and native buffers, and structs passed by pointer. The handle from
 * pvsdk6_init_library feeds device listing, scanner creation, matching-level, comparison and
 * identification calls. The handle from pvsdk6_scanner_create feeds the scanner calls. Native
 * status comes back as an int, and the helpers treat zero, Errors.OK, as success.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Linq;

namespace TorlaRel.PalmVein6
{
    class SdkWrapper
    {
        /// <summary>
        /// This is passed to pvsdk6_init_library; by declaration order Any is 0 and Matcher is 1.
        /// </summary>
        internal enum Role
        {
            Any,
            Matcher,
        };

        /// <summary>
        /// Each value is a distinct power of two: 1, 2, 16, 32 and 64.
        /// </summary>
        internal enum Parameters
        {
            EnrollTryCount = 1,
            MatchingLevel = 2,
            UsePreselectMatch = 16,
            UseAntifake  = 32,
            TemplateQuality = 64
        };

        internal enum HandType
        {
            Unknown,
            Left,
            Right,
        };

        /// <summary>
        /// These equal the SizeConst values on DeviceInfo.usb_ports and DeviceInfo.ip_addr.
        /// </summary>
        internal const int max_usb_ports_size = 7;
        internal const int max_ip_addr_size = 16;

        public enum DeviceType
        {
            Unknown,
            Usb,
            Ethernet,
            All
        }

        public enum PalmTypes
        {
            Undefined,
            PalmLeft,
            PalmRight
        }

        /// <summary>
        /// Field order, pointer then byte count, is part of the native layout. Both fields are
        /// blittable, so arrays of this struct can be pinned and passed by reference to their first
        /// element.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        internal struct TemplateData
        {
            internal IntPtr   data;
            internal int      size;
        } //  struct TemplateData
        [StructLayout(LayoutKind.Sequential)]
        internal struct CompareResultPrivate
        {
            /// <summary>
            /// A bool in a sequential struct marshals as a 4-byte Win32 BOOL by default, so score
            /// sits at offset 4.
            /// </summary>
            internal bool matched;
            internal float score;
        }  //  struct CompareResult
        [StructLayout(LayoutKind.Sequential)]
        internal struct IdentifyCandidate
        {
            internal int index;
            internal float score;
        } //  struct IdentifyCandidate
        /// <summary>
        /// Holds a native-owned template inline; enroll copies templ.data into a managed array and
        /// then releases it with pvsdk6_free_template.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        internal struct EnrollResult
        {
            internal TemplateData   templ;
            internal HandType       hand_type;
            internal int            quality;
        } //  struct EnrollResult
        [StructLayout(LayoutKind.Sequential)]
        public struct IOConfig
        {
            public int  level;
            public int  period;
            public int  cnt;
        }
        /// <summary>
        /// Six IOConfig blocks of three ints each make 72 bytes in declaration order, written in
        /// one call by pvsdk6_scanner_write_io.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct IOConfigSet
        {
            public IOConfig red_led;
            public IOConfig green_led;
            public IOConfig blue_led;
            public IOConfig beeper;
            public IOConfig relay;
            public IOConfig logic_output;
        }
        
        /// <summary>
        /// The data path is marshaled as an ANSI null-terminated string. The handle written to the
        /// out parameter is what the library-level calls take afterwards.
        /// </summary>
        [DllImport("palmveinsdk6.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int pvsdk6_init_library(out IntPtr handle, 
            [MarshalAs(UnmanagedType.LPStr)] string data_path,
            Role role);
        [DllImport("palmveinsdk6.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int pvsdk6_uninit_library(IntPtr handle);
        [DllImport("palmveinsdk6.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int pvsdk6_set_extractor_algo(IntPtr handle, int algo);
        [DllImport("palmveinsdk6.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int pvsdk6_get_extractor_algo(IntPtr handle, out int algo);
        [DllImport("palmveinsdk6.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern int pvsdk6_get_device_list(IntPtr handle, int device_type, out IntPtr devices, out int count);
        /// <summary>
        /// Fills the caller's list from the native device array. The SDK returns a pointer to sz
        /// contiguous DeviceInfo records; each is unmarshaled, logged and appended, and then the
        /// block is handed back to the SDK. Existing entries stay and new ones follow them. The
        /// list must already exist, since only Add is called on it.
        /// </summary>
        internal static int get_device_list(IntPtr handle, int device_type, ref List<DeviceInfo> devices)
        {
            IntPtr p_devs;
            int sz;
            var ret_code = pvsdk6_get_device_list(handle, device_type, out p_devs, out sz);
            if (ret_code == 0)
            {
                var addr = p_devs;
                for (int i = 0; i < sz; i++)
                {
                    // Records are unmarshaled one at a time because DeviceInfo holds ByValArray
                    // fields and is not blittable.
                    var d_i = (DeviceInfo)Marshal.PtrToStructure(addr, typeof(DeviceInfo));
                    // Type 1 is logged as USB with pid, vid, port digits, bus and address; any
                    // other type is logged as ETH with its IP text.
                    Console.WriteLine("scanner: type {0}, serial: {1}, {2}", (d_i.type == 1) ? "USB" : "ETH", d_i.serial,
                        (d_i.type == 1) ? string.Format("pid({0}),vid({1}),ports[{2}],io_bus({3}),io_addr({4})", d_i.usb_pid, d_i.usb_vid, Utils.literalFromByteArray(d_i.usb_ports), d_i.usb_io_bus, d_i.usb_io_addr) :
                        string.Format("ip({0})", Utils.stringFromByteArray(d_i.ip_addr)));
                    devices.Add(d_i);
                    // The stride is the marshaled size of DeviceInfo, so with sz 2 records are
                    // read at p_devs and at p_devs plus Marshal.SizeOf(DeviceInfo).
                    addr += Marshal.SizeOf(typeof(DeviceInfo));
                }
            }
            Console.WriteLine("scanner count: {0}", sz);
            // This runs whatever ret_code is, so the pointer the SDK wrote is handed back even
            // when no records were read.
            pvsdk6_free_device_list(p_devs);
            return ret_code;
        }

        [DllImport("palmveinsdk6.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern int pvsdk6_free_device_list (IntPtr devices);

        [DllImport("palmveinsdk6.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern int pvsdk6_scanner_create(IntPtr handle, IntPtr devinfo, out IntPtr hscanner);
        
        /// <summary>
        /// Native creation takes a pointer, so the DeviceInfo is copied into a temporary unmanaged
        /// block that lives only for the call. The block is freed in finally even when
        /// StructureToPtr or the call throws. fDeleteOld is false because the block is freshly
        /// allocated and holds nothing to release.
        /// </summary>
        internal static int pvsdk6_scanner_create(IntPtr handle, DeviceInfo devinfo, out IntPtr hscanner)
        {
            var ptr_d_i = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(DeviceInfo)));
            // The -1 is only an initial value; if anything in try throws, the exception propagates
            // and nothing is returned.
            int ret_code = -1;
            try
            {
                Marshal.StructureToPtr(devinfo, ptr_d_i, false);
                ret_code = pvsdk6_scanner_create(handle, ptr_d_i, out hscanner);
            }
            finally
            {
                Marshal.FreeHGlobal(ptr_d_i);
            }
            return ret_code;
        }

        [DllImport("palmveinsdk6.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int pvsdk6_scanner_free (IntPtr hscanner);

        [DllImport("palmveinsdk6.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int pvsdk6_scanner_open (IntPtr hscanner);

        [DllImport("palmveinsdk6.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int pvsdk6_scanner_is_open(IntPtr hscanner, out int is_open);

        [DllImport("palmveinsdk6.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int pvsdk6_scanner_image_width(IntPtr hscanner);

        [DllImport("palmveinsdk6.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int pvsdk6_scanner_image_height(IntPtr hscanner);

        [DllImport("palmveinsdk6.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int pvsdk6_scanner_close (IntPtr hscanner);

        /// <summary>
        /// Delegates given to the set-callback functions become native function pointers. The
        /// managed side must keep each delegate referenced for as long as the SDK may call it, or
        /// the garbage collector can reclaim it.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate void torlarelsdk6_image_callback_func(IntPtr ctx, IntPtr ptr, UInt32 length);
        [DllImport("palmveinsdk6.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern void pvsdk6_scanner_set_image_callback(IntPtr hscanner, IntPtr ctx,
            [MarshalAs(UnmanagedType.FunctionPtr)] torlarelsdk6_image_callback_func callback);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate void torlarelsdk6_state_callback_func(IntPtr ctx, UInt32 message);
        [DllImport("palmveinsdk6.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void pvsdk6_scanner_set_state_callback(IntPtr hscanner, IntPtr ctx,
            [MarshalAs(UnmanagedType.FunctionPtr)] torlarelsdk6_state_callback_func callback);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate void torlarelsdk6_quality_callback_func(IntPtr ctx, int quality);
        [DllImport("palmveinsdk6.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern void pvsdk6_scanner_set_quality_callback(IntPtr hscanner, IntPtr ctx,
            [MarshalAs(UnmanagedType.FunctionPtr)] torlarelsdk6_quality_callback_func callback);

        [DllImport("palmveinsdk6.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int pvsdk6_scanner_set_enroll_min_quality(IntPtr hscanner, int quality);

        [DllImport("palmveinsdk6.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int pvsdk6_scanner_get_enroll_min_quality(IntPtr hscanner, out int quality);

        [DllImport("palmveinsdk6.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int pvsdk6_scanner_set_use_sw_antifake(IntPtr hscanner, int use_antifake);
        
        [DllImport("palmveinsdk6.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int pvsdk6_scanner_get_use_sw_antifake(IntPtr hscanner, out int use_antifake);

        /// <summary>
        /// series_size results are written to consecutive EnrollResult slots starting at t, so t
        /// must be the first element of an array at least that long.
        /// </summary>
        [DllImport("palmveinsdk6.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int pvsdk6_scanner_enroll_series (IntPtr hscanner, ref EnrollResult t, int series_size);
        
        /// <summary>
        /// Runs one enroll series of enroll_tries captures and appends a pair of quality and
        /// template bytes per result to templs, in slot order; the default of 6 yields six pairs on
        /// success. A non-positive count returns ENROLL_FAILED (11) without calling the SDK. A
        /// native error is returned before anything is appended.
        /// </summary>
        public static int enroll(IntPtr hscanner, ref List<Tuple<int, byte[]>> templs, int enroll_tries = 6)
        {
            if (!(enroll_tries > 0)) return (int)Errors.ENROLL_FAILED;
            var tc = new EnrollResult[enroll_tries];
            // EnrollResult is blittable, so passing the first element by ref pins the whole array
            // and the SDK writes all enroll_tries entries in place.
            var ret_code = pvsdk6_scanner_enroll_series(hscanner, ref tc[0], enroll_tries);
            if (ret_code != (int)Errors.OK) return ret_code;
            foreach (var t in tc)
            {
                // Each templ.data buffer is native memory; its bytes are copied out here before
                // the loop below releases it.
                var cs_t = t;
                var byte_templ = new byte[cs_t.templ.size];
                Marshal.Copy(cs_t.templ.data, byte_templ, 0, cs_t.templ.size);
                templs.Add(new Tuple<int, byte[]>(cs_t.quality, byte_templ));
            }
            for (int i = 0; i < tc.Length; i++) 
            { 
                // The template is freed by ref so the SDK can update the struct it was given; the
                // next line logs the size it holds afterwards.
                pvsdk6_free_template(ref tc[i].templ);
                Console.WriteLine("template size after free memory: {0}", tc[i].templ.size); 
            }
            return ret_code;
        }

        [DllImport("palmveinsdk6.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int pvsdk6_scanner_cancel(IntPtr hscanner);

        [DllImport("palmveinsdk6.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern void pvsdk6_free_template (ref TemplateData t);

        [DllImport("palmveinsdk6.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int pvsdk6_set_matching_level(IntPtr hlib, int matching_level);
        
        [DllImport("palmveinsdk6.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int pvsdk6_get_matching_level(IntPtr hlib, out int matching_level);

        /// <summary>
        /// Both templates go by value as pointer-and-size pairs, and the outcome is written into
        /// result.
        /// </summary>
        [DllImport("palmveinsdk6.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int pvsdk6_compare_templates(IntPtr hlib, TemplateData t1,
            TemplateData t2, ref CompareResultPrivate result);

        [DllImport("palmveinsdk6.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int pvsdk6_identify_candidates(IntPtr hlib, ref TemplateData t,
            ref TemplateData templs, int templs_size,
            IntPtr candidates, int max_candidate_count, out int candidate_count);
        /// <summary>
        /// Searches pdb for the probe templ. The probe is copied into unmanaged memory and a buffer
        /// for max_count candidates is allocated. The SDK writes candidate_count IdentifyCandidate
        /// records, which are appended to candidates. Each index is a position in pdb, so with an
        /// array from IdentifyCollection.ToArray it maps back through UserAt. With max_count 5 the
        /// buffer is 5 × 8 = 40 bytes, since a candidate is an int and a float.
        /// </summary>
        internal static int identify(IntPtr handle, byte[] templ, TemplateData[] pdb, ref List<IdentifyCandidate> candidates, int max_count)
        {
            // Convert parameters
            var t = new TemplateData();
            t.size = templ.Count();
            t.data = Marshal.AllocHGlobal(templ.Count());
            Marshal.Copy(templ, 0, t.data, templ.Count());
            var ptr_candidates = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(IdentifyCandidate)) * max_count);
            int ret_code = 0;
            int candidate_count = 0;
            try
            {
                // Passing pdb[0] by ref hands over the pinned start of the array. An empty pdb
                // throws IndexOutOfRangeException here, and finally still frees both buffers.
                ret_code = pvsdk6_identify_candidates(handle, ref t, ref pdb[0], pdb.Count(), ptr_candidates, max_count, out candidate_count);
                var addr = ptr_candidates;
                // Records are read for whatever candidate_count the SDK wrote, and ret_code is
                // returned to the caller unchanged.
                for (int i = 0; i < candidate_count; i++)
                {
                    var ic = (IdentifyCandidate)Marshal.PtrToStructure(addr, typeof(IdentifyCandidate));
                    candidates.Add(ic);
                    addr += Marshal.SizeOf(typeof(IdentifyCandidate));
                }
            }
            finally
            {
                // Only the two blocks allocated in this method are freed; the buffers behind pdb
                // stay owned by its caller.
                Marshal.FreeHGlobal(t.data);
                Marshal.FreeHGlobal(ptr_candidates);
            }
            return ret_code;
        }

        [DllImport("palmveinsdk6.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int pvsdk6_scanner_read_card (IntPtr hscanner, out UInt64 card_num);
        
        [DllImport("palmveinsdk6.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int pvsdk6_scanner_read_temperature(IntPtr hscanner, out float temperature);

        [DllImport("palmveinsdk6.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int pvsdk6_scanner_write_io(IntPtr hscanner, ref IOConfigSet io_set);
    }
}
