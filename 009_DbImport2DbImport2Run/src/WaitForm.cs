using System;
using System.Windows.Forms;

namespace DbImport2.DbImport2Run
{
    /// <summary>
    /// Форма с элементом прогресса, показываемая вовремя длительных операций.
    /// </summary>
    public partial class WaitForm : Form
    {
        public WaitForm(MainForm mainForm)
        {
            InitializeComponent();
            ParentForm = mainForm;
            // Showing this form starts the long operation on the main form: a worker that ends
            // at once then closes a shown form instead of disposing one ShowDialog is about to open.
            Shown += delegate { ParentForm.StartLongOperation(); };
            Text           = Resources.Resources.WaitFormText;
            btnCancel.Text = Resources.Resources.btnCancelText;
        }

        private MainForm ParentForm
        {
            get;
            set;
        }

        public void CloseForm()
        {
            // Close may be requested from a worker thread and is marshalled to the form's thread.
            this.InvokeIfRequired(delegate { Close(); });
        }

        private void WaitForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            e.Cancel = false;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Cancel only asks the main form to stop; this form stays open until CloseForm is
            // called.
            ParentForm.StopLongOperation();
        }
    }
}
