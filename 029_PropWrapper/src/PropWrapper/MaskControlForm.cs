/*
 * Lets the user edit a bit mask and its combine mode in a dialog, showing the same value three
 * ways: a decimal spinner, a fixed-width hex text box and a grid of check boxes, one per bit, with
 * the highest byte on top. A change in any view writes _maskBinary and then refreshes the other
 * views, while _preventUIChanges is set so that their change events return early. Pressing OK
 * builds Result from the original operation's index, the chosen mode and the current mask.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using static QuadeDor.RegisterSettingsBase;
using PropWrapper.Properties;

namespace PropWrapper
{
    public class MaskControlForm : ColorizedForm
    {
        #region Properties
        /// <summary>
        /// Stays null unless OK is pressed, so a caller can tell a confirmed edit from a dialog
        /// closed another way.
        /// </summary>
        internal BitMaskOperation Result { get; private set; }
        #endregion


        #region Constructor(s)
        public MaskControlForm() { InitializeComponent(); }
        internal MaskControlForm(int sizeInBytes, BitMaskOperation operation)
        {
            _initial = operation;
            Result = null;
            InitializeComponent();
            // Set before the check boxes are built, so setting their initial Checked state does
            // not run onCheckChanged; it is cleared at the end of the constructor.
            _preventUIChanges = true;

            _toolTip = new ToolTip();

            _sizeInBytes = sizeInBytes;
            _maskBinary = operation.Mask;
            modeCombo.SelectedIndex = (int)operation.Mode;
            valueDecSpin.Value = (decimal)_maskBinary;
            // The hex width is two digits per byte, e.g. a 2-byte mask of 0x400 shows as "0400".
            valueHexText.Text = _maskBinary.ToString($"X{_sizeInBytes * 2}");

            mainLayout.SuspendLayout();
            var checks = new List<CheckBox>();
            // Bytes are laid out highest first: byte sizeInBytes-1 lands on row 4, just below the
            // bit-number header on row 3, and byte 0 lands on row sizeInBytes+3; columns 1 to 8
            // hold bits 7 to 0.
            for (var byteOffset = _sizeInBytes - 1; byteOffset >= 0; --byteOffset)
            {
                var byteLabel = new Label();
                byteLabel.AutoSize = false;
                byteLabel.Dock = DockStyle.Fill;
                byteLabel.Text = $"{Resources.MCF_BYTE} {byteOffset}";
                byteLabel.TextAlign = ContentAlignment.MiddleRight;
                mainLayout.Controls.Add(byteLabel, 0, (sizeInBytes - byteOffset) + 3);

                for (var bitOffset = 7; bitOffset >= 0; --bitOffset)
                {
                    var offset = ((uint)byteOffset * 8) + bitOffset;
                    // Addition binds tighter than shift, so this is 1 shifted by the absolute bit
                    // offset; byte 1, bit 2 gives 1 << 10 = 0x400. Each iteration has its own mask
                    // variable, so every handler keeps its own bit.
                    var mask = 1ul << (byteOffset * 8) + bitOffset;
                    var check = new CheckBox();
                    check.AutoSize = false;
                    check.Dock = DockStyle.Fill;
                    check.CheckedChanged += (s, e) => onCheckChanged(mask, (s as CheckBox).Checked);
                    check.Checked = (operation.Mask & mask) == mask;
                    // Boxes are added highest byte first and bit 7 first, the order
                    // updateBitChecks indexes by.
                    checks.Add(check);
                    mainLayout.Controls.Add(check, 7 - bitOffset + 1, sizeInBytes - byteOffset + 3);

                    _toolTip.SetToolTip(
                        check,
                        $"{Resources.MCF_BIT} {bitOffset}, {Resources.MCF_BYTE} {byteOffset}. {Resources.MCF_OFFSET} {offset}");
                }
            }
            _bitChecks = checks;
            mainLayout.ResumeLayout();
            _preventUIChanges = false;
        }
        #endregion


        #region UI Events
        /// <summary>
        /// Sets or clears one bit in the mask, then rewrites the decimal and hex views from it.
        /// </summary>
        private void onCheckChanged(ulong mask, bool isChecked)
        {
            if (_preventUIChanges) return;
            if (isChecked) _maskBinary |= mask;
            else _maskBinary &= ~mask;

            valueDecSpin.Value = (decimal)_maskBinary;
            valueHexText.Text = _maskBinary.ToString($"X{_sizeInBytes * 2}");
        }
        private void onOkButton(object sender, EventArgs e)
        {
            Result = new BitMaskOperation(
                _initial.Index,
                (BitMaskOperation.Modes)modeCombo.SelectedIndex,
                _maskBinary);
            DialogResult = DialogResult.OK;
        }
        /// <summary>
        /// Decimal edits are cast straight to ulong; the spinner's maximum, built from the decimal
        /// bits {-1, -1, 0, 0}, is 2^64-1, so the value fits.
        /// </summary>
        private void valueDecChanged(object sender, EventArgs e)
        {
            if (_preventUIChanges) return;
            _maskBinary = (ulong)valueDecSpin.Value;
            _preventUIChanges = true;
            updateBitChecks();
            valueHexText.Text = _maskBinary.ToString($"X{_sizeInBytes * 2}");
            _preventUIChanges = false;
        }
        /// <summary>
        /// Only text that parses as hex updates the mask; empty or unparsable text leaves the mask
        /// and the other views as they were.
        /// </summary>
        private void valueHexChanged(object sender, EventArgs e)
        {
            if (!_preventUIChanges &&
                ulong.TryParse(valueHexText.Text, NumberStyles.HexNumber, null, out var newValue))
            {
                _maskBinary = newValue;
                _preventUIChanges = true;
                updateBitChecks();
                // This raises the spinner's ValueChanged, which returns at once because the flag
                // is still set.
                valueDecSpin.Value = (decimal)_maskBinary;
                _preventUIChanges = false;
            }
        }
        /// <summary>
        /// Digits and navigation keys pass through. Any other key is marked handled unless its key
        /// value, read as a character, is one of the hex digits in _hexPattern. Letter keys report
        /// upper-case codes, so A to F pass.
        /// </summary>
        private void onValueHexTextKeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.D0:
                case Keys.D1:
                case Keys.D2:
                case Keys.D3:
                case Keys.D4:
                case Keys.D5:
                case Keys.D6:
                case Keys.D7:
                case Keys.D8:
                case Keys.D9:
                case Keys.End:
                case Keys.Home:
                case Keys.Left:
                case Keys.Up:
                case Keys.Right:
                case Keys.Down:
                case Keys.Back:
                case Keys.Delete: return;
                default:
                    if (!_hexPattern.Contains(((char)e.KeyValue).ToString()))
                    {
                        e.Handled = true;
                    }
                    break;
            }
        }
        #endregion


        #region Private Methods
        /// <summary>
        /// Brings each check box in line with _maskBinary. The list index mirrors the constructor's
        /// order: with 2 bytes, byte 1 bit 7 is index 0 and byte 0 bit 0 is index 15. Callers set
        /// _preventUIChanges first, so the Checked changes made here do not reach onCheckChanged.
        /// </summary>
        private void updateBitChecks()
        {
            for (var byteOffset = _sizeInBytes - 1; byteOffset >= 0; --byteOffset)
            {
                for (var bitOffset = 7; bitOffset >= 0; --bitOffset)
                {
                    var mask = 1ul << ((byteOffset * 8) + bitOffset);
                    var check = _bitChecks[(_sizeInBytes - 1 - byteOffset) * 8 + (7 - bitOffset)];
                    var shouldBeChecked = (_maskBinary & mask) == mask;
                    if (shouldBeChecked != check.Checked)
                    {
                        check.Checked = shouldBeChecked;
                    }
                }
            }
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
            modeLabel = new Label();
            modeCombo = new ComboBox();
            mainLayout = new TableLayoutPanel();
            valueDecLabel = new Label();
            valueDecSpin = new NumericUpDown();
            valueHexLabel = new Label();
            valueHexText = new TextBox();
            okButton = new ColorizedButton();
            bit7Label = new Label();
            bit6Label = new Label();
            bit5Label = new Label();
            bit4Label = new Label();
            bit3Label = new Label();
            bit2Label = new Label();
            bit1Label = new Label();
            bit0Label = new Label();
            mainLayout.SuspendLayout();
            ((ISupportInitialize)valueDecSpin).BeginInit();
            SuspendLayout();

            // modeLabel
            modeLabel.Dock = DockStyle.Fill;
            modeLabel.Location = new Point(3, 0);
            modeLabel.Name = "modeLabel";
            modeLabel.Size = new Size(63, 24);
            modeLabel.TabIndex = 0;
            modeLabel.Text = Resources.MCF_MODE_LABEL;
            modeLabel.TextAlign = ContentAlignment.MiddleLeft;

            // modeCombo
            mainLayout.SetColumnSpan(modeCombo, 5);
            modeCombo.Dock = DockStyle.Fill;
            modeCombo.DropDownStyle = ComboBoxStyle.DropDownList;
            modeCombo.FormattingEnabled = true;
            modeCombo.Items.AddRange(new object[] { Resources.CWC_BIN_OR, Resources.CWC_BIN_AND, Resources.CWC_BIN_XOR });
            modeCombo.Location = new Point(70, 2);
            modeCombo.Margin = new Padding(1, 2, 1, 1);
            modeCombo.Name = "modeCombo";
            modeCombo.Size = new Size(118, 21);
            modeCombo.TabIndex = 1;

            // mainLayout
            mainLayout.ColumnCount = 9;
            mainLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            mainLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 24F));
            mainLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 24F));
            mainLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 24F));
            mainLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 24F));
            mainLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 24F));
            mainLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 24F));
            mainLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 24F));
            mainLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 24F));
            mainLayout.Controls.Add(modeLabel, 0, 0);
            mainLayout.Controls.Add(modeCombo, 1, 0);
            mainLayout.Controls.Add(valueDecLabel, 0, 1);
            mainLayout.Controls.Add(valueDecSpin, 1, 1);
            mainLayout.Controls.Add(valueHexLabel, 0, 2);
            mainLayout.Controls.Add(valueHexText, 1, 2);
            mainLayout.Controls.Add(okButton, 5, 12);
            mainLayout.Controls.Add(bit7Label, 1, 3);
            mainLayout.Controls.Add(bit6Label, 2, 3);
            mainLayout.Controls.Add(bit5Label, 3, 3);
            mainLayout.Controls.Add(bit4Label, 4, 3);
            mainLayout.Controls.Add(bit3Label, 5, 3);
            mainLayout.Controls.Add(bit2Label, 6, 3);
            mainLayout.Controls.Add(bit1Label, 7, 3);
            mainLayout.Controls.Add(bit0Label, 8, 3);
            mainLayout.Dock = DockStyle.Fill;
            mainLayout.Location = new Point(0, 0);
            mainLayout.Name = "mainLayout";
            mainLayout.RowCount = 13;
            mainLayout.RowStyles.Add(new RowStyle(SizeType.Absolute, 24F));
            mainLayout.RowStyles.Add(new RowStyle(SizeType.Absolute, 24F));
            mainLayout.RowStyles.Add(new RowStyle(SizeType.Absolute, 24F));
            mainLayout.RowStyles.Add(new RowStyle(SizeType.Absolute, 24F));
            mainLayout.RowStyles.Add(new RowStyle(SizeType.Absolute, 24F));
            mainLayout.RowStyles.Add(new RowStyle(SizeType.Absolute, 24F));
            mainLayout.RowStyles.Add(new RowStyle(SizeType.Absolute, 24F));
            mainLayout.RowStyles.Add(new RowStyle(SizeType.Absolute, 24F));
            mainLayout.RowStyles.Add(new RowStyle(SizeType.Absolute, 24F));
            mainLayout.RowStyles.Add(new RowStyle(SizeType.Absolute, 24F));
            mainLayout.RowStyles.Add(new RowStyle(SizeType.Absolute, 24F));
            mainLayout.RowStyles.Add(new RowStyle(SizeType.Absolute, 24F));
            mainLayout.RowStyles.Add(new RowStyle(SizeType.Absolute, 30F));
            mainLayout.Size = new Size(261, 317);
            mainLayout.TabIndex = 2;

            // valueDecLabel
            valueDecLabel.Dock = DockStyle.Fill;
            valueDecLabel.Location = new Point(3, 24);
            valueDecLabel.Name = "valueDecLabel";
            valueDecLabel.Size = new Size(63, 24);
            valueDecLabel.TabIndex = 2;
            valueDecLabel.Text = "DEC";
            valueDecLabel.TextAlign = ContentAlignment.MiddleLeft;

            // valueDecSpin
            mainLayout.SetColumnSpan(valueDecSpin, 5);
            valueDecSpin.Dock = DockStyle.Fill;
            valueDecSpin.Location = new Point(70, 26);
            valueDecSpin.Margin = new Padding(1, 2, 1, 1);
            valueDecSpin.Maximum = new decimal(new int[] { -1, -1, 0, 0 });
            valueDecSpin.Name = "valueDecSpin";
            valueDecSpin.Size = new Size(118, 20);
            valueDecSpin.TabIndex = 3;
            valueDecSpin.TextAlign = HorizontalAlignment.Center;
            valueDecSpin.ValueChanged += valueDecChanged;

            // valueHexLabel
            valueHexLabel.Dock = DockStyle.Fill;
            valueHexLabel.Location = new Point(3, 48);
            valueHexLabel.Name = "valueHexLabel";
            valueHexLabel.Size = new Size(63, 24);
            valueHexLabel.TabIndex = 4;
            valueHexLabel.Text = "HEX";
            valueHexLabel.TextAlign = ContentAlignment.MiddleLeft;

            // valueHexText
            valueHexText.CharacterCasing = CharacterCasing.Upper;
            mainLayout.SetColumnSpan(valueHexText, 5);
            valueHexText.Dock = DockStyle.Fill;
            valueHexText.Location = new Point(70, 50);
            valueHexText.Margin = new Padding(1, 2, 1, 1);
            valueHexText.MaxLength = 16;
            valueHexText.Name = "valueHexText";
            valueHexText.Size = new Size(118, 20);
            valueHexText.TabIndex = 5;
            valueHexText.TextAlign = HorizontalAlignment.Center;
            valueHexText.TextChanged += valueHexChanged;
            valueHexText.KeyDown += onValueHexTextKeyDown;

            // okButton
            mainLayout.SetColumnSpan(okButton, 4);
            okButton.Dock = DockStyle.Fill;
            okButton.Location = new Point(168, 291);
            okButton.Name = "okButton";
            okButton.Size = new Size(90, 24);
            okButton.TabIndex = 6;
            okButton.Text = Resources.COMMON_BUTTON_OK;
            okButton.UseVisualStyleBackColor = true;
            okButton.Click += onOkButton;

            // bit7Label
            bit7Label.Dock = DockStyle.Fill;
            bit7Label.Location = new Point(72, 72);
            bit7Label.Name = "bit7Label";
            bit7Label.Size = new Size(18, 24);
            bit7Label.TabIndex = 7;
            bit7Label.Text = "7";
            bit7Label.TextAlign = ContentAlignment.MiddleCenter;

            // bit6Label
            bit6Label.Dock = DockStyle.Fill;
            bit6Label.Location = new Point(96, 72);
            bit6Label.Name = "bit6Label";
            bit6Label.Size = new Size(18, 24);
            bit6Label.TabIndex = 8;
            bit6Label.Text = "6";
            bit6Label.TextAlign = ContentAlignment.MiddleCenter;

            // bit5Label
            bit5Label.Dock = DockStyle.Fill;
            bit5Label.Location = new Point(120, 72);
            bit5Label.Name = "bit5Label";
            bit5Label.Size = new Size(18, 24);
            bit5Label.TabIndex = 9;
            bit5Label.Text = "5";
            bit5Label.TextAlign = ContentAlignment.MiddleCenter;

            // bit4Label
            bit4Label.Dock = DockStyle.Fill;
            bit4Label.Location = new Point(144, 72);
            bit4Label.Name = "bit4Label";
            bit4Label.Size = new Size(18, 24);
            bit4Label.TabIndex = 10;
            bit4Label.Text = "4";
            bit4Label.TextAlign = ContentAlignment.MiddleCenter;

            // bit3Label
            bit3Label.Dock = DockStyle.Fill;
            bit3Label.Location = new Point(168, 72);
            bit3Label.Name = "bit3Label";
            bit3Label.Size = new Size(18, 24);
            bit3Label.TabIndex = 11;
            bit3Label.Text = "3";
            bit3Label.TextAlign = ContentAlignment.MiddleCenter;

            // bit2Label
            bit2Label.Dock = DockStyle.Fill;
            bit2Label.Location = new Point(192, 72);
            bit2Label.Name = "bit2Label";
            bit2Label.Size = new Size(18, 24);
            bit2Label.TabIndex = 12;
            bit2Label.Text = "2";
            bit2Label.TextAlign = ContentAlignment.MiddleCenter;

            // bit1Label
            bit1Label.Dock = DockStyle.Fill;
            bit1Label.Location = new Point(216, 72);
            bit1Label.Name = "bit1Label";
            bit1Label.Size = new Size(18, 24);
            bit1Label.TabIndex = 13;
            bit1Label.Text = "1";
            bit1Label.TextAlign = ContentAlignment.MiddleCenter;

            // bit0Label
            bit0Label.Dock = DockStyle.Fill;
            bit0Label.Location = new Point(240, 72);
            bit0Label.Name = "bit0Label";
            bit0Label.Size = new Size(18, 24);
            bit0Label.TabIndex = 14;
            bit0Label.Text = "0";
            bit0Label.TextAlign = ContentAlignment.MiddleCenter;

            // MaskControlForm
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(261, 317);
            Controls.Add(mainLayout);
            DoubleBuffered = true;
            FormBorderStyle = FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "MaskControlForm";
            StartPosition = FormStartPosition.CenterParent;
            Text = Resources.MCF_CAPTION;
            TopMost = true;
            mainLayout.ResumeLayout(false);
            mainLayout.PerformLayout();
            ((ISupportInitialize)valueDecSpin).EndInit();
            ResumeLayout(false);
        }
        #endregion


        #region Private Fields
        private readonly ToolTip _toolTip;
        private readonly int _sizeInBytes;
        /// <summary>
        /// All bit check boxes, highest byte and bit 7 first.
        /// </summary>
        private readonly IReadOnlyList<CheckBox> _bitChecks;
        private static readonly string _hexPattern = "ABCDEF0123456789";
        /// <summary>
        /// Current mask shared by all three views; OK puts this value into Result.
        /// </summary>
        private ulong _maskBinary;
        /// <summary>
        /// True while code is updating the views, so their change handlers return without acting.
        /// </summary>
        private bool _preventUIChanges;
        private readonly BitMaskOperation _initial;
        private IContainer components;
        private Label modeLabel;
        private ComboBox modeCombo;
        private TableLayoutPanel mainLayout;
        private Label valueDecLabel;
        private NumericUpDown valueDecSpin;
        private Label valueHexLabel;
        private TextBox valueHexText;
        private ColorizedButton okButton;
        private Label bit7Label;
        private Label bit6Label;
        private Label bit5Label;
        private Label bit4Label;
        private Label bit3Label;
        private Label bit2Label;
        private Label bit1Label;
        private Label bit0Label;
        #endregion
    }
}
