/*
 * Turns a table of raw native function pointers, held in a CamMonitorSDKV3 instance together with
 * its m_sdkVersion, into typed managed delegates stored in public fields. The constructor binds
 * the base set unconditionally. It binds the version 2 group only when the version is above 1, and
 * the version 3 pair only when it is above 2. SetNopsToLastVersion then fills the groups a lower
 * version lacks with local lambdas: registration calls become no-ops or return 0, while the
 * message API throws NotImplementedException. Last, the constructor replaces most A-suffixed
 * message delegates with throwing lambdas for every version. The using aliases map C type names
 * onto .NET types, for example DWORD to UInt32, BOOL to a four-byte Int32 rather than bool, and
 * size_t to a 32-bit UInt32.
 */
using System;
using System.Runtime.InteropServices;

namespace CamMonitorNativeLibrary
{
    using DWORD = UInt32;
    using Int32 = Int32;
	using LONG = Int32;

    using HGLOBAL = IntPtr;
    using HINSTANCE = IntPtr;
    using HLOCAL = IntPtr;
    using HRSRC = IntPtr;
    using HWND = IntPtr;
    using LPVOID = IntPtr;
    using LPCSTR = System.String;
	using LPWSTR = System.String;
    using LPSTR = System.String;
    using PWSTR = System.IntPtr;
    using PSTR = System.String;
    using HANDLE = System.IntPtr;

    using WORD = UInt16;
    using BOOL = System.Int32;
	using int32_t = System.Int32;
    using int64_t = System.Int64;
    using uint32_t = System.UInt32;
    using uint64_t = System.UInt64;
    using uint8_t = System.Byte;
    using size_t = System.UInt32;
    using ssize_t = System.Int32;

	using System.Runtime.CompilerServices;

	using GLdouble = System.Double;
	using GLfloat = System.Single;
	using GLenum = System.UInt32;
	using GLuint = System.UInt32;
	using GLint = System.Int32;
	using GLsizei = System.Int32;
	using GLubyte = System.Byte;

	using int64 = System.Int64;

	using System.Windows.Forms;



    /// <summary>
    /// Holds one public delegate per native export. Each bound delegate calls into the module that
    /// supplied the pointers, so that module has to stay loaded for as long as this object is used.
    /// After construction each field is either bound to native code or set to a local lambda. The
    /// one exception is m_CamMonitor_SetSaveConfigCallbacks, which has no stub.
    /// </summary>
    public class CamMonitorImportedSDK
    {
        const bool EnabeAnsiEncodingSdkVersion = false;

        /// <summary>
        /// Converts one native function pointer into a delegate of the requested type. The
        /// marshaller builds the call purely from the delegate type's declaration and nothing here
        /// checks it against the export, so the delegate type must match the native signature and
        /// calling convention exactly. A zero pointer makes GetDelegateForFunctionPointer throw,
        /// which aborts the constructor with no partial fallback.
        /// </summary>
        private static void SetFuncFromPtr<Func>(out Func func, IntPtr ptr, string fieldname) where Func : Delegate
        {
			// The cast holds because GetDelegateForFunctionPointer returns an instance of the
			// delegate type passed to it, and the generic constraint keeps Func a delegate type.
			func = (Func)Marshal.GetDelegateForFunctionPointer(ptr, typeof(Func));
			return;
		}

		/// <summary>
		/// Gives the delegates of groups the loaded version does not export a local lambda, so most
		/// fields can be called without first checking the version. The two tests are independent,
		/// not else-if. For version 1 both blocks run, for version 2 only the second runs, and for
		/// version 3 or higher neither runs. Their thresholds mirror the constructor's &gt; 1 and
		/// &gt; 2 tests, so a group stubbed here is exactly one the constructor skipped.
		/// </summary>
		private void SetNopsToLastVersion(long sdkVersion)
		{
			// Version 1 or lower (including 0 or negative values) lacks the version 2 group.
			// Add-cam registration becomes a lambda that ignores both arguments, so a handler
			// passed to it is simply dropped without error. Every message delegate instead throws
			// NotImplementedException, so a caller finds out at the first use that messages are
			// unavailable.
			if(sdkVersion < 2)
			{
				m_CamMonitor_RegisterOnAddCamInfo = (inst, callback) => { return; };
				m_msg4c_CreateMessageW = (obj, type, source, action) => { throw new NotImplementedException(); };
				m_msg4c_CreateMessageA = (obj, type, source, action) => { throw new NotImplementedException(); };
				m_msg4c_DecRef = (msg) => { throw new NotImplementedException(); };
				m_msg4c_GetUnsafePtr = (msg, ptr) => { throw new NotImplementedException(); };
				m_msg4c_CopyFrom = (msg, ptr) => { throw new NotImplementedException(); };
				m_msg4c_MsgToString_SafeW = (msg, ret, size) => { throw new NotImplementedException(); };
				m_msg4c_ParamsToString_SafeW = (msg, ret, size) => { throw new NotImplementedException(); };

				m_msg4c_GetSourceType_SafeW = (msg, ret, size) => { throw new NotImplementedException(); };
				m_msg4c_SetSourceTypeW = (msg, ptr) => { throw new NotImplementedException(); };

				m_msg4c_GetSourceId_SafeW = (msg, ret, size) => { throw new NotImplementedException(); };
				m_msg4c_SetSourceIdW = (msg, ptr) => { throw new NotImplementedException(); };

				m_msg4c_GetAction_SafeW = (msg, ret, size) => { throw new NotImplementedException(); };
				m_msg4c_SetActionW = (msg, ptr) => { throw new NotImplementedException(); };

				m_msg4c_GetParam_SafeW = (msg, param, ret, size) => { throw new NotImplementedException(); };
				m_msg4c_SetParamW = (msg, ret, size) => { throw new NotImplementedException(); };

				m_msg4c_StringToMsgW = (msg, ptr) => { throw new NotImplementedException(); };
				m_msg4c_StringToParamsW = (msg, ptr) => { throw new NotImplementedException(); };
				m_msg4c_MsgToDelimetedString_SafeW = (msg, d1, d2, ret, size) => { throw new NotImplementedException(); };

				m_msg4c_Clone = (msg) => { throw new NotImplementedException(); };
				m_msg4c_CoreEvent2React = (msg) => { throw new NotImplementedException(); };

				// These A-suffixed stubs are assigned again at the end of the constructor with the
				// same throwing body, so for version 1 both assignments end in identical
				// behaviour.
				m_msg4c_MsgToString_SafeA = (msg, ret, size) => { throw new NotImplementedException(); };
				m_msg4c_ParamsToString_SafeA = (msg, ret, size) => { throw new NotImplementedException(); };

				m_msg4c_GetSourceType_SafeA = (msg, ret, size) => { throw new NotImplementedException(); };
				m_msg4c_SetSourceTypeA = (msg, value) => { throw new NotImplementedException(); };

				m_msg4c_GetSourceId_SafeA = (msg, ret, size) => { throw new NotImplementedException(); };
				m_msg4c_SetSourceIdA = (msg, value) => { throw new NotImplementedException(); };

				m_msg4c_GetAction_SafeA = (msg, ret, size) => { throw new NotImplementedException(); };
				m_msg4c_SetActionA = (msg, value) => { throw new NotImplementedException(); };

				m_msg4c_GetParam_SafeA = (msg, param, ret, size) => { throw new NotImplementedException(); };
				m_msg4c_SetParamA = (msg, ret, size) => { throw new NotImplementedException(); };

				m_msg4c_StringToMsgA = (msg, value) => { throw new NotImplementedException(); };
				m_msg4c_StringToParamsA = (msg, value) => { throw new NotImplementedException(); };
				m_msg4c_MsgToDelimetedString_SafeA = (msg, d1, d2, ret, size) => { throw new NotImplementedException(); };

				m_msg4c_AddRef = (msg) => { throw new NotImplementedException(); };
			}
			// Version 2 or lower lacks the version 3 pair. Both stubs return 0 instead of calling
			// native code, so callers on an older SDK get a plain 0 result rather than an
			// exception.
			if(sdkVersion < 3)
			{
				m_CamMonitor_RegisterOnChangeCamInfo = (inst, callback) => { return 0; };
				m_CamMonitor_NeedChangeCamInfo = (inst) => { return 0; };
			}
		}

        /// <summary>
        /// Start of the base export set, which the constructor binds for every version. A zero
        /// pointer anywhere in this set makes construction throw.
        /// </summary>
        public CtorEx_Func m_ctorEx;

        public Dtor_Func m_dtor;

        public Set_OnLoad_Func m_set_OnLoad;

        public Get_OverlayMode_Func m_get_OverlayMode;

            public Set_OverlayMode_Func m_set_OverlayMode;

            public Get_CamMenuOptions_Func m_get_CamMenuOptions;

            public Set_CamMenuOptions_Func m_set_CamMenuOptions;

            public Get_CamButtonsOptions_Func m_get_CamButtonsOptions;

            public Set_CamButtonsOptions_Func m_set_CamButtonsOptions;

            public Get_MainPanelOptions_Func m_get_MainPanelOptions;

            public Set_MainPanelOptions_Func m_set_MainPanelOptions;

            public Get_CamMenuProcessingOptions_Func m_get_CamMenuProcessingOptions;

            public Set_CamMenuProcessingOptions_Func m_set_CamMenuProcessingOptions;

            public Get_RestoreModeTimeout_Func m_get_RestoreModeTimeout;

            public Set_RestoreModeTimeout_Func m_set_RestoreModeTimeout;

            public Get_KeysOptions_Func m_get_KeysOptions;

            public Set_KeysOptions_Func m_set_KeysOptions;

        public Connect_Func m_Connect;

        public IsConnected_Func m_IsConnected;

        public SendRawMessage_Func m_SendRawMessage;

        public DoReactMonitor_Func m_DoReactMonitor;

        public ShowCam_Func m_ShowCam;

        public Disconnect_Func m_Disconnect;

        public RemoveAllCams_Func m_RemoveAllCams;

        public GetCurIpSafe_Func m_GetCurIpSafe;

            public SetCallBackOptions_Func m_SetCallBackOptions;

            public GetCamProcessing_Func m_GetCamProcessing;

            public SetCamProcessing_Func m_SetCamProcessing;

            public SetCamSize_Func m_SetCamSize;

            public GetCurrentFrameSafe_Func m_GetCurrentFrameSafe;

            public GetLayoutSafe_Func m_GetLayoutSafe;

            public SetCamParams_Func m_SetCamParams;

            public SetExportDir_Func m_SetExportDir;

            public GetExportDirSafe_Func m_GetExportDirSafe;

            public SetParam_Func m_SetParam;

            public OnSize_Func m_OnSize;

            public RegisterReadyStateChangeHandler_Func m_RegisterReadyStateChangeHandler;

            public RegisterOnMsgReceiveHandlerSafe_Func m_RegisterOnMsgReceiveHandlerSafe;

            public RegisterOnCamListChangeHandler_Func m_RegisterOnCamListChangeHandler;

            public RegisterOnConnectStateChangedHandler_Func m_RegisterOnConnectStateChangedHandler;

            public RegisterDblClickHandler_Func m_RegisterDblClickHandler;

            public RegisterMouseDownHandler_Func m_RegisterMouseDownHandler;

            public RegisterOnVideoFrameHandler_Func m_RegisterOnVideoFrameHandler;

            public RegisterMouseUpHandler_Func m_RegisterMouseUpHandler;

            public RegisterMouseMoveHandler_Func m_RegisterMouseMoveHandler;

            public RegisterOnMonitorEventHandler_Func m_RegisterOnMonitorEventHandler;

            public RegisterOnVideoFrameExHandlerSafe_Func m_RegisterOnVideoFrameExHandlerSafe;

            public RegisterOnUserTimeEnterHandler_Func m_RegisterOnUserTimeEnterHandler;

            public RegisterOnCameraSetupHandler_Func m_RegisterOnCameraSetupHandler;

            public RegisterOnLayoutSwitchedSafe_Func m_RegisterOnLayoutSwitchedSafe;

            /// <summary>
            /// Last delegate of the base set; every field declared after it is bound only when the
            /// loaded version is high enough, and is otherwise stubbed.
            /// </summary>
            public ReadString_Func m_ReadString;


            #region // methods added in sdk version 2

            /// <summary>
            /// First member of the version 2 group. When the version is 1 or lower, it becomes a
            /// lambda that returns without doing anything, so no native callback is registered.
            /// </summary>
            public CamMonitor_RegisterOnAddCamInfo_Func m_CamMonitor_RegisterOnAddCamInfo;

            // messages handling api
            public msg4c_CreateMessageW_Func m_msg4c_CreateMessageW;

            /// <summary>
            /// Unlike the other A-suffixed message delegates, this one is not replaced at the end
            /// of the constructor. From version 2 on it calls native code, and below that it
            /// throws.
            /// </summary>
            public msg4c_CreateMessageA_Func m_msg4c_CreateMessageA;

            public msg4c_DecRef_Func m_msg4c_DecRef;

            public msg4c_GetUnsafePtr_Func m_msg4c_GetUnsafePtr;

            public msg4c_CopyFrom_Func m_msg4c_CopyFrom;

            /// <summary>
            /// W-suffixed message delegates are bound from native pointers from version 2 on and
            /// throw NotImplementedException below that.
            /// </summary>
            public msg4c_MsgToString_SafeW_Func m_msg4c_MsgToString_SafeW;

            public msg4c_ParamsToString_SafeW_Func m_msg4c_ParamsToString_SafeW;


            public msg4c_GetSourceType_SafeW_Func m_msg4c_GetSourceType_SafeW;

            public msg4c_SetSourceTypeW_Func m_msg4c_SetSourceTypeW;

            public msg4c_GetSourceId_SafeW_Func m_msg4c_GetSourceId_SafeW;

            public msg4c_SetSourceIdW_Func m_msg4c_SetSourceIdW;

            public msg4c_GetAction_SafeW_Func m_msg4c_GetAction_SafeW;

            public msg4c_SetActionW_Func m_msg4c_SetActionW;

            public msg4c_GetParam_SafeW_Func m_msg4c_GetParam_SafeW;

            public msg4c_SetParamW_Func m_msg4c_SetParamW;

            public msg4c_StringToMsgW_Func m_msg4c_StringToMsgW;

            public msg4c_StringToParamsW_Func m_msg4c_StringToParamsW;

            public msg4c_MsgToDelimetedString_SafeW_Func m_msg4c_MsgToDelimetedString_SafeW;

            public msg4c_Clone_Func m_msg4c_Clone;

            public msg4c_CoreEvent2React_Func m_msg4c_CoreEvent2React;

            /// <summary>
            /// From here through m_msg4c_MsgToDelimetedString_SafeA, the constructor never binds a
            /// native pointer. Each of these gets a throwing lambda at the end of construction,
            /// whatever the version.
            /// </summary>
            public msg4c_MsgToString_SafeA_Func m_msg4c_MsgToString_SafeA;

            public msg4c_ParamsToString_SafeA_Func m_msg4c_ParamsToString_SafeA;

            public msg4c_GetSourceType_SafeA_Func m_msg4c_GetSourceType_SafeA;

            public msg4c_SetSourceTypeA_Func m_msg4c_SetSourceTypeA;

            public msg4c_GetSourceId_SafeA_Func m_msg4c_GetSourceId_SafeA;

            public msg4c_SetSourceIdA_Func m_msg4c_SetSourceIdA;

            public msg4c_GetAction_SafeA_Func m_msg4c_GetAction_SafeA;

            public msg4c_SetActionA_Func m_msg4c_SetActionA;

            public msg4c_GetParam_SafeA_Func m_msg4c_GetParam_SafeA;

            public msg4c_SetParamA_Func m_msg4c_SetParamA;

            public msg4c_StringToMsgA_Func m_msg4c_StringToMsgA;

            public msg4c_StringToParamsA_Func m_msg4c_StringToParamsA;

            public msg4c_MsgToDelimetedString_SafeA_Func m_msg4c_MsgToDelimetedString_SafeA;

            /// <summary>
            /// Bound together with m_msg4c_DecRef from version 2 on, and throwing below it like
            /// DecRef does.
            /// </summary>
            public msg4c_AddRef_Func m_msg4c_AddRef;

            /// <summary>
            /// The only version 2 delegate with no stub in SetNopsToLastVersion. On version 1 it
            /// stays null, and invoking it there raises NullReferenceException, so check
            /// LoadedVersion before calling it.
            /// </summary>
            public CamMonitor_SetSaveConfigCallbacks_Func m_CamMonitor_SetSaveConfigCallbacks;
            #endregion

            #region // methods added in sdk version 3

            /// <summary>
            /// Bound only when the version is above 2; otherwise it is a lambda that returns 0.
            /// </summary>
            public CamMonitor_RegisterOnChangeCamInfo_Func m_CamMonitor_RegisterOnChangeCamInfo;
            #endregion

            #region // methods added in sdk version 3

            /// <summary>
            /// Follows the same rule as m_CamMonitor_RegisterOnChangeCamInfo: native from version
            /// 3, a lambda returning 0 below it.
            /// </summary>
            public CamMonitor_NeedChangeCamInfo_Func m_CamMonitor_NeedChangeCamInfo;
            #endregion
        /// <summary>
        /// The pointer table this object was built from, kept so LoadedVersion can read the version
        /// through it. It is public and writable, but replacing it after construction changes
        /// LoadedVersion without rebinding any delegate.
        /// </summary>
        public CamMonitorSDKV3 sdk;

		/// <summary>
		/// Reads m_sdkVersion from the stored table on every access, rather than a value captured
		/// during construction.
		/// </summary>
		public long LoadedVersion { get { return sdk.m_sdkVersion; } }

        /// <summary>
        /// Binds in three version-gated steps, then applies stubs, then applies the final
        /// A-suffixed overrides. Traced for version 2: the base set and the version 2 block are
        /// bound, and the version 3 block is skipped because 2 &gt; 2 is false.
        /// SetNopsToLastVersion then stubs only the version 3 pair, because 2 &lt; 3 holds but 2
        /// &lt; 2 does not. Finally, the last block replaces the A-suffixed message delegates.
        /// </summary>
        public CamMonitorImportedSDK(CamMonitorSDKV3 sdk)
        {
            // Assigned before any binding, because every SetFuncFromPtr call below reads its
            // pointer through this.sdk.
            this.sdk = sdk;
            SetFuncFromPtr(out m_ctorEx, this.sdk.m_ctorEx, "m_ctorEx");
            SetFuncFromPtr(out m_dtor, this.sdk.m_dtor, "m_dtor");
            SetFuncFromPtr(out m_set_OnLoad, this.sdk.m_set_OnLoad, "m_set_OnLoad");

            SetFuncFromPtr(out m_get_OverlayMode, this.sdk.m_get_OverlayMode, "m_get_OverlayMode");
            SetFuncFromPtr(out m_set_OverlayMode, this.sdk.m_set_OverlayMode, "m_set_OverlayMode");
            SetFuncFromPtr(out m_get_CamMenuOptions, this.sdk.m_get_CamMenuOptions, "m_get_CamMenuOptions");
            SetFuncFromPtr(out m_set_CamMenuOptions, this.sdk.m_set_CamMenuOptions, "m_set_CamMenuOptions");
            SetFuncFromPtr(out m_get_CamButtonsOptions, this.sdk.m_get_CamButtonsOptions, "m_get_CamButtonsOptions");
            SetFuncFromPtr(out m_set_CamButtonsOptions, this.sdk.m_set_CamButtonsOptions, "m_set_CamButtonsOptions");
            SetFuncFromPtr(out m_get_MainPanelOptions, this.sdk.m_get_MainPanelOptions, "m_get_MainPanelOptions");
            SetFuncFromPtr(out m_set_MainPanelOptions, this.sdk.m_set_MainPanelOptions, "m_set_MainPanelOptions");
            SetFuncFromPtr(out m_get_CamMenuProcessingOptions, this.sdk.m_get_CamMenuProcessingOptions, "m_get_CamMenuProcessingOptions");
            SetFuncFromPtr(out m_set_CamMenuProcessingOptions, this.sdk.m_set_CamMenuProcessingOptions, "m_set_CamMenuProcessingOptions");
            SetFuncFromPtr(out m_get_RestoreModeTimeout, this.sdk.m_get_RestoreModeTimeout, "m_get_RestoreModeTimeout");
            SetFuncFromPtr(out m_set_RestoreModeTimeout, this.sdk.m_set_RestoreModeTimeout, "m_set_RestoreModeTimeout");
            SetFuncFromPtr(out m_get_KeysOptions, this.sdk.m_get_KeysOptions, "m_get_KeysOptions");
            SetFuncFromPtr(out m_set_KeysOptions, this.sdk.m_set_KeysOptions, "m_set_KeysOptions");

            SetFuncFromPtr(out m_Connect, this.sdk.m_Connect, "m_Connect");
            SetFuncFromPtr(out m_IsConnected, this.sdk.m_IsConnected, "m_IsConnected");
            SetFuncFromPtr(out m_SendRawMessage, this.sdk.m_SendRawMessage, "m_SendRawMessage");
            SetFuncFromPtr(out m_DoReactMonitor, this.sdk.m_DoReactMonitor, "m_DoReactMonitor");
            SetFuncFromPtr(out m_ShowCam, this.sdk.m_ShowCam, "m_ShowCam");
            SetFuncFromPtr(out m_Disconnect, this.sdk.m_Disconnect, "m_Disconnect");
            SetFuncFromPtr(out m_RemoveAllCams, this.sdk.m_RemoveAllCams, "m_RemoveAllCams");
            SetFuncFromPtr(out m_GetCurIpSafe, this.sdk.m_GetCurIpSafe, "m_GetCurIpSafe");
            SetFuncFromPtr(out m_SetCallBackOptions, this.sdk.m_SetCallBackOptions, "m_SetCallBackOptions");
            SetFuncFromPtr(out m_GetCamProcessing, this.sdk.m_GetCamProcessing, "m_GetCamProcessing");
            SetFuncFromPtr(out m_SetCamProcessing, this.sdk.m_SetCamProcessing, "m_SetCamProcessing");
            SetFuncFromPtr(out m_SetCamSize, this.sdk.m_SetCamSize, "m_SetCamSize");
            SetFuncFromPtr(out m_GetCurrentFrameSafe, this.sdk.m_GetCurrentFrameSafe, "m_GetCurrentFrameSafe");
            SetFuncFromPtr(out m_GetLayoutSafe, this.sdk.m_GetLayoutSafe, "m_GetLayoutSafe");
            SetFuncFromPtr(out m_SetCamParams, this.sdk.m_SetCamParams, "m_SetCamParams");
            SetFuncFromPtr(out m_SetExportDir, this.sdk.m_SetExportDir, "m_SetExportDir");
            SetFuncFromPtr(out m_GetExportDirSafe, this.sdk.m_GetExportDirSafe, "m_GetExportDirSafe");
            SetFuncFromPtr(out m_SetParam, this.sdk.m_SetParam, "m_SetParam");
            SetFuncFromPtr(out m_OnSize, this.sdk.m_OnSize, "m_OnSize");
            SetFuncFromPtr(out m_RegisterReadyStateChangeHandler, this.sdk.m_RegisterReadyStateChangeHandler, "m_RegisterReadyStateChangeHandler");
            SetFuncFromPtr(out m_RegisterOnMsgReceiveHandlerSafe, this.sdk.m_RegisterOnMsgReceiveHandlerSafe, "m_RegisterOnMsgReceiveHandlerSafe");
            SetFuncFromPtr(out m_RegisterOnCamListChangeHandler, this.sdk.m_RegisterOnCamListChangeHandler, "m_RegisterOnCamListChangeHandler");
            SetFuncFromPtr(out m_RegisterOnConnectStateChangedHandler, this.sdk.m_RegisterOnConnectStateChangedHandler, "m_RegisterOnConnectStateChangedHandler");
            SetFuncFromPtr(out m_RegisterDblClickHandler, this.sdk.m_RegisterDblClickHandler, "m_RegisterDblClickHandler");
            SetFuncFromPtr(out m_RegisterMouseDownHandler, this.sdk.m_RegisterMouseDownHandler, "m_RegisterMouseDownHandler");
            SetFuncFromPtr(out m_RegisterOnVideoFrameHandler, this.sdk.m_RegisterOnVideoFrameHandler, "m_RegisterOnVideoFrameHandler");
            SetFuncFromPtr(out m_RegisterMouseUpHandler, this.sdk.m_RegisterMouseUpHandler, "m_RegisterMouseUpHandler");
            SetFuncFromPtr(out m_RegisterMouseMoveHandler, this.sdk.m_RegisterMouseMoveHandler, "m_RegisterMouseMoveHandler");
            SetFuncFromPtr(out m_RegisterOnMonitorEventHandler, this.sdk.m_RegisterOnMonitorEventHandler, "m_RegisterOnMonitorEventHandler");
            SetFuncFromPtr(out m_RegisterOnVideoFrameExHandlerSafe, this.sdk.m_RegisterOnVideoFrameExHandlerSafe, "m_RegisterOnVideoFrameExHandlerSafe");
            SetFuncFromPtr(out m_RegisterOnUserTimeEnterHandler, this.sdk.m_RegisterOnUserTimeEnterHandler, "m_RegisterOnUserTimeEnterHandler");
            SetFuncFromPtr(out m_RegisterOnCameraSetupHandler, this.sdk.m_RegisterOnCameraSetupHandler, "m_RegisterOnCameraSetupHandler");
            SetFuncFromPtr(out m_RegisterOnLayoutSwitchedSafe, this.sdk.m_RegisterOnLayoutSwitchedSafe, "m_RegisterOnLayoutSwitchedSafe");
            SetFuncFromPtr(out m_ReadString, this.sdk.m_ReadString, "m_ReadString");

			// Greater than 1 means version 2 or higher, the complement of the sdkVersion < 2 test
			// in SetNopsToLastVersion. Each delegate bound here is therefore either bound or
			// stubbed, never both.
			if(sdk.m_sdkVersion > 1)
            {
                #region // methods added in sdk version 2
                SetFuncFromPtr(out m_CamMonitor_RegisterOnAddCamInfo, this.sdk.m_CamMonitor_RegisterOnAddCamInfo, "m_CamMonitor_RegisterOnAddCamInfo");
                // messages handling api
                SetFuncFromPtr(out m_msg4c_CreateMessageW, this.sdk.m_msg4c_CreateMessageW, "m_msg4c_CreateMessageW");
                SetFuncFromPtr(out m_msg4c_CreateMessageA, this.sdk.m_msg4c_CreateMessageA, "m_msg4c_CreateMessageA");
                SetFuncFromPtr(out m_msg4c_DecRef, this.sdk.m_msg4c_DecRef, "m_msg4c_DecRef");
                SetFuncFromPtr(out m_msg4c_GetUnsafePtr, this.sdk.m_msg4c_GetUnsafePtr, "m_msg4c_GetUnsafePtr");
                SetFuncFromPtr(out m_msg4c_CopyFrom, this.sdk.m_msg4c_CopyFrom, "m_msg4c_CopyFrom");
                SetFuncFromPtr(out m_msg4c_MsgToString_SafeW, this.sdk.m_msg4c_MsgToString_SafeW, "m_msg4c_MsgToString_SafeW");
                SetFuncFromPtr(out m_msg4c_ParamsToString_SafeW, this.sdk.m_msg4c_ParamsToString_SafeW, "m_msg4c_ParamsToString_SafeW");

                SetFuncFromPtr(out m_msg4c_GetSourceType_SafeW, this.sdk.m_msg4c_GetSourceType_SafeW, "m_msg4c_GetSourceType_SafeW");
                SetFuncFromPtr(out m_msg4c_SetSourceTypeW, this.sdk.m_msg4c_SetSourceTypeW, "m_msg4c_SetSourceTypeW");

                SetFuncFromPtr(out m_msg4c_GetSourceId_SafeW, this.sdk.m_msg4c_GetSourceId_SafeW, "m_msg4c_GetSourceId_SafeW");
                SetFuncFromPtr(out m_msg4c_SetSourceIdW, this.sdk.m_msg4c_SetSourceIdW, "m_msg4c_SetSourceIdW");

                SetFuncFromPtr(out m_msg4c_GetAction_SafeW, this.sdk.m_msg4c_GetAction_SafeW, "m_msg4c_GetAction_SafeW");
                SetFuncFromPtr(out m_msg4c_SetActionW, this.sdk.m_msg4c_SetActionW, "m_msg4c_SetActionW");

                SetFuncFromPtr(out m_msg4c_GetParam_SafeW, this.sdk.m_msg4c_GetParam_SafeW, "m_msg4c_GetParam_SafeW");
                SetFuncFromPtr(out m_msg4c_SetParamW, this.sdk.m_msg4c_SetParamW, "m_msg4c_SetParamW");

                SetFuncFromPtr(out m_msg4c_StringToMsgW, this.sdk.m_msg4c_StringToMsgW, "m_msg4c_StringToMsgW");
                SetFuncFromPtr(out m_msg4c_StringToParamsW, this.sdk.m_msg4c_StringToParamsW, "m_msg4c_StringToParamsW");
                SetFuncFromPtr(out m_msg4c_MsgToDelimetedString_SafeW, this.sdk.m_msg4c_MsgToDelimetedString_SafeW, "m_msg4c_MsgToDelimetedString_SafeW");

                SetFuncFromPtr(out m_msg4c_Clone, this.sdk.m_msg4c_Clone, "m_msg4c_Clone");
                SetFuncFromPtr(out m_msg4c_CoreEvent2React, this.sdk.m_msg4c_CoreEvent2React, "m_msg4c_CoreEvent2React");
                // AddRef and the save-config callbacks close this group. The A-suffixed getters,
                // setters and string conversions are absent from it, since they get throwing
                // lambdas below.
                SetFuncFromPtr(out m_msg4c_AddRef, this.sdk.m_msg4c_AddRef, "m_msg4c_AddRef");
                SetFuncFromPtr(out m_CamMonitor_SetSaveConfigCallbacks, this.sdk.m_CamMonitor_SetSaveConfigCallbacks, "m_CamMonitor_SetSaveConfigCallbacks");
                #endregion
            }
            // Greater than 2 means version 3 or higher, the complement of sdkVersion < 3 in
            // SetNopsToLastVersion.
            if (sdk.m_sdkVersion > 2)
            {
                #region // methods added in sdk version 3
                SetFuncFromPtr(out m_CamMonitor_RegisterOnChangeCamInfo, this.sdk.m_CamMonitor_RegisterOnChangeCamInfo, "m_CamMonitor_RegisterOnChangeCamInfo");
                SetFuncFromPtr(out m_CamMonitor_NeedChangeCamInfo, this.sdk.m_CamMonitor_NeedChangeCamInfo, "m_CamMonitor_NeedChangeCamInfo");
                #endregion
            }
			// Runs after all binding and picks stubs by version number alone, not by checking for
			// null. Keeping its thresholds in step with the two tests above is what stops a bound
			// delegate from being overwritten by a stub.
			SetNopsToLastVersion(sdk.m_sdkVersion);

            // Runs last and for every version, so these A-suffixed delegates throw
            // NotImplementedException even when the loaded module is version 2 or higher. Their W
            // forms are the ones that reach native code from version 2 on.
            m_msg4c_MsgToString_SafeA = (msg, ret, size) => { throw new NotImplementedException(); };
            m_msg4c_ParamsToString_SafeA = (msg, ret, size) => { throw new NotImplementedException(); };

            m_msg4c_GetSourceType_SafeA = (msg, ret, size) => { throw new NotImplementedException(); };
            m_msg4c_SetSourceTypeA = (msg, value) => { throw new NotImplementedException(); };

            m_msg4c_GetSourceId_SafeA = (msg, ret, size) => { throw new NotImplementedException(); };
            m_msg4c_SetSourceIdA = (msg, value) => { throw new NotImplementedException(); };

            m_msg4c_GetAction_SafeA = (msg, ret, size) => { throw new NotImplementedException(); };
            m_msg4c_SetActionA = (msg, value) => { throw new NotImplementedException(); };

            m_msg4c_GetParam_SafeA = (msg, param, ret, size) => { throw new NotImplementedException(); };
            m_msg4c_SetParamA = (msg, ret, size) => { throw new NotImplementedException(); };

            m_msg4c_StringToMsgA = (msg, value) => { throw new NotImplementedException(); };
            m_msg4c_StringToParamsA = (msg, value) => { throw new NotImplementedException(); };
            // Last override. After it, every delegate field holds a non-null value, except
            // m_CamMonitor_SetSaveConfigCallbacks on version 1 or lower.
            m_msg4c_MsgToDelimetedString_SafeA = (msg, d1, d2, ret, size) => { throw new NotImplementedException(); };

        }
    }
}
