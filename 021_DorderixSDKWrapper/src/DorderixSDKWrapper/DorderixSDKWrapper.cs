/*
 * Declares stdcall P/Invoke entry points into HCNetSDK.dll. They cover three kinds of call:
 * reading and writing device configuration through caller-supplied unmanaged buffers, exchanging
 * XML configuration through two by-ref structs, and a remote-configuration session.
 * NET_DVR_StartRemoteConfig takes a callback delegate, while NET_DVR_SendRemoteConfig and
 * NET_DVR_StopRemoteConfig take an int handle. Nothing in this class allocates or frees memory, so
 * every buffer passed in belongs to the caller.
 */
using System;

namespace DorderixSDKWrapper
{
    /// <summary>
    /// Both device-config imports at the top return a raw Int32, not a marshaled bool, and take a
    /// count plus a status-list pointer beside their buffers. Every IntPtr must point to unmanaged
    /// memory the caller allocated, at least as large as the size passed with it.
    /// </summary>
    internal static class DorderixSDKWrapper
    {
        // 设备综合参数配置 查询
        [System.Runtime.InteropServices.DllImportAttribute("HCNetSDK.dll", EntryPoint = "NET_DVR_GetDeviceConfig", CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        internal static extern System.Int32 NET_DVR_GetDeviceConfig(int lUserID, uint dwCommand, uint dwCount, System.IntPtr lpInBuffer, uint dwInBufferSize, System.IntPtr lpStatusList, System.IntPtr lpOutBuffer, uint dwOutBufferSize);

        // 设备综合参数配置 设置
        [System.Runtime.InteropServices.DllImportAttribute("HCNetSDK.dll", EntryPoint = "NET_DVR_SetDeviceConfig", CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        internal static extern System.Int32 NET_DVR_SetDeviceConfig(int lUserID, uint dwCommand, uint dwCount, System.IntPtr lpInBuffer, uint dwInBufferSize, System.IntPtr lpStatusList, System.IntPtr lpInParamBuffer, uint dwInParamBufferSize);

        /// <summary>
        /// A bool return is marshaled from a 4-byte Win32 BOOL, so any nonzero native result reads
        /// as true. lpBytesReturned is by ref, so the caller's variable receives what the native
        /// side writes. lpOutBuffer must hold at least dwOutBufferSize bytes, for example from
        /// Marshal.AllocHGlobal sized with Marshal.SizeOf of the struct later read back with
        /// Marshal.PtrToStructure.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("HCNetSDK.dll", EntryPoint = "NET_DVR_GetDVRConfig", CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)] //获取设备配置信息
        internal static extern bool NET_DVR_GetDVRConfig(
            int lUserID,          // 设备用户ID
            uint dwCommand,       // 配置命令类型
            int lChannel,         // 通道号
            IntPtr lpOutBuffer,   // 输出缓冲区
            uint dwOutBufferSize, // 输出缓冲区大小
            ref uint lpBytesReturned // 返回字节数
        );
        /// <summary>
        /// Counterpart of the getter without a returned-byte count: the struct is first written
        /// into unmanaged memory, for example with Marshal.StructureToPtr, and dwInBufferSize
        /// states how many bytes of it are valid.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("HCNetSDK.dll", EntryPoint = "NET_DVR_SetDVRConfig", CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)] //设置设备配置信息
        internal static extern bool NET_DVR_SetDVRConfig(
            int lUserID,          // 设备用户ID
            uint dwCommand,       // 配置命令类型
            int lChannel,         // 通道号
            IntPtr lpInBuffer,    // 输入缓冲区
            uint dwInBufferSize   // 输入缓冲区大小
        );

        /// <summary>
        /// Both structs go by reference, so the native side gets pointers to them, and changes it
        /// makes to lpOutputParam are visible to the caller after the call.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("HCNetSDK.dll", EntryPoint = "NET_DVR_STDXMLConfig", CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        internal static extern bool NET_DVR_STDXMLConfig(
            int lUserID,
            ref NET_DVR_XML_CONFIG_INPUT lpInputParam,
            ref NET_DVR_XML_CONFIG_OUTPUT lpOutputParam);

        /// <summary>
        /// The delegate instance passed as cbStateCallback must stay reachable, for example held in
        /// a field, for as long as native code may call it. Native code receives only a function
        /// pointer, which the garbage collector does not track.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("HCNetSDK.dll", EntryPoint = "NET_DVR_StartRemoteConfig", CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        internal static extern int NET_DVR_StartRemoteConfig(
            int lUserID,
            uint dwCommand,
            IntPtr lpInBuffer,
            uint dwInBufferLen,
            fRemoteConfigCallback cbStateCallback,
            IntPtr pUserData);

        /// <summary>
        /// dwDataType is a uint-backed enum, so it crosses as a 32-bit number equal to the member's
        /// value; ACS_SEND_DATA, for instance, is 3. pSendBuf must hold at least dwBufSize bytes.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("HCNetSDK.dll", EntryPoint = "NET_DVR_SendRemoteConfig", CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        internal static extern int NET_DVR_SendRemoteConfig(
            int lHandle,
            LongCfgSendDataTypesEnum dwDataType,
            IntPtr pSendBuf,
            uint dwBufSize);

        /// <summary>
        /// Like NET_DVR_SendRemoteConfig, this returns a raw int, so callers compare the number
        /// themselves.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("HCNetSDK.dll", EntryPoint = "NET_DVR_StopRemoteConfig", CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        internal static extern int NET_DVR_StopRemoteConfig(int lHandle);

        /// <summary>
        /// Declared stdcall so the function pointer made from it matches the convention of the
        /// imports. lpBuffer is a raw native address with dwBufLen bytes described, so reading it
        /// means copying out with Marshal.Copy or Marshal.PtrToStructure.
        /// </summary>
        [System.Runtime.InteropServices.UnmanagedFunctionPointer(System.Runtime.InteropServices.CallingConvention.StdCall)]
        internal delegate void fRemoteConfigCallback(
            NetSDKCallbackTypesEnum dwType,
            IntPtr lpBuffer,
            uint dwBufLen,
            IntPtr pUserData);
    }
}
