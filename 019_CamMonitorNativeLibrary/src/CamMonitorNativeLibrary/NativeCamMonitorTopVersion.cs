/*
 * Adapts a loaded native CamMonitor function table to the INativeCamMonitor interface. Nearly
 * every method forwards its arguments unchanged to the matching delegate on the shared sdk object,
 * with the native monitor handle camMonitor as the first argument. Call_CamMonitor_ctorEx returns
 * a long from the native constructor, the other calls take a long camMonitor, and
 * Call_CamMonitor_dtor passes one back to the native destructor. The static CopyMembers is
 * separate from the forwarding: it copies one CamMonitorSDKV1 function table into another and
 * reports which entries were null.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Text;

namespace CamMonitorNativeLibrary
{
    class NativeCamMonitorTopVersion : INativeCamMonitor
    {
        /// <summary>
        /// Read straight from sdk on each access, so it reports whatever version the imported table
        /// was built with.
        /// </summary>
        public long LoadedVersion { get { return sdk.LoadedVersion; } }
        /// <summary>
        /// Public and shared: NativeMsg objects created by Call_CamMonitor_MessageFromRawHandle
        /// receive this same instance.
        /// </summary>
        public CamMonitorImportedSDK sdk;
        /// <summary>
        /// Created once per wrapper; its UserData pointer is the value handed to the native
        /// constructor in Call_CamMonitor_ctorEx, so each wrapper instance supplies its own id.
        /// </summary>
        private UniqueId uniqueId = new UniqueId();

        public NativeCamMonitorTopVersion(CamMonitorImportedSDK sdk)
        {
            this.sdk = sdk;
        }

        /// <summary>
        /// Hard-coded to false; nothing in this class switches it.
        /// </summary>
        public bool IsDesignerMode
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Maps exactly one colour, LightSteelBlue, to SystemColors.Control and returns null for
        /// every other input, including other colours with the same RGB value, since Color equality
        /// also compares how the colour was created.
        /// </summary>
        public Color? ChangeColor(Color currentColor)
        {
            if (currentColor == Color.FromKnownColor(KnownColor.LightSteelBlue))
                return SystemColors.Control;

            return null;
        }

        /// <summary>
        /// Wrapper around the list of missing entry names so the helper can accumulate into it
        /// across all the copy calls.
        /// </summary>
        private struct NullFieldsResult
        {
            public List<string> nullFields;
        }

        /// <summary>
        /// Copies the version number and then a fixed list of function-pointer fields from src to
        /// dst, one helper call per field. Zero pointers are still copied, so dst ends up as a
        /// field-for-field copy of those entries. The return value only describes the result: for
        /// example, if src.m_dtor and src.m_OnSize are zero the result is "Null fields: m_dtor,
        /// m_OnSize".
        /// </summary>
        public static string CopyMembers(CamMonitorSDKV1 dst, CamMonitorSDKV1 src)
        {
            var result = new NullFieldsResult { nullFields = new List<string>() };
            // The version is copied without any check, unlike the pointer fields.
            dst.m_sdkVersion = src.m_sdkVersion;
            // Each field name is passed as a literal string, so renaming a field requires updating
            // the matching string or the report will show the old name.
            CopyAndCheckForNull(ref dst.m_ctorEx, src.m_ctorEx, "m_ctorEx", ref result);
            CopyAndCheckForNull(ref dst.m_dtor, src.m_dtor, "m_dtor", ref result);
            CopyAndCheckForNull(ref dst.m_set_OnLoad, src.m_set_OnLoad, "m_set_OnLoad", ref result);
            CopyAndCheckForNull(ref dst.m_CreateWnd, src.m_CreateWnd, "m_CreateWnd", ref result);
            CopyAndCheckForNull(ref dst.m_get_Hwnd, src.m_get_Hwnd, "m_get_Hwnd", ref result);
            CopyAndCheckForNull(ref dst.m_get_OverlayMode, src.m_get_OverlayMode, "m_get_OverlayMode", ref result);
            CopyAndCheckForNull(ref dst.m_set_OverlayMode, src.m_set_OverlayMode, "m_set_OverlayMode", ref result);
            CopyAndCheckForNull(ref dst.m_get_CamMenuOptions, src.m_get_CamMenuOptions, "m_get_CamMenuOptions", ref result);
            CopyAndCheckForNull(ref dst.m_set_CamMenuOptions, src.m_set_CamMenuOptions, "m_set_CamMenuOptions", ref result);
            CopyAndCheckForNull(ref dst.m_get_CamButtonsOptions, src.m_get_CamButtonsOptions, "m_get_CamButtonsOptions", ref result);
            CopyAndCheckForNull(ref dst.m_set_CamButtonsOptions, src.m_set_CamButtonsOptions, "m_set_CamButtonsOptions", ref result);
            CopyAndCheckForNull(ref dst.m_get_MainPanelOptions, src.m_get_MainPanelOptions, "m_get_MainPanelOptions", ref result);
            CopyAndCheckForNull(ref dst.m_set_MainPanelOptions, src.m_set_MainPanelOptions, "m_set_MainPanelOptions", ref result);
            CopyAndCheckForNull(ref dst.m_get_CamMenuProcessingOptions, src.m_get_CamMenuProcessingOptions, "m_get_CamMenuProcessingOptions", ref result);
            CopyAndCheckForNull(ref dst.m_set_CamMenuProcessingOptions, src.m_set_CamMenuProcessingOptions, "m_set_CamMenuProcessingOptions", ref result);
            CopyAndCheckForNull(ref dst.m_get_RestoreModeTimeout, src.m_get_RestoreModeTimeout, "m_get_RestoreModeTimeout", ref result);
            CopyAndCheckForNull(ref dst.m_set_RestoreModeTimeout, src.m_set_RestoreModeTimeout, "m_set_RestoreModeTimeout", ref result);
            CopyAndCheckForNull(ref dst.m_get_KeysOptions, src.m_get_KeysOptions, "m_get_KeysOptions", ref result);
            CopyAndCheckForNull(ref dst.m_set_KeysOptions, src.m_set_KeysOptions, "m_set_KeysOptions", ref result);
            CopyAndCheckForNull(ref dst.m_Connect, src.m_Connect, "m_Connect", ref result);
            CopyAndCheckForNull(ref dst.m_IsConnected, src.m_IsConnected, "m_IsConnected", ref result);
            CopyAndCheckForNull(ref dst.m_SendRawMessage, src.m_SendRawMessage, "m_SendRawMessage", ref result);
            CopyAndCheckForNull(ref dst.m_SendRawMessageEx, src.m_SendRawMessageEx, "m_SendRawMessageEx", ref result);
            CopyAndCheckForNull(ref dst.m_DoReactMonitor, src.m_DoReactMonitor, "m_DoReactMonitor", ref result);
            CopyAndCheckForNull(ref dst.m_ShowCam, src.m_ShowCam, "m_ShowCam", ref result);
            CopyAndCheckForNull(ref dst.m_Disconnect, src.m_Disconnect, "m_Disconnect", ref result);
            CopyAndCheckForNull(ref dst.m_RemoveAllCams, src.m_RemoveAllCams, "m_RemoveAllCams", ref result);
            CopyAndCheckForNull(ref dst.m_GetCurIpSafe, src.m_GetCurIpSafe, "m_GetCurIpSafe", ref result);
            CopyAndCheckForNull(ref dst.m_SetCallBackOptions, src.m_SetCallBackOptions, "m_SetCallBackOptions", ref result);
            CopyAndCheckForNull(ref dst.m_GetCamProcessing, src.m_GetCamProcessing, "m_GetCamProcessing", ref result);
            CopyAndCheckForNull(ref dst.m_SetCamProcessing, src.m_SetCamProcessing, "m_SetCamProcessing", ref result);
            CopyAndCheckForNull(ref dst.m_SetCamSize, src.m_SetCamSize, "m_SetCamSize", ref result);
            CopyAndCheckForNull(ref dst.m_GetCurrentFrameSafe, src.m_GetCurrentFrameSafe, "m_GetCurrentFrameSafe", ref result);
            CopyAndCheckForNull(ref dst.m_GetLayoutSafe, src.m_GetLayoutSafe, "m_GetLayoutSafe", ref result);
            CopyAndCheckForNull(ref dst.m_SetCamParams, src.m_SetCamParams, "m_SetCamParams", ref result);
            CopyAndCheckForNull(ref dst.m_SetExportDir, src.m_SetExportDir, "m_SetExportDir", ref result);
            CopyAndCheckForNull(ref dst.m_GetExportDirSafe, src.m_GetExportDirSafe, "m_GetExportDirSafe", ref result);
            CopyAndCheckForNull(ref dst.m_SetParam, src.m_SetParam, "m_SetParam", ref result);
            CopyAndCheckForNull(ref dst.m_OnSize, src.m_OnSize, "m_OnSize", ref result);
            CopyAndCheckForNull(ref dst.m_RegisterReadyStateChangeHandler, src.m_RegisterReadyStateChangeHandler, "m_RegisterReadyStateChangeHandler", ref result);
            CopyAndCheckForNull(ref dst.m_RegisterOnMsgReceiveHandlerSafe, src.m_RegisterOnMsgReceiveHandlerSafe, "m_RegisterOnMsgReceiveHandlerSafe", ref result);
            CopyAndCheckForNull(ref dst.m_RegisterOnCamListChangeHandler, src.m_RegisterOnCamListChangeHandler, "m_RegisterOnCamListChangeHandler", ref result);
            CopyAndCheckForNull(ref dst.m_RegisterOnConnectStateChangedHandler, src.m_RegisterOnConnectStateChangedHandler, "m_RegisterOnConnectStateChangedHandler", ref result);
            CopyAndCheckForNull(ref dst.m_RegisterDblClickHandler, src.m_RegisterDblClickHandler, "m_RegisterDblClickHandler", ref result);
            CopyAndCheckForNull(ref dst.m_RegisterMouseDownHandler, src.m_RegisterMouseDownHandler, "m_RegisterMouseDownHandler", ref result);
            CopyAndCheckForNull(ref dst.m_RegisterMouseUpHandler, src.m_RegisterMouseUpHandler, "m_RegisterMouseUpHandler", ref result);
            CopyAndCheckForNull(ref dst.m_RegisterMouseMoveHandler, src.m_RegisterMouseMoveHandler, "m_RegisterMouseMoveHandler", ref result);
            CopyAndCheckForNull(ref dst.m_RegisterOnMonitorEventHandler, src.m_RegisterOnMonitorEventHandler, "m_RegisterOnMonitorEventHandler", ref result);
            CopyAndCheckForNull(ref dst.m_RegisterOnMsgReceiveExHandlerSafe, src.m_RegisterOnMsgReceiveExHandlerSafe, "m_RegisterOnMsgReceiveExHandlerSafe", ref result);
            CopyAndCheckForNull(ref dst.m_RegisterOnVideoFrameExHandlerSafe, src.m_RegisterOnVideoFrameExHandlerSafe, "m_RegisterOnVideoFrameExHandlerSafe", ref result);
            CopyAndCheckForNull(ref dst.m_RegisterOnVideoFrameHandler, src.m_RegisterOnVideoFrameHandler, "m_RegisterOnVideoFrameHandler", ref result);
            CopyAndCheckForNull(ref dst.m_RegisterOnUserTimeEnterHandler, src.m_RegisterOnUserTimeEnterHandler, "m_RegisterOnUserTimeEnterHandler", ref result);
            CopyAndCheckForNull(ref dst.m_RegisterOnCameraSetupHandler, src.m_RegisterOnCameraSetupHandler, "m_RegisterOnCameraSetupHandler", ref result);
            CopyAndCheckForNull(ref dst.m_RegisterOnLayoutSwitchedSafe, src.m_RegisterOnLayoutSwitchedSafe, "m_RegisterOnLayoutSwitchedSafe", ref result);
            CopyAndCheckForNull(ref dst.m_ReadString, src.m_ReadString, "m_ReadString", ref result);
            CopyAndCheckForNull(ref dst.m_GetRawPtr, src.m_GetRawPtr, "m_GetRawPtr", ref result);
            CopyAndCheckForNull(ref dst.m_SetRawPtr, src.m_SetRawPtr, "m_SetRawPtr", ref result);
            // The field names appear in the same order as the copy calls above.
            return result.nullFields.Count > 0 ? "Null fields: " + string.Join(", ", result.nullFields) : "No null fields found";
        }

        /// <summary>
        /// Always performs the assignment first; the null check only affects the report, never
        /// whether the value is copied.
        /// </summary>
        private static void CopyAndCheckForNull(ref IntPtr dstField, IntPtr srcField, string fieldName, ref NullFieldsResult result)
        {
            dstField = srcField;
            if (srcField == IntPtr.Zero) result.nullFields.Add(fieldName);
        }

        /// <summary>
        /// Connection parameters, including both passwords, are passed through as plain strings;
        /// how they are marshalled depends on the m_Connect delegate declaration.
        /// </summary>
        public void Call_CamMonitor_Connect(long camMonitor, string ip, string login, string password, string archpassword, int param)
        {
            sdk.m_Connect(camMonitor, ip, login, password, archpassword, param);
        }

        /// <summary>
        /// Returns at once without calling into the SDK, so callers may invoke it in any order or
        /// skip it.
        /// </summary>
        public void Call_CamMonitor_InitLibrary()
        {
            return;
        }

        /// <summary>
        /// Marshals settings into a temporary unmanaged buffer, calls the native constructor with
        /// that buffer, its byte size and this wrapper's unique id, and returns the native result
        /// as the monitor handle.
        /// </summary>
        public long Call_CamMonitor_ctorEx(NativeCamMonitorSettings settings)
        {
            // The size is taken from the marshalled layout of NativeCamMonitorSettings, not from
            // its managed size, and the same value is both allocated and passed to the native
            // side.
            int structSize = Marshal.SizeOf(settings);
            long result = 0;
            IntPtr structPtr = Marshal.AllocHGlobal(structSize);
            try
            {
                // fDeleteOld is false because the buffer was just allocated and holds no earlier
                // structure whose owned memory would need freeing.
                Marshal.StructureToPtr(settings, structPtr, false);
                // The UniqueId pointer is cast to long and used only as an opaque number here.
                result = sdk.m_ctorEx((long)uniqueId.UserData, structPtr, (ulong)structSize);
            }
            finally
            {
                // Runs even if StructureToPtr or the native call throws, so the buffer is valid
                // only for the duration of the m_ctorEx call.
                Marshal.FreeHGlobal(structPtr);
            }
            return result;
        }

        public int Call_CamMonitor_Disconnect(long camMonitor)
        {
            return sdk.m_Disconnect(camMonitor);
        }

        public int Call_CamMonitor_DoReactMonitor(long camMonitor, string message)
        {
            return sdk.m_DoReactMonitor(camMonitor, message);
        }

        /// <summary>
        /// Takes the handle produced by Call_CamMonitor_ctorEx; this wrapper keeps no record of
        /// which handles it created.
        /// </summary>
        public void Call_CamMonitor_dtor(long camMonitor)
        {
            sdk.m_dtor(camMonitor);
        }

        /// <summary>
        /// value is passed in by value, so any result comes back only through the int return.
        /// </summary>
        public int Call_CamMonitor_GetCamProcessing(long camMonitor, int camId, int property, int value)
        {
            return sdk.m_GetCamProcessing(camMonitor, camId, property, value);
        }

        /// <summary>
        /// The caller allocates res and passes its capacity as size; the native side writes into
        /// that buffer, and the int result is returned untouched.
        /// </summary>
        public int Call_CamMonitor_GetCurIpSafe(long camMonitor, StringBuilder res, int size)
        {
            return sdk.m_GetCurIpSafe(camMonitor, res, size);
        }

        /// <summary>
        /// Same caller-sized buffer pattern as Call_CamMonitor_GetCurIpSafe, with an extra camera
        /// id and quality argument.
        /// </summary>
        public int Call_CamMonitor_GetCurrentFrameSafe(long camMonitor, int camId, int quality, StringBuilder res, int size)
        {
            return sdk.m_GetCurrentFrameSafe(camMonitor, camId, quality, res, size);
        }

        public int Call_CamMonitor_GetExportDirSafe(long camMonitor, StringBuilder res, int size)
        {
            return sdk.m_GetExportDirSafe(camMonitor, res, size);
        }

        public int Call_CamMonitor_GetLayoutSafe(long camMonitor, StringBuilder res, int size)
        {
            return sdk.m_GetLayoutSafe(camMonitor, res, size);
        }

        /// <summary>
        /// The option getters below return raw ints from the SDK; the flag meanings live on the
        /// native side.
        /// </summary>
        public int Call_CamMonitor_get_CamButtonsOptions(long camMonitor)
        {
            return sdk.m_get_CamButtonsOptions(camMonitor);
        }

        public int Call_CamMonitor_get_CamMenuOptions(long camMonitor)
        {
            return sdk.m_get_CamMenuOptions(camMonitor);
        }

        public int Call_CamMonitor_get_CamMenuProcessingOptions(long camMonitor)
        {
            return sdk.m_get_CamMenuProcessingOptions(camMonitor);
        }

        public int Call_CamMonitor_get_KeysOptions(long camMonitor)
        {
            return sdk.m_get_KeysOptions(camMonitor);
        }

        public int Call_CamMonitor_get_MainPanelOptions(long camMonitor)
        {
            return sdk.m_get_MainPanelOptions(camMonitor);
        }

        public int Call_CamMonitor_get_OverlayMode(long camMonitor)
        {
            return sdk.m_get_OverlayMode(camMonitor);
        }

        /// <summary>
        /// Unlike the other getters, this one returns uint, and its setter takes uint as well.
        /// </summary>
        public uint Call_CamMonitor_get_RestoreModeTimeout(long camMonitor)
        {
            return sdk.m_get_RestoreModeTimeout(camMonitor);
        }

        public int Call_CamMonitor_IsConnected(long camMonitor)
        {
            return sdk.m_IsConnected(camMonitor);
        }

        /// <summary>
        /// The Register methods pass the managed delegate to native code without storing it here,
        /// so the caller has to keep the delegate referenced for as long as native code may call
        /// it, or the garbage collector may collect it.
        /// </summary>
        public void Call_CamMonitor_RegisterDblClickHandler(long camMonitor, CamMonitor_callback_func_DblClick callback)
        {
            sdk.m_RegisterDblClickHandler(camMonitor, callback);
        }

        public void Call_CamMonitor_RegisterMouseDownHandler(long camMonitor, CamMonitor_callback_func_MouseDown callback)
        {
            sdk.m_RegisterMouseDownHandler(camMonitor, callback);
        }

        public void Call_CamMonitor_RegisterMouseMoveHandler(long camMonitor, CamMonitor_callback_func_MouseMove callback)
        {
            sdk.m_RegisterMouseMoveHandler(camMonitor, callback);
        }

        public void Call_CamMonitor_RegisterMouseUpHandler(long camMonitor, CamMonitor_callback_func_MouseUp callback)
        {
            sdk.m_RegisterMouseUpHandler(camMonitor, callback);
        }

        public void Call_CamMonitor_RegisterOnCameraSetupHandler(long camMonitor, CamMonitor_callback_func_OnCameraSetup callback)
        {
            sdk.m_RegisterOnCameraSetupHandler(camMonitor, callback);
        }

        public void Call_CamMonitor_RegisterOnCamListChangeHandler(long camMonitor, CamMonitor_callback_func_OnCamListChange callback)
        {
            sdk.m_RegisterOnCamListChangeHandler(camMonitor, callback);
        }

        public void Call_CamMonitor_RegisterOnConnectStateChangedHandler(long camMonitor, CamMonitor_callback_func_OnConnectStateChanged callback)
        {
            sdk.m_RegisterOnConnectStateChangedHandler(camMonitor, callback);
        }

        public void Call_CamMonitor_RegisterOnMonitorEventHandler(long camMonitor, CamMonitor_callback_func_MonitorEvent callback)
        {
            sdk.m_RegisterOnMonitorEventHandler(camMonitor, callback);
        }

        public void Call_CamMonitor_RegisterOnMsgReceiveHandlerSafe(long camMonitor, CamMonitor_callback_func_OnMsgReceive callback)
        {
            sdk.m_RegisterOnMsgReceiveHandlerSafe(camMonitor, callback);
        }

        public void Call_CamMonitor_RegisterOnUserTimeEnterHandler(long camMonitor, CamMonitor_callback_func_OnUserTimeEnter callback)
        {
            sdk.m_RegisterOnUserTimeEnterHandler(camMonitor, callback);
        }

        /// <summary>
        /// The public name drops the Safe suffix, but the call goes to the Safe export.
        /// </summary>
        public void Call_CamMonitor_RegisterOnVideoFrameExHandler(long camMonitor, CamMonitor_callback_func_OnVideoFrameEx callback)
        {
            sdk.m_RegisterOnVideoFrameExHandlerSafe(camMonitor, callback);
        }

        public void Call_CamMonitor_RegisterOnVideoFrameHandler(long camMonitor, CamMonitor_callback_func_OnVideoFrame callback)
        {
            sdk.m_RegisterOnVideoFrameHandler(camMonitor, callback);
        }

        public void Call_CamMonitor_RegisterReadyStateChangeHandler(long camMonitor, CamMonitor_callback_func_ReadyStateChange callback)
        {
            sdk.m_RegisterReadyStateChangeHandler(camMonitor, callback);
        }

        public void Call_CamMonitor_RegisterOnLayoutSwitchedSafe(long camMonitor, CamMonitor_callback_func_OnLayoutSwitched callback)
        {
            sdk.m_RegisterOnLayoutSwitchedSafe(camMonitor, callback);
        }

        public int Call_CamMonitor_RemoveAllCams(long camMonitor)
        {
            return sdk.m_RemoveAllCams(camMonitor);
        }

        public int Call_CamMonitor_SendRawMessage(long camMonitor, string message)
        {
            return sdk.m_SendRawMessage(camMonitor, message);
        }

        /// <summary>
        /// Options are set per camera through camId.
        /// </summary>
        public void Call_CamMonitor_SetCallBackOptions(long camMonitor, int camId, int options)
        {
            sdk.m_SetCallBackOptions(camMonitor, camId, options);
        }

        /// <summary>
        /// Passes the requested width and frame rate; no height is passed.
        /// </summary>
        public void Call_CamMonitor_SetCamParams(long camMonitor, int camId, int wish_width, int fps)
        {
            sdk.m_SetCamParams(camMonitor, camId, wish_width, fps);
        }

        public int Call_CamMonitor_SetCamProcessing(long camMonitor, int camId, int property, int value)
        {
            return sdk.m_SetCamProcessing(camMonitor, camId, property, value);
        }

        public int Call_CamMonitor_SetCamSize(long camMonitor, int camId, int w, int h)
        {
            return sdk.m_SetCamSize(camMonitor, camId, w, h);
        }

        public void Call_CamMonitor_SetExportDir(long camMonitor, string path)
        {
            sdk.m_SetExportDir(camMonitor, path);
        }

        public void Call_CamMonitor_SetParam(long camMonitor, string paramName, string paramValue)
        {
            sdk.m_SetParam(camMonitor, paramName, paramValue);
        }

        public void Call_CamMonitor_set_CamButtonsOptions(long camMonitor, int value)
        {
            sdk.m_set_CamButtonsOptions(camMonitor, value);
        }

        public void Call_CamMonitor_set_CamMenuOptions(long camMonitor, int value)
        {
            sdk.m_set_CamMenuOptions(camMonitor, value);
        }

        public void Call_CamMonitor_set_CamMenuProcessingOptions(long camMonitor, int value)
        {
            sdk.m_set_CamMenuProcessingOptions(camMonitor, value);
        }

        public void Call_CamMonitor_set_KeysOptions(long camMonitor, int value)
        {
            sdk.m_set_KeysOptions(camMonitor, value);
        }

        public void Call_CamMonitor_set_MainPanelOptions(long camMonitor, int value)
        {
            sdk.m_set_MainPanelOptions(camMonitor, value);
        }

        /// <summary>
        /// Hands a window handle to the native side.
        /// </summary>
        public void Call_CamMonitor_set_OnLoad(long camMonitor, IntPtr hwnd)
        {
            sdk.m_set_OnLoad(camMonitor, hwnd);
        }

        public void Call_CamMonitor_set_OverlayMode(long camMonitor, int value)
        {
            sdk.m_set_OverlayMode(camMonitor, value);
        }

        public void Call_CamMonitor_set_RestoreModeTimeout(long camMonitor, uint value)
        {
            sdk.m_set_RestoreModeTimeout(camMonitor, value);
        }

        /// <summary>
        /// compress and show are passed as ints; the meaning of their values is defined by the
        /// native side.
        /// </summary>
        public int Call_CamMonitor_ShowCam(long camMonitor, int camId, int compress, int show)
        {
            return sdk.m_ShowCam(camMonitor, camId, compress, show);
        }

        /// <summary>
        /// Forwards the new client size in cx and cy.
        /// </summary>
        public void Call_CamMonitor_OnSize(long camMonitor, int cx, int cy)
        {
            sdk.m_OnSize(camMonitor, cx, cy);
        }
        /// <summary>
        /// Reads the version of a fixed file name through DllHelper without consulting sdk, so it
        /// does not depend on which version of the table was loaded.
        /// </summary>
        public string GetVersionInfo() {
            return DllHelper.GetDllVersion("CamMonitorNative_x64.dll");
        }

        /// <summary>
        /// Takes a raw native string pointer instead of a monitor handle and copies it into the
        /// caller-sized buffer res.
        /// </summary>
        public int Call_CamMonitor_ReadString(IntPtr str, StringBuilder res, int size)
        {
            return sdk.m_ReadString(str, res, size);
        }

        /// <summary>
        /// The public name says GotCamInfo, but the call goes to the AddCamInfo registration; both
        /// info registrations use the same callback type.
        /// </summary>
        public void Call_CamMonitor_RegisterOnGotCamInfo(long camMonitor, CamMonitor_callback_func_OnGotCamInfo callback)
        {
            sdk.m_CamMonitor_RegisterOnAddCamInfo(camMonitor, callback);
        }

        /// <summary>
        /// Each call creates a new NativeMsg that takes its own reference on msgHandle. If AddRef
        /// fails, its Handle is 0. The caller releases the reference by disposing the object
        /// through IDisposable.
        /// </summary>
        public INativeMsg Call_CamMonitor_MessageFromRawHandle(long msgHandle)
        {
            return new NativeMsg(sdk, msgHandle);
        }

        public void Call_CamMonitor_RegisterOnChangeCamInfo(long camMonitor, CamMonitor_callback_func_OnGotCamInfo callback)
        {
            sdk.m_CamMonitor_RegisterOnChangeCamInfo(camMonitor, callback);
        }

        /// <summary>
        /// Returns the native int unchanged.
        /// </summary>
        public int Call_CamMonitor_NeedChangeCamInfo(long camMonitor)
        {
            return sdk.m_CamMonitor_NeedChangeCamInfo(camMonitor);
        }
    }
}
