/*
 * Supplies the bindable objects behind the fingerprint dialog. IFPCView is the view contract the
 * model is handed to. BindableBase stores a property value at once and posts its change notice to
 * the UI thread. Command lets several handlers jointly decide whether an action is available, and
 * FingerViewModel renders one stored print as display strings.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Runtime.CompilerServices;

namespace ExtentionLib.FingerprintsCapture
{
    internal interface IFPCView
    {
        void SetViewModel(object viewModel);
        event CancelEventHandler Closing;
        void Close();
        void ShowDialog();
    }

    /// <summary>
    /// Changes are announced on the UI thread (GUIDispatcher), and each one re-checks the commands' state.
    /// </summary>
    public abstract class BindableBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Returns false and notifies nothing when the value is equal under the type's default
        /// comparer (reference equality for Image); otherwise the field is set on the calling
        /// thread and only the notice goes through GUIDispatcher, under the calling property's
        /// name.
        /// </summary>
        protected bool setBindable<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            if (EqualityComparer<T>.Default.Equals(field, value))
                return false;
            field = value;
            GUIDispatcher.SafeInvoke(() =>
            {
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
                CommandManager.InvalidateCommandState();
            });
            return true;
        }
    }

    /// <summary>Can execute only when every CanExecuteCheck handler agrees.</summary>
    public class Command : BindableBase
    {
        string _name;

        public Command(string name) { _name = name; }

        public string Name
        {
            get { return _name; }
            set { setBindable(ref _name, value); }
        }

        public event EventHandler Executed;
        public event Func<Command, bool> CanExecuteCheck;

        public bool CanExecute()
        {
            var check = CanExecuteCheck;
            // Invoking the multicast delegate would return only the last handler's answer, so each
            // handler is called on its own; with no handlers the result is true, and All stops at
            // the first false.
            return check == null || check.GetInvocationList().All(h => ((Func<Command, bool>)h)(this));
        }

        public void Execute() { Executed?.Invoke(this, EventArgs.Empty); }
    }

    /// <summary>What the dialog shows of the selected finger's print ("-" where there is none).</summary>
    public class FingerViewModel : BindableBase
    {
        /// <summary>
        /// "-" marks an absent value, so the dialog starts out showing no print.
        /// </summary>
        string _dateTime = "-", _typeId = "-", _name = "-", _guid = "-", _hwType = "-", _serial = "-";
        Image _fingerImage;

        public string DateTime { get { return _dateTime; } set { setBindable(ref _dateTime, value); } }
        public string TypeId { get { return _typeId; } set { setBindable(ref _typeId, value); } }
        public string Name { get { return _name; } set { setBindable(ref _name, value); } }
        public string Guid { get { return _guid; } set { setBindable(ref _guid, value); } }
        public string HWType { get { return _hwType; } set { setBindable(ref _hwType, value); } }
        public string Serial { get { return _serial; } set { setBindable(ref _serial, value); } }
        public Image FingerImage { get { return _fingerImage; } set { setBindable(ref _fingerImage, value); } }

        /// <summary>A finger without a print clears the image too; a captured one keeps the image just taken.</summary>
        internal void Update(FingerprintOption option)
        {
            // A print without device info still shows its date, with every device field as "-".
            var d = option?.DeviceInfo;
            // The date uses the current culture's default format.
            DateTime = option == null ? "-" : option.CaptureDateTime.ToString();
            // CoreType and CoreId are joined by a single space.
            TypeId = d == null ? "-" : d.CoreType + " " + d.CoreId;
            Name = d == null ? "-" : d.CoreName;
            Guid = d == null ? "-" : d.CoreGuid.ToString();
            HWType = d == null ? "-" : d.HWType;
            Serial = d == null ? "-" : d.Serial;
            if (option == null)
                FingerImage = null;
        }
    }
}
