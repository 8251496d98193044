/*
 * Wraps a native biometric and contactless-card library through P/Invoke and exposes three
 * operations: fingerprint enrollment that returns a text-encoded template, a listing of attached
 * readers, and reading a card serial number. Each of Enroll, GetDevices and ReadSerial opens its
 * own native session with init, passes that session handle to every later call, and releases it
 * with terminate before returning, so no handle is shared between calls. Enroll also opens a
 * device and builds nested unmanaged structures for an optional earlier template, freeing them
 * only after the native call. The remaining imports and structures mirror the native API's layout,
 * and only some are used here.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace BioSDK
{
    static class Wrapper
    {
        /// <summary>
        /// The path is relative, so finding the library depends on how the runtime resolves it at
        /// load time. The DLL is loaded on the first call to any import, so a missing file shows up
        /// then as a DllNotFoundException; GetDevices and ReadSerial catch it, and Enroll lets it
        /// propagate.
        /// </summary>
        const string DLL_PATH = @"JalrofenACS\UCBioBSP.dll";

        /// <summary>
        /// Every import returns the native status as Errors, where NONE (0) means success. init
        /// writes the session handle that all later calls in one operation must receive.
        /// </summary>
        [DllImport(DLL_PATH, EntryPoint = "UCBioAPI_Init", CallingConvention = CallingConvention.StdCall)]
        static extern Errors init(out UInt32 phHandle);

        [DllImport(DLL_PATH, EntryPoint = "UCBioAPI_Terminate", CallingConvention = CallingConvention.StdCall)]
        static extern Errors terminate(UInt32 hHandle);

        /// <summary>
        /// Enroll passes 0 as nStructureType and also sets the struct's StructureType to 0, so the
        /// two stay in step.
        /// </summary>
        [DllImport(DLL_PATH, EntryPoint = "UCBioAPI_SetInitInfo", CallingConvention = CallingConvention.StdCall)]
        static extern Errors setInitInfo(UInt32 hHandle, byte nStructureType, [MarshalAs(UnmanagedType.Struct)] ref INIT_INFO_0 pInitInfo);

        [DllImport(DLL_PATH, EntryPoint = "UCBioAPI_OpenDevice", CallingConvention = CallingConvention.StdCall)]
        static extern Errors openDevice(UInt32 hHandle, DEVICE_ID nDeviceID);

        [DllImport(DLL_PATH, EntryPoint = "UCBioAPI_CloseDevice", CallingConvention = CallingConvention.StdCall)]
        static extern Errors closeDevice(UInt32 hHandle, DEVICE_ID nDeviceID);

        /// <summary>
        /// The info buffer is a raw pointer, so the caller must allocate memory large enough for
        /// the structure selected by nStructureType, such as DeviceInfo0 or DeviceInfo1.
        /// </summary>
        [DllImport(DLL_PATH, EntryPoint = "UCBioAPI_GetDeviceInfo", CallingConvention = CallingConvention.StdCall)]
        static extern Errors getDeviceInfo(UInt32 hHandle, DEVICE_ID nDeviceID, byte nStructureType, IntPtr pDeviceInfo);

        /// <summary>
        /// On success the count and two pointers to native arrays are written; GetDevices reads
        /// ppDeviceInfoEx as consecutive DEVICE_INFO_EX records, one per device.
        /// </summary>
        [DllImport(DLL_PATH, EntryPoint = "UCBioAPI_EnumerateDeviceEx", CallingConvention = CallingConvention.StdCall)]
        static extern Errors enumerateDeviceEx(UInt32 hHandle, out uint pNumDevice, out IntPtr ppDeviceID, out IntPtr ppDeviceInfoEx, uint dwReserved, IntPtr pReserved);

        /// <summary>
        /// piStoredFIR may be IntPtr.Zero, which is what Enroll passes when no earlier template
        /// exists; the enrolled template comes back as a numeric handle through phEnrolledFIR.
        /// </summary>
        [DllImport(DLL_PATH, EntryPoint = "UCBioAPI_Enroll", CallingConvention = CallingConvention.StdCall)]
        static extern Errors enroll(uint hHandle, IntPtr piStoredFIR, ref uint phEnrolledFIR, IntPtr pPayload, int nTimeout, IntPtr phAuditData, IntPtr pWindowOption);

        /// <summary>
        /// The caller supplies a buffer that receives a FIR_TEXTENCODE; bIsWide 0 asks for narrow
        /// text, which Enroll reads back with PtrToStringAnsi.
        /// </summary>
        [DllImport(DLL_PATH, EntryPoint = "UCBioAPI_GetTextFIRFromHandle", CallingConvention = CallingConvention.StdCall)]
        static extern Errors getTextFIRFromHandle(uint hFIR, IntPtr pTextFIR, int bIsWide);

        [DllImport(DLL_PATH, EntryPoint = "UCBioAPI_FreeFIRHandle", CallingConvention = CallingConvention.StdCall)]
        static extern Errors freeFIRHandle(UInt32 hFIR);

        [DllImport(DLL_PATH, EntryPoint = "UCBioAPI_FreeTextFIR", CallingConvention = CallingConvention.StdCall)]
        static extern Errors freeTextFIR(IntPtr pTextFIR);

        [DllImport(DLL_PATH, EntryPoint = "UCBioAPI_SC_RFPowerOn", CallingConvention = CallingConvention.StdCall)]
        static extern Errors rfPowerOn(UInt32 hHandle, Toggle wLed);

        [DllImport(DLL_PATH, EntryPoint = "UCBioAPI_SC_RFPowerOff", CallingConvention = CallingConvention.StdCall)]
        static extern Errors rfPowerOff(UInt32 hHandle, Toggle wLed);

        /// <summary>
        /// Calls with a ref length use it both ways: it goes in as the capacity of the result
        /// buffer and comes back as the byte count written, which ReadSerial relies on when
        /// copying.
        /// </summary>
        [DllImport(DLL_PATH, EntryPoint = "UCBioAPI_SC_RFFunction", CallingConvention = CallingConvention.StdCall)]
        static extern Errors rfFunction(UInt32 hHandle, IntPtr pCmdBuff, UInt16 nCmdLen, IntPtr pResultBuff, ref UInt16 nResultLen, Toggle wLed);

        [DllImport(DLL_PATH, EntryPoint = "UCBioAPI_SC_ReadSerial", CallingConvention = CallingConvention.StdCall)]
        static extern Errors readSerial(UInt32 hHandle, IntPtr pResultBuff, ref UInt16 nResultLen, Toggle wLed);

        [DllImport(DLL_PATH, EntryPoint = "UCBioAPI_SC_ReadBlock", CallingConvention = CallingConvention.StdCall)]
        static extern Errors readBlock(UInt32 hHandle, byte AuthMode, byte SectorNum, byte BlockNum, IntPtr KeyValue, IntPtr pResultBuff, ref UInt16 nResultLen, Toggle wLed);

        [DllImport(DLL_PATH, EntryPoint = "UCBioAPI_SC_WriteBlock", CallingConvention = CallingConvention.StdCall)]
        static extern Errors writeBlock(UInt32 hHandle, byte AuthMode, byte SectorNum, byte BlockNum, IntPtr KeyValue, IntPtr pData, Toggle wLed);

        [DllImport(DLL_PATH, EntryPoint = "UCBioAPI_SC_ReadSector", CallingConvention = CallingConvention.StdCall)]
        static extern Errors readSector(UInt32 hHandle, byte AuthMode, byte SectorNum, IntPtr KeyValue, IntPtr pResultBuff, ref UInt16 nResultLen, Toggle wLed);

        [DllImport(DLL_PATH, EntryPoint = "UCBioAPI_SC_WriteSector", CallingConvention = CallingConvention.StdCall)]
        static extern Errors writeSector(UInt32 hHandle, byte AuthMode, byte SectorNum, IntPtr KeyValue, IntPtr pData, Toggle wLed);

        [DllImport(DLL_PATH, EntryPoint = "UCBioAPI_SC_ReadSectorFieldContent", CallingConvention = CallingConvention.StdCall)]
        static extern Errors readSectorFieldContent(UInt32 hHandle, byte AuthMode, byte StartSectorNum, byte EndSectorNum, IntPtr KeyValue, IntPtr pResultBuff, ref UInt16 nResultLen, Toggle wLed);

        [DllImport(DLL_PATH, EntryPoint = "UCBioAPI_SC_WriteSectorFieldContent", CallingConvention = CallingConvention.StdCall)]
        static extern Errors writeSectorFieldContent(UInt32 hHandle, byte AuthMode, byte StartSectorNum, byte EndSectorNum, IntPtr KeyValue, IntPtr pData, Toggle wLed);

        [DllImport(DLL_PATH, EntryPoint = "UCBioAPI_SC_PreValue", CallingConvention = CallingConvention.StdCall)]
        static extern Errors preValue(UInt32 hHandle, byte AuthMode, byte SectorNum, byte BlockNum, IntPtr KeyValue, IntPtr pData, Toggle wLed);

        [DllImport(DLL_PATH, EntryPoint = "UCBioAPI_SC_ReadValue", CallingConvention = CallingConvention.StdCall)]
        static extern Errors readValue(UInt32 hHandle, byte AuthMode, byte SectorNum, byte BlockNum, IntPtr KeyValue, IntPtr pResultBuff, ref UInt16 nResultLen, Toggle wLed);

        [DllImport(DLL_PATH, EntryPoint = "UCBioAPI_SC_IncrementValue", CallingConvention = CallingConvention.StdCall)]
        static extern Errors incrementValue(UInt32 hHandle, byte AuthMode, byte SectorNum, byte BlockNum, IntPtr KeyValue, IntPtr pData, Toggle wLed);

        [DllImport(DLL_PATH, EntryPoint = "UCBioAPI_SC_DecrementValue", CallingConvention = CallingConvention.StdCall)]
        static extern Errors decrementValue(UInt32 hHandle, byte AuthMode, byte SectorNum, byte BlockNum, IntPtr KeyValue, IntPtr pData, Toggle wLed);

        [DllImport(DLL_PATH, EntryPoint = "UCBioAPI_SC_WriteSectorTrailer", CallingConvention = CallingConvention.StdCall)]
        static extern Errors writeSectorTrailer(UInt32 hHandle, byte AuthMode, byte SectorNum, IntPtr KeyValue, IntPtr NewAccessBit, IntPtr NewKeyA, IntPtr NewKeyB, Toggle wLed);

        [DllImport(DLL_PATH, EntryPoint = "UCBioAPI_SC_ReqA", CallingConvention = CallingConvention.StdCall)]
        static extern Errors reqA(UInt32 hHandle, IntPtr pResultBuff, ref UInt16 nResultLen, Toggle wLed);

        [DllImport(DLL_PATH, EntryPoint = "UCBioAPI_SC_WupA", CallingConvention = CallingConvention.StdCall)]
        static extern Errors wupA(UInt32 hHandle, IntPtr pResultBuff, ref UInt16 nResultLen, Toggle wLed);

        [DllImport(DLL_PATH, EntryPoint = "UCBioAPI_SC_Select", CallingConvention = CallingConvention.StdCall)]
        static extern Errors select(UInt32 hHandle, IntPtr pResultBuff, ref UInt16 nResultLen, Toggle wLed);

        [DllImport(DLL_PATH, EntryPoint = "UCBioAPI_SC_HaltA", CallingConvention = CallingConvention.StdCall)]
        static extern Errors haltA(UInt32 hHandle, Toggle wLed);

        [DllImport(DLL_PATH, EntryPoint = "UCBioAPI_SC_Rats", CallingConvention = CallingConvention.StdCall)]
        static extern Errors rats(UInt32 hHandle, byte fsdi, byte cid, IntPtr pResultBuff, ref UInt16 nResultLen, Toggle wLed);

        [DllImport(DLL_PATH, EntryPoint = "UCBioAPI_SC_PpsRequest", CallingConvention = CallingConvention.StdCall)]
        static extern Errors ppsRequest(UInt32 hHandle, byte cid, byte pps0, byte pps1, IntPtr pResultBuff, ref UInt16 nResultLen, Toggle wLed);

        [DllImport(DLL_PATH, EntryPoint = "UCBioAPI_SC_BlockFormat", CallingConvention = CallingConvention.StdCall)]
        static extern Errors blockFormat(UInt32 hHandle, byte pcb, byte CidOrNad, IntPtr inf, byte infLen, IntPtr pResultBuff, ref ushort nResultLen, Toggle wLed);

        [DllImport(DLL_PATH, EntryPoint = "UCBioAPI_SC_Deselect", CallingConvention = CallingConvention.StdCall)]
        static extern Errors deselect(UInt32 hHandle, byte CidOrNad, IntPtr pResultBuff, ref ushort nResultLen, Toggle wLed);

        [DllImport(DLL_PATH, EntryPoint = "UCBioAPI_SC_TypeA_ActiveState", CallingConvention = CallingConvention.StdCall)]
        static extern Errors typeA_ActiveState(UInt32 hHandle, IntPtr pResultBuff, ref UInt16 nResultLen, Toggle wLed);

        internal static readonly byte SC_USE_KEY_A = 0x60; /* Use Key A */
        internal static readonly byte SC_USE_KEY_B = 0x61; /* Use Key B */

        #region Structures
        /// <summary>
        /// The delegate field is marshaled as a native function pointer; if these structs are ever
        /// filled in, the delegate must be kept referenced from managed code for as long as native
        /// code may call it, because the pointer alone does not keep it alive.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct CALLBACK_INFO_0
        {
            internal uint CallBackType;
            internal WINDOW_CALLBACK_0 CallBackFunction;
            internal IntPtr UserCallBackParam;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct CALLBACK_INFO_1
        {
            internal uint CallBackType;
            internal WINDOW_CALLBACK_1 CallBackFunction;
            internal IntPtr UserCallBackParam;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct DeviceInfo0
        {
            internal uint StructureType;
            internal uint ImageWidth;
            internal uint ImageHeight;
            internal uint Brightness;
            internal uint Contrast;
            internal uint Gain;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct DeviceInfo1
        {
            internal uint StructureType;
            internal uint MajorVer;
            internal uint MinorVer;
            internal uint Reserved1;
            internal uint Reserved2;
            internal uint Reserved3;
            internal uint Reserved4;
        }

        /// <summary>
        /// With CharSet.Unicode each ByValTStr field is an inline array of UTF-16 characters of the
        /// stated length, so Marshal.SizeOf of this struct must equal the native record size;
        /// GetDevices uses that size as its stride between records.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct DEVICE_INFO_EX
        {
            internal DEVICE_ID NameID;
            internal UInt16 Instance;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
            internal string Name;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
            internal string Description;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
            internal string Dll;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
            internal string Sys;
            internal uint Brightness;
            internal uint Contrast;
            internal uint Gain;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
            internal UInt32[] Reserved;
        }

        /// <summary>
        /// Sequential layout puts padding after the int when the pointer is 8 bytes wide, keeping
        /// TextFIR aligned the same way as the native structure.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct FIR_TEXTENCODE
        {
            internal int IsWideChar;
            internal IntPtr TextFIR;
        }

        /// <summary>
        /// Stored as ushort to match the native width. Enroll opens and closes the device with AUTO
        /// (0xFF), while GetDevices reports the concrete ids read from native records.
        /// </summary>
        internal enum DEVICE_ID : ushort
        {
            FOH01 = 0x0001,
            FOM01 = 0x0002,
            FOH03 = 0x0003,
            HAM500 = 0x0004,
            FOH01A = 0x0005,
            FOM01A = 0x0006,
            FPR02 = 0x0007,
            FSH01RF = 0x0008,
            FOH01RF = 0x0009,
            FR100 = 0x000A,
            FPR02LFD = 0x000B,
            FOH01RFL = 0x000C,
            FSH01SC = 0x000D,
            FPR02V30_W = 0x000E,
            FOH02SC = 0x0012,
            FOH02RF = 0x0013,
            FOH02SB = 0x0014,
            FPR02V30 = 0x0015,
            FOH02 = 0x0016,
            FOH02_W = 0x0017,
            FOH02SC_W = 0x0018,
            FOH02RF_W = 0x0019,
            FOH02SB_W = 0x001A,
            FOH02C = 0x001B,
            FAS02NL = 0x001C,
            FAS02NLC = 0x001D,
            FOH02CSC = 0x001E,
            FOH02CRF = 0x001F,
            FSCAND = 0x0020,
            FOH04 = 0x0029,
            CS2000 = 0x002A,
            CFS01 = 0x002B,
            UHF01 = 0x002C,
            FOH02CSF = 0x002D,
            BIOSEAL_V = 0x002E,
            ENBIOSCAN_F2 = 0x002F,
            VSCAN_FB = 0x0037,
            FPH_10001 = 0x00C8,
            AUTO = 0x00FF
        }

        /// <summary>
        /// Values are grouped by their high byte: 0x1xx initialization, 0x2xx device, 0x3xx user
        /// and capture, 0x4xx search, 0x5xx optional data, 0x6xx card calls. GetDevices and
        /// ReadSerial also return FUNCTION_FAIL and SC_FUNCTION_FAILED themselves for managed
        /// exceptions, so these codes do not always come from native code.
        /// </summary>
        internal enum Errors : uint
        {
            NONE = 0,
            INVALID_HANDLE = 1,
            INVALID_POINTER = 2,
            INVALID_TYPE = 3,
            FUNCTION_FAIL = 4,
            STRUCTTYPE_NOT_MATCHED = 5,
            ALREADY_PROCESSED = 6,
            EXTRACTION_OPEN_FAIL = 7,
            VERIFICATION_OPEN_FAIL = 8,
            DATA_PROCESS_FAIL = 9,
            MUST_BE_PROCESSED_DATA = 10,
            INTERNAL_CHECKSUM_FAIL = 11,
            ENCRYPTED_DATA_ERROR = 12,
            UNKNOWN_FORMAT = 13,
            UNKNOWN_VERSION = 14,
            VALIDITY_FAIL = 15,
            INVALID_TEMPLATESIZE = 16,
            INVALID_TEMPLATE = 17,
            EXPIRED_VERSION = 18,
            INVALID_SAMPLESPERFINGER = 19,
            UNKNOWN_INPUTFORMAT = 20,
            INVALID_PARAMETER = 21,
            FUNCTION_NOT_SUPPORTED = 22,

            INIT_MAXFINGERSFORENROLL = 0x101,
            INIT_NECESSARYENROLLNUM = 0x102,
            INIT_SAMPLESPERFINGER = 0x103,
            INIT_SECULEVELFORENROLL = 0x104,
            INIT_SECULEVELFORVERIFY = 0x105,
            INIT_SECULEVELFORIDENTIFY = 0x106,
            INIT_RESERVED1 = 0x107,
            INIT_RESERVED2 = 0x108,

            DEVICE_OPEN_FAIL = 0x201,
            INVALID_DEVICE_ID = 0x202,
            WRONG_DEVICE_ID = 0x203,
            DEVICE_ALREADY_OPENED = 0x204,
            DEVICE_NOT_OPENED = 0x205,
            DEVICE_BRIGHTNESS = 0x206,
            DEVICE_CONTRAST = 0x207,
            DEVICE_GAIN = 0x208,

            USER_CANCEL = 0x301,
            USER_BACK = 0x302,
            CAPTURE_TIMEOUT = 0x303,
            CAPTURE_FAKE_SUSPICIOUS = 0x304,
            ENROLL_EVENT_PLACE = 0x305,
            ENROLL_EVENT_HOLD = 0x306,
            ENROLL_EVENT_REMOVE = 0x307,
            ENROLL_EVENT_PLACE_AGAIN = 0x308,
            ENROLL_EVENT_PROCESS = 0x309,
            ENROLL_EVENT_MATCH_FAILED = 0x30A,

            FASTSEARCH_INIT_FAIL = 0x401,
            FASTSEARCH_SAVE_DB = 0x402,
            FASTSEARCH_LOAD_DB = 0x403,
            FASTSEARCH_UNKNOWN_VER = 0x404,
            FASTSEARCH_IDENTIFY_FAIL = 0x405,
            FASTSEARCH_DUPLICATED_ID = 0x406,
            FASTSEARCH_IDENTIFY_STOP = 0x407,
            FASTSEARCH_NOUSER_EXIST = 0x408,

            OPTIONAL_UUID_FAIL = 0x501,
            OPTIONAL_PIN1_FAIL = 0x502,
            OPTIONAL_PIN2_FAIL = 0x503,
            OPTIONAL_SITEID_FAIL = 0x504,
            OPTIONAL_EXPIRE_DATE_FAIL = 0x505,

            SC_FUNCTION_FAILED = 0x601,
            SC_NOT_SUPPORTED_DEVICE = 0x602,
            SC_NOT_SUPPORTED_FIRMWARE = 0x603
        }

        /// <summary>
        /// Field order and widths must match the native structure; the enum fields are uint-backed,
        /// so each stays 4 bytes like the plain uint fields around it.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct INIT_INFO_0
        {
            internal uint StructureType;
            internal uint MaxFingersForEnroll;
            internal uint NecessaryEnrollNum;
            internal uint SamplesPerFinger;
            internal uint DefaultTimeout;
            internal SECURITY_LEVEL SecurityLevelForEnroll;
            internal SECURITY_LEVEL SecurityLevelForVerify;
            internal SECURITY_LEVEL SecurityLevelForIdentify;
            internal TEMPLATE_FORMAT TemplateFormat;
            internal uint LiveDetectLevel;
            internal uint Reserved1;
            internal uint Reserved2;
        }

        /// <summary>
        /// Form is a single byte followed by a pointer, so sequential layout pads it to the
        /// pointer's alignment (offset 4 on 32-bit, 8 on 64-bit). In Enroll, TextFIR points at a
        /// FIR_TEXTENCODE block, not directly at the text.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct INPUT_FIR
        {
            internal INPUT_FIR_FORM Form;
            internal IntPtr TextFIR;
        }

        enum INPUT_FIR_FORM : byte
        {
            HANDLE = 0x02,
            FULLFIR = 0x03,
            TEXTENCODE = 0x04
        }

        enum SECURITY_LEVEL : uint
        {
            LOWEST = 1,
            LOWER = 2,
            LOW = 3,
            BELOW_NORMAL = 4,
            NORMAL = 5,
            ABOVE_NORMAL = 6,
            HIGH = 7,
            HIGHER = 8,
            HIGHEST = 9
        }

        enum TEMPLATE_FORMAT : uint
        {
            UNION400 = 0,
            ISO500 = 1,
            ISO600 = 2
        }

        /// <summary>
        /// ushort-backed so it matches the native flag width; No is 0 and Yes is 1, and ReadSerial
        /// passes Yes.
        /// </summary>
        enum Toggle : ushort
        {
            No,
            Yes
        }

        enum WindowStyles : uint
        {
            POPUP = 0x00000000,
            INVISIBLE = 0x00000001,
            NO_FPIMG = 0x00010000,
            NO_WELCOME = 0x00020000,
            NO_TOPMOST = 0x00040000
        }

        /// <summary>
        /// Both callback delegates use StdCall to match the native caller; a mismatch would corrupt
        /// the stack when native code invokes them.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        delegate uint WINDOW_CALLBACK_0([MarshalAs(UnmanagedType.Struct)] ref WINDOW_CALLBACK_PARAM_0 pParams, IntPtr pUser);

        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        delegate uint WINDOW_CALLBACK_1([MarshalAs(UnmanagedType.Struct)] ref WINDOW_CALLBACK_PARAM_1 pParams, IntPtr pUser);

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct WINDOW_CALLBACK_PARAM_0
        {
            internal uint dwQuality;
            internal IntPtr lpImageBuf;
            internal uint dwDeviceError;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
            internal UInt32[] dwReserved;
            internal IntPtr lpReserved;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct WINDOW_CALLBACK_PARAM_1
        {
            internal uint dwResult;
            internal uint dwStartTime;
            internal uint dwCapTime;
            internal uint dwEndTime;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
            internal UInt32[] dwReserved;
            internal IntPtr lpReserved;
        }

        /// <summary>
        /// Embeds the two callback structs by value, so their layout becomes part of this one;
        /// Enroll passes IntPtr.Zero instead of filling it.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct WINDOW_OPTION
        {
            internal uint Length;
            internal WindowStyles WindowStyle;
            internal uint ParentWnd;
            internal uint FingerWnd;
            internal CALLBACK_INFO_0 CaptureCallBackInfo;
            internal CALLBACK_INFO_1 FinishCallBackInfo;
            internal IntPtr CaptionMsg;
            internal IntPtr CancelMsg;
            internal IntPtr Option2;
        }

        /// <summary>
        /// Any arrays assigned here must be allocated at the declared lengths (3, 3, 11 and 4) so
        /// that the marshaled block matches the native layout.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct WINDOW_OPTION_2
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
            internal byte[] FPForeColor;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
            internal byte[] FPBackColor;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 11)]
            internal byte[] DisableFingerForEnroll;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
            internal UInt32[] Reserved1;
            internal IntPtr Reserved2;
        }
        #endregion

        /// <summary>
        /// Runs one enrollment in its own session: init, setInitInfo, openDevice, then enroll,
        /// optionally seeded with an earlier text template in existed. Returns false with error set
        /// when any of those four steps fails, after undoing what was opened. Otherwise it converts
        /// the enrolled handle to narrow text in modified and returns true.
        /// </summary>
        internal static bool Enroll(string existed, out Errors error, out string modified)
        {
            modified = null;
            INIT_INFO_0 initInfo0;
            UInt32 phhandle, phfir;
            // init is first and nothing has been acquired yet, so a failure here returns without
            // any cleanup.
            error = init(out phhandle);
            if ((UInt32)error != (UInt32)Errors.NONE)
                return false;
            // StructureType 0 pairs with the 0 passed to setInitInfo below; the other numbers are
            // fixed settings sent to the library as they stand.
            initInfo0 = new INIT_INFO_0()
            {
                StructureType = 0,
                MaxFingersForEnroll = 10,
                NecessaryEnrollNum = 0,
                SamplesPerFinger = 2,
                DefaultTimeout = 10000,
                SecurityLevelForEnroll = SECURITY_LEVEL.HIGH,
                SecurityLevelForVerify = SECURITY_LEVEL.NORMAL,
                SecurityLevelForIdentify = SECURITY_LEVEL.ABOVE_NORMAL,
                TemplateFormat = TEMPLATE_FORMAT.UNION400
            };
            error = setInitInfo(phhandle, 0, ref initInfo0);
            // pinput stays IntPtr.Zero when existed is null or whitespace, which enroll receives
            // as "no stored template".
            IntPtr pinput = IntPtr.Zero;
            // Collects every unmanaged block allocated for the input so that both exit paths after
            // enroll can release them in one pass.
            var toFreeList = new List<IntPtr>();
            if ((UInt32)error != (UInt32)Errors.NONE)
            {
                // From here on init has succeeded, so every failure path must call terminate to
                // release the session handle.
                terminate(phhandle);
                return false;
            }
            error = openDevice(phhandle, DEVICE_ID.AUTO);
            if ((UInt32)error != (UInt32)Errors.NONE)
            {
                terminate(phhandle);
                return false;
            }


            // Builds a three-level chain: pinput points to INPUT_FIR {Form = TEXTENCODE, TextFIR},
            // whose TextFIR points to FIR_TEXTENCODE {IsWideChar = 0, TextFIR}, whose TextFIR
            // points to the ANSI copy of existed. All three blocks must outlive the enroll call,
            // so they are freed only afterwards.
            if (!String.IsNullOrWhiteSpace(existed))
            {
                // IsWideChar 0 matches StringToHGlobalAnsi, which writes the string as narrow
                // characters.
                FIR_TEXTENCODE firText = new FIR_TEXTENCODE()
                {
                    IsWideChar = 0, // 1 for wide char
                    TextFIR = Marshal.StringToHGlobalAnsi(existed),
                };
                toFreeList.Add(firText.TextFIR);
                INPUT_FIR input = new INPUT_FIR()
                {
                    Form = INPUT_FIR_FORM.TEXTENCODE,
                    TextFIR = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(FIR_TEXTENCODE))),
                };
                toFreeList.Add(input.TextFIR);
                // fDeleteOld is false because the block was just allocated and holds no earlier
                // structure whose contents could be freed.
                Marshal.StructureToPtr(firText, input.TextFIR, false);
                pinput = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(INPUT_FIR)));
                toFreeList.Add(pinput);
                Marshal.StructureToPtr(input, pinput, false);
            }

            // Passed by ref, so it needs a value; 0 is what remains when enroll fails before
            // writing a handle.
            phfir = 0;
            // Timeout -1, and null payload, audit data and window option, are passed to the native
            // call unchanged.
            error = enroll(phhandle, pinput, ref phfir, IntPtr.Zero, -1, IntPtr.Zero, IntPtr.Zero);
            // On failure error keeps the enroll status, for example USER_CANCEL or
            // CAPTURE_TIMEOUT; the input blocks are freed and the device is closed before the
            // session is terminated.
            if ((uint)error != (uint)Errors.NONE)
            {
                toFreeList.ForEach(p => Marshal.FreeHGlobal(p));
                closeDevice(phhandle, DEVICE_ID.AUTO);
                terminate(phhandle);
                return false;
            }

            IntPtr ptextFir;

            // Receives the FIR_TEXTENCODE that getTextFIRFromHandle fills in; it is sized from the
            // managed struct, so the two layouts must agree.
            ptextFir = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(FIR_TEXTENCODE)));
            error = getTextFIRFromHandle(phfir, ptextFir, 0); // ANSI
            if (error == Errors.NONE)
            {
                // The text is copied into a managed string here, before freeTextFIR below releases
                // the native text.
                FIR_TEXTENCODE textFir = (FIR_TEXTENCODE)Marshal.PtrToStructure(ptextFir, typeof(FIR_TEXTENCODE));
                modified = Marshal.PtrToStringAnsi(textFir.TextFIR);
            }
            // closeDevice runs before terminate because it still needs the session handle.
            closeDevice(phhandle, DEVICE_ID.AUTO);
            freeFIRHandle(phfir);
            // freeTextFIR runs only when the conversion succeeded, since only then does the buffer
            // hold native-filled content.
            if (error == Errors.NONE)
                freeTextFIR(ptextFir);
            terminate(phhandle);
            toFreeList.ForEach(p => Marshal.FreeHGlobal(p));
            // Returns true once enroll has succeeded, even when the text conversion failed; in
            // that case modified stays null and error holds the conversion status, so callers that
            // need the text must check modified or error.
            return true;
        }

        /// <summary>
        /// Lists attached readers as (device id, name) pairs. readers is assigned first, so it is
        /// never null: it is empty on early failure or when no device is found, and can be partly
        /// filled if an exception interrupts the loop.
        /// </summary>
        internal static Errors GetDevices(out List<Tuple<DEVICE_ID, string>> readers)
        {
            readers = new List<Tuple<DEVICE_ID, string>>();
            // 0 marks "no session", so the finally block calls terminate only when init has
            // produced a non-zero handle.
            uint handle = 0;
            try
            {
                Errors error;
                uint num_device;
                IntPtr pdeviceID;
                IntPtr ppdeviceInfoEx;

                error = init(out handle);
                // Early returns still pass through the finally block.
                if (error != Errors.NONE)
                    return error;

                error = enumerateDeviceEx(handle, out num_device, out pdeviceID, out ppdeviceInfoEx, 0, IntPtr.Zero);
                if (error != Errors.NONE)
                    return error;

                // Reads one record per device, advancing by Marshal.SizeOf(DEVICE_INFO_EX); with
                // two devices, records are read at the base pointer and at base plus that size.
                for (int n = 0; n < num_device; n++)
                {
                    DEVICE_INFO_EX infoDev = (DEVICE_INFO_EX)Marshal.PtrToStructure(ppdeviceInfoEx, typeof(DEVICE_INFO_EX));
                    readers.Add(Tuple.Create(infoDev.NameID, infoDev.Name));
                    ppdeviceInfoEx = IntPtr.Add(ppdeviceInfoEx, Marshal.SizeOf(typeof(DEVICE_INFO_EX)));
                }
                return Errors.NONE;
            }
            catch (Exception e)
            { 
                Trace.WriteLine("jalrofen ext: exc " + e.Message);
                return Errors.FUNCTION_FAIL;
            }
            finally
            {
                if (handle != 0)
                    terminate(handle);
            }
        }
        
        /// <summary>
        /// Opens the given device in a fresh session and reads a card serial. Item1 is the status
        /// and Item2 holds the bytes only when readSerial succeeded; otherwise Item2 is null.
        /// </summary>
        internal static Tuple<Errors,byte[]> ReadSerial(DEVICE_ID deviceId)
        {
            uint handle = 0;
            byte[] serial = null;
            try
            {
                Errors error = init(out handle);
                if (error != Errors.NONE)
                    return Tuple.Create(error, serial);

                error = openDevice(handle, deviceId);
                if (error != Errors.NONE)
                    return Tuple.Create(error, serial);

                // An 8-byte unmanaged buffer; nlen goes in as that capacity and comes back as the
                // number of bytes written.
                var pbuf = Marshal.AllocHGlobal(8);
                ushort nlen = 8;

                error = readSerial(handle, pbuf, ref nlen, Toggle.Yes);
                string card = string.Empty;
                if (error == Errors.NONE)
                {
                    // The array is sized from the returned nlen, so a reported length of 4 gives a
                    // 4-byte serial.
                    serial = new byte[nlen];
                    Marshal.Copy(pbuf, serial, 0, nlen);
                }
                // The buffer is freed whether readSerial succeeded or not, and after the copy, so
                // the array never reads released memory.
                Marshal.FreeHGlobal(pbuf);
                return Tuple.Create(error, serial);
            }
            catch (Exception e)
            {
                Trace.WriteLine("jalrofen ext: exc " + e.Message);
                // Exceptions map to SC_FUNCTION_FAILED here, unlike GetDevices, which uses
                // FUNCTION_FAIL.
                return Tuple.Create(Errors.SC_FUNCTION_FAILED, serial);
            }
            finally
            {
                // Runs after every return above, including the early ones, so each successful init
                // is matched by one terminate.
                if (handle != 0)
                    terminate(handle);
            }
        }
    }
}
