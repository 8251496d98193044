/*
 * Connects INativeCamMonitor to a native library already loaded at the handle given to the
 * constructor. That library's exports are bound once into a NativeCamMonitorSdkV0. Almost every
 * member forwards its arguments unchanged to the sdk method of the same name and returns its
 * result, so the handle from Call_CamMonitor_ctorEx is what the library receives as m in every
 * later call. The exceptions are the constructor, which sends a per-object id instead of the
 * settings; the OnVideoFrameEx registration, which goes to a Safe export; and the cam-info
 * members, which never reach the library.
 */
using System;
using System.Drawing;
using System.Text;
using CSharpMisc.Misc;

namespace CamMonitorNativeLibrary
{
    /// <summary>
    /// INativeCamMonitor over a library without CamMonitor_get_SDK: the stable exports bound by name
    /// (NativeCamMonitorSdkV0). That API has no settings constructor, message objects or cam-info calls.
    /// </summary>
    class NativeCamMonitorV0 : INativeCamMonitor
    {
        /// <summary>
        /// Set once in the constructor; every forwarding member calls through this same instance.
        /// </summary>
        readonly NativeCamMonitorSdkV0 sdk;
        /// <summary>
        /// There is one id per object, so every monitor this object constructs is given the same
        /// UserData value.
        /// </summary>
        readonly UniqueId uniqueId = new UniqueId();

        public NativeCamMonitorV0(IntPtr dllHandle)
        {
            // The raw dllHandle is wrapped in a DllManager, and LoadSdk returns the object that
            // the sdk field keeps.
            sdk = DllManager.LoadSdk(new NativeCamMonitorSdkV0(), new DllManager(dllHandle));
        }

        /// <summary>
        /// The value 0 marks the stable API; the designer implementation reports -1.
        /// </summary>
        public long LoadedVersion => 0;
        public bool IsDesignerMode => false;
        /// <summary>
        /// Turns the designer colour back: LightSteelBlue gives SystemColors.Control, and any other
        /// colour gives null. System.Drawing Color equality also compares named-colour state, so a
        /// Color.FromArgb with LightSteelBlue's ARGB value is not equal and also gives null.
        /// </summary>
        public Color? ChangeColor(Color currentColor) => currentColor == Color.LightSteelBlue ? SystemColors.Control : (Color?)null;
        /// <summary>
        /// The version is read from the file name that matches the process width. IntPtr.Size is 4
        /// in a 32-bit process, so the x86 name is used there and the x64 name otherwise. The
        /// dllHandle is not consulted.
        /// </summary>
        public string GetVersionInfo() => DllHelper.GetDllVersion(IntPtr.Size == 4 ? "CamMonitorNative_x86.dll" : "CamMonitorNative_x64.dll");
        public void Call_CamMonitor_InitLibrary() => sdk.InitLibrary();
        /// <summary>
        /// Ctor is given only uniqueId.UserData, cast to long; settings is ignored.
        /// </summary>
        public long Call_CamMonitor_ctorEx(NativeCamMonitorSettings settings) => sdk.Ctor((long)uniqueId.UserData);
        /// <summary>
        /// Forwards m to the library; this object keeps no list of the handles it created.
        /// </summary>
        public void Call_CamMonitor_dtor(long m) => sdk.Dtor(m);
        public void Call_CamMonitor_set_OnLoad(long m, IntPtr hwnd) => sdk.SetOnLoad(m, hwnd);
        public int Call_CamMonitor_get_OverlayMode(long m) => sdk.GetOverlayMode(m);
        public void Call_CamMonitor_set_OverlayMode(long m, int value) => sdk.SetOverlayMode(m, value);
        public int Call_CamMonitor_get_CamMenuOptions(long m) => sdk.GetCamMenuOptions(m);
        public void Call_CamMonitor_set_CamMenuOptions(long m, int value) => sdk.SetCamMenuOptions(m, value);
        public int Call_CamMonitor_get_CamButtonsOptions(long m) => sdk.GetCamButtonsOptions(m);
        public void Call_CamMonitor_set_CamButtonsOptions(long m, int value) => sdk.SetCamButtonsOptions(m, value);
        public int Call_CamMonitor_get_MainPanelOptions(long m) => sdk.GetMainPanelOptions(m);
        public void Call_CamMonitor_set_MainPanelOptions(long m, int value) => sdk.SetMainPanelOptions(m, value);
        public int Call_CamMonitor_get_CamMenuProcessingOptions(long m) => sdk.GetCamMenuProcessingOptions(m);
        public void Call_CamMonitor_set_CamMenuProcessingOptions(long m, int value) => sdk.SetCamMenuProcessingOptions(m, value);
        public uint Call_CamMonitor_get_RestoreModeTimeout(long m) => sdk.GetRestoreModeTimeout(m);
        public void Call_CamMonitor_set_RestoreModeTimeout(long m, uint value) => sdk.SetRestoreModeTimeout(m, value);
        public int Call_CamMonitor_get_KeysOptions(long m) => sdk.GetKeysOptions(m);
        public void Call_CamMonitor_set_KeysOptions(long m, int value) => sdk.SetKeysOptions(m, value);
        /// <summary>
        /// All four credential strings and param reach the library as given, with no conversion
        /// here.
        /// </summary>
        public void Call_CamMonitor_Connect(long m, string ip, string login, string password, string archpassword, int param) => sdk.Connect(m, ip, login, password, archpassword, param);
        public int Call_CamMonitor_IsConnected(long m) => sdk.IsConnected(m);
        public int Call_CamMonitor_SendRawMessage(long m, string message) => sdk.SendRawMessage(m, message);
        public int Call_CamMonitor_DoReactMonitor(long m, string message) => sdk.DoReactMonitor(m, message);
        public int Call_CamMonitor_ShowCam(long m, int camId, int compress, int show) => sdk.ShowCam(m, camId, compress, show);
        public int Call_CamMonitor_Disconnect(long m) => sdk.Disconnect(m);
        public int Call_CamMonitor_RemoveAllCams(long m) => sdk.RemoveAllCams(m);
        /// <summary>
        /// res and size go straight to the library; what is written and the returned int both come
        /// from the library alone.
        /// </summary>
        public int Call_CamMonitor_GetCurIpSafe(long m, StringBuilder res, int size) => sdk.GetCurIpSafe(m, res, size);
        public void Call_CamMonitor_SetCallBackOptions(long m, int camId, int options) => sdk.SetCallBackOptions(m, camId, options);
        /// <summary>
        /// value is passed in just as the setter passes it, and only the returned int comes back.
        /// </summary>
        public int Call_CamMonitor_GetCamProcessing(long m, int camId, int property, int value) => sdk.GetCamProcessing(m, camId, property, value);
        public int Call_CamMonitor_SetCamProcessing(long m, int camId, int property, int value) => sdk.SetCamProcessing(m, camId, property, value);
        public int Call_CamMonitor_SetCamSize(long m, int camId, int w, int h) => sdk.SetCamSize(m, camId, w, h);
        public int Call_CamMonitor_GetCurrentFrameSafe(long m, int camId, int quality, StringBuilder res, int size) => sdk.GetCurrentFrameSafe(m, camId, quality, res, size);
        public int Call_CamMonitor_GetLayoutSafe(long m, StringBuilder res, int size) => sdk.GetLayoutSafe(m, res, size);
        public void Call_CamMonitor_SetCamParams(long m, int camId, int wish_width, int fps) => sdk.SetCamParams(m, camId, wish_width, fps);
        public void Call_CamMonitor_SetExportDir(long m, string path) => sdk.SetExportDir(m, path);
        public int Call_CamMonitor_GetExportDirSafe(long m, StringBuilder res, int size) => sdk.GetExportDirSafe(m, res, size);
        public void Call_CamMonitor_SetParam(long m, string paramName, string paramValue) => sdk.SetParam(m, paramName, paramValue);
        /// <summary>
        /// cx and cy go to the library unchanged; this object tracks no size of its own.
        /// </summary>
        public void Call_CamMonitor_OnSize(long m, int cx, int cy) => sdk.OnSize(m, cx, cy);
        public void Call_CamMonitor_RegisterReadyStateChangeHandler(long m, CamMonitor_callback_func_ReadyStateChange callback) => sdk.RegisterReadyStateChangeHandler(m, callback);
        public void Call_CamMonitor_RegisterOnMsgReceiveHandlerSafe(long m, CamMonitor_callback_func_OnMsgReceive callback) => sdk.RegisterOnMsgReceiveHandlerSafe(m, callback);
        public void Call_CamMonitor_RegisterOnCamListChangeHandler(long m, CamMonitor_callback_func_OnCamListChange callback) => sdk.RegisterOnCamListChangeHandler(m, callback);
        public void Call_CamMonitor_RegisterOnConnectStateChangedHandler(long m, CamMonitor_callback_func_OnConnectStateChanged callback) => sdk.RegisterOnConnectStateChangedHandler(m, callback);
        public void Call_CamMonitor_RegisterDblClickHandler(long m, CamMonitor_callback_func_DblClick callback) => sdk.RegisterDblClickHandler(m, callback);
        public void Call_CamMonitor_RegisterMouseDownHandler(long m, CamMonitor_callback_func_MouseDown callback) => sdk.RegisterMouseDownHandler(m, callback);
        public void Call_CamMonitor_RegisterOnVideoFrameHandler(long m, CamMonitor_callback_func_OnVideoFrame callback) => sdk.RegisterOnVideoFrameHandler(m, callback);
        public void Call_CamMonitor_RegisterMouseUpHandler(long m, CamMonitor_callback_func_MouseUp callback) => sdk.RegisterMouseUpHandler(m, callback);
        public void Call_CamMonitor_RegisterMouseMoveHandler(long m, CamMonitor_callback_func_MouseMove callback) => sdk.RegisterMouseMoveHandler(m, callback);
        public void Call_CamMonitor_RegisterOnMonitorEventHandler(long m, CamMonitor_callback_func_MonitorEvent callback) => sdk.RegisterOnMonitorEventHandler(m, callback);
        /// <summary>
        /// This is the one registration whose name differs: the public OnVideoFrameEx call maps to
        /// the sdk's RegisterOnVideoFrameExHandlerSafe.
        /// </summary>
        public void Call_CamMonitor_RegisterOnVideoFrameExHandler(long m, CamMonitor_callback_func_OnVideoFrameEx callback) => sdk.RegisterOnVideoFrameExHandlerSafe(m, callback);
        public void Call_CamMonitor_RegisterOnUserTimeEnterHandler(long m, CamMonitor_callback_func_OnUserTimeEnter callback) => sdk.RegisterOnUserTimeEnterHandler(m, callback);
        public void Call_CamMonitor_RegisterOnCameraSetupHandler(long m, CamMonitor_callback_func_OnCameraSetup callback) => sdk.RegisterOnCameraSetupHandler(m, callback);
        public void Call_CamMonitor_RegisterOnLayoutSwitchedSafe(long m, CamMonitor_callback_func_OnLayoutSwitched callback) => sdk.RegisterOnLayoutSwitchedSafe(m, callback);
        /// <summary>
        /// Takes no monitor handle; the native str pointer, res and size are passed straight
        /// through.
        /// </summary>
        public int Call_CamMonitor_ReadString(IntPtr str, StringBuilder res, int size) => sdk.ReadString(str, res, size);

        // Not in the stable API: as SetNopsToLastVersion does for old tables, registering does nothing,
        // asking for changed cam info gives 0 and message objects are not available.
        public void Call_CamMonitor_RegisterOnGotCamInfo(long m, CamMonitor_callback_func_OnGotCamInfo callback) { }
        public void Call_CamMonitor_RegisterOnChangeCamInfo(long m, CamMonitor_callback_func_OnGotCamInfo callback) { }
        public int Call_CamMonitor_NeedChangeCamInfo(long m) => 0;
        public INativeMsg Call_CamMonitor_MessageFromRawHandle(long msgHandle) => throw new NotImplementedException();
    }
}
