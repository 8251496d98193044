/*
 * Implements INativeCamMonitor with members that never call native code. The constructor call
 * returns 0, and since no member reads its m argument, that handle works everywhere with no
 * library behind it. Setters and registrations drop their arguments, so no callback ever fires.
 * Getters and status calls return 0, and the Safe buffer calls leave their StringBuilder
 * untouched. Because IsDesignerMode reports true, callers can tell this implementation apart from
 * the run-time ones.
 */
using System;
using System.Drawing;
using System.Text;

namespace CamMonitorNativeLibrary
{
    /// <summary>
    /// Stands in for the native monitor while the control sits in a designer: no library is loaded, calls do
    /// nothing and getters give 0. The control is painted LightSteelBlue there, the colour the run-time
    /// implementations turn back into SystemColors.Control.
    /// </summary>
    class NativeCamMonitorDesign : INativeCamMonitor
    {
        /// <summary>
        /// The value -1 keeps this implementation apart from NativeCamMonitorV0, which reports 0.
        /// </summary>
        public long LoadedVersion => -1;
        public bool IsDesignerMode => true;
        /// <summary>
        /// The current colour is ignored: whatever it is, LightSteelBlue comes back.
        /// </summary>
        public Color? ChangeColor(Color currentColor) => Color.LightSteelBlue;
        public string GetVersionInfo() => "design mode: no native library loaded";
        public void Call_CamMonitor_InitLibrary() { }
        /// <summary>
        /// The settings are ignored, and 0 is returned as the monitor handle that every later call
        /// receives.
        /// </summary>
        public long Call_CamMonitor_ctorEx(NativeCamMonitorSettings settings) => 0;
        /// <summary>
        /// There is nothing to free, because ctorEx allocated nothing.
        /// </summary>
        public void Call_CamMonitor_dtor(long m) { }
        public void Call_CamMonitor_set_OnLoad(long m, IntPtr hwnd) { }
        public int Call_CamMonitor_get_OverlayMode(long m) => 0;
        public void Call_CamMonitor_set_OverlayMode(long m, int value) { }
        public int Call_CamMonitor_get_CamMenuOptions(long m) => 0;
        public void Call_CamMonitor_set_CamMenuOptions(long m, int value) { }
        public int Call_CamMonitor_get_CamButtonsOptions(long m) => 0;
        public void Call_CamMonitor_set_CamButtonsOptions(long m, int value) { }
        public int Call_CamMonitor_get_MainPanelOptions(long m) => 0;
        public void Call_CamMonitor_set_MainPanelOptions(long m, int value) { }
        public int Call_CamMonitor_get_CamMenuProcessingOptions(long m) => 0;
        public void Call_CamMonitor_set_CamMenuProcessingOptions(long m, int value) { }
        public uint Call_CamMonitor_get_RestoreModeTimeout(long m) => 0;
        public void Call_CamMonitor_set_RestoreModeTimeout(long m, uint value) { }
        public int Call_CamMonitor_get_KeysOptions(long m) => 0;
        public void Call_CamMonitor_set_KeysOptions(long m, int value) { }
        /// <summary>
        /// No connection is made, so IsConnected below keeps returning 0.
        /// </summary>
        public void Call_CamMonitor_Connect(long m, string ip, string login, string password, string archpassword, int param) { }
        public int Call_CamMonitor_IsConnected(long m) => 0;
        public int Call_CamMonitor_SendRawMessage(long m, string message) => 0;
        public int Call_CamMonitor_DoReactMonitor(long m, string message) => 0;
        /// <summary>
        /// Returns 0 whatever camId, compress and show are, and no camera is shown.
        /// </summary>
        public int Call_CamMonitor_ShowCam(long m, int camId, int compress, int show) => 0;
        public int Call_CamMonitor_Disconnect(long m) => 0;
        public int Call_CamMonitor_RemoveAllCams(long m) => 0;
        /// <summary>
        /// Returns 0 and writes nothing into res, which keeps whatever it held before the call.
        /// </summary>
        public int Call_CamMonitor_GetCurIpSafe(long m, StringBuilder res, int size) => 0;
        public void Call_CamMonitor_SetCallBackOptions(long m, int camId, int options) { }
        public int Call_CamMonitor_GetCamProcessing(long m, int camId, int property, int value) => 0;
        public int Call_CamMonitor_SetCamProcessing(long m, int camId, int property, int value) => 0;
        public int Call_CamMonitor_SetCamSize(long m, int camId, int w, int h) => 0;
        /// <summary>
        /// Works like GetCurIpSafe: it returns 0, leaves res unchanged and captures no frame.
        /// </summary>
        public int Call_CamMonitor_GetCurrentFrameSafe(long m, int camId, int quality, StringBuilder res, int size) => 0;
        public int Call_CamMonitor_GetLayoutSafe(long m, StringBuilder res, int size) => 0;
        public void Call_CamMonitor_SetCamParams(long m, int camId, int wish_width, int fps) { }
        public void Call_CamMonitor_SetExportDir(long m, string path) { }
        public int Call_CamMonitor_GetExportDirSafe(long m, StringBuilder res, int size) => 0;
        public void Call_CamMonitor_SetParam(long m, string paramName, string paramValue) { }
        public void Call_CamMonitor_OnSize(long m, int cx, int cy) { }
        /// <summary>
        /// The callback is not stored, so in the designer neither this event nor any of the events
        /// registered below is ever raised.
        /// </summary>
        public void Call_CamMonitor_RegisterReadyStateChangeHandler(long m, CamMonitor_callback_func_ReadyStateChange callback) { }
        public void Call_CamMonitor_RegisterOnMsgReceiveHandlerSafe(long m, CamMonitor_callback_func_OnMsgReceive callback) { }
        public void Call_CamMonitor_RegisterOnCamListChangeHandler(long m, CamMonitor_callback_func_OnCamListChange callback) { }
        public void Call_CamMonitor_RegisterOnConnectStateChangedHandler(long m, CamMonitor_callback_func_OnConnectStateChanged callback) { }
        public void Call_CamMonitor_RegisterDblClickHandler(long m, CamMonitor_callback_func_DblClick callback) { }
        public void Call_CamMonitor_RegisterMouseDownHandler(long m, CamMonitor_callback_func_MouseDown callback) { }
        public void Call_CamMonitor_RegisterOnVideoFrameHandler(long m, CamMonitor_callback_func_OnVideoFrame callback) { }
        public void Call_CamMonitor_RegisterMouseUpHandler(long m, CamMonitor_callback_func_MouseUp callback) { }
        public void Call_CamMonitor_RegisterMouseMoveHandler(long m, CamMonitor_callback_func_MouseMove callback) { }
        public void Call_CamMonitor_RegisterOnMonitorEventHandler(long m, CamMonitor_callback_func_MonitorEvent callback) { }
        public void Call_CamMonitor_RegisterOnVideoFrameExHandler(long m, CamMonitor_callback_func_OnVideoFrameEx callback) { }
        public void Call_CamMonitor_RegisterOnUserTimeEnterHandler(long m, CamMonitor_callback_func_OnUserTimeEnter callback) { }
        public void Call_CamMonitor_RegisterOnCameraSetupHandler(long m, CamMonitor_callback_func_OnCameraSetup callback) { }
        public void Call_CamMonitor_RegisterOnLayoutSwitchedSafe(long m, CamMonitor_callback_func_OnLayoutSwitched callback) { }
        /// <summary>
        /// str is never read; the method returns 0 and res stays as it was.
        /// </summary>
        public int Call_CamMonitor_ReadString(IntPtr str, StringBuilder res, int size) => 0;
        public void Call_CamMonitor_RegisterOnGotCamInfo(long m, CamMonitor_callback_func_OnGotCamInfo callback) { }
        /// <summary>
        /// There are no message objects in designer mode, so callers get null for any handle.
        /// </summary>
        public INativeMsg Call_CamMonitor_MessageFromRawHandle(long msgHandle) => null;
        public void Call_CamMonitor_RegisterOnChangeCamInfo(long m, CamMonitor_callback_func_OnGotCamInfo callback) { }
        /// <summary>
        /// Returns 0 for every monitor handle.
        /// </summary>
        public int Call_CamMonitor_NeedChangeCamInfo(long m) => 0;
    }
}
