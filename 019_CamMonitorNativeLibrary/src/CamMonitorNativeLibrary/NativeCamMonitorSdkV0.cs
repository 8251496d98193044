/*
 * Binds the CamMonitor native library's exported functions to managed delegates. One delegate type
 * per export describes its native signature and marshalling, and one public field per export,
 * tagged with DllProc and the export name, holds the callable delegate, next to the DllManager
 * field tagged DllHolder. Every instance function takes a long camMonitor as its first argument;
 * InitLibrary and ReadString take none. Text goes out as UTF-16 strings and comes back through
 * StringBuilder buffers sized by the caller. Dispose clears every delegate field and then disposes
 * the DllManager.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;
using CSharpMisc.Misc;


namespace CamMonitorNativeLibrary
{
    /// <summary>
    /// Делегаты и обертки к вызовам стабильного dll-API CamMonitorSDK
    /// </summary>
    internal class NativeCamMonitorSdkV0 : IDisposable
    {
        /// <summary>
        /// Делаты экспортируемых функций интерфейса реагиркующего монитора
        /// </summary>
        public delegate void CamMonitor_InitLibraryFuncT();
        /// <summary>
        /// Ctor returns a 64-bit value of the same type that every other instance delegate takes as
        /// camMonitor. The managed side never looks inside it and only passes it along.
        /// </summary>
        public delegate long CamMonitor_ctorFuncT(long uniqueId);
        public delegate void CamMonitor_dtorFuncT(long camMonitor);
        /// <summary>
        /// The window handle is passed as IntPtr, so its width follows the bitness of the process.
        /// </summary>
        public delegate void CamMonitor_set_OnLoadFuncT(long camMonitor, IntPtr hwnd);
        public delegate int CamMonitor_get_OverlayModeFuncT(long camMonitor);
        public delegate void CamMonitor_set_OverlayModeFuncT(long camMonitor, int value);
        public delegate int CamMonitor_get_CamMenuOptionsFuncT(long camMonitor);
        public delegate void CamMonitor_set_CamMenuOptionsFuncT(long camMonitor, int value);
        public delegate int CamMonitor_get_CamButtonsOptionsFuncT(long camMonitor);
        public delegate void CamMonitor_set_CamButtonsOptionsFuncT(long camMonitor, int value);
        public delegate int CamMonitor_get_MainPanelOptionsFuncT(long camMonitor);
        public delegate void CamMonitor_set_MainPanelOptionsFuncT(long camMonitor, int value);
        public delegate int CamMonitor_get_CamMenuProcessingOptionsFuncT(long camMonitor);
        public delegate void CamMonitor_set_CamMenuProcessingOptionsFuncT(long camMonitor, int value);
        /// <summary>
        /// Only this getter/setter pair uses uint. Timeouts above int.MaxValue therefore pass
        /// through without turning negative, and a negative managed int cannot be passed at all.
        /// </summary>
        public delegate uint CamMonitor_get_RestoreModeTimeoutFuncT(long camMonitor);
        public delegate void CamMonitor_set_RestoreModeTimeoutFuncT(long camMonitor, uint value);
        public delegate int CamMonitor_get_KeysOptionsFuncT(long camMonitor);
        public delegate void CamMonitor_set_KeysOptionsFuncT(long camMonitor, int value);
        /// <summary>
        /// Each string is marshalled as a null-terminated UTF-16 copy for the duration of the call,
        /// and a null string arrives as a null pointer. The final int is passed through without
        /// being interpreted here.
        /// </summary>
        public delegate void CamMonitor_ConnectFuncT(long camMonitor, [MarshalAs(UnmanagedType.LPWStr)] string ip, [MarshalAs(UnmanagedType.LPWStr)] string login, [MarshalAs(UnmanagedType.LPWStr)] string password, [MarshalAs(UnmanagedType.LPWStr)] string archpassword, int param);
        public delegate int CamMonitor_IsConnectedFuncT(long camMonitor);
        /// <summary>
        /// SendRawMessage and DoReactMonitor share a signature (a handle plus one UTF-16 string,
        /// returning int) and differ only in the export each is bound to.
        /// </summary>
        public delegate int CamMonitor_SendRawMessageFuncT(long camMonitor, [MarshalAs(UnmanagedType.LPWStr)] string message);
        public delegate int CamMonitor_DoReactMonitorFuncT(long camMonitor, [MarshalAs(UnmanagedType.LPWStr)] string message);
        public delegate int CamMonitor_ShowCamFuncT(long camMonitor, int camId, int compress, int show);
        public delegate void CamMonitor_OnSizeFuncT(long camMonitor, int cx, int cy);
        public delegate int CamMonitor_DisconnectFuncT(long camMonitor);
        public delegate int CamMonitor_RemoveAllCamsFuncT(long camMonitor);
        /// <summary>
        /// The Safe getters use a caller-buffer pattern. The caller creates a StringBuilder and
        /// passes a size; the marshaller hands native code a writable UTF-16 buffer as large as the
        /// builder's capacity, then copies the text up to the first null back into the builder. The
        /// size must therefore not exceed that capacity.
        /// </summary>
        public delegate int CamMonitor_GetCurIpSafeFuncT(long camMonitor, [MarshalAs(UnmanagedType.LPWStr)] StringBuilder res, int size);
        public delegate void CamMonitor_SetCallBackOptionsFuncT(long camMonitor, int camId, int options);
        /// <summary>
        /// The last argument is an int passed by value, so GetCamProcessing can deliver its result
        /// only through the int return, not through that argument.
        /// </summary>
        public delegate int CamMonitor_GetCamProcessingFuncT(long camMonitor, int camId, int property, int value);
        public delegate int CamMonitor_SetCamProcessingFuncT(long camMonitor, int camId, int property, int value);
        public delegate int CamMonitor_SetCamSizeFuncT(long camMonitor, int camId, int w, int h);
        public delegate int CamMonitor_GetCurrentFrameSafeFuncT(long camMonitor, int camId, int quality, [MarshalAs(UnmanagedType.LPWStr)] StringBuilder res, int size);
        public delegate int CamMonitor_GetLayoutSafeFuncT(long camMonitor, [MarshalAs(UnmanagedType.LPWStr)] StringBuilder res, int size);
        public delegate void CamMonitor_SetCamParamsFuncT(long camMonitor, int camId, int wish_width, int fps);
        public delegate void CamMonitor_SetExportDirFuncT(long camMonitor, [MarshalAs(UnmanagedType.LPWStr)] string path);
        public delegate int CamMonitor_GetExportDirSafeFuncT(long camMonitor, [MarshalAs(UnmanagedType.LPWStr)] StringBuilder res, int size);
        public delegate void CamMonitor_SetParamFuncT(long camMonitor, [MarshalAs(UnmanagedType.LPWStr)] string paramName, [MarshalAs(UnmanagedType.LPWStr)] string paramValue);
        /// <summary>
        /// Each Register delegate hands a managed callback to native code. The native function
        /// pointer the marshaller creates stays valid only while the callback delegate is
        /// reachable. Callers must keep their own reference to every registered delegate for as
        /// long as native code may call it, or the garbage collector can free it.
        /// </summary>
        public delegate void CamMonitor_RegisterReadyStateChangeHandlerFuncT(long camMonitor, CamMonitor_callback_func_ReadyStateChange callback);
        public delegate void CamMonitor_RegisterOnMsgReceiveHandlerSafeFuncT(long camMonitor, CamMonitor_callback_func_OnMsgReceive callback);
        public delegate void CamMonitor_RegisterOnCamListChangeHandlerFuncT(long camMonitor, CamMonitor_callback_func_OnCamListChange callback);
        public delegate void CamMonitor_RegisterOnConnectStateChangedHandlerFuncT(long camMonitor, CamMonitor_callback_func_OnConnectStateChanged callback);
        public delegate void CamMonitor_RegisterDblClickHandlerFuncT(long camMonitor, CamMonitor_callback_func_DblClick callback);
        public delegate void CamMonitor_RegisterMouseDownHandlerFuncT(long camMonitor, CamMonitor_callback_func_MouseDown callback);
        public delegate void CamMonitor_RegisterOnVideoFrameHandlerFuncT(long camMonitor, CamMonitor_callback_func_OnVideoFrame callback);
        public delegate void CamMonitor_RegisterMouseUpHandlerFuncT(long camMonitor, CamMonitor_callback_func_MouseUp callback);
        public delegate void CamMonitor_RegisterMouseMoveHandlerFuncT(long camMonitor, CamMonitor_callback_func_MouseMove callback);
        public delegate void CamMonitor_RegisterOnMonitorEventHandlerFuncT(long camMonitor, CamMonitor_callback_func_MonitorEvent callback);
        public delegate void CamMonitor_RegisterOnVideoFrameExHandlerSafeFuncT(long camMonitor, CamMonitor_callback_func_OnVideoFrameEx callback);
        public delegate void CamMonitor_RegisterOnUserTimeEnterHandlerFuncT(long camMonitor, CamMonitor_callback_func_OnUserTimeEnter callback);
        public delegate void CamMonitor_RegisterOnCameraSetupHandlerFuncT(long camMonitor, CamMonitor_callback_func_OnCameraSetup callback);
        public delegate void CamMonitor_RegisterOnLayoutSwitchedSafeFuncT(long camMonitor, CamMonitor_callback_func_OnLayoutSwitched callback);
        /// <summary>
        /// ReadString takes a raw native string pointer instead of a monitor handle. It copies the
        /// text into the caller's StringBuilder under the same size rule as the Safe getters.
        /// </summary>
        public delegate int CamMonitor_ReadStringFuncT(IntPtr str, [MarshalAs(UnmanagedType.LPWStr)] StringBuilder res, int size);

        /// <summary>
        /// Описание интерфейса
        /// </summary>
        [DllHolder]
        public DllManager DllManager;
        /// <summary>
        /// Each DllProc Name must match the export's exact name in the library. The field's
        /// delegate type must match that export's native signature, because a mismatch in argument
        /// count or types corrupts the call at run time rather than failing at compile time.
        /// </summary>
        [DllProc(Name = "CamMonitor_InitLibrary")]
        public CamMonitor_InitLibraryFuncT InitLibrary;
        /// <summary>
        /// Ctor is the only export here that returns a long. That value is what the camMonitor
        /// parameter of every other instance delegate, Dtor included, accepts.
        /// </summary>
        [DllProc(Name = "CamMonitor_ctor")]
        public CamMonitor_ctorFuncT Ctor;
        [DllProc(Name = "CamMonitor_dtor")]
        public CamMonitor_dtorFuncT Dtor;
        [DllProc(Name = "CamMonitor_set_OnLoad")]
        public CamMonitor_set_OnLoadFuncT SetOnLoad;
        [DllProc(Name = "CamMonitor_get_OverlayMode")]
        public CamMonitor_get_OverlayModeFuncT GetOverlayMode;
        [DllProc(Name = "CamMonitor_set_OverlayMode")]
        public CamMonitor_set_OverlayModeFuncT SetOverlayMode;
        [DllProc(Name = "CamMonitor_get_CamMenuOptions")]
        public CamMonitor_get_CamMenuOptionsFuncT GetCamMenuOptions;
        [DllProc(Name = "CamMonitor_set_CamMenuOptions")]
        public CamMonitor_set_CamMenuOptionsFuncT SetCamMenuOptions;
        [DllProc(Name = "CamMonitor_get_CamButtonsOptions")]
        public CamMonitor_get_CamButtonsOptionsFuncT GetCamButtonsOptions;
        [DllProc(Name = "CamMonitor_set_CamButtonsOptions")]
        public CamMonitor_set_CamButtonsOptionsFuncT SetCamButtonsOptions;
        [DllProc(Name = "CamMonitor_get_MainPanelOptions")]
        public CamMonitor_get_MainPanelOptionsFuncT GetMainPanelOptions;
        [DllProc(Name = "CamMonitor_set_MainPanelOptions")]
        public CamMonitor_set_MainPanelOptionsFuncT SetMainPanelOptions;
        [DllProc(Name = "CamMonitor_get_CamMenuProcessingOptions")]
        public CamMonitor_get_CamMenuProcessingOptionsFuncT GetCamMenuProcessingOptions;
        [DllProc(Name = "CamMonitor_set_CamMenuProcessingOptions")]
        public CamMonitor_set_CamMenuProcessingOptionsFuncT SetCamMenuProcessingOptions;
        [DllProc(Name = "CamMonitor_get_RestoreModeTimeout")]
        public CamMonitor_get_RestoreModeTimeoutFuncT GetRestoreModeTimeout;
        [DllProc(Name = "CamMonitor_set_RestoreModeTimeout")]
        public CamMonitor_set_RestoreModeTimeoutFuncT SetRestoreModeTimeout;
        [DllProc(Name = "CamMonitor_get_KeysOptions")]
        public CamMonitor_get_KeysOptionsFuncT GetKeysOptions;
        [DllProc(Name = "CamMonitor_set_KeysOptions")]
        public CamMonitor_set_KeysOptionsFuncT SetKeysOptions;
        [DllProc(Name = "CamMonitor_Connect")]
        public CamMonitor_ConnectFuncT Connect;
        [DllProc(Name = "CamMonitor_IsConnected")]
        public CamMonitor_IsConnectedFuncT IsConnected;
        [DllProc(Name = "CamMonitor_SendRawMessage")]
        public CamMonitor_SendRawMessageFuncT SendRawMessage;
        [DllProc(Name = "CamMonitor_DoReactMonitor")]
        public CamMonitor_DoReactMonitorFuncT DoReactMonitor;
        [DllProc(Name = "CamMonitor_ShowCam")]
        public CamMonitor_ShowCamFuncT ShowCam;
        [DllProc(Name = "CamMonitor_OnSize")]
        public CamMonitor_OnSizeFuncT OnSize;
        [DllProc(Name = "CamMonitor_Disconnect")]
        public CamMonitor_DisconnectFuncT Disconnect;
        [DllProc(Name = "CamMonitor_RemoveAllCams")]
        public CamMonitor_RemoveAllCamsFuncT RemoveAllCams;
        /// <summary>
        /// Fields ending in Safe are the buffer-returning variants, and they follow the
        /// caller-buffer rule described on their delegate types.
        /// </summary>
        [DllProc(Name = "CamMonitor_GetCurIpSafe")]
        public CamMonitor_GetCurIpSafeFuncT GetCurIpSafe;
        [DllProc(Name = "CamMonitor_SetCallBackOptions")]
        public CamMonitor_SetCallBackOptionsFuncT SetCallBackOptions;
        [DllProc(Name = "CamMonitor_GetCamProcessing")]
        public CamMonitor_GetCamProcessingFuncT GetCamProcessing;
        [DllProc(Name = "CamMonitor_SetCamProcessing")]
        public CamMonitor_SetCamProcessingFuncT SetCamProcessing;
        [DllProc(Name = "CamMonitor_SetCamSize")]
        public CamMonitor_SetCamSizeFuncT SetCamSize;
        [DllProc(Name = "CamMonitor_GetCurrentFrameSafe")]
        public CamMonitor_GetCurrentFrameSafeFuncT GetCurrentFrameSafe;
        [DllProc(Name = "CamMonitor_GetLayoutSafe")]
        public CamMonitor_GetLayoutSafeFuncT GetLayoutSafe;
        [DllProc(Name = "CamMonitor_SetCamParams")]
        public CamMonitor_SetCamParamsFuncT SetCamParams;
        [DllProc(Name = "CamMonitor_SetExportDir")]
        public CamMonitor_SetExportDirFuncT SetExportDir;
        [DllProc(Name = "CamMonitor_GetExportDirSafe")]
        public CamMonitor_GetExportDirSafeFuncT GetExportDirSafe;
        [DllProc(Name = "CamMonitor_SetParam")]
        public CamMonitor_SetParamFuncT SetParam;
        /// <summary>
        /// The registration delegates all return void, so registering a callback cannot report
        /// failure back to managed code through these calls.
        /// </summary>
        [DllProc(Name = "CamMonitor_RegisterReadyStateChangeHandler")]
        public CamMonitor_RegisterReadyStateChangeHandlerFuncT RegisterReadyStateChangeHandler;
        [DllProc(Name = "CamMonitor_RegisterOnMsgReceiveHandlerSafe")]
        public CamMonitor_RegisterOnMsgReceiveHandlerSafeFuncT RegisterOnMsgReceiveHandlerSafe;
        [DllProc(Name = "CamMonitor_RegisterOnCamListChangeHandler")]
        public CamMonitor_RegisterOnCamListChangeHandlerFuncT RegisterOnCamListChangeHandler;
        [DllProc(Name = "CamMonitor_RegisterOnConnectStateChangedHandler")]
        public CamMonitor_RegisterOnConnectStateChangedHandlerFuncT RegisterOnConnectStateChangedHandler;
        [DllProc(Name = "CamMonitor_RegisterDblClickHandler")]
        public CamMonitor_RegisterDblClickHandlerFuncT RegisterDblClickHandler;
        [DllProc(Name = "CamMonitor_RegisterMouseDownHandler")]
        public CamMonitor_RegisterMouseDownHandlerFuncT RegisterMouseDownHandler;
        [DllProc(Name = "CamMonitor_RegisterOnVideoFrameHandler")]
        public CamMonitor_RegisterOnVideoFrameHandlerFuncT RegisterOnVideoFrameHandler;
        [DllProc(Name = "CamMonitor_RegisterMouseUpHandler")]
        public CamMonitor_RegisterMouseUpHandlerFuncT RegisterMouseUpHandler;
        [DllProc(Name = "CamMonitor_RegisterMouseMoveHandler")]
        public CamMonitor_RegisterMouseMoveHandlerFuncT RegisterMouseMoveHandler;
        [DllProc(Name = "CamMonitor_RegisterOnMonitorEventHandler")]
        public CamMonitor_RegisterOnMonitorEventHandlerFuncT RegisterOnMonitorEventHandler;
        [DllProc(Name = "CamMonitor_RegisterOnVideoFrameExHandlerSafe")]
        public CamMonitor_RegisterOnVideoFrameExHandlerSafeFuncT RegisterOnVideoFrameExHandlerSafe;
        [DllProc(Name = "CamMonitor_RegisterOnUserTimeEnterHandler")]
        public CamMonitor_RegisterOnUserTimeEnterHandlerFuncT RegisterOnUserTimeEnterHandler;
        [DllProc(Name = "CamMonitor_RegisterOnCameraSetupHandler")]
        public CamMonitor_RegisterOnCameraSetupHandlerFuncT RegisterOnCameraSetupHandler;
        [DllProc(Name = "CamMonitor_RegisterOnLayoutSwitchedSafe")]
        public CamMonitor_RegisterOnLayoutSwitchedSafeFuncT RegisterOnLayoutSwitchedSafe;
        /// <summary>
        /// Besides InitLibrary, ReadString is the only export here that takes no monitor handle.
        /// </summary>
        [DllProc(Name = "CamMonitor_ReadString")]
        public CamMonitor_ReadStringFuncT ReadString;

        /// <summary>
        /// Очищает описание интерфейса
        /// </summary>
        public void Dispose()
        {
            // The fields are set to null before the DllManager is disposed. Any later call through
            // this object then throws NullReferenceException in managed code instead of invoking a
            // delegate bound to the library.
            InitLibrary = null;
            Ctor = null;
            Dtor = null;
            SetOnLoad = null;
            GetOverlayMode = null;
            SetOverlayMode = null;
            GetCamMenuOptions = null;
            SetCamMenuOptions = null;
            GetCamButtonsOptions = null;
            SetCamButtonsOptions = null;
            GetMainPanelOptions = null;
            SetMainPanelOptions = null;
            GetCamMenuProcessingOptions = null;
            SetCamMenuProcessingOptions = null;
            GetRestoreModeTimeout = null;
            SetRestoreModeTimeout = null;
            GetKeysOptions = null;
            SetKeysOptions = null;
            Connect = null;
            IsConnected = null;
            SendRawMessage = null;
            DoReactMonitor = null;
            ShowCam = null;
            OnSize = null;
            Disconnect = null;
            RemoveAllCams = null;
            GetCurIpSafe = null;
            SetCallBackOptions = null;
            GetCamProcessing = null;
            SetCamProcessing = null;
            SetCamSize = null;
            GetCurrentFrameSafe = null;
            GetLayoutSafe = null;
            SetCamParams = null;
            SetExportDir = null;
            GetExportDirSafe = null;
            SetParam = null;
            RegisterReadyStateChangeHandler = null;
            RegisterOnMsgReceiveHandlerSafe = null;
            RegisterOnCamListChangeHandler = null;
            RegisterOnConnectStateChangedHandler = null;
            RegisterDblClickHandler = null;
            RegisterMouseDownHandler = null;
            RegisterOnVideoFrameHandler = null;
            RegisterMouseUpHandler = null;
            RegisterMouseMoveHandler = null;
            RegisterOnMonitorEventHandler = null;
            RegisterOnVideoFrameExHandlerSafe = null;
            RegisterOnUserTimeEnterHandler = null;
            RegisterOnCameraSetupHandler = null;
            RegisterOnLayoutSwitchedSafe = null;
            ReadString = null;
            // The DllManager is disposed last, after every delegate is dropped. It must be set
            // before Dispose is called, or this line throws NullReferenceException after the
            // fields have already been cleared.
            DllManager.Dispose();
        }
    }
}
