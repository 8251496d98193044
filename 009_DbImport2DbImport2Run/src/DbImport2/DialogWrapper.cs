/*
 * Hosts a MainForm on a dedicated STA thread with its own message loop, so callers on other
 * threads can show, hide and close it. The constructor starts that thread and waits for the form's
 * first Shown event, which hides the form and publishes it in _form. Show, Hide and Close re-run
 * themselves on the form's thread through Invoke, and Close ends that thread's message loop.
 */
using System;
using System.Windows.Forms;
using System.Threading;
using DbImport2.DbImport2Run;
using SharpHandlers;

namespace DbImport2
{
    internal class DialogWrapper
    {
        private IntellectMessageHandler _imh;
        private MainForm _form;
        private Thread _thread;

        public DialogWrapper(IntellectMessageHandler imh)
        {
            if (imh == null)
                throw new ArgumentNullException("imh");

            _imh = imh;

            // Windows Forms needs an STA thread; run then gives the form its own message loop
            // there through Application.Run.
            _thread = new Thread(run);
            _thread.SetApartmentState(ApartmentState.STA);
            _thread.Start();

            // Blocks until _form_Shown assigns _form, giving up after five seconds; every member
            // below dereferences _form, so they rely on it being set by then.
            SpinWait.SpinUntil(() => _form != null, TimeSpan.FromSeconds(5));
        }

        public string ConnString
        {
            set { _form.ConnString = value; }
        }

        public void Show()
        {
            if (_form.InvokeRequired)
            {
                // Invoke waits until the call has finished on the form's thread before returning.
                _form.Invoke(new Action(() => Show()));
                return;
            }

            _form.Show();
        }

        public void Hide()
        {
            if (_form.InvokeRequired)
            {
                _form.Invoke(new Action(() => Hide()));
                return;
            }

            _form.Hide();
        }

        public void Close()
        {
            if (_form.InvokeRequired)
            {
                _form.Invoke(new Action(() => Close()));
                return;
            }

            // After the Invoke above this runs on the form's thread, so it ends that loop and
            // Application.Run in run returns.
            Application.ExitThread();
        }

        private void run()
        {
            MainForm form = new MainForm(_imh);
            form.Shown += new EventHandler(_form_Shown);

            Application.Run(form);
        }

        void _form_Shown(object sender, EventArgs e)
        {
            MainForm form = (MainForm)sender;
            // _form is assigned only after the form has been shown once and hidden, so its handle
            // exists before callers use InvokeRequired.
            form.Hide();
            form.Shown -= new EventHandler(_form_Shown);

            _form = form;
        }
    }
}
