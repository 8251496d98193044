/*
 * Edits one card field's settings (facility or code) inside a CardsSettings object through a mode
 * combo, two numeric spins and a text box. Setup or SetData picks the field's CardFieldSettings,
 * then updateFieldsSettings pushes its values into the controls while _preventGUIChanges is set,
 * so the change handlers ignore the events this raises. User edits flow back through the handlers,
 * which write Min, Max or Pattern into the shared _fieldSettings object. ProcessCardFormatChanged
 * reloads predefined or default values when the card type changes. Setup or SetData must run
 * before the other members, because they read _fieldSettings and _cardsSettings.
 */
using QuadeDor.StorageObjects;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace PropWrapper
{
    internal class FieldOptionControl : UserControl
    {
        /// <summary>
        /// Background colours that mark the text box's current input as rejected or accepted.
        /// </summary>
        static readonly Color COLOR_BAD = Color.IndianRed;
        static readonly Color COLOR_GOOD = SystemColors.Window;

        /// <summary>
        /// Upper bound of both spins in Digital and FixedDigital modes; decimal holds the full
        /// ulong range.
        /// </summary>
        static readonly decimal DIGITAL_MAX = new decimal(ulong.MaxValue);

        /// <summary>
        /// Set while code writes to the controls, so the change handlers return at once instead of
        /// writing back or resetting settings.
        /// </summary>
        bool _preventGUIChanges;

        CardsSettings _cardsSettings;
        CardFieldSettings _fieldSettings;

        CardFields _field;

        private ColorizedGroupBox mainGroupBox;
        private NumericUpDown valueMaxSpin;
        private Label typeLabel;
        private NumericUpDown valueMinSpin;
        private ComboBox typeCombo;
        private Label firstOpLabel;
        private TextBox textValueText;
        private IContainer components = null;

        internal FieldOptionControl()
        {
            this._preventGUIChanges = false;
            this._cardsSettings = null;
            this._fieldSettings = null;

            InitializeComponent();

            // The six modes are added in a fixed order, and each item pairs the enum value with
            // its display text.
            this.typeCombo.Items.Add(new EnumComboItem<CardFieldModes>(CardFieldModes.String, Properties.Resources.FieldMode0));
            this.typeCombo.Items.Add(new EnumComboItem<CardFieldModes>(CardFieldModes.Digital, Properties.Resources.FieldMode1));
            this.typeCombo.Items.Add(new EnumComboItem<CardFieldModes>(CardFieldModes.HEX, Properties.Resources.FieldMode2));
            this.typeCombo.Items.Add(new EnumComboItem<CardFieldModes>(CardFieldModes.FixedChar, Properties.Resources.FieldMode3));
            this.typeCombo.Items.Add(new EnumComboItem<CardFieldModes>(CardFieldModes.FixedDigital, Properties.Resources.FieldMode4));
            this.typeCombo.Items.Add(new EnumComboItem<CardFieldModes>(CardFieldModes.RegexPattern, Properties.Resources.FieldMode5));
        }

        /// <summary>
        /// Binds the control to one field of the settings, so later edits change that field's
        /// settings object.
        /// </summary>
        internal void Setup(CardsSettings settings, CardFields field)
        {
            this._cardsSettings = settings;
            this._field = field;

            // For any field other than Facility or Code, _fieldSettings and the group box title
            // keep their previous values.
            switch (this._field)
            {
                case CardFields.Facility:
                    this._fieldSettings = settings.FacilitySettings;
                    this.mainGroupBox.Text = Properties.Resources.FieldType0;
                    break;
                case CardFields.Code:
                    this._fieldSettings = settings.CodeSettings;
                    this.mainGroupBox.Text = Properties.Resources.FieldType1;
                    break;
            }

            this.updateFieldsSettings();
        }

        /// <summary>
        /// Updates _fieldSettings in place rather than replacing it: either from the predefined
        /// settings for this card type and field, or by resetting to defaults for the current mode.
        /// </summary>
        internal void ProcessCardFormatChanged(CardTypes cardType)
        {
            CardFieldSettings predefined = CardsSettings.GetPredefindeSettings(cardType, this._field);

            if (predefined != null)
                this._fieldSettings.Update(predefined);
            else
                this._fieldSettings.SetDefaults(this._fieldSettings.Mode);

            this.updateFieldsSettings();
        }

        private void updateFieldsSettings()
        {
            this._preventGUIChanges = true;

            this.SuspendLayout();

            // Runs under the guard, so selecting the item here does not trigger
            // onTypeComboSelectedIndexChanged.
            PropUtils.SetItemInEnumCombo(this.typeCombo, this._fieldSettings.Mode);

            // Fields are editable only for the Custom card type, and the default case below
            // disables them in any type.
            this.mainGroupBox.Enabled = this._cardsSettings.CardType == CardTypes.Custom;

            switch (this._fieldSettings.Mode)
            {
                case CardFieldModes.Digital:
                    this.firstOpLabel.Text = Properties.Resources.OptionName0;

                    // In Digital mode both spins span 0 to ulong.MaxValue.
                    PropUtils.SetupSpin(this.valueMinSpin, this._fieldSettings.Min, 0, DIGITAL_MAX);
                    PropUtils.SetupSpin(this.valueMaxSpin, this._fieldSettings.Max, 0, DIGITAL_MAX);
                    break;
                case CardFieldModes.String:
                    this.firstOpLabel.Text = Properties.Resources.OptionName1;

                    // String mode limits both values to 1 to 255; HEX mode below limits them to 1
                    // to 8.
                    PropUtils.SetupSpin(this.valueMinSpin, this._fieldSettings.Min, 1, 255);
                    PropUtils.SetupSpin(this.valueMaxSpin, this._fieldSettings.Max, 1, 255);
                    break;
                case CardFieldModes.HEX:
                    this.firstOpLabel.Text = Properties.Resources.OptionName2;

                    PropUtils.SetupSpin(this.valueMinSpin, this._fieldSettings.Min, 1, 8);
                    PropUtils.SetupSpin(this.valueMaxSpin, this._fieldSettings.Max, 1, 8);
                    break;
                case CardFieldModes.FixedDigital:
                    this.firstOpLabel.Text = Properties.Resources.OptionName3;

                    PropUtils.SetupSpin(this.valueMinSpin, this._fieldSettings.Min, 0, DIGITAL_MAX);
                    // Both spins take Min here; the visibility rules below hide the max spin in
                    // this mode.
                    PropUtils.SetupSpin(this.valueMaxSpin, this._fieldSettings.Min, 0, DIGITAL_MAX);
                    break;
                case CardFieldModes.FixedChar:
                    this.firstOpLabel.Text = Properties.Resources.OptionName4;

                    this.textValueText.Text = this._fieldSettings.Pattern;
                    // A fixed character is limited to a single typed character.
                    this.textValueText.MaxLength = 1;
                    this.textValueText.TextAlign = HorizontalAlignment.Center;
                    break;
                case CardFieldModes.RegexPattern:
                    this.firstOpLabel.Text = Properties.Resources.OptionName5;

                    this.textValueText.Text = this._fieldSettings.Pattern;
                    this.textValueText.MaxLength = 255;
                    this.textValueText.TextAlign = HorizontalAlignment.Left;
                    break;
                default:
                    this.mainGroupBox.Enabled = false;

                    this.firstOpLabel.Text = String.Empty;
                    break;
            }

            // The min spin shows for Digital, String, HEX and FixedDigital; the max spin only for
            // Digital, String and HEX; the text box only for FixedChar and RegexPattern. An
            // unknown mode hides all three.
            bool dVisible = !(this._fieldSettings.Mode != CardFieldModes.Digital && this._fieldSettings.Mode != CardFieldModes.String && this._fieldSettings.Mode != CardFieldModes.HEX) || this._fieldSettings.Mode == CardFieldModes.FixedDigital;
            bool mVisible = !(this._fieldSettings.Mode != CardFieldModes.Digital && this._fieldSettings.Mode != CardFieldModes.String) || this._fieldSettings.Mode == CardFieldModes.HEX;
            bool fVisible = this._fieldSettings.Mode == CardFieldModes.FixedChar || this._fieldSettings.Mode == CardFieldModes.RegexPattern;

            // The min spin and the text box sit at the same location, so only one of them may be
            // visible.
            this.valueMinSpin.Visible = dVisible;
            this.valueMaxSpin.Visible = mVisible;
            this.textValueText.Visible = fVisible;

            this.ResumeLayout();

            this._preventGUIChanges = false;
        }

        /// <summary>
        /// Decodes Base64 to bytes, turns them into text with Encoding.Default, then deserializes
        /// that XML. A null result becomes a fresh CardsSettings, and Setup reruns with the field
        /// chosen earlier.
        /// </summary>
        internal void SetData(String cardsSettingsData)
        {
            this._cardsSettings = new ITV.Serialization.XmlStringSerializer<CardsSettings>(Encoding.Default.GetString(Convert.FromBase64String(cardsSettingsData))).Deserialize();

            if (this._cardsSettings == null)
                this._cardsSettings = new CardsSettings();

            this.Setup(this._cardsSettings, this._field);
        }

        /// <summary>
        /// After the base handling of message 0x318, starts a task that waits 500 ms and then
        /// invalidates the control and its children.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);

            if (m.Msg == 0x318)
            {
                Task t = new Task(() =>
                {
                    System.Threading.Thread.Sleep(500);

                    this.Invalidate(true);
                });

                t.Start();
            }
        }

        /// <summary>
        /// Changing the mode resets the field's settings to that mode's defaults before the
        /// controls are refreshed.
        /// </summary>
        private void onTypeComboSelectedIndexChanged(object sender, EventArgs e)
        {
            if (_preventGUIChanges)
                return;

            this._fieldSettings.SetDefaults((this.typeCombo.SelectedItem as EnumComboItem<CardFieldModes>).Value);

            updateFieldsSettings();
        }

        private void onTextValueChanged(object sender, EventArgs e)
        {
            if (this._preventGUIChanges)
                return;

            // Only text of exactly one character is stored; an empty or longer entry turns red and
            // leaves the previous Pattern.
            if (this._fieldSettings.Mode == CardFieldModes.FixedChar)
            {
                this.textValueText.BackColor = this.textValueText.Text.Length == 1 ? COLOR_GOOD : COLOR_BAD;

                if (this.textValueText.Text.Length == 1)
                    this._fieldSettings.Pattern = this.textValueText.Text;
            }
            else if (this._fieldSettings.Mode == CardFieldModes.RegexPattern)
            {
                try
                {
                    // Building the Regex only checks the syntax, because an invalid pattern throws
                    // and the catch marks it red without storing it. An empty pattern parses and
                    // is stored.
                    System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex(this.textValueText.Text);

                    this._fieldSettings.Pattern = this.textValueText.Text;

                    this.textValueText.BackColor = COLOR_GOOD;
                }
                catch
                {
                    this.textValueText.BackColor = COLOR_BAD;
                }
            }
        }

        /// <summary>
        /// Keeps min at or below max. For example, min 10 against max 5 moves the max spin to 10
        /// under the guard, so onMaxSpinValueChanged does not react, and 10/10 is stored.
        /// </summary>
        private void onMinSpinValueChanged(object sender, EventArgs e)
        {
            if (this._preventGUIChanges)
                return;

            decimal min = this.valueMinSpin.Value;
            decimal max = this.valueMaxSpin.Value;

            if (this.valueMinSpin.Value > this.valueMaxSpin.Value)
            {
                max = min;

                this._preventGUIChanges = true;

                this.valueMaxSpin.Value = this.valueMinSpin.Value;

                this._preventGUIChanges = false;
            }

            this._fieldSettings.Min = min;
            this._fieldSettings.Max = max;
        }

        /// <summary>
        /// Mirrors the min handler: max 3 against min 7 pulls the min spin down to 3, and 3/3 is
        /// stored.
        /// </summary>
        private void onMaxSpinValueChanged(object sender, EventArgs e)
        {
            if (this._preventGUIChanges)
                return;

            decimal max = this.valueMaxSpin.Value;
            decimal min = this.valueMinSpin.Value;

            if (this.valueMaxSpin.Value < this.valueMinSpin.Value)
            {
                min = max;

                this._preventGUIChanges = true;

                this.valueMinSpin.Value = this.valueMaxSpin.Value;

                this._preventGUIChanges = false;
            }

            this._fieldSettings.Min = min;
            this._fieldSettings.Max = max;
        }

        /// <summary>
        /// Disposes the designer component container, if one was created, before the base control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the fixed layout and wires the handlers. The ranges set here are replaced by
        /// SetupSpin whenever updateFieldsSettings runs.
        /// </summary>
        private void InitializeComponent()
        {
            this.mainGroupBox = new ColorizedGroupBox();
            this.textValueText = new TextBox();
            this.valueMaxSpin = new NumericUpDown();
            this.typeLabel = new Label();
            this.firstOpLabel = new Label();
            this.valueMinSpin = new NumericUpDown();
            this.typeCombo = new ComboBox();
            this.mainGroupBox.SuspendLayout();
            ((ISupportInitialize)(this.valueMaxSpin)).BeginInit();
            ((ISupportInitialize)(this.valueMinSpin)).BeginInit();
            this.SuspendLayout();
            // 
            // mainGroupBox
            // 
            this.mainGroupBox.Controls.Add(this.textValueText);
            this.mainGroupBox.Controls.Add(this.valueMaxSpin);
            this.mainGroupBox.Controls.Add(this.typeLabel);
            this.mainGroupBox.Controls.Add(this.firstOpLabel);
            this.mainGroupBox.Controls.Add(this.valueMinSpin);
            this.mainGroupBox.Controls.Add(this.typeCombo);
            this.mainGroupBox.Location = new Point(3, 3);
            this.mainGroupBox.Name = "mainGroupBox";
            this.mainGroupBox.Size = new Size(321, 90);
            this.mainGroupBox.TabIndex = 1;
            this.mainGroupBox.TabStop = false;
            // 
            // textValueText
            // 
            this.textValueText.Location = new Point(122, 41);
            this.textValueText.Name = "textValueText";
            this.textValueText.Size = new Size(192, 20);
            this.textValueText.TabIndex = 2;
            this.textValueText.TextChanged += new EventHandler(this.onTextValueChanged);
            // 
            // valueMaxSpin
            // 
            this.valueMaxSpin.Location = new Point(122, 65);
            this.valueMaxSpin.Margin = new Padding(3, 2, 3, 2);
            this.valueMaxSpin.Maximum = new decimal(new int[] {
            -1,
            0,
            0,
            0});
            this.valueMaxSpin.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.valueMaxSpin.Name = "valueMaxSpin";
            this.valueMaxSpin.Size = new Size(192, 20);
            this.valueMaxSpin.TabIndex = 7;
            this.valueMaxSpin.TextAlign = HorizontalAlignment.Center;
            this.valueMaxSpin.Value = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.valueMaxSpin.ValueChanged += new EventHandler(this.onMaxSpinValueChanged);
            // 
            // typeLabel
            // 
            this.typeLabel.Location = new Point(6, 16);
            this.typeLabel.Name = "typeLabel";
            this.typeLabel.Size = new Size(110, 21);
            this.typeLabel.TabIndex = 1;
            this.typeLabel.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // firstOpLabel
            // 
            this.firstOpLabel.Location = new Point(6, 41);
            this.firstOpLabel.Name = "firstOpLabel";
            this.firstOpLabel.Size = new Size(110, 21);
            this.firstOpLabel.TabIndex = 3;
            this.firstOpLabel.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // valueMinSpin
            // 
            this.valueMinSpin.Location = new Point(122, 41);
            this.valueMinSpin.Margin = new Padding(3, 2, 3, 2);
            this.valueMinSpin.Maximum = new decimal(new int[] {
            -1,
            0,
            0,
            0});
            this.valueMinSpin.Name = "valueMinSpin";
            this.valueMinSpin.Size = new Size(192, 20);
            this.valueMinSpin.TabIndex = 8;
            this.valueMinSpin.TextAlign = HorizontalAlignment.Center;
            this.valueMinSpin.ValueChanged += new EventHandler(this.onMinSpinValueChanged);
            // 
            // typeCombo
            // 
            this.typeCombo.DropDownStyle = ComboBoxStyle.DropDownList;
            this.typeCombo.FormattingEnabled = true;
            this.typeCombo.Location = new Point(122, 16);
            this.typeCombo.Margin = new Padding(3, 2, 3, 2);
            this.typeCombo.Name = "typeCombo";
            this.typeCombo.Size = new Size(192, 21);
            this.typeCombo.TabIndex = 2;
            this.typeCombo.SelectedIndexChanged += new EventHandler(this.onTypeComboSelectedIndexChanged);
            // 
            // FieldOptionControl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.mainGroupBox);
            this.DoubleBuffered = true;
            this.Name = "FieldOptionControl";
            this.Size = new Size(330, 96);
            this.mainGroupBox.ResumeLayout(false);
            this.mainGroupBox.PerformLayout();
            ((ISupportInitialize)(this.valueMaxSpin)).EndInit();
            ((ISupportInitialize)(this.valueMinSpin)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
