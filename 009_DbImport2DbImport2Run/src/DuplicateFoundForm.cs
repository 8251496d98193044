/*
 * Asks how to treat imported codes that duplicate existing ones, offering three radio buttons that
 * callers read through the internal fields. The form cannot be closed until the Select button is
 * pressed.
 */
using System;
using System.Windows.Forms;
using Forms = DbImport2.DbImport2Run.Resources.Resources;

namespace DbImport2.DbImport2Run
{
    public partial class DuplicateFoundForm : Form
    {
        /// <summary>
        /// While true, every close attempt, including the title bar button, is cancelled in
        /// DuplicateFoundForm_FormClosing.
        /// </summary>
        private bool _dontClose = true;

        public DuplicateFoundForm()
        {
            InitializeComponent();

            // Replaces the designer's captions with strings from the resources class.
            Text = Forms.DuplicateFoundFormText;
            RadioButtonStop.Text = Forms.RadioButtonStopText;
            RadioButtonWriteAsIs.Text = Forms.RadioButtonWriteAsIsText;
            RadioButtonWriteEmpty.Text = Forms.RadioButtonWriteEmptyText;
            buttonSelect.Text = Forms.buttonSelectText;
            lblDuplFoundWhatToDo.Text = Forms.lblDuplFoundWhatToDoText;
        }

        private void DuplicateFoundForm_Load(object sender, EventArgs e)
        {
        }

        private void DuplicateFoundForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            e.Cancel = _dontClose;
        }

        private void buttonSelect_Click(object sender, EventArgs e)
        {
            // Must be cleared before Close, or the FormClosing handler would cancel it.
            _dontClose = false;
            Close();
        }
    }
}
