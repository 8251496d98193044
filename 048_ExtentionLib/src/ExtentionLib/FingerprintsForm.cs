/*
 * Shows a small dialog where a person's fingerprint data can be enrolled through Wrapper.Enroll or
 * cleared, and hands the resulting data back through GetResult. If no stored data was passed in
 * for an existing person, loading the form asks the core for it with a GET_PERSON_FINGERS event.
 * The matching core reply fills the data through onCoreMessage. The OK button becomes available
 * only after a local change.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using BioSDK;
using PersonExtentions;
using ExtentionLib.Properties;

namespace ExtentionLib
{
    /// <summary>
    /// Dialog to enroll or remove the fingerprints of a person
    /// </summary>
    internal class FingerprintsForm : CustomExtDialogForm
    {
        /// <summary>
        /// True when the stored fingers data must be requested from the core
        /// </summary>
        private bool _needToRequestFingersData;
        /// <summary>
        /// True when the fingers data was changed in this dialog
        /// </summary>
        private bool _dataChangedFlag;
        /// <summary>
        /// Extention data given by the core
        /// </summary>
        private ExtentionData _extentionData;
        /// <summary>
        /// Fingers data of the person
        /// </summary>
        private string _personFingersData;

        private ColorizedButton addFingerButton;
        private ColorizedButton removeFingersButton;
        private ColorizedButton okButton;
        private ColorizedButton cancelButton;
        private System.ComponentModel.IContainer components = null;

        internal FingerprintsForm(ExtentionData extentionData, string storedFingersData)
        {
            _dataChangedFlag = false;
            _personFingersData = storedFingersData;
            // A request is made only when the caller passed null for a known person; an empty
            // string counts as known data and is not re-requested.
            _needToRequestFingersData = !string.IsNullOrWhiteSpace(extentionData.PersonId) && storedFingersData == null;
            _extentionData = extentionData;
            _extentionData.CoreConnector.OnCoreMessage += onCoreMessage;
            InitializeComponent();
        }

        /// <summary>
        /// Get the fingers data of the person
        /// </summary>
        /// <returns></returns>
        public override object GetResult()
        {
            // Returns the current value however the dialog was closed, including edits made before
            // Cancel.
            return _personFingersData;
        }

        private void updateControlsState()
        {
            // All buttons start disabled in InitializeComponent, so nothing is clickable until
            // this first runs, either on load or when the core reply arrives.
            bool hasFingers = !string.IsNullOrWhiteSpace(_personFingersData);
            Utils.InvokeSetControlEnabled(removeFingersButton, hasFingers);
            Utils.InvokeSetControlEnabled(addFingerButton, true);
            Utils.InvokeSetControlEnabled(okButton, _dataChangedFlag);
        }

        private void onCoreMessage(object sender, CoreMessageArgs e)
        {
            if (e.Event.Action == "GET_PERSON_FINGERS")
            {
                // Data loaded from the core leaves _dataChangedFlag false, so OK stays disabled
                // until the user adds or removes fingers.
                _personFingersData = e.Event.GetParam("jalrofen_fingerprints");
                updateControlsState();
            }
        }

        private void onOkButton(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            Close();
        }

        private void onCancelButton(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void onAddFingerButton(object sender, EventArgs e)
        {
            // Core messages are ignored while enrollment runs, so a GET_PERSON_FINGERS reply
            // cannot overwrite the data being enrolled. The handler is reattached afterwards
            // whatever the outcome.
            _extentionData.CoreConnector.OnCoreMessage -= onCoreMessage;
            Wrapper.Errors error;
            string fingersData;
            // The current data is passed in, so new fingers are added to those already enrolled.
            // On failure the existing data is left unchanged.
            if (Wrapper.Enroll(_personFingersData, out error, out fingersData))
            {
                _dataChangedFlag = true;
                _personFingersData = fingersData;
                updateControlsState();
            }
            else if (error != Wrapper.Errors.USER_CANCEL && error != Wrapper.Errors.USER_BACK)
            {
                MessageBox.Show(string.Format(Resources.ERROR_FORMAT, error));
            }
            _extentionData.CoreConnector.OnCoreMessage += onCoreMessage;
        }

        private void onRemoveFingersButton(object sender, EventArgs e)
        {
            // Set to an empty string rather than null, so GetResult reports an explicit removal.
            _personFingersData = string.Empty;
            _dataChangedFlag = true;
            updateControlsState();
        }

        protected override void OnClosed(EventArgs e)
        {
            // Detaches from the connector so later core messages no longer reach this closed form.
            _extentionData.CoreConnector.OnCoreMessage -= onCoreMessage;
            base.OnClosed(e);
        }

        private void onMainExtentionFormLoad(object sender, EventArgs e)
        {
            if (_needToRequestFingersData)
            {
                // Controls stay disabled until the reply reaches onCoreMessage.
                _extentionData.CoreConnector.NotifyEvent("GET_PERSON_FINGERS", "person_id", _extentionData.PersonId);
            }
            else
            {
                updateControlsState();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            addFingerButton = new ColorizedButton();
            removeFingersButton = new ColorizedButton();
            okButton = new ColorizedButton();
            cancelButton = new ColorizedButton();
            SuspendLayout();
            // 
            // addFingerButton
            // 
            addFingerButton.Enabled = false;
            addFingerButton.Image = Resources.add_picture;
            addFingerButton.ImageAlign = ContentAlignment.TopCenter;
            addFingerButton.Location = new Point(12, 12);
            addFingerButton.Name = "addFingerButton";
            addFingerButton.Size = new Size(171, 68);
            addFingerButton.TabIndex = 1;
            addFingerButton.Text = Resources.GUI_MEF_ADD_FINGER;
            addFingerButton.TextAlign = ContentAlignment.BottomCenter;
            addFingerButton.UseVisualStyleBackColor = true;
            addFingerButton.Click += onAddFingerButton;
            // 
            // removeFingersButton
            // 
            removeFingersButton.Enabled = false;
            removeFingersButton.Image = Resources.remove_picture;
            removeFingersButton.ImageAlign = ContentAlignment.TopCenter;
            removeFingersButton.Location = new Point(12, 90);
            removeFingersButton.Name = "removeFingersButton";
            removeFingersButton.Size = new Size(171, 68);
            removeFingersButton.TabIndex = 2;
            removeFingersButton.Text = Resources.GUI_MEF_REMOVE_FINGERS;
            removeFingersButton.TextAlign = ContentAlignment.BottomCenter;
            removeFingersButton.UseVisualStyleBackColor = true;
            removeFingersButton.Click += onRemoveFingersButton;
            // 
            // okButton
            // 
            okButton.Enabled = false;
            okButton.Location = new Point(12, 168);
            okButton.Name = "okButton";
            okButton.Size = new Size(82, 24);
            okButton.TabIndex = 4;
            okButton.Text = Resources.GUI_OK;
            okButton.UseVisualStyleBackColor = true;
            okButton.Click += onOkButton;
            // 
            // cancelButton
            // 
            cancelButton.Location = new Point(100, 168);
            cancelButton.Name = "cancelButton";
            cancelButton.Size = new Size(82, 24);
            cancelButton.TabIndex = 3;
            cancelButton.Text = Resources.GUI_CANCEL;
            cancelButton.UseVisualStyleBackColor = true;
            cancelButton.Click += onCancelButton;
            // 
            // FingerprintsForm
            // 
            AutoScaleDimensions = new SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(196, 204);
            Controls.Add(okButton);
            Controls.Add(cancelButton);
            Controls.Add(removeFingersButton);
            Controls.Add(addFingerButton);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            Icon = Resources.finger_icon;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "MainExtentionForm";
            StartPosition = FormStartPosition.CenterParent;
            Text = Resources.GUI_MEF_CAPTION;
            Load += onMainExtentionFormLoad;
            ResumeLayout(false);
        }
    }
}
