/*
 * Contracts over the native exports. INativeCamMonitor has one Call_* method per monitor export,
 * mirroring the delegate signatures, and INativeMsg wraps a 64-bit message handle behind string
 * properties and parameter accessors. Call_CamMonitor_ctorEx returns the long handle that the
 * per-monitor methods take. Call_CamMonitor_MessageFromRawHandle turns a raw message handle into
 * an INativeMsg.
 */
using System;
using System.Drawing;
using System.Text;

namespace CamMonitorNativeLibrary
{
    public interface INativeMsg: IDisposable
    {
        /// <summary>
        /// The raw handle, the same 64-bit value that the msg4c delegates take as msg.
        /// </summary>
        long Handle { get;}
        string SourceType { get; set; }
        string SourceId { get; set; }
        string Action { get; set; }
        string GetParam(string param);
        void SetParam(string param, string value);
        void FromString(string msg);
    }

    public interface INativeCamMonitor
    {        
        long LoadedVersion { get; }

        bool IsDesignerMode { get; }

        /// <summary>
        /// The result is nullable, so callers handle null as well as a color.
        /// </summary>
        Color? ChangeColor(Color currentColor);

        string GetVersionInfo();
        void Call_CamMonitor_InitLibrary();
        /// <summary>
        /// Takes a settings object instead of the raw pointer and size that CtorEx_Func needs; the
        /// returned handle is the camMonitor argument of the methods below.
        /// </summary>
        long Call_CamMonitor_ctorEx(NativeCamMonitorSettings settings);
        void Call_CamMonitor_dtor(long camMonitor);
        /// <summary>
        /// The window handle is an IntPtr, so its width follows the process bitness, unlike the
        /// fixed 64-bit monitor handle.
        /// </summary>
        void Call_CamMonitor_set_OnLoad(long camMonitor, IntPtr hwnd);
        int Call_CamMonitor_get_OverlayMode(long camMonitor);
        void Call_CamMonitor_set_OverlayMode(long camMonitor, int value);
        int Call_CamMonitor_get_CamMenuOptions(long camMonitor);
        void Call_CamMonitor_set_CamMenuOptions(long camMonitor, int value);
        int Call_CamMonitor_get_CamButtonsOptions(long camMonitor);
        void Call_CamMonitor_set_CamButtonsOptions(long camMonitor, int value);
        int Call_CamMonitor_get_MainPanelOptions(long camMonitor);
        void Call_CamMonitor_set_MainPanelOptions(long camMonitor, int value);
        int Call_CamMonitor_get_CamMenuProcessingOptions(long camMonitor);
        void Call_CamMonitor_set_CamMenuProcessingOptions(long camMonitor, int value);
        /// <summary>
        /// The timeout is uint, so its range matches the native getter and setter without a sign
        /// conversion.
        /// </summary>
        uint Call_CamMonitor_get_RestoreModeTimeout(long camMonitor);
        void Call_CamMonitor_set_RestoreModeTimeout(long camMonitor, uint value);
        int Call_CamMonitor_get_KeysOptions(long camMonitor);
        void Call_CamMonitor_set_KeysOptions(long camMonitor, int value);
        void Call_CamMonitor_Connect(long camMonitor, string ip, string login, string password, string archpassword, int param);
        int Call_CamMonitor_IsConnected(long camMonitor);
        int Call_CamMonitor_SendRawMessage(long camMonitor, string message);
        int Call_CamMonitor_DoReactMonitor(long camMonitor, string message);
        int Call_CamMonitor_ShowCam(long camMonitor, int camId, int compress, int show);
        int Call_CamMonitor_Disconnect(long camMonitor);
        int Call_CamMonitor_RemoveAllCams(long camMonitor);
        /// <summary>
        /// The buffer methods return text through res; size travels to native code separately, so
        /// it should not exceed res.Capacity.
        /// </summary>
        int Call_CamMonitor_GetCurIpSafe(long camMonitor, StringBuilder res, int size);
        void Call_CamMonitor_SetCallBackOptions(long camMonitor, int camId, int options);
        int Call_CamMonitor_GetCamProcessing(long camMonitor, int camId, int property, int value);
        int Call_CamMonitor_SetCamProcessing(long camMonitor, int camId, int property, int value);
        int Call_CamMonitor_SetCamSize(long camMonitor, int camId, int w, int h);
        int Call_CamMonitor_GetCurrentFrameSafe(long camMonitor, int camId, int quality, StringBuilder res, int size);
        int Call_CamMonitor_GetLayoutSafe(long camMonitor, StringBuilder res, int size);
        void Call_CamMonitor_SetCamParams(long camMonitor, int camId, int wish_width, int fps);
        void Call_CamMonitor_SetExportDir(long camMonitor, string path);
        int Call_CamMonitor_GetExportDirSafe(long camMonitor, StringBuilder res, int size);
        void Call_CamMonitor_SetParam(long camMonitor, string paramName, string paramValue);
        void Call_CamMonitor_OnSize(long camMonitor, int cx, int cy);
        /// <summary>
        /// Only native code holds the callbacks passed to these Register methods, so the caller
        /// keeps a reference for as long as the monitor may invoke them.
        /// </summary>
        void Call_CamMonitor_RegisterReadyStateChangeHandler(long camMonitor, CamMonitor_callback_func_ReadyStateChange callback);
        void Call_CamMonitor_RegisterOnMsgReceiveHandlerSafe(long camMonitor, CamMonitor_callback_func_OnMsgReceive callback);
        void Call_CamMonitor_RegisterOnCamListChangeHandler(long camMonitor, CamMonitor_callback_func_OnCamListChange callback);
        void Call_CamMonitor_RegisterOnConnectStateChangedHandler(long camMonitor, CamMonitor_callback_func_OnConnectStateChanged callback);
        void Call_CamMonitor_RegisterDblClickHandler(long camMonitor, CamMonitor_callback_func_DblClick callback);
        void Call_CamMonitor_RegisterMouseDownHandler(long camMonitor, CamMonitor_callback_func_MouseDown callback);
        void Call_CamMonitor_RegisterOnVideoFrameHandler(long camMonitor, CamMonitor_callback_func_OnVideoFrame callback);
        void Call_CamMonitor_RegisterMouseUpHandler(long camMonitor, CamMonitor_callback_func_MouseUp callback);
        void Call_CamMonitor_RegisterMouseMoveHandler(long camMonitor, CamMonitor_callback_func_MouseMove callback);
        void Call_CamMonitor_RegisterOnMonitorEventHandler(long camMonitor, CamMonitor_callback_func_MonitorEvent callback);
        void Call_CamMonitor_RegisterOnVideoFrameExHandler(long camMonitor, CamMonitor_callback_func_OnVideoFrameEx callback);
        void Call_CamMonitor_RegisterOnUserTimeEnterHandler(long camMonitor, CamMonitor_callback_func_OnUserTimeEnter callback);
        void Call_CamMonitor_RegisterOnCameraSetupHandler(long camMonitor, CamMonitor_callback_func_OnCameraSetup callback);
        void Call_CamMonitor_RegisterOnLayoutSwitchedSafe(long camMonitor, CamMonitor_callback_func_OnLayoutSwitched callback);
        /// <summary>
        /// Takes no monitor handle, only a raw string pointer and an output buffer.
        /// </summary>
        int Call_CamMonitor_ReadString(IntPtr str, StringBuilder res, int size);
        void Call_CamMonitor_RegisterOnGotCamInfo(long camMonitor, CamMonitor_callback_func_OnGotCamInfo callback);
        /// <summary>
        /// Returns an IDisposable wrapper, so the caller owns it and disposes it when it is done
        /// with the message.
        /// </summary>
        INativeMsg Call_CamMonitor_MessageFromRawHandle(long msgHandle);
        void Call_CamMonitor_RegisterOnChangeCamInfo(long camMonitor, CamMonitor_callback_func_OnGotCamInfo callback);
        int Call_CamMonitor_NeedChangeCamInfo(long camMonitor);
    }
}
