using System;
using System.Runtime.InteropServices;

namespace CamMonitorNativeLibrary
{
    /// <summary>
    /// The function table CamMonitor_get_SDK fills (version 1): the version the library gave, then one
    /// function pointer per entry, in this order (the native ABI).
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class CamMonitorSDKV1
    {
        public long m_sdkVersion;
        public IntPtr m_ctorEx, m_dtor, m_set_OnLoad, m_CreateWnd, m_get_Hwnd, m_get_OverlayMode, m_set_OverlayMode,
            m_get_CamMenuOptions, m_set_CamMenuOptions, m_get_CamButtonsOptions, m_set_CamButtonsOptions,
            m_get_MainPanelOptions, m_set_MainPanelOptions, m_get_CamMenuProcessingOptions,
            m_set_CamMenuProcessingOptions, m_get_RestoreModeTimeout, m_set_RestoreModeTimeout, m_get_KeysOptions,
            m_set_KeysOptions, m_Connect, m_IsConnected, m_SendRawMessage, m_SendRawMessageEx, m_DoReactMonitor,
            m_ShowCam, m_Disconnect, m_RemoveAllCams, m_GetCurIpSafe, m_SetCallBackOptions, m_GetCamProcessing,
            m_SetCamProcessing, m_SetCamSize, m_GetCurrentFrameSafe, m_GetLayoutSafe, m_SetCamParams, m_SetExportDir,
            m_GetExportDirSafe, m_SetParam, m_OnSize, m_RegisterReadyStateChangeHandler,
            m_RegisterOnMsgReceiveHandlerSafe, m_RegisterOnCamListChangeHandler,
            m_RegisterOnConnectStateChangedHandler, m_RegisterDblClickHandler, m_RegisterMouseDownHandler,
            m_RegisterMouseUpHandler, m_RegisterMouseMoveHandler, m_RegisterOnMonitorEventHandler,
            m_RegisterOnMsgReceiveExHandlerSafe, m_RegisterOnVideoFrameExHandlerSafe, m_RegisterOnVideoFrameHandler,
            m_RegisterOnUserTimeEnterHandler, m_RegisterOnCameraSetupHandler, m_RegisterOnLayoutSwitchedSafe,
            m_ReadString, m_GetRawPtr, m_SetRawPtr;
    }

    /// <summary>
    /// Versions 2 and 3 extend the version 1 table: the message (msg4c_*) API and the cam-info calls follow it.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class CamMonitorSDKV3 : CamMonitorSDKV1
    {
        public IntPtr m_CamMonitor_RegisterOnAddCamInfo, m_msg4c_CreateMessageW, m_msg4c_CreateMessageA,
            m_msg4c_DecRef, m_msg4c_GetUnsafePtr, m_msg4c_CopyFrom, m_msg4c_MsgToString_SafeW,
            m_msg4c_ParamsToString_SafeW, m_msg4c_GetSourceType_SafeW, m_msg4c_SetSourceTypeW,
            m_msg4c_GetSourceId_SafeW, m_msg4c_SetSourceIdW, m_msg4c_GetAction_SafeW, m_msg4c_SetActionW,
            m_msg4c_GetParam_SafeW, m_msg4c_SetParamW, m_msg4c_StringToMsgW, m_msg4c_StringToParamsW,
            m_msg4c_MsgToDelimetedString_SafeW, m_msg4c_Clone, m_msg4c_CoreEvent2React, m_msg4c_AddRef,
            m_CamMonitor_SetSaveConfigCallbacks;
        public IntPtr m_CamMonitor_RegisterOnChangeCamInfo, m_CamMonitor_NeedChangeCamInfo;
    }

    /// <summary>
    /// Settings handed to the native constructor (ctorEx), which is told their size.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct NativeCamMonitorSettings
    {
        public bool m_enableSettingsModal;
    }
}
