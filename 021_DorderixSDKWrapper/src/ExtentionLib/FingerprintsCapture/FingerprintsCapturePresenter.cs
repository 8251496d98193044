/*
 * Runs a modal fingerprint capture dialog. A presenter starts the capturer without waiting, then
 * loads the stored per-finger options keyed by finger number. It lets the user capture or remove a
 * print for the selected finger and reports, after the dialog closes, whether anything changed.
 * The view model holds bindable state and three commands. CommandButton ties a Command to a
 * WinForms button and refreshes when CommandManager broadcasts an invalidation. GUIDispatcher runs
 * delegates on the thread of a sync object that must be registered through Initialize first.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using QuadeDor;

#endregion

namespace ExtentionLib.FingerprintsCapture
{
    public class CanExecuteEventArgs : EventArgs
    {
        public bool CanExecute { get; set; }
    }

    /// <summary>
    /// Bindable state shared between the presenter and the view. The presenter reacts to
    /// PropertyChanged for SelectedFinger, so that property's name must stay as it is.
    /// </summary>
    public class FPCViewModel : BindableBase
    {
        bool _changesMade;
        bool _allowUserInput;
        bool _isBusy;
        /// <summary>
        /// Bit mask of fingers that hold a print: bit n-1 is set for finger n, so fingers 1 and 3
        /// give 5.
        /// </summary>
        int _visibleFingers;
        string _infoText;
        /// <summary>
        /// Zero means no finger is selected. Capture and Remove both require a value above zero.
        /// </summary>
        byte _selectedFinger;

        public FPCViewModel()
        {
            OkCommand = new Command("OK");
            CaptureCommand = new Command(Properties.Resources.Capture);    
            RemoveCommand = new Command(Properties.Resources.Remove);

            FingerData = new FingerViewModel();
        }

        public bool AllowUserInput
        {
            get { return _allowUserInput; }
            set { setBindable(ref _allowUserInput, value); }
        }

        public bool ChangesMade
        {
            get { return _changesMade; }
            set { setBindable(ref _changesMade, value); }
        }

        public bool IsBusy
        {
            get { return _isBusy; }
            set { setBindable(ref _isBusy, value); }
        }

        public string InfoText
        {
            get { return _infoText; }
            set { setBindable(ref _infoText, value); }
        }

        public byte SelectedFinger
        {
            get { return _selectedFinger; }
            set { setBindable(ref _selectedFinger, value); }
        }

        public int VisibleFingers
        {
            get { return _visibleFingers; }
            set { setBindable(ref _visibleFingers, value); }
        }

        public FingerViewModel FingerData { get; private set; }
        public Command OkCommand { get; private set; }
        public Command CaptureCommand { get; private set; }
        public Command RemoveCommand { get; private set; }
    }

    internal class FPCPresenter
    {
        private readonly IFPCView _view;
        private readonly FPCViewModel _vm;
        private readonly IFingerprintCapturer _capturer;

        private System.Threading.CancellationTokenSource _cts;
        private Dictionary<byte, FingerprintOption> _options;
        private FingerprintOption _selectedOption;

        /// <summary>
        /// Packs only non-null options, re-keyed by each option's own FingerNumber. Returns null
        /// while the options have not yet been loaded by initialization.
        /// </summary>
        internal string FingersData
        {
            get
            {
                if (_options != null)
                    return FingerprintOption.PackOptions(_options.Values
                                                                 .Where(o => o != null)
                                                                 .ToDictionary(o => o.FingerNumber));
                else return null;
            }
        }

        internal FPCPresenter(IFPCView view, IFingerprintCapturer capturer)
        {
            if (view == null)
            {
                throw new ArgumentNullException("view");
            }

            if (capturer == null)
            {
                throw new ArgumentNullException("capturer");
            }

            _view = view;
            _vm = new FPCViewModel();
            _capturer = capturer;

            // The view is given the view model before the handlers are wired, so bindings exist
            // before any state changes.
            _view.SetViewModel(_vm);

            wireUpHandlers();
        }

        /// <summary>
        /// The token source is created before initialization starts, so view_Closing can cancel it.
        /// ShowDialog blocks until the dialog closes, and the result is read only afterwards.
        /// </summary>
        internal bool Run()
        {
            _cts = new System.Threading.CancellationTokenSource();

            // Not awaited: the method runs until its first await and then returns, so the dialog
            // opens while initialization continues.
            initCapturerAsync(_cts.Token);

            _view.ShowDialog();

            return _vm.ChangesMade;
        }

        /// <summary>
        /// AllowUserInput becomes true only on success. If initialization or option loading throws,
        /// the error message replaces the info text and every command stays disabled. For an
        /// AggregateException, the inner exception's message is shown.
        /// </summary>
        private async void initCapturerAsync(System.Threading.CancellationToken token)
        {
            try
            {
                _vm.InfoText = Properties.Resources.SessionInitialization;
                await _capturer.InitializeAsync(token);

                _options = await _capturer.GetCurrentOptionsAsync(token);

                _vm.InfoText = Properties.Resources.ReadyToBiometricData;
                _vm.AllowUserInput = true;
                updateSelectedData();
                updateVisibleFingers();
            }
            catch (Exception ex)
            {
                _vm.InfoText = ex is AggregateException ? ex.InnerException.Message : ex.Message;
            }
        }

        private void wireUpHandlers()
        {
            _vm.PropertyChanged += (s, e) =>
                {
                    if (e.PropertyName == "SelectedFinger")
                    {
                        updateSelectedData();
                    }
                };

            // Capture and Remove have opposite conditions on _selectedOption. With input allowed
            // and a finger selected, exactly one of them can run: Capture for an empty finger,
            // Remove for a filled one.
            _vm.OkCommand.CanExecuteCheck += cmd => _vm.AllowUserInput && _vm.ChangesMade;
            _vm.RemoveCommand.CanExecuteCheck += cmd => _vm.AllowUserInput && _vm.SelectedFinger > 0 && _selectedOption != null;
            _vm.CaptureCommand.CanExecuteCheck += cmd => _vm.AllowUserInput && _vm.SelectedFinger > 0 && _selectedOption == null; 

            _vm.OkCommand.Executed += OkCommand_Executed;
            _vm.CaptureCommand.Executed += CaptureCommand_Executed;
            _vm.RemoveCommand.Executed += RemoveCommand_Executed;

            _view.Closing += view_Closing;
        }

        private void OkCommand_Executed(object sender, EventArgs e)
        {
            _view.Close();
        }

        /// <summary>
        /// The notice and image handlers are kept in locals so that finally can detach the same
        /// instances. Without that, they would stay attached to the capturer after each capture.
        /// </summary>
        private async void CaptureCommand_Executed(object sender, EventArgs args)
        {
            NotificationHandler onNotice = (s, e) => _vm.InfoText = e.Message;
            ImageCapturedHandler onImage = (s, e) => _vm.FingerData.FingerImage  = e.Image;
                        
            try 
            {
                _vm.AllowUserInput = false;
                _vm.IsBusy = true;

                _capturer.Notification += onNotice;
                _capturer.ImageCaptured += onImage;

                var  option = await _capturer.CaptureAsync(_vm.SelectedFinger, _cts.Token);

                // The result is stored under the finger number returned by the capturer, not the
                // selected finger. updateSelectedData then reads it back for the selection.
                _options[option.FingerNumber] = option;
                updateSelectedData();

                onChangesMade();
            }
            catch (Exception ex) 
            {
                _vm.InfoText = ex is AggregateException ? ex.InnerException.Message : ex.Message;
            }
            finally 
            {
                _capturer.Notification -= onNotice;
                _capturer.ImageCaptured -= onImage;

                // Input is restored whether the capture succeeds, fails or is cancelled.
                _vm.AllowUserInput = true;
                _vm.IsBusy = false;
            }
        }

        private void RemoveCommand_Executed(object sender, EventArgs e)
        {
            // Changes are recorded only if the selected finger actually had an entry.
            if (_options.Remove(_vm.SelectedFinger)) 
            {
                updateSelectedData();
                onChangesMade();
            }
        }

        private void updateSelectedData()
        {
            // TryGetValue sets _selectedOption to null when the finger has no entry. That null is
            // what enables Capture and disables Remove.
            _options.TryGetValue(_vm.SelectedFinger, out _selectedOption);
            _vm.FingerData.Update(_selectedOption);

            _vm.InfoText = _vm.SelectedFinger > 0 ? Properties.Resources.ReadyToBiometricData 
                                                  : Properties.Resources.SelectFingerInvitation;
        }

        private void onChangesMade()
        {
            _vm.ChangesMade = true;
            updateVisibleFingers();
        }

        private void updateVisibleFingers()
        {
            int bitMask = 0;

            foreach (var o in _options)
            {
                // Entries with a null value add no bit. For example, keys 1 and 3 with options and
                // key 2 with null give 1 | 4 = 5.
                bitMask |= (o.Value != null ? 1 : 0) << (o.Key - 1);
            }

            _vm.VisibleFingers = bitMask;
        }

        private void view_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Detaching first makes the handler run only once. Cancelling the token stops a
            // pending initialization or capture that is using it.
            _view.Closing -= view_Closing;
            _cts.Cancel();
        }
    }    
    
    
    
    /// <summary>
    /// Button whose text and enabled state follow an attached Command. With no command, the button
    /// is disabled and shows its own text.
    /// </summary>
    public class CommandButton : Button
    {
        string _defaultText;
        Command _command;

        public event EventHandler CommandChanged;

        public Command Command
        {
            get { return _command; }
            set
            {
                // Skipping the same instance prevents the handler from being attached twice. The
                // old command is unbound before the field is replaced so its handler is removed.
                if (_command != value) 
                {
                    bindCommand(false);

                    _command = value;

                    bindCommand(true);

                    OnCommandChanged(EventArgs.Empty);
                }
            }
        }

        public CommandButton()
        {
            CommandManager.CommandStateInvalidated += CommandManager_CommandStateInvalidated;
        }

        /// <summary>
        /// Remembers the designer or user text as the fallback. Text set to the command's name
        /// leaves that fallback unchanged. For example, text "Go" with command name "Capture" keeps
        /// "Go" as the default.
        /// </summary>
        protected override void OnTextChanged(EventArgs e)
        {
            if (_defaultText == null || _command == null || this.Text != _command.Name) 
            {
                _defaultText = this.Text;
            }

            base.OnTextChanged(e);
        }

        /// <summary>
        /// Click handlers run first. The command then executes only if its CanExecute still holds
        /// at click time.
        /// </summary>
        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);

            if (_command != null && _command.CanExecute())
            {
                _command.Execute();
            }
        }

        protected virtual void OnCommandChanged(EventArgs args)
        {
            var handler = CommandChanged;

            if (handler != null) 
            {
                handler(this, args);
            }

            updateButtonState();
        }

        private void bindCommand(bool bind) 
        {
            if (_command != null)
            {
                if (bind)
                {
                    _command.PropertyChanged += command_PropertyChanged;
                }
                else
                {
                    _command.PropertyChanged -= command_PropertyChanged;
                }
            }
        }

        private void command_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            switch (e.PropertyName) 
            {
                case "Name":
                    this.Text = _command.Name;
                    break;            
            }
        }

        /// <summary>
        /// Each button re-queries CanExecute whenever any code calls
        /// CommandManager.InvalidateCommandState.
        /// </summary>
        private void CommandManager_CommandStateInvalidated(object sender, EventArgs e)
        {
            updateButtonState();
        }

        private void updateButtonState()
        {
            this.Text = _command != null ? _command.Name : _defaultText;
            this.Enabled = _command != null ? _command.CanExecute() : false;
        }

        /// <summary>
        /// A static event keeps a reference to every subscriber, so the button unsubscribes here to
        /// stop the event from holding disposed buttons.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (!this.IsDisposed && disposing) 
            {
                CommandManager.CommandStateInvalidated -= CommandManager_CommandStateInvalidated;            
            }

            base.Dispose(disposing);
        }
    }    
    
    public static class CommandManager
    {
        static bool _isDuplicateCall;

        public static event EventHandler CommandStateInvalidated;

        /// <summary>
        /// Guards against re-entry: if a handler calls this method again during the broadcast, the
        /// nested call returns at once. Finally clears the flag even when a handler throws.
        /// </summary>
        public static void InvalidateCommandState()
        {
            if (_isDuplicateCall) return;

            _isDuplicateCall = true;

            try 
            {
                var handler = CommandStateInvalidated;

                if (handler != null)
                {
                    handler(null, EventArgs.Empty);
                }
            }
            finally 
            {
                _isDuplicateCall = false;
            }
        }
    }


    public static class GUIDispatcher
    {
        static System.ComponentModel.ISynchronizeInvoke _syncObject;
            
        /// <summary>
        /// When called off the sync object's thread, the call is marshalled with Invoke and waits
        /// for completion. Otherwise the delegate runs directly on the current thread through
        /// DynamicInvoke.
        /// </summary>
        public static void SafeInvoke(Delegate method, params object[] args)
        {
            if (_syncObject == null)
            {
                throw new InvalidOperationException("GUIDispatcher is not initialized");
            }

            if (_syncObject.InvokeRequired)
            {
                _syncObject.Invoke(method, args);
            }
            else
            {
                method.DynamicInvoke(args);
            }
        }

        /// <summary>
        /// A later call with a different object replaces the earlier one. All later SafeInvoke
        /// calls then use the new object.
        /// </summary>
        public static void Initialize(System.ComponentModel.ISynchronizeInvoke syncObject)
        {
            if (syncObject == null)
            {
                throw new ArgumentNullException("syncObject");
            }

            if (_syncObject == null || _syncObject != syncObject)
            {
                _syncObject = syncObject;
            }
        }

        /// <summary>
        /// Passes no arguments to the action.
        /// </summary>
        public static void SafeInvoke(Action method)
        {
            SafeInvoke(method, null);
        }
    }
}
