/*
 * Delegate types for the native camera-monitor and message exports. DllManager.loadFromDllHandler
 * turns each resolved export address into a callable field of one of these types through
 * Marshal.GetDelegateForFunctionPointer. The *_Func types are calls into native code, the
 * CamMonitor_callback_func_* types are invoked by native code, and the _DCamMonitorEvents_* types
 * are managed handlers. None has an UnmanagedFunctionPointer attribute, so each uses the platform
 * default calling convention, which is stdcall on 32-bit Windows; a native export with another
 * convention would unbalance the stack there.
 */
using System;
using System.Runtime.InteropServices;

namespace CamMonitorNativeLibrary
{
    /// <summary>
    /// The long camMonitor handle is 64 bits wide in both 32-bit and 64-bit processes. It is the
    /// value CtorEx_Func returns, passed back unchanged to the per-monitor calls.
    /// </summary>
    public delegate int IsConnected_Func(long camMonitor);

    public delegate int CamMonitor_NeedChangeCamInfo_Func(long camMonitor);

    public delegate int RemoveAllCams_Func(long camMonitor);

    /// <summary>
    /// The marshaller sizes the native buffer from the StringBuilder's capacity and copies the
    /// UTF-16 text back after the call, so size should not exceed that capacity; for example, new
    /// StringBuilder(256) goes with size 256.
    /// </summary>
    public delegate int GetCurIpSafe_Func(long camMonitor, [MarshalAs(UnmanagedType.LPWStr)]System.Text.StringBuilder res, int size);

    public delegate int GetCamProcessing_Func(long camMonitor, int camId, int property, int value);

    public delegate int SetCamProcessing_Func(long camMonitor, int camId, int property, int value);

    public delegate int SetCamSize_Func(long camMonitor, int camId, int w, int h);

    /// <summary>
    /// Same buffer rule as GetCurIpSafe_Func, with the camera id and quality passed before the
    /// buffer and the int return as the only other result.
    /// </summary>
    public delegate int GetCurrentFrameSafe_Func(long camMonitor, int camId, int quality, [MarshalAs(UnmanagedType.LPWStr)]System.Text.StringBuilder res, int size);

    public delegate int GetLayoutSafe_Func(long camMonitor, [MarshalAs(UnmanagedType.LPWStr)]System.Text.StringBuilder res, int size);

    public delegate int GetExportDirSafe_Func(long camMonitor, [MarshalAs(UnmanagedType.LPWStr)]System.Text.StringBuilder res, int size);

    /// <summary>
    /// The add and change registrations take the same OnGotCamInfo callback type; the add form
    /// returns nothing and the change form returns an int.
    /// </summary>
    public delegate void CamMonitor_RegisterOnAddCamInfo_Func(long camMonitor, CamMonitor_callback_func_OnGotCamInfo callback);

    public delegate int CamMonitor_RegisterOnChangeCamInfo_Func(long camMonitor, CamMonitor_callback_func_OnGotCamInfo callback);

    public delegate void Set_CamButtonsOptions_Func(long camMonitor, int value);

    public delegate void Set_CamMenuOptions_Func(long camMonitor, int value);

    public delegate void Set_CamMenuProcessingOptions_Func(long camMonitor, int value);

    public delegate void Set_KeysOptions_Func(long camMonitor, int value);

    public delegate void Set_MainPanelOptions_Func(long camMonitor, int value);

    public delegate void Set_OnLoad_Func(long camMonitor, IntPtr hwnd);

    public delegate void Set_OverlayMode_Func(long camMonitor, int value);

    public delegate void Set_RestoreModeTimeout_Func(long camMonitor, uint value);

    /// <summary>
    /// This is the one delegate whose first argument is a raw pointer instead of a monitor handle,
    /// so it needs no monitor instance; the text comes back through the same StringBuilder buffer
    /// rule.
    /// </summary>
    public delegate int ReadString_Func(IntPtr str, [MarshalAs(UnmanagedType.LPWStr)]System.Text.StringBuilder res, int size);
    /// <summary>
    /// Once the call returns, only native code refers to the two delegate instances passed here, as
    /// with every callback given to a Register delegate. The caller has to keep them in a field, or
    /// the garbage collector may collect them and a later native call would jump into freed thunk
    /// memory.
    /// </summary>
    public delegate int CamMonitor_SetSaveConfigCallbacks_Func(long camMonitor, CamMonitor_callback_func_SaveSettings onsave, CamMonitor_callback_func_LoadSettings onLoad);
    /// <summary>
    /// Each string is marshalled as a temporary null-terminated UTF-16 copy that lives only for the
    /// duration of the call, so native code that keeps a pointer past the call has to copy the
    /// text.
    /// </summary>
    public delegate void Connect_Func(long camMonitor, [MarshalAs(UnmanagedType.LPWStr)]string ip, [MarshalAs(UnmanagedType.LPWStr)]string login, [MarshalAs(UnmanagedType.LPWStr)]string password, [MarshalAs(UnmanagedType.LPWStr)]string archpassword, int param);

    /// <summary>
    /// Unlike the per-monitor calls, this takes no monitor handle and returns a new one. The
    /// settings pointer is passed as is together with its byte size as an unsigned 64-bit count, so
    /// the memory it addresses has to stay fixed for the whole call.
    /// </summary>
    public delegate long CtorEx_Func(long uid, IntPtr settings, ulong settingsSize);

    public delegate int Disconnect_Func(long camMonitor);

    public delegate int DoReactMonitor_Func(long camMonitor, [MarshalAs(UnmanagedType.LPWStr)]string message);

    public delegate void Dtor_Func(long camMonitor);

    /// <summary>
    /// The getters pair by name with the Set_ delegates above and are all int, except the
    /// restore-mode timeout, which is uint on both sides, so a value above int.MaxValue round-trips
    /// without a sign change.
    /// </summary>
    public delegate int Get_CamButtonsOptions_Func(long camMonitor);
    public delegate int Get_CamMenuOptions_Func(long camMonitor);
    public delegate int Get_CamMenuProcessingOptions_Func(long camMonitor);
    public delegate int Get_KeysOptions_Func(long camMonitor);
    public delegate int Get_MainPanelOptions_Func(long camMonitor);
    public delegate int Get_OverlayMode_Func(long camMonitor);
    public delegate uint Get_RestoreModeTimeout_Func(long camMonitor);
    public delegate void OnSize_Func(long camMonitor, int cx, int cy);

    /// <summary>
    /// Each Register delegate takes its own callback type even where the signatures match, as with
    /// the four mouse callbacks, so a handler of one type cannot be passed where another is
    /// expected without creating a new delegate instance.
    /// </summary>
    public delegate void RegisterDblClickHandler_Func(long camMonitor, CamMonitor_callback_func_DblClick callback);

    public delegate void RegisterMouseDownHandler_Func(long camMonitor, CamMonitor_callback_func_MouseDown callback);

    public delegate void RegisterMouseMoveHandler_Func(long camMonitor, CamMonitor_callback_func_MouseMove callback);

    public delegate void RegisterMouseUpHandler_Func(long camMonitor, CamMonitor_callback_func_MouseUp callback);

    public delegate void RegisterOnCamListChangeHandler_Func(long camMonitor, CamMonitor_callback_func_OnCamListChange callback);

    public delegate void RegisterOnCameraSetupHandler_Func(long camMonitor, CamMonitor_callback_func_OnCameraSetup callback);

    public delegate void RegisterOnConnectStateChangedHandler_Func(long camMonitor, CamMonitor_callback_func_OnConnectStateChanged callback);

    public delegate void RegisterOnLayoutSwitchedSafe_Func(long camMonitor, CamMonitor_callback_func_OnLayoutSwitched callback);

    public delegate void RegisterOnMonitorEventHandler_Func(long camMonitor, CamMonitor_callback_func_MonitorEvent callback);

    public delegate void RegisterOnMsgReceiveHandlerSafe_Func(long camMonitor, CamMonitor_callback_func_OnMsgReceive callback);

    public delegate void RegisterOnUserTimeEnterHandler_Func(long camMonitor, CamMonitor_callback_func_OnUserTimeEnter callback);

    public delegate void RegisterOnVideoFrameExHandlerSafe_Func(long camMonitor, CamMonitor_callback_func_OnVideoFrameEx callback);

    public delegate void RegisterOnVideoFrameHandler_Func(long camMonitor, CamMonitor_callback_func_OnVideoFrame callback);

    public delegate void RegisterReadyStateChangeHandler_Func(long camMonitor, CamMonitor_callback_func_ReadyStateChange callback);

    public delegate int SendRawMessage_Func(long camMonitor, [MarshalAs(UnmanagedType.LPWStr)]string message);
    public delegate int ShowCam_Func(long camMonitor, int camId, int compress, int show);

    public delegate void SetCallBackOptions_Func(long camMonitor, int camId, int options);

    public delegate void SetCamParams_Func(long camMonitor, int camId, int wish_width, int fps);
    public delegate void SetExportDir_Func(long camMonitor, [MarshalAs(UnmanagedType.LPWStr)]string path);
    public delegate void SetParam_Func(long camMonitor, [MarshalAs(UnmanagedType.LPWStr)]string paramName, [MarshalAs(UnmanagedType.LPWStr)]string paramValue);

    /// <summary>
    /// Signatures that native code calls back through. The long sender has the same width as the
    /// camMonitor handle.
    /// </summary>
    public delegate void CamMonitor_callback_func_DblClick(long sender, int button, int shift, int x, int y);
    /// <summary>
    /// Returns a 64-bit value to native code, the same width as the long msg given to SaveSettings
    /// and taken by the msg4c calls.
    /// </summary>
    public delegate long CamMonitor_callback_func_LoadSettings(long sender);
    public delegate void CamMonitor_callback_func_MonitorEvent(long sender, int eventType, int param1, int param2);
    public delegate void CamMonitor_callback_func_MouseDown(long sender, int button, int shift, int x, int y);
    public delegate void CamMonitor_callback_func_MouseMove(long sender, int button, int shift, int x, int y);
    public delegate void CamMonitor_callback_func_MouseUp(long sender, int button, int shift, int x, int y);
    public delegate void CamMonitor_callback_func_OnCamListChange(long sender, int camId, int action);
    public delegate void CamMonitor_callback_func_OnCameraSetup(long sender, int camId, IntPtr canSetup);
    public delegate void CamMonitor_callback_func_OnConnectStateChanged(long sender, int state);
    /// <summary>
    /// Apart from LoadSettings, this is the only callback that returns a value to native code.
    /// </summary>
    public delegate int CamMonitor_callback_func_OnGotCamInfo(long sender, long msg);
    public delegate void CamMonitor_callback_func_OnLayoutSwitched(long sender, IntPtr msg);
    public delegate void CamMonitor_callback_func_OnMsgReceive(long sender, IntPtr msg);
    public delegate void CamMonitor_callback_func_OnUserTimeEnter(long sender, int camId, double date);
    /// <summary>
    /// The delegate receives only the pointer and its byte count, and nothing here copies the data.
    /// A handler that needs it later copies it out itself, for example with Marshal.Copy(buffer,
    /// bytes, 0, size).
    /// </summary>
    public delegate void CamMonitor_callback_func_OnVideoFrame(long sender, int camId, double date, int fraction, IntPtr buffer, int size);
    /// <summary>
    /// The two string arguments are converted into managed strings when native code calls in, while
    /// buffer stays a raw pointer with its size.
    /// </summary>
    public delegate void CamMonitor_callback_func_OnVideoFrameEx(long sender, int camId, double date, int fraction, int milliseconds, [MarshalAs(UnmanagedType.LPWStr)]string filename, int frameNumber, int totalFrames, [MarshalAs(UnmanagedType.LPWStr)]string subtitles, IntPtr buffer, int size);
    public delegate void CamMonitor_callback_func_ReadyStateChange(long sender, int state);
    public delegate void CamMonitor_callback_func_SaveSettings(long sender, long msg);

    /// <summary>
    /// Managed-side handler types that take an object sender and an argument object instead of raw
    /// integers; the OnGotCamInfo handler returns int, like its native callback.
    /// </summary>
    public delegate void _DCamMonitorEvents_DblClickEventHandler(object sender, _DCamMonitorEvents_DblClickEvent e);
    public delegate void _DCamMonitorEvents_MouseDownEventHandler(object sender, _DCamMonitorEvents_MouseDownEvent e);
    public delegate void _DCamMonitorEvents_MouseMoveEventHandler(object sender, _DCamMonitorEvents_MouseMoveEvent e);
    public delegate void _DCamMonitorEvents_MouseUpEventHandler(object sender, _DCamMonitorEvents_MouseUpEvent e);
    public delegate void _DCamMonitorEvents_OnCamListChangeEventHandler(object sender, _DCamMonitorEvents_OnCamListChangeEvent e);
    public delegate void _DCamMonitorEvents_OnCameraSetupEventHandler(object sender, _DCamMonitorEvents_OnCameraSetupEvent e);
    public delegate void _DCamMonitorEvents_OnConnectStateChangedEventHandler(object sender, _DCamMonitorEvents_OnConnectStateChangedEvent e);
    public delegate int _DCamMonitorEvents_OnGotCamInfoEventHandler(object sender, _DCamMonitorEvents_OnGotCamInfo e);
    public delegate void _DCamMonitorEvents_OnLayoutSwitchedEventHandler(object sender, _DCamMonitorEvents_OnLayoutSwitchedEvent e);
    public delegate void _DCamMonitorEvents_OnMonitorEventEventHandler(object sender, _DCamMonitorEvents_OnMonitorEventEvent e);
    public delegate void _DCamMonitorEvents_OnMsgReceiveEventHandler(object sender, _DCamMonitorEvents_OnMsgReceiveEvent e);
    public delegate void _DCamMonitorEvents_OnMsgReceiveExEventHandler(object sender, _DCamMonitorEvents_OnMsgReceiveExEvent e);
    public delegate void _DCamMonitorEvents_OnUserTimeEnterEventHandler(object sender, _DCamMonitorEvents_OnUserTimeEnterEvent e);
    public delegate void _DCamMonitorEvents_OnVideoFrameEventHandler(object sender, _DCamMonitorEvents_OnVideoFrameEvent e);
    public delegate void _DCamMonitorEvents_OnVideoFrameExEventHandler(object sender, _DCamMonitorEvents_OnVideoFrameExEvent e);
    public delegate void _DCamMonitorEvents_ReadyStateChangeEventHandler(object sender, _DCamMonitorEvents_ReadyStateChangeEvent e);

    /// <summary>
    /// Message exports addressed by a 64-bit msg handle; Clone_Func and CoreEvent2React_Func return
    /// another handle value of the same width.
    /// </summary>
    public delegate int msg4c_AddRef_Func(long msg);
    public delegate long msg4c_Clone_Func(long msg);
    public delegate int msg4c_CopyFrom_Func(long msg, IntPtr ptr);
    public delegate long msg4c_CoreEvent2React_Func(long msg);
    /// <summary>
    /// The A variants marshal input strings as length-prefixed ANSI BSTRs and output buffers as
    /// null-terminated ANSI. The W variants use
    /// null-terminated UTF-16.
    /// </summary>
    public delegate long msg4c_CreateMessageA_Func(int objectType, [MarshalAs(UnmanagedType.AnsiBStr)]string sourceType, [MarshalAs(UnmanagedType.AnsiBStr)]string sourceId, [MarshalAs(UnmanagedType.AnsiBStr)]string action);
    public delegate long msg4c_CreateMessageW_Func(int objectType, [MarshalAs(UnmanagedType.LPWStr)]string sourceType, [MarshalAs(UnmanagedType.LPWStr)]string sourceId, [MarshalAs(UnmanagedType.LPWStr)]string action);
    public delegate int msg4c_DecRef_Func(long msg);
    /// <summary>
    /// Here stringSize is a uint rather than the int size of the monitor buffer calls. The
    /// StringBuilder capacity rule still applies, and the A form reads the result back as ANSI text
    /// in the system code page.
    /// </summary>
    public delegate int msg4c_GetAction_SafeA_Func(long msg, [MarshalAs(UnmanagedType.LPStr)]System.Text.StringBuilder retValue, uint stringSize);
    public delegate int msg4c_GetAction_SafeW_Func(long msg, [MarshalAs(UnmanagedType.LPWStr)]System.Text.StringBuilder retValue, uint stringSize);
    public delegate int msg4c_GetParam_SafeA_Func(long msg, [MarshalAs(UnmanagedType.AnsiBStr)]string param, [MarshalAs(UnmanagedType.LPStr)]System.Text.StringBuilder retValue, uint stringSize);
    public delegate int msg4c_GetParam_SafeW_Func(long msg, [MarshalAs(UnmanagedType.LPWStr)]string param, [MarshalAs(UnmanagedType.LPWStr)]System.Text.StringBuilder retValue, uint stringSize);
    public delegate int msg4c_GetSourceId_SafeA_Func(long msg, [MarshalAs(UnmanagedType.LPStr)]System.Text.StringBuilder retValue, uint stringSize);
    public delegate int msg4c_GetSourceId_SafeW_Func(long msg, [MarshalAs(UnmanagedType.LPWStr)]System.Text.StringBuilder retValue, uint stringSize);
    public delegate int msg4c_GetSourceType_SafeA_Func(long msg, [MarshalAs(UnmanagedType.LPStr)]System.Text.StringBuilder retValue, uint stringSize);
    public delegate int msg4c_GetSourceType_SafeW_Func(long msg, [MarshalAs(UnmanagedType.LPWStr)]System.Text.StringBuilder retValue, uint stringSize);
    public delegate int msg4c_GetUnsafePtr_Func(long msg, IntPtr ptr);
    public delegate int msg4c_MsgToDelimetedString_SafeA_Func(long msg, [MarshalAs(UnmanagedType.AnsiBStr)]string delimeter1, [MarshalAs(UnmanagedType.AnsiBStr)]string delimeter2, [MarshalAs(UnmanagedType.LPStr)]System.Text.StringBuilder retValue, uint stringSize);
    public delegate int msg4c_MsgToDelimetedString_SafeW_Func(long msg, [MarshalAs(UnmanagedType.LPWStr)]string delimeter1, [MarshalAs(UnmanagedType.LPWStr)]string delimeter2, [MarshalAs(UnmanagedType.LPWStr)]System.Text.StringBuilder retValue, uint stringSize);
    public delegate int msg4c_MsgToString_SafeA_Func(long msg, [MarshalAs(UnmanagedType.LPStr)]System.Text.StringBuilder retValue, uint stringSize);
    public delegate int msg4c_MsgToString_SafeW_Func(long msg, [MarshalAs(UnmanagedType.LPWStr)]System.Text.StringBuilder retValue, uint stringSize);
    public delegate int msg4c_ParamsToString_SafeA_Func(long msg, [MarshalAs(UnmanagedType.LPStr)]System.Text.StringBuilder retValue, uint stringSize);
    public delegate int msg4c_ParamsToString_SafeW_Func(long msg, [MarshalAs(UnmanagedType.LPWStr)]System.Text.StringBuilder retValue, uint stringSize);
    /// <summary>
    /// The A setters convert to ANSI in the system code page, so characters it lacks are replaced
    /// or best-fit mapped before native code sees them; the W setters pass UTF-16 unchanged.
    /// </summary>
    public delegate int msg4c_SetActionA_Func(long msg, [MarshalAs(UnmanagedType.AnsiBStr)]string value);
    public delegate int msg4c_SetActionW_Func(long msg, [MarshalAs(UnmanagedType.LPWStr)]string value);
    public delegate int msg4c_SetParamA_Func(long msg, [MarshalAs(UnmanagedType.AnsiBStr)]string param, [MarshalAs(UnmanagedType.AnsiBStr)]string value);
    public delegate int msg4c_SetParamW_Func(long msg, [MarshalAs(UnmanagedType.LPWStr)]string param, [MarshalAs(UnmanagedType.LPWStr)]string value);
    public delegate int msg4c_SetSourceIdA_Func(long msg, [MarshalAs(UnmanagedType.AnsiBStr)]string value);
    public delegate int msg4c_SetSourceIdW_Func(long msg, [MarshalAs(UnmanagedType.LPWStr)]string value);
    public delegate int msg4c_SetSourceTypeA_Func(long msg, [MarshalAs(UnmanagedType.AnsiBStr)]string value);
    public delegate int msg4c_SetSourceTypeW_Func(long msg, [MarshalAs(UnmanagedType.LPWStr)]string value);
    public delegate int msg4c_StringToMsgA_Func(long msg, [MarshalAs(UnmanagedType.AnsiBStr)]string str);
    public delegate int msg4c_StringToMsgW_Func(long msg, [MarshalAs(UnmanagedType.LPWStr)]string str);
    public delegate int msg4c_StringToParamsA_Func(long msg, [MarshalAs(UnmanagedType.AnsiBStr)]string str);
    public delegate int msg4c_StringToParamsW_Func(long msg, [MarshalAs(UnmanagedType.LPWStr)]string str);
}
