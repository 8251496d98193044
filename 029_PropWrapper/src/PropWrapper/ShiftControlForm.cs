/*
 * Dialog that edits a shift operation's direction and bit count, opened with the operand size in
 * bytes and the current operation; pressing OK builds Result from the original index, the chosen
 * direction and the count.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using static QuadeDor.RegisterSettingsBase;
using PropWrapper.Properties;

namespace PropWrapper
{
    public class ShiftControlForm : ColorizedForm
    {
        #region Properties
        /// <summary>
        /// Null unless OK is pressed.
        /// </summary>
        internal ShiftOperation Result { get; private set; }
        #endregion


        #region Constructor(s)
        public ShiftControlForm() { InitializeComponent(); }
        internal ShiftControlForm(int sizeInBytes, ShiftOperation operation)
        {
            _initial = operation;
            Result = null;
            InitializeComponent();

            directionCombo.SelectedIndex = (int)operation.Direction;
            // The count is clamped to the range from 1 to one less than the operand's bit width
            // before the maximum is narrowed from the designer's 63; for 2 bytes, a count of 0
            // becomes 1 and 20 becomes 15.
            shiftSpin.Value = Math.Max(1, Math.Min(operation.Count, (sizeInBytes * 8) - 1));
            shiftSpin.Maximum = (sizeInBytes * 8) - 1;
        }
        #endregion


        #region EventHandlers - UI
        private void onOkButton(object sender, EventArgs e)
        {
            Result = new ShiftOperation(
                _initial.Index,
                (ShiftOperation.Directions)directionCombo.SelectedIndex,
                (int)shiftSpin.Value);
            DialogResult = DialogResult.OK;
        }
        #endregion


        #region Designer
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
            directionLabel = new Label();
            mainLayout = new TableLayoutPanel();
            shiftLabel = new Label();
            directionCombo = new ComboBox();
            shiftSpin = new NumericUpDown();
            okButton = new ColorizedButton();
            mainLayout.SuspendLayout();
            ((ISupportInitialize)shiftSpin).BeginInit();
            SuspendLayout();

            // directionLabel
            directionLabel.Dock = DockStyle.Fill;
            directionLabel.Location = new Point(3, 0);
            directionLabel.Name = "directionLabel";
            directionLabel.Size = new Size(103, 24);
            directionLabel.TabIndex = 0;
            directionLabel.Text = Resources.SCF_DIRECTION_LABEL;
            directionLabel.TextAlign = ContentAlignment.MiddleLeft;

            // mainLayout
            mainLayout.ColumnCount = 2;
            mainLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            mainLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 120F));
            mainLayout.Controls.Add(directionLabel, 0, 0);
            mainLayout.Controls.Add(shiftLabel, 0, 1);
            mainLayout.Controls.Add(directionCombo, 1, 0);
            mainLayout.Controls.Add(shiftSpin, 1, 1);
            mainLayout.Controls.Add(okButton, 1, 2);
            mainLayout.Dock = DockStyle.Fill;
            mainLayout.Location = new Point(0, 0);
            mainLayout.Name = "mainLayout";
            mainLayout.RowCount = 3;
            mainLayout.RowStyles.Add(new RowStyle(SizeType.Absolute, 24F));
            mainLayout.RowStyles.Add(new RowStyle(SizeType.Absolute, 24F));
            mainLayout.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            mainLayout.Size = new Size(229, 77);
            mainLayout.TabIndex = 2;

            // shiftLabel
            shiftLabel.Dock = DockStyle.Fill;
            shiftLabel.Location = new Point(3, 24);
            shiftLabel.Name = "shiftLabel";
            shiftLabel.Size = new Size(103, 24);
            shiftLabel.TabIndex = 2;
            shiftLabel.Text = Resources.SCF_COUNT_LABEL;
            shiftLabel.TextAlign = ContentAlignment.MiddleLeft;

            // directionCombo
            directionCombo.Dock = DockStyle.Fill;
            directionCombo.DropDownStyle = ComboBoxStyle.DropDownList;
            directionCombo.FormattingEnabled = true;
            directionCombo.Items.AddRange(new object[] { Resources.SCF_DIR_LEFT, Resources.SCF_DIR_RIGHT });
            directionCombo.Location = new Point(110, 2);
            directionCombo.Margin = new Padding(1, 2, 1, 1);
            directionCombo.Name = "directionCombo";
            directionCombo.Size = new Size(118, 21);
            directionCombo.TabIndex = 3;

            // shiftSpin
            shiftSpin.Dock = DockStyle.Fill;
            shiftSpin.Location = new Point(110, 26);
            shiftSpin.Margin = new Padding(1, 2, 1, 1);
            shiftSpin.Maximum = new decimal(new int[] { 63, 0, 0, 0 });
            shiftSpin.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            shiftSpin.Name = "shiftSpin";
            shiftSpin.Size = new Size(118, 20);
            shiftSpin.TabIndex = 4;
            shiftSpin.Value = new decimal(new int[] { 1, 0, 0, 0 });

            // okButton
            okButton.Dock = DockStyle.Fill;
            okButton.Location = new Point(112, 51);
            okButton.Name = "okButton";
            okButton.Size = new Size(114, 23);
            okButton.TabIndex = 5;
            okButton.Text = Resources.COMMON_BUTTON_OK;
            okButton.UseVisualStyleBackColor = true;
            okButton.Click += onOkButton;

            // ShiftControlForm
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(229, 77);
            Controls.Add(mainLayout);
            DoubleBuffered = true;
            FormBorderStyle = FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "ShiftControlForm";
            StartPosition = FormStartPosition.CenterParent;
            Text = Resources.SCF_CAPTION;
            TopMost = true;
            mainLayout.ResumeLayout(false);
            ((ISupportInitialize)shiftSpin).EndInit();
            ResumeLayout(false);
        }
        #endregion


        #region Private Fields
        /// <summary>
        /// Kept for its index, which OK copies into Result.
        /// </summary>
        private readonly ShiftOperation _initial;
        private IContainer components;
        private Label directionLabel;
        private TableLayoutPanel mainLayout;
        private Label shiftLabel;
        private ComboBox directionCombo;
        private NumericUpDown shiftSpin;
        private ColorizedButton okButton;
        #endregion
    }
}
