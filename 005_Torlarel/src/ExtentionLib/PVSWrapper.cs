/*
 * Declares the native layouts, status codes and cdecl entry points of a palm-vein scanner library,
 * and wraps three calls that need unmanaged memory. The structs and enums mirror the native side,
 * so their field order and numeric values must match it. The enroll helper sizes a buffer from the
 * library's template size and lets the native enrol fill it. It then copies the bytes into a
 * managed template. Identify passes a contiguous template array and a five-slot candidate buffer,
 * and SetParameter copies an int into unmanaged memory; each helper frees what it allocates before
 * returning.
 */
using System;
using System.Runtime.InteropServices;
using System.Diagnostics;

namespace ExtentionLib
{
    class PVSWrapper
    {
        /// <summary>
        /// Managed form of a template, whose data is a byte array owned by managed code and filled
        /// by enroll from the native buffer. Its other fields keep the same order as
        /// TemplateDataPrivate.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        internal struct BSSDK_TEMPLATE_DATA
        {
            internal uint id;
            internal uint user_id;
            internal int size;
            internal int quality;
            internal byte[] data;
        }

        /// <summary>
        /// Form passed to native calls. It holds only integers and a pointer, so an array of it is
        /// laid out contiguously and its first element can be passed by ref as the start of that
        /// array. data points at unmanaged memory that the caller allocates and frees.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet=CharSet.Ansi)]
        internal struct TemplateDataPrivate
        {
            public UInt32 id;
            public UInt32 user_id;
            public Int32 size;
            public Int32 quality;
            public IntPtr data;
        }

        /// <summary>
        /// One match result as the native candidate search writes it: an index into the template
        /// array and a distance. Identify reserves room for five of these.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        internal struct IdentifyCandidate
        {
            internal int index;
            internal int distance;
        }

        internal enum Errors
        {
            OK = 0,
            ALREADY_OPENED = 3,
            DEVICE_NOT_FOUND = 4,
            SCANNER_ERROR = 5,
            DEVICE_NOT_OPENED = 6,
            MEM = 7,
            NOT_SUPPORTED = 8,
            NOT_FOUND = 9,
            BUSY = 10,
            ENROLL_FAILED = 11,
            INVALID_ARGUMENT = 12,
            DEVICE_UNPLUGGED = 13,
            CANCELED = 14,
            INIT_LIBRARY_ERROR = 15
        }

        internal enum PalmTypes
        {
            Undefined = 0,
            PalmLeft = 1,
            PalmRight = 2
        }

        /// <summary>
        /// Values run implicitly from HIGHEST = 0 to LOWEST2 = 5 and are sent as plain ints when
        /// used as a parameter value.
        /// </summary>
        internal enum MatchLevel
        {
            HIGHEST = 0,
            HIGH,
            NORMAL,
            LOW,
            LOWEST,
            LOWEST2
        }

        /// <summary>
        /// Scanner state codes in one contiguous block from 0x1000 to 0x1028, with 0 reserved for
        /// Unknown.
        /// </summary>
        internal enum PalmMessage
        {
            Unknown = 0x0000,
            NoHands = 0x1000,
            BadImage = 0x1001,
            DontMove = 0x1002,
            LessInfo = 0x1003,
            PalmMoveRight = 0x1004,
            PalmMoveLeft = 0x1005,
            PalmMoveDown = 0x1006,
            PalmMoveUp = 0x1007,
            PalmMoveFar = 0x1008,
            PalmMoveNear = 0x1009,
            Capturing = 0x100A,
            PalmRound = 0x100B,
            PalmPitchUp = 0x100C,
            PalmPitchDown = 0x100D,
            PalmRollLeft = 0x100E,
            PalmRollRight = 0x100F,
            PalmYawRight = 0x1010,
            PalmYawLeft = 0x1011,
            PhaseEnd = 0x1012,
            Finished = 0x1013,
            EnrollError = 0x1014,
            SenseError = 0x1015,
            MatchError = 0x1016,
            EnrollCancelled = 0x1017,
            SenseCancelled = 0x1018,
            MatchCancelled = 0x1019,
            CaptureError = 0x101A,
            CaptureCancelled = 0x101B,
            PalmMoveUpLeft = 0x101C,
            PalmMoveUpRight = 0x101D,
            PalmMoveDownLeft = 0x101E,
            PalmMoveDownRight = 0x101F,
            PalmThumbConnected = 0x1020,
            PalmTurn = 0x1021,
            LowQuality = 0x1022,
            UnsetYourHand = 0x1023,
            WrongPalm = 0x1024,
            LiftPalmOverStand = 0x1025,
            MoveUpCheckError = 0x1026,
            ModeUseStand = 0x1027,
            ModeNoStand = 0x1028
        }

        /// <summary>
        /// Each id is a distinct bit; for example, USE_PRESELECT_MATCH is 1 &lt;&lt; 4 = 16.
        /// SetParameter sends one id per call as an int.
        /// </summary>
        internal enum Parameters
        {
            ENROLL_TRY_COUNT = 1 << 0,
            MATCHING_LEVEL = 1 << 1,
            USE_PRESELECT_MATCH = 1 << 4,
            USE_ANTIFAKE = 1 << 5,
            TEMPLATE_QUALITY = 1 << 6
        }

        /// <summary>
        /// Native code keeps the function pointer made from this delegate, so the delegate instance
        /// must stay referenced in managed code for as long as the callback can fire. Otherwise the
        /// garbage collector may collect it.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate void torlarelsdk5_image_callback_func(IntPtr ctx, IntPtr ptr, uint length);
        
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate void torlarelsdk5_state_callback_func(IntPtr ctx, uint message);

        #region импортируемые функции

        [DllImport("palmveinsdk5.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern Errors pbpvssdk5_init_library(out IntPtr handle);

        [DllImport("palmveinsdk5.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern Errors pbpvssdk5_init_scanners(IntPtr handle);

        [DllImport("palmveinsdk5.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern Errors pbpvssdk5_uninit(out IntPtr handle);

        [DllImport("palmveinsdk5.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int pbpvssdk5_image_width(IntPtr handle);

        [DllImport("palmveinsdk5.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int pbpvssdk5_image_height(IntPtr handle);

        [DllImport("palmveinsdk5.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int pbpvssdk5_template_size();

        [DllImport("palmveinsdk5.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern void pbpvssdk5_set_image_callback(
            IntPtr handle, 
            IntPtr ctx, 
            [MarshalAs(UnmanagedType.FunctionPtr)]
            torlarelsdk5_image_callback_func callback);

        [DllImport("palmveinsdk5.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern void pbpvssdk5_set_state_callback(
            IntPtr handle,
            IntPtr ctx,
            [MarshalAs(UnmanagedType.FunctionPtr)]
            torlarelsdk5_state_callback_func callback);

        [DllImport("palmveinsdk5.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern Errors pbpvssdk5_cancel(IntPtr handle);

        [DllImport("palmveinsdk5.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern int pbpvssdk5_enroll(IntPtr handle, IntPtr templ);

        [DllImport("palmveinsdk5.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern int pbpvssdk5_enroll_palm(IntPtr handle, ref TemplateDataPrivate t);

        [DllImport("palmveinsdk5.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int pbpvssdk5_identify(IntPtr handle, ref TemplateDataPrivate t, ref TemplateDataPrivate templs, int templs_size, ref int index);

        [DllImport("palmveinsdk5.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern int pbpvssdk5_identify_dist(IntPtr handle, ref TemplateDataPrivate t, ref TemplateDataPrivate templs, int templs_size, ref Int32 index, ref Int32 distance);

        [DllImport("palmveinsdk5.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern int pbpvssdk5_identify_candidates(IntPtr handle, ref TemplateDataPrivate t, 
            ref TemplateDataPrivate templs, int templs_size, IntPtr candidates, int max_count, ref int count);

        [DllImport("palmveinsdk5.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern Errors pbpvssdk5_set_parameter(IntPtr handle, int id, IntPtr value);

        #endregion

        /// <summary>
        /// Returns the native status code, 0 on success, and fills templ.quality, size and data
        /// only on success. id and user_id keep whatever the caller set.
        /// </summary>
        internal static int enroll(IntPtr handle, ref BSSDK_TEMPLATE_DATA templ)
        {
            //template_size из библиотеки
            int sz = pbpvssdk5_template_size();

            // The buffer size comes from the library, not from templ, and the same sz is used for
            // the copy: a size of 1000 allocates 1000 unmanaged bytes and copies all 1000 back.
            var tempdt = new TemplateDataPrivate();
            tempdt.size = sz;
            tempdt.data = Marshal.AllocHGlobal(sz);
            // Starts as SCANNER_ERROR (5), so if the native call throws, the caller gets a
            // non-zero code instead of success.
            int res = (int)Errors.SCANNER_ERROR;
            try
            {
                res = pbpvssdk5_enroll_palm(handle, ref tempdt);
                if (res == 0)
                {
                    templ.quality = tempdt.quality;
                    templ.size = sz;
                    templ.data = new byte[sz];
                    Marshal.Copy(tempdt.data, templ.data, 0, sz);
                }
            }
            catch (Exception)
            {
                Trace.WriteLine("palm scanner 'palm catch'..."); 
            }
            finally
            {
                // Runs on every path, including failure, so the unmanaged buffer never outlives
                // the call. templ.data is a separate managed copy.
                Marshal.FreeHGlobal(tempdt.data);
            }
            return res;
        }

        /// <summary>
        /// True when the native search reports at least one candidate; the candidate indices and
        /// distances themselves are not read.
        /// </summary>
        internal static bool Identify(IntPtr handle, ref TemplateDataPrivate source, TemplateDataPrivate[] templates)
        {
            // An empty array returns false before templates[0] is touched, which would otherwise
            // throw.
            if (templates.Length == 0) return false;

            // Starts at 0, so if the native side writes no count the result is false.
            int count = default(int);
            // Room for exactly five candidates, matching the max_count of 5 passed below.
            var candidates = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(IdentifyCandidate)) * 5);
            // Passing templates[0] by ref gives the native side the address of the whole
            // contiguous array, with Length as its element count.
            pbpvssdk5_identify_candidates(handle, ref source, ref templates[0], templates.Length, candidates, 5, ref count);
            Marshal.FreeHGlobal(candidates);
            return count > 0;
        }

        /// <summary>
        /// The native setter takes a pointer, so the int is copied into four bytes of unmanaged
        /// memory, passed, and freed after the call. Example: SetParameter(h,
        /// Parameters.MATCHING_LEVEL, (int)MatchLevel.LOW) sends id 2 and a pointer to the value 3.
        /// </summary>
        internal static Errors SetParameter(IntPtr handle, Parameters parameter, int value)
        {
            var mem = Marshal.AllocHGlobal(sizeof(int));
            Marshal.Copy(new int[1] { value }, 0, mem, 1);
            Errors res = pbpvssdk5_set_parameter(handle, (int)parameter, mem);
            Marshal.FreeHGlobal(mem);
            return res;
        }
    }
}
