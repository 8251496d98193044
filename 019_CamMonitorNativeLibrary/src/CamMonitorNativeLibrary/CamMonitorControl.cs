/*
 * Hosts a native camera-monitor library inside a WinForms UserControl. At run time the constructor
 * loads the library and wraps it in an INativeCamMonitor. It looks for the library first by its
 * plain name, then in a Modules folder found from a config file or the registry. It then creates
 * one native instance and keeps its handle in _handle; in the designer a design-time
 * implementation is kept instead. Public methods forward to that instance with the handle, and
 * strings come back through a buffer that grows and retries. On Load the option properties are
 * bound to native getters and setters, and native callbacks are registered and raised as .NET
 * events, most of them posted to the UI thread; destroying the window handle, except during
 * recreation, releases the native instance.
 */
using System;
using System.Text;

using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.ComponentModel;

namespace CamMonitorNativeLibrary
{
    public class CamMonitorControl : UserControl
    {
        /// <summary>
        /// Win32 loader used by LoadDLL; it returns IntPtr.Zero on failure, which LoadDLL checks
        /// after each attempt.
        /// </summary>
        [DllImport("kernel32.dll", SetLastError = false)]
        static extern IntPtr LoadLibraryEx(string fileName, IntPtr hFile, int flags);
        
        /// <summary>
        /// Thrown by LoadDLL when neither the plain name nor the modules folder yields the library.
        /// LoadNativeLibByRegPath lets it through, so the control's constructor throws it.
        /// </summary>
        public class CamMonitorLibNotFoundException : Exception
        {
            public CamMonitorLibNotFoundException() 
            { 
            }
            public CamMonitorLibNotFoundException(string message)
                : base(message)
            { 
            }

            public CamMonitorLibNotFoundException(string message, Exception innerException) 
                : base(message, innerException)
            { 
            }
        }

        /// <summary>
        /// Comes from whichever implementation is current, so in the designer it reports the
        /// design-time object's value; -2 is returned only when no implementation is set.
        /// </summary>
        public long LoadedVersion
        {
            get
            {
                return _nativeCamMonitor != null
                    ? _nativeCamMonitor.LoadedVersion
                    : -2L;
            }
        }
        public string DllImportVersions
        {
            get
            {
                // The assembly's version is looked up among modules already loaded in this
                // process, then joined by a newline to the version text the native layer reports.
                return DllHelper.GetNetDllVersion("CamMonitorNativeLibrary.dll") + "\n" + _nativeCamMonitor.GetVersionInfo();
            }
        }
        /// <summary>
        /// Win32 LoadLibraryEx flags: the first adds the folder of the DLL being loaded to the
        /// search for its dependencies, the second adds the default directories; LoadDLL combines
        /// them only for the modules-folder attempt.
        /// </summary>
        private const int LOAD_LIBRARY_SEARCH_DLL_LOAD_DIR = 0x00000100;
        private const int LOAD_LIBRARY_SEARCH_DEFAULT_DIRS = 0x00001000;

        /// <summary>
        /// Each option property forwards to one wrapper field below; KeysOptions uses
        /// _CamMenuKeysOptionsGs and RestoreModeTimeout is the only unsigned one.
        /// </summary>
        public int OverlayMode { get { return _OverlayModeGs.GetValue(); } set { _OverlayModeGs.SetValue(value); } }
        public int CamMenuOptions { get { return _CamMenuOptionsGs.GetValue(); } set { _CamMenuOptionsGs.SetValue(value); } }
        public int CamButtonsOptions { get { return _CamButtonsOptionsGs.GetValue(); } set { _CamButtonsOptionsGs.SetValue(value); } }
        public int MainPanelOptions { get { return _MainPanelOptionsGs.GetValue(); } set { _MainPanelOptionsGs.SetValue(value); } }
        public int CamMenuProcessingOptions { get { return _CamMenuProcessingOptionsGs.GetValue(); } set { _CamMenuProcessingOptionsGs.SetValue(value); } }
        public uint RestoreModeTimeout { get { return _RestoreModeTimeoutGs.GetValue(); } set { _RestoreModeTimeoutGs.SetValue(value); } }
        public int KeysOptions { get { return _CamMenuKeysOptionsGs.GetValue(); } set { _CamMenuKeysOptionsGs.SetValue(value); } }

        /// <summary>
        /// Placeholder wrappers built only from an initial 0; outside the designer Load replaces
        /// every one with a wrapper bound to _handle and a native getter and setter, so a value set
        /// before Load stays in the discarded placeholder.
        /// </summary>
        GetSetInProcs<int> _OverlayModeGs = new GetSetInProcs<int>(0);
        GetSetInProcs<int> _CamMenuOptionsGs = new GetSetInProcs<int>(0);
        GetSetInProcs<int> _CamButtonsOptionsGs = new GetSetInProcs<int>(0);
        GetSetInProcs<int> _MainPanelOptionsGs = new GetSetInProcs<int>(0);
        GetSetInProcs<int> _CamMenuProcessingOptionsGs = new GetSetInProcs<int>(0);
        GetSetInProcs<uint> _RestoreModeTimeoutGs = new GetSetInProcs<uint>(0);
        GetSetInProcs<int> _CamMenuKeysOptionsGs = new GetSetInProcs<int>(0);

        /// <summary>
        /// Starts as the design-time implementation so the control can be shown in the designer; at
        /// run time InitWork either replaces it or throws, so it is never null after construction.
        /// </summary>
        private INativeCamMonitor _nativeCamMonitor = new NativeCamMonitorDesign();

        #region start
        /// <summary>
        /// Parameterless form for the designer and simple use; it enables the settings modal.
        /// </summary>
        public CamMonitorControl()
            :this(true)
        {
        }

        public CamMonitorControl(bool enableSettingsModal)
        {
            // Must run first: the colour query and ctorEx below call _nativeCamMonitor, which at
            // run time has to be the loaded library by then.
            InitWork();
            // Hooks Load and SizeChanged; a size change raised before ctorEx returns sees _handle
            // as 0 and only sets _needResize, which Load applies later.
            InitializeComponent();
			
			// The native layer may supply a replacement background colour; null keeps the current
			// BackColor.
			var color = _nativeCamMonitor.ChangeColor(BackColor);
			if ( color != null )
            {
				BackColor = color.Value;
            }

            NativeCamMonitorSettings nativeCamMonitorSettings = new NativeCamMonitorSettings();
            nativeCamMonitorSettings.m_enableSettingsModal = enableSettingsModal;

            // The returned handle identifies this control in every later native call and is
            // matched against the sender of every callback.
            _handle = _nativeCamMonitor.Call_CamMonitor_ctorEx(nativeCamMonitorSettings);
        }

        /// <summary>
        /// Zero means no native instance: before ctorEx returns and after Detach. The forwarding
        /// methods pass it on without checking.
        /// </summary>
        long _handle = 0;

        public void Connect(string ip, string login, string password, string arch_password, int param)
        {
            _nativeCamMonitor.Call_CamMonitor_Connect(_handle, ip, login, password, arch_password, param);
        }

        public int IsConnected()
        {
            return _nativeCamMonitor.Call_CamMonitor_IsConnected(_handle);
        }

        public int SendRawMessage(string message)
        {
            return _nativeCamMonitor.Call_CamMonitor_SendRawMessage(_handle, message);
        }
        public int DoReactMonitor(string message)
        {
            return _nativeCamMonitor.Call_CamMonitor_DoReactMonitor(_handle, message);
        }
        public int ShowCam(int camId, int compress, int show)
        {
            return _nativeCamMonitor.Call_CamMonitor_ShowCam(_handle, camId, compress, show);
        }

        public int Disconnect()
        {
            return _nativeCamMonitor.Call_CamMonitor_Disconnect(_handle);
        }

        public int RemoveAllCams()
        {
            return _nativeCamMonitor.Call_CamMonitor_RemoveAllCams(_handle);
        }

        /// <summary>
        /// Read through GetString, like the frame, layout and export folder getters, so results
        /// longer than 1000 characters are fetched with a second call.
        /// </summary>
        public string GetCurIp()
        {
            return GetString((s, size) => _nativeCamMonitor.Call_CamMonitor_GetCurIpSafe(_handle, s, size));
        }

        public void SetCallBackOptions(int camId, int options)
        {
            _nativeCamMonitor.Call_CamMonitor_SetCallBackOptions(_handle, camId, options);
        }

        public int GetCamProcessing(int camId, int property, int value)
        {
            return _nativeCamMonitor.Call_CamMonitor_GetCamProcessing(_handle, camId, property, value);
        }
        public int SetCamProcessing(int camId, int property, int value)
        {
            return _nativeCamMonitor.Call_CamMonitor_SetCamProcessing(_handle, camId, property, value);
        }

        public int SetCamSize(int camId, int w, int h)
        {
            return _nativeCamMonitor.Call_CamMonitor_SetCamSize(_handle, camId, w, h);
        }

        public string GetCurrentFrame(int camId, int quality)
        {
            return GetString((s, size) => _nativeCamMonitor.Call_CamMonitor_GetCurrentFrameSafe(_handle, camId, quality, s, size));
        }

        public string GetLayout()
        {
            return GetString((s, size) => _nativeCamMonitor.Call_CamMonitor_GetLayoutSafe(_handle, s, size));
        }

        public void SetCamParams(int camId, int wish_width, int fps)
        {
            _nativeCamMonitor.Call_CamMonitor_SetCamParams(_handle, camId, wish_width, fps);
        }

        public void SetExportDir(string path)
        {
            _nativeCamMonitor.Call_CamMonitor_SetExportDir(_handle, path);
        }

        public string GetExportDir()
        {
            return GetString((s, size) => _nativeCamMonitor.Call_CamMonitor_GetExportDirSafe(_handle, s, size));
        }

        public void SetParam(string paramName, string paramValue)
        {
            _nativeCamMonitor.Call_CamMonitor_SetParam(_handle, paramName, paramValue);
        }

        /// <summary>
        /// The callback delegates live in fields for as long as the control does; a delegate
        /// reachable only from native code could be collected by the garbage collector while its
        /// function pointer is still being called.
        /// </summary>
        private CamMonitor_callback_func_ReadyStateChange _ReadyStateChange;
        private CamMonitor_callback_func_OnMsgReceive _OnMsgReceive;
        private CamMonitor_callback_func_OnCamListChange _OnCamListChange;
        private CamMonitor_callback_func_OnConnectStateChanged _OnConnectStateChanged;
        private CamMonitor_callback_func_DblClick _DblClick;
        private CamMonitor_callback_func_MouseDown _MouseDown;
        private CamMonitor_callback_func_OnVideoFrame _OnVideoFrame;
        private CamMonitor_callback_func_MouseUp _MouseUp;
        private CamMonitor_callback_func_MouseMove _MouseMove;
        private CamMonitor_callback_func_MonitorEvent _MonitorEvent;
        private CamMonitor_callback_func_OnVideoFrameEx _OnVideoFrameEx;
        private CamMonitor_callback_func_OnUserTimeEnter _OnUserTimeEnter;
        private CamMonitor_callback_func_OnCameraSetup _OnCameraSetup;
        private CamMonitor_callback_func_OnLayoutSwitched _OnLayoutSwitched;
        private CamMonitor_callback_func_OnGotCamInfo _OnGotCamInfo;
        /// <summary>
        /// Reuses the OnGotCamInfo delegate type because both cam info callbacks share one
        /// signature.
        /// </summary>
        private CamMonitor_callback_func_OnGotCamInfo _OnChangeCamInfo;


        /// <summary>
        /// Set when a resize arrives while _handle is 0; Load sends the size once and clears it.
        /// </summary>
        private bool _needResize = false;

        /// <summary>
        /// Runs when the control is first shown, after the constructor has already created the
        /// native instance and stored _handle.
        /// </summary>
        private void CamMonitorControl_Load(object sender, EventArgs e)
        {
            // In the designer the placeholder wrappers stay, so the option properties never reach
            // native getters or setters there.
            if (!_nativeCamMonitor.IsDesignerMode)
            {
                _OverlayModeGs = new GetSetInProcs<int>(_handle, _nativeCamMonitor.Call_CamMonitor_get_OverlayMode, _nativeCamMonitor.Call_CamMonitor_set_OverlayMode);
                _CamMenuOptionsGs = new GetSetInProcs<int>(_handle, _nativeCamMonitor.Call_CamMonitor_get_CamMenuOptions, _nativeCamMonitor.Call_CamMonitor_set_CamMenuOptions);
                _CamButtonsOptionsGs = new GetSetInProcs<int>(_handle, _nativeCamMonitor.Call_CamMonitor_get_CamButtonsOptions, _nativeCamMonitor.Call_CamMonitor_set_CamButtonsOptions);
                _MainPanelOptionsGs = new GetSetInProcs<int>(_handle, _nativeCamMonitor.Call_CamMonitor_get_MainPanelOptions, _nativeCamMonitor.Call_CamMonitor_set_MainPanelOptions);
                _CamMenuProcessingOptionsGs = new GetSetInProcs<int>(_handle, _nativeCamMonitor.Call_CamMonitor_get_CamMenuProcessingOptions, _nativeCamMonitor.Call_CamMonitor_set_CamMenuProcessingOptions);
                _RestoreModeTimeoutGs = new GetSetInProcs<uint>(_handle, _nativeCamMonitor.Call_CamMonitor_get_RestoreModeTimeout, _nativeCamMonitor.Call_CamMonitor_set_RestoreModeTimeout);
                _CamMenuKeysOptionsGs = new GetSetInProcs<int>(_handle, _nativeCamMonitor.Call_CamMonitor_get_KeysOptions, _nativeCamMonitor.Call_CamMonitor_set_KeysOptions);
            }

            // Callbacks are created and registered in the designer too, against the design-time
            // implementation.
            _ReadyStateChange = new CamMonitor_callback_func_ReadyStateChange(ReadyStateChangeProc);
            _OnMsgReceive = new CamMonitor_callback_func_OnMsgReceive(OnMsgReceiveProc);
            _OnCamListChange = new CamMonitor_callback_func_OnCamListChange(OnCamListChangeProc);
            _OnConnectStateChanged = new CamMonitor_callback_func_OnConnectStateChanged(OnConnectStateChangedProc);
            _DblClick = new CamMonitor_callback_func_DblClick(DblClickProc);
            _MouseDown = new CamMonitor_callback_func_MouseDown(MouseDownProc);
            _OnVideoFrame = new CamMonitor_callback_func_OnVideoFrame(OnVideoFrameProc);
            _MouseUp = new CamMonitor_callback_func_MouseUp(MouseUpProc);
            _MouseMove = new CamMonitor_callback_func_MouseMove(MouseMoveProc);
            _MonitorEvent = new CamMonitor_callback_func_MonitorEvent(MonitorEventProc);
            _OnVideoFrameEx = new CamMonitor_callback_func_OnVideoFrameEx(OnVideoFrameExProc);
            _OnUserTimeEnter = new CamMonitor_callback_func_OnUserTimeEnter(OnUserTimeEnterProc);
            _OnCameraSetup = new CamMonitor_callback_func_OnCameraSetup(OnCameraSetupProc);
            _OnLayoutSwitched = new CamMonitor_callback_func_OnLayoutSwitched(OnLayoutSwitchedProc);
            _OnGotCamInfo = new CamMonitor_callback_func_OnGotCamInfo(OnGotCamInfoProc);
            _OnChangeCamInfo = new CamMonitor_callback_func_OnGotCamInfo(OnChangeCamInfoProc);

            _nativeCamMonitor.Call_CamMonitor_RegisterReadyStateChangeHandler(_handle, _ReadyStateChange);
            _nativeCamMonitor.Call_CamMonitor_RegisterOnMsgReceiveHandlerSafe(_handle, _OnMsgReceive);
            _nativeCamMonitor.Call_CamMonitor_RegisterOnCamListChangeHandler(_handle, _OnCamListChange);
            _nativeCamMonitor.Call_CamMonitor_RegisterOnConnectStateChangedHandler(_handle, _OnConnectStateChanged);
            _nativeCamMonitor.Call_CamMonitor_RegisterDblClickHandler(_handle, _DblClick);
            _nativeCamMonitor.Call_CamMonitor_RegisterMouseDownHandler(_handle, _MouseDown);
            _nativeCamMonitor.Call_CamMonitor_RegisterOnVideoFrameHandler(_handle, _OnVideoFrame);
            _nativeCamMonitor.Call_CamMonitor_RegisterMouseUpHandler(_handle, _MouseUp);
            _nativeCamMonitor.Call_CamMonitor_RegisterMouseMoveHandler(_handle, _MouseMove);
            _nativeCamMonitor.Call_CamMonitor_RegisterOnMonitorEventHandler(_handle, _MonitorEvent);
            _nativeCamMonitor.Call_CamMonitor_RegisterOnVideoFrameExHandler(_handle, _OnVideoFrameEx);
            _nativeCamMonitor.Call_CamMonitor_RegisterOnUserTimeEnterHandler(_handle, _OnUserTimeEnter);
            _nativeCamMonitor.Call_CamMonitor_RegisterOnCameraSetupHandler(_handle, _OnCameraSetup);

		    // Reading this.Handle creates the window if it does not exist yet, so the native side
		    // always receives a valid window handle.
		    _nativeCamMonitor.Call_CamMonitor_set_OnLoad(_handle, this.Handle);
            _nativeCamMonitor.Call_CamMonitor_RegisterOnLayoutSwitchedSafe(_handle, _OnLayoutSwitched);
            _nativeCamMonitor.Call_CamMonitor_RegisterOnGotCamInfo(_handle, _OnGotCamInfo);
            _nativeCamMonitor.Call_CamMonitor_RegisterOnChangeCamInfo(_handle, _OnChangeCamInfo);
            // Applies a size change that happened before the native instance existed, so the
            // native view starts at the control's real size.
            if (_needResize)
            {
                _needResize = false;
                _nativeCamMonitor.Call_CamMonitor_OnSize(_handle, Size.Width, Size.Height);
            }
        }

        /// <summary>
        /// Turns a raw long message handle into an INativeMsg through the native layer; it does not
        /// use _handle.
        /// </summary>
        public INativeMsg AsMessage(long handle)
        {
            return _nativeCamMonitor.Call_CamMonitor_MessageFromRawHandle(handle);
        }

        /// <summary>
        /// Forwards the new size while a native instance exists; otherwise, before ctorEx or after
        /// Detach, it only remembers that a resize is due.
        /// </summary>
        private void CamMonitorControl_SizeChanged(object sender, EventArgs e)
        {
            if (_handle != 0)
            {
                _nativeCamMonitor.Call_CamMonitor_OnSize(_handle, Size.Width, Size.Height);
            }
            else
            {
                _needResize = true;
            }
        }

        public void NeedChangeCamInfo()
        {
            _nativeCamMonitor.Call_CamMonitor_NeedChangeCamInfo(_handle);
        }

        /// <summary>
        /// Contract for GetString: write into the buffer up to the given capacity and return the
        /// size actually needed.
        /// </summary>
        delegate int GetStringCallbacck(StringBuilder str, int size);

        /// <summary>
        /// Starts with room for 1000 characters and lets the callback report a larger need.
        /// Example: a 1500-character result makes the first call return 1500, capacity becomes
        /// 1500, the second call fills it and returns 1500, and the loop ends.
        /// </summary>
        private string GetString(GetStringCallbacck callback)
        {
            StringBuilder stringBuilder = new StringBuilder(1000);
            bool again;
            do
            {
                again = false;
                int size = callback(stringBuilder, stringBuilder.Capacity);
                // Only a reported size above capacity causes a retry; any size at or below it,
                // including zero or a negative value, ends the loop with whatever the buffer
                // holds.
                if (size > stringBuilder.Capacity)
                {
                    stringBuilder.Capacity = size;              
                    again = true;
                }                
            } while (again);            
            return stringBuilder.ToString();
        }

        /// <summary>
        /// Copies a string from a native pointer through ReadString, with the same grow-and-retry
        /// rule, so its length need not be known in advance.
        /// </summary>
        private string GetStringPtr(IntPtr sptr)
        {
            return GetString((s, size) => _nativeCamMonitor.Call_CamMonitor_ReadString(sptr, s, size));            
        }
        #endregion start

        #region stop
        /// <summary>
        /// Releases the native instance at most once; zeroing _handle turns repeated calls into
        /// no-ops and makes callbacks still queued fail their sender == _handle check.
        /// </summary>
        public void Detach()
        {
            if (_handle != 0)
            {
                _nativeCamMonitor.Call_CamMonitor_dtor(_handle);
                _handle = 0;
            }
        }

        /// <summary>
        /// Destroying the window, other than for handle recreation, also releases the native instance.
        /// </summary>
        protected override void OnHandleDestroyed(EventArgs e)
        {
            // RecreatingHandle is true while WinForms rebuilds the window, for example after a
            // style change; the native instance must outlive that.
            if (!RecreatingHandle)
            {
                Detach();
            }
            base.OnHandleDestroyed(e);
        }
        #endregion stop

        #region Events

        public event _DCamMonitorEvents_ReadyStateChangeEventHandler ReadyStateChange;
        public event _DCamMonitorEvents_OnMsgReceiveEventHandler OnMsgReceive;
        public event _DCamMonitorEvents_OnCamListChangeEventHandler OnCamListChange;
        public event _DCamMonitorEvents_OnConnectStateChangedEventHandler OnConnectStateChanged;
        public event _DCamMonitorEvents_DblClickEventHandler DblClick;
        public event _DCamMonitorEvents_MouseDownEventHandler MouseDownEvent;
        public event _DCamMonitorEvents_OnVideoFrameEventHandler OnVideoFrame;
        public event _DCamMonitorEvents_MouseUpEventHandler MouseUpEvent;
        public event _DCamMonitorEvents_MouseMoveEventHandler MouseMoveEvent;
        public event _DCamMonitorEvents_OnMonitorEventEventHandler OnMonitorEvent;
        public event _DCamMonitorEvents_OnMsgReceiveExEventHandler OnMsgReceiveEx;
        public event _DCamMonitorEvents_OnVideoFrameExEventHandler OnVideoFrameEx;
        public event _DCamMonitorEvents_OnUserTimeEnterEventHandler OnUserTimeEnter;
        public event _DCamMonitorEvents_OnCameraSetupEventHandler OnCameraSetup;
        public event _DCamMonitorEvents_OnLayoutSwitchedEventHandler OnLayoutSwitched;
        public event _DCamMonitorEvents_OnGotCamInfoEventHandler OnGotCamInfo;
        public event _DCamMonitorEvents_OnGotCamInfoEventHandler OnChangeCamInfo;


        /// <summary>
        /// Most callbacks are posted to the UI thread with BeginInvoke. The sender and subscriber
        /// checks run inside the lambda at dispatch time, so a callback queued before Detach, or
        /// one from another instance, is dropped.
        /// </summary>
        private void ReadyStateChangeProc(long sender, int state)
        {
            BeginInvoke(new MethodInvoker(
                () =>
                {
                    if (sender == _handle && ReadyStateChange != null)
                        ReadyStateChange(this, new _DCamMonitorEvents_ReadyStateChangeEvent(state));                    
                }));
        }

        private void OnMsgReceiveProc(long sender, IntPtr pmsg)
        {
            // The text is copied while still inside the callback, so the queued lambda holds a
            // managed string rather than the native pointer.
            var msg = GetStringPtr(pmsg);
            BeginInvoke(new MethodInvoker(
                () =>
                {
                    if (sender == _handle && OnMsgReceive != null)
                        OnMsgReceive(this, new _DCamMonitorEvents_OnMsgReceiveEvent(msg));                    
                }));
        }

        private void OnCamListChangeProc(long sender, int camId, int action)
        {
            BeginInvoke(new MethodInvoker(
                () =>
                {
                    if (sender == _handle && OnCamListChange != null)
                        OnCamListChange(this, new _DCamMonitorEvents_OnCamListChangeEvent(camId, action));                    
                }));
        }

        private void OnConnectStateChangedProc(long sender, int state)
        {
            BeginInvoke(new MethodInvoker(
                () =>
                {
                    if (sender == _handle && OnConnectStateChanged != null)
                        OnConnectStateChanged(this, new _DCamMonitorEvents_OnConnectStateChangedEvent(state));                    
                }));
        }

        private void DblClickProc(long sender, int button, int shift, int x, int y)
        {
            BeginInvoke(new MethodInvoker(
                () =>
                {
                    if (sender == _handle && DblClick != null)
                        DblClick(this, new _DCamMonitorEvents_DblClickEvent(button, shift, x, y));                    
                }));
        }

        private void MouseDownProc(long sender, int button, int shift, int x, int y)
        {
            BeginInvoke(new MethodInvoker(
                () =>
                {
                    if (sender == _handle && MouseDownEvent != null)
                        MouseDownEvent(this, new _DCamMonitorEvents_MouseDownEvent(button, shift, x, y));                    
                }));
        }

        /// <summary>
        /// Raised synchronously on the thread that made the callback, without BeginInvoke, so
        /// handlers that touch controls must marshal to the UI thread themselves.
        /// </summary>
        private void OnVideoFrameProc(long sender, int camId, double date, int fraction, IntPtr buffer, int size)
        {
            // Checking first means no frame is copied when nobody subscribes; otherwise the
            // handler gets its own array of size bytes, independent of the native buffer.
            if (sender == _handle && OnVideoFrame != null)
            {
                byte[] buffer_arr = new byte[size];
                Marshal.Copy(buffer, buffer_arr, 0, size);

                OnVideoFrame(this, new _DCamMonitorEvents_OnVideoFrameEvent(camId, date, fraction, buffer_arr));
            }
        }

        private void MouseUpProc(long sender, int button, int shift, int x, int y)
        {
            BeginInvoke(new MethodInvoker(
                () =>
                {
                    if (sender == _handle && MouseUpEvent != null)
                        MouseUpEvent(this, new _DCamMonitorEvents_MouseUpEvent(button, shift, x, y));                    
                }));
        }

        private void MouseMoveProc(long sender, int button, int shift, int x, int y)
        {
            BeginInvoke(new MethodInvoker(
                () =>
                {
                    if (sender == _handle && MouseMoveEvent != null)
                        MouseMoveEvent(this, new _DCamMonitorEvents_MouseMoveEvent(button, shift, x, y));                    
                }));
            
        }

        private void MonitorEventProc(long sender, int eventType, int param1, int param2)
        {
            BeginInvoke(new MethodInvoker(
                () =>
                {
                    if (sender == _handle && OnMonitorEvent != null)
                        OnMonitorEvent(this, new _DCamMonitorEvents_OnMonitorEventEvent(eventType, param1, param2));                    
                }));
        }

        private void OnMsgReceiveExProc(long sender, string t, string id, string action, string paramsFormat, object par)
        {
            if (sender == _handle && OnMsgReceiveEx != null)
            {
                OnMsgReceiveEx(this, new _DCamMonitorEvents_OnMsgReceiveExEvent(t, id, action, paramsFormat, par));
            }
        }

        private void OnVideoFrameExProc(long sender, int camId, double date, int fraction, int milliseconds, string filename, int frameNumber, int totalFrames, string subtitles, IntPtr buffer, int size)
        {
            if (sender == _handle && OnVideoFrameEx != null)
            {
                byte[] buffer_arr = new byte[size];
                // A null buffer still yields a zero-filled array of size bytes rather than a null
                // array.
                if (buffer != IntPtr.Zero)
                    Marshal.Copy(buffer, buffer_arr, 0, size);

                OnVideoFrameEx(this, new _DCamMonitorEvents_OnVideoFrameExEvent(camId, date, fraction, milliseconds, filename, frameNumber, totalFrames, subtitles, buffer_arr));
            }
        }
        private void OnUserTimeEnterProc(long sender, int camId, double date)
        {
            BeginInvoke(new MethodInvoker(
                () =>
                {
                    if (sender == _handle && OnUserTimeEnter != null)
                        OnUserTimeEnter(this, new _DCamMonitorEvents_OnUserTimeEnterEvent(camId, date));
                }));
        }

        /// <summary>
        /// Synchronous as well: the raw canSetup pointer is handed straight to the handler, which
        /// runs before the native call returns.
        /// </summary>
        private void OnCameraSetupProc(long sender, int camId, IntPtr canSetup)
        {
            if (sender == _handle && OnCameraSetup != null)
            {
                OnCameraSetup(this, new _DCamMonitorEvents_OnCameraSetupEvent(camId, canSetup));
            }
        }

        private void OnLayoutSwitchedProc(long sender, IntPtr pmsg)
        {
            // Same copy-before-posting rule as OnMsgReceiveProc.
            var msg = GetStringPtr(pmsg);
            BeginInvoke(new MethodInvoker(
                () =>
                {
                    if (sender == _handle && OnLayoutSwitched != null)
                        OnLayoutSwitched(this, new _DCamMonitorEvents_OnLayoutSwitchedEvent(msg));
                }));
        }

        /// <summary>
        /// Synchronous because the handler's int is returned to native code; 0 comes back for a
        /// stale sender or when nobody subscribed, and with several subscribers the last one's
        /// return value is used.
        /// </summary>
        private int OnGotCamInfoProc(long sender, long pmsg)
        {
            if (sender == _handle && OnGotCamInfo != null)
                return OnGotCamInfo(this, new _DCamMonitorEvents_OnGotCamInfo(pmsg));
            return 0;
        }

        /// <summary>
        /// Same contract as OnGotCamInfoProc, for the change callback.
        /// </summary>
        private int OnChangeCamInfoProc(long sender, long pmsg)
        {
            if (sender == _handle && OnChangeCamInfo != null)
                return OnChangeCamInfo(this, new _DCamMonitorEvents_OnGotCamInfo(pmsg));
            return 0;
        }

        #endregion Events

        /// <summary>
        /// IntPtr.Size is 4 only in a 32-bit process, which selects Modules rather than Modules64.
        /// solutionDir is concatenated as it is, so it needs a trailing backslash: with "D:\Cam\" a
        /// 64-bit process gets "D:\Cam\Modules64\". Null or empty gives an empty string.
        /// </summary>
        private static string GetModulesPath(string solutionDir)
        {
            if (IntPtr.Size == 4)
            {
                //Use 32bit build of dll
                if (!string.IsNullOrEmpty(solutionDir))
                    return solutionDir + @"Modules\";
            }
            else
            {
                //Use 64bit build of dll
                if (!string.IsNullOrEmpty(solutionDir))
                    return solutionDir + @"Modules64\";
            }

            return string.Empty;
        }

        private static IntPtr LoadDLL(string modulesPath)
        {
            // The file name follows process bitness, matching the folder chosen by GetModulesPath.
            var dllName             = IntPtr.Size == 4 ? "CamMonitorNative_x86.dll" : "CamMonitorNative_x64.dll";
            // The first attempt uses the plain name with flags 0, so Windows applies its standard
            // DLL search order.
            var retPtr = LoadLibraryEx(dllName, IntPtr.Zero, 0);
            // An empty path fails Directory.Exists, so then only the plain-name attempt counts
            // before the exception below.
            if (retPtr == IntPtr.Zero && System.IO.Directory.Exists(modulesPath))
            {
                retPtr = LoadLibraryEx(System.IO.Path.Combine(modulesPath, dllName), IntPtr.Zero, LOAD_LIBRARY_SEARCH_DLL_LOAD_DIR | LOAD_LIBRARY_SEARCH_DEFAULT_DIRS);                
            }

            if (retPtr == IntPtr.Zero)
            {
                throw new CamMonitorLibNotFoundException("Couldn't find a CamMonitor DLL file to load.");
            }

            return retPtr;
        }

        /// <summary>
        /// Uses the versioned loader when the library exposes it and otherwise falls back to the V0
        /// wrapper over the same module handle. InitLibrary then runs once per successful load, and
        /// a not-found exception from LoadDLL passes through unchanged.
        /// </summary>
        private static INativeCamMonitor LoadNativeLib(string path)
        {
            INativeCamMonitor nativeSDK = null;

            IntPtr handle = LoadDLL(path);
            if (NativeCamMonitorVersionedLoader.IsAvailable(handle))
            {
                nativeSDK = NativeCamMonitorVersionedLoader.GetSDK(handle);
            }
            else
            {
                nativeSDK = new NativeCamMonitorV0(handle);
            }

            nativeSDK.Call_CamMonitor_InitLibrary();

            return nativeSDK;
        }

        /// <summary>
        /// Registry fallback. A missing library throws CamMonitorLibNotFoundException; any other
        /// failure yields null.
        /// </summary>
        private static INativeCamMonitor LoadNativeLibByRegPath()
        {
            try
            {
                // An empty InstallPath yields an empty modules path, and LoadDLL then tries only
                // the plain name.
                string instPath = SmallRegistry.GetValue("InstallPath", string.Empty);
                var modulesPath = GetModulesPath(instPath);
                return LoadNativeLib(modulesPath);
            }
            catch (Exception e) when (!(e is CamMonitorLibNotFoundException))
            {
                return null;
            }
        }

        /// <summary>
        /// The config-file route comes first, and the registry route follows when the configured
        /// path is empty or anything in the config route throws. Because the else branch sits
        /// inside the try, a not-found thrown there is caught and the registry route runs a second
        /// time; a not-found from that second run propagates. Null means the registry route failed
        /// for another reason.
        /// </summary>
        internal static INativeCamMonitor TryLoadNativeLib()
        {
            try
            {
                // Reading RootSettings triggers ModulePathFinder's static constructor, which reads
                // config.xml.
                var modulesPath = GetModulesPath(ModulePathFinder.RootSettings.InstallPath);
                if (!string.IsNullOrEmpty(modulesPath))
                {
                    return LoadNativeLib(modulesPath);
                }
                else
                {
                    return LoadNativeLibByRegPath();
                }
            }
            catch (Exception)
            { 
                return LoadNativeLibByRegPath();
            }
        }

        /// <summary>
        /// The native library is loaded only at run time. If no lookup finds and loads it,
        /// CamMonitorLibNotFoundException reaches the caller.
        /// </summary>
        public void InitWork()
        {
            // LicenseManager reports DesignTime inside the forms designer; there no DLL is loaded
            // and the design-time implementation stays.
            if (LicenseManager.UsageMode == LicenseUsageMode.Runtime)
            {
                // A null from TryLoadNativeLib, a registry-route failure other than a missing
                // library, also ends here as CamMonitorLibNotFoundException.
                _nativeCamMonitor = TryLoadNativeLib() ?? throw new CamMonitorLibNotFoundException("Couldn't load a CamMonitor DLL file.");
            }
        }

        #region CamMonitorDesigner
        #region Component Designer generated code

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Only the designer container is disposed here; the native instance is released
            // through OnHandleDestroyed or Detach.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
			this.SuspendLayout();
			// 
			// CamMonitorControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "CamMonitorControl";
			this.Load += new System.EventHandler(this.CamMonitorControl_Load);
			this.SizeChanged += new System.EventHandler(this.CamMonitorControl_SizeChanged);
			this.ResumeLayout(false);
        }
        #endregion
        #endregion CamMonitorDesigner
    }
}
