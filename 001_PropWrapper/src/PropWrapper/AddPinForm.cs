/*
 * Modal dialog that asks for a new pin value and rejects any value already in the list passed to
 * the constructor. Each text change compares the text against that snapshot with case-sensitive
 * string equality. On a match it shows an already-exists message and disables Add. Pressing Enter
 * with non-empty, unused text, or clicking the enabled Add button, stores the text in Result and
 * sets DialogResult to OK.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using PropWrapper.Properties;
using SharpUtils;

namespace PropWrapper
{
    public class AddPinForm : ColorizedForm
    {
        private readonly IReadOnlyCollection<string> _existedPins;
        internal string Result { get; private set; }
        
        public AddPinForm(IEnumerable<string> existedPins)
        {
                // Copied into a list once, so later changes to the caller's sequence don't affect
                // which values count as existing; a null argument throws here.
                _existedPins = existedPins.ToList();
            InitializeComponent();
            var clr = ColorScheme.Get();
            ForeColor = clr.MainForeColor;
            BackColor = clr.MainBackColor;
        }

        private void onPinTextPreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            // Repeats the checks that onPinTextChanged applies to the button, because Enter does
            // not go through the Add button's enabled state.
            if (e.KeyCode == Keys.Return && !string.IsNullOrEmpty(pinText.Text) && !_existedPins.Contains(pinText.Text))
            {
                Result = pinText.Text;
                DialogResult = DialogResult.OK;
            }
            base.OnPreviewKeyDown(e);
        }

        private void onPinTextChanged(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(pinText.Text))
                addButton.Enabled = false;
            else
            {
                var exists = _existedPins.Contains(pinText.Text);
                // For example, with existing pins A and B, typing A shows the message and disables
                // Add, and typing AB clears it and enables Add.
                infoLabel.Text = exists ? Resources.GUIBlackListAlreadyExists : string.Empty;
                addButton.Enabled = !exists;
            }
        }

        private void onAddButton(object sender, EventArgs e)
        {
            Result = pinText.Text;
            DialogResult = DialogResult.OK;
        }

        /* Windows form designer generated code */

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.pinText = new System.Windows.Forms.TextBox();
            this.addButton = new System.Windows.Forms.ColorizedButton();
            this.infoLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // pinText
            // 
            this.pinText.Location = new System.Drawing.Point(12, 12);
            this.pinText.Name = "pinText";
            this.pinText.Size = new System.Drawing.Size(132, 20);
            this.pinText.TabIndex = 0;
            this.pinText.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.pinText.TextChanged += new System.EventHandler(this.onPinTextChanged);
            this.pinText.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.onPinTextPreviewKeyDown);
            // 
            // addButton
            // 
            this.addButton.Enabled = false;
            this.addButton.Location = new System.Drawing.Point(12, 58);
            this.addButton.Name = "addButton";
            this.addButton.Size = new System.Drawing.Size(132, 23);
            this.addButton.TabIndex = 1;
            this.addButton.Text = global::PropWrapper.Properties.Resources.AddButton;
            this.addButton.UseVisualStyleBackColor = true;
            this.addButton.Click += new System.EventHandler(this.onAddButton);
            // 
            // infoLabel
            // 
            this.infoLabel.Location = new System.Drawing.Point(12, 35);
            this.infoLabel.Name = "infoLabel";
            this.infoLabel.Size = new System.Drawing.Size(132, 20);
            this.infoLabel.TabIndex = 2;
            this.infoLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // AddPinForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(156, 91);
            this.Controls.Add(this.infoLabel);
            this.Controls.Add(this.addButton);
            this.Controls.Add(this.pinText);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "AddPinForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = global::PropWrapper.Properties.Resources.AddPinCaption;
            this.TopMost = true;
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.TextBox pinText;
        private System.Windows.Forms.ColorizedButton addButton;
        private System.Windows.Forms.Label infoLabel;
    }
}
