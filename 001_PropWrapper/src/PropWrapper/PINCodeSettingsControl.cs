/*
 * Edits PIN-code input settings carried in a message. SetData reads a mask mode, Base64-encoded
 * XML PINCodeSettings and a list of generator objects into the controls. GetDataBSTRString writes
 * the controls back into a new message and returns it as a BSTR. The PIN mode combo decides which
 * controls are visible and sets the bounds of the validation number combos through
 * setupValidationUI, which runs at the end of SetData and again whenever the user changes the
 * mode. The _preventGUIChanges flag keeps the mode combo's change event from rebuilding the UI
 * with no settings while code is filling the controls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using QuadeDor.StorageObjects;

using SharpHandlers;
using SharpUtils;

namespace PropWrapper
{
    internal partial class PINCodeSettingsControl : MsgWrapperExtensionControl
    {
        /// <summary>
        /// True while code is setting controls. During that time onNumPINModeComboChanged does
        /// nothing, so a programmatic mode change cannot call setupValidationUI(null) and reset the
        /// number combos without their stored values.
        /// </summary>
        private bool _preventGUIChanges;

        public PINCodeSettingsControl()
            : base()
        {
            this._preventGUIChanges = false;

            // Designer controls must exist before the colours and combo items below are applied to
            // them.
            this.InitializeComponent();

            this.BackColor = ColorScheme.Get().MainBackColor;
            this.ForeColor = ColorScheme.Get().MainForeColor;

            this.maskPinCombo.Items.Add(new EnumComboItem<MaskModes>(MaskModes.NoMask, Properties.Resources.PINMaskMode0));
            this.maskPinCombo.Items.Add(new EnumComboItem<MaskModes>(MaskModes.MaskReading, Properties.Resources.PINMaskMode1));
            this.maskPinCombo.Items.Add(new EnumComboItem<MaskModes>(MaskModes.MaskAlways, Properties.Resources.PINMaskMode2));

            this.leadingZerosCombo.Items.Add(new EnumComboItem<PINLeadingZerosModes>(PINLeadingZerosModes.Ignore, Properties.Resources.PINLeadingZeros0));
            this.leadingZerosCombo.Items.Add(new EnumComboItem<PINLeadingZerosModes>(PINLeadingZerosModes.Reqired, Properties.Resources.PINLeadingZeros1));
            this.leadingZerosCombo.Items.Add(new EnumComboItem<PINLeadingZerosModes>(PINLeadingZerosModes.Auto, Properties.Resources.PINLeadingZeros2));

            this.numPINModeCombo.Items.Add(new EnumComboItem<PINInputModes>(PINInputModes.Unlimited, Properties.Resources.PINInputMode0));
            this.numPINModeCombo.Items.Add(new EnumComboItem<PINInputModes>(PINInputModes.Length3, Properties.Resources.PINInputMode3));
            this.numPINModeCombo.Items.Add(new EnumComboItem<PINInputModes>(PINInputModes.Length4, Properties.Resources.PINInputMode4));
            this.numPINModeCombo.Items.Add(new EnumComboItem<PINInputModes>(PINInputModes.Length5, Properties.Resources.PINInputMode5));
            this.numPINModeCombo.Items.Add(new EnumComboItem<PINInputModes>(PINInputModes.Length6, Properties.Resources.PINInputMode6));
            this.numPINModeCombo.Items.Add(new EnumComboItem<PINInputModes>(PINInputModes.Length7, Properties.Resources.PINInputMode7));
            this.numPINModeCombo.Items.Add(new EnumComboItem<PINInputModes>(PINInputModes.Length8, Properties.Resources.PINInputMode8));
            this.numPINModeCombo.Items.Add(new EnumComboItem<PINInputModes>(PINInputModes.Length9, Properties.Resources.PINInputMode9));
            this.numPINModeCombo.Items.Add(new EnumComboItem<PINInputModes>(PINInputModes.Range, Properties.Resources.PINInputMode100));

            // Item order matters: SetData selects an item here by casting IncrementModes to an
            // index, so each enum value must equal its position in this list.
            this.valIncrementModeCombo.Items.Add(new EnumComboItem<IncrementModes>(IncrementModes.Both, Properties.Resources.PINIncrementMode0));
            this.valIncrementModeCombo.Items.Add(new EnumComboItem<IncrementModes>(IncrementModes.Increment, Properties.Resources.PINIncrementMode1));
            this.valIncrementModeCombo.Items.Add(new EnumComboItem<IncrementModes>(IncrementModes.Decrement, Properties.Resources.PINIncrementMode2));
        }

        /// <summary>
        /// Range bounds show only in Range mode. In Unlimited mode, leading zeros and every
        /// validation tab are hidden, because nothing is validated.
        /// </summary>
        private void setModeVisibility(PINInputModes mode)
        {
            this.minPINSpin.Visible = mode == PINInputModes.Range;
            this.maxPINSpin.Visible = mode == PINInputModes.Range;
            this.rangeLabel.Visible = mode == PINInputModes.Range;

            this.leadingZerosLabel.Visible = mode != PINInputModes.Unlimited;
            this.leadingZerosCombo.Visible = mode != PINInputModes.Unlimited;

            this.validationTab.Visible = mode != PINInputModes.Unlimited;
        }

        /// <summary>
        /// Rebuilds the validation number combos for the selected mode. Pass settings to preselect
        /// stored values and copy the range into the spins, or null to keep the current spins and
        /// preselect nothing. Requires numPINModeCombo to have a selected item; otherwise the cast
        /// yields null and reading Value throws.
        /// </summary>
        private void setupValidationUI(PINCodeSettings settings)
        {
            PINInputModes mode = (this.numPINModeCombo.SelectedItem as EnumComboItem<PINInputModes>).Value;
            setModeVisibility(mode);

            int digitCount;
            switch (mode)
            {
                // Unlimited leaves the combos and spins untouched, because the validation tabs are
                // hidden by setModeVisibility.
                case PINInputModes.Unlimited:
                    return;
                case PINInputModes.Length3:
                case PINInputModes.Length4:
                case PINInputModes.Length5:
                case PINInputModes.Length6:
                case PINInputModes.Length7:
                case PINInputModes.Length8:
                case PINInputModes.Length9:
                    // The enum's integer value is used directly as the number of digits, so the
                    // Length members must carry their lengths as values.
                    digitCount = (int)mode;
                    break;
                case PINInputModes.Range:
                    {
                        // In Range mode the digit count is the number of decimal digits of the
                        // stored upper bound, or of the current one when nothing is stored. For
                        // example, 9999999 gives 7.
                        digitCount = (settings != null ? Math.Max(settings.RangeMin, settings.RangeMax) : this.maxPINSpin.Value).ToString().Length;
                        break;
                    }
                default:
                    // Any PINInputModes member not listed above reaches this throw, so a new mode
                    // needs its own case.
                    throw new InvalidOperationException("Bad mode!");
            }

            // Guards the combo and spin updates below against re-entering setupValidationUI
            // through the mode handler.
            this._preventGUIChanges = true;
            this.SuspendLayout();

            // Bounds scale with the PIN length. For Length4, the repeat count combo gets 0 and 3,
            // and the length combos get 1 and 3, so a pattern can never span the whole PIN.
            PropUtils.SetupNumberCombo(this.valRepeatCountCombo, 0, digitCount - 1, settings?.Repeat.Count);
            PropUtils.SetupNumberCombo(this.valRepeatLengthCombo, 1, digitCount - 1, settings?.Repeat.Length);

            PropUtils.SetupNumberCombo(this.valMirrorLengthCombo, 1, digitCount - 1, settings?.Mirror.Length);

            PropUtils.SetupNumberCombo(this.valIncrementLengthCombo, 1, digitCount - 1, settings?.Increment.Length);

            if (settings != null)
            {
                // Min and Max reorder the stored bounds, so a reversed pair still shows
                // low-to-high. NumericUpDown throws if a value falls outside its Minimum/Maximum.
                this.minPINSpin.Value = Math.Min(settings.RangeMin, settings.RangeMax);
                this.maxPINSpin.Value = Math.Max(settings.RangeMin, settings.RangeMax);
            }

            this.ResumeLayout();
            this._preventGUIChanges = false;
        }

        /// <summary>
        /// Makes each settings group's Enabled match its Use checkbox. It is wired to every Use
        /// checkbox and is also called once after SetData fills them.
        /// </summary>
        private void checkUseChecks()
        {
            this.valRepeatGroup.Enabled = this.valRepeatUseCheck.Checked;
            this.valMirrorGroup.Enabled = this.valMirrorUseCheck.Checked;
            this.valIncrementGroup.Enabled = this.valIncrementUseCheck.Checked;
            this.valBlacklistGroup.Enabled = this.valBlackListUseCheck.Checked;
            this.valGenGroup.Enabled = this.valGenUseCheck.Checked;
        }

        private void onAnyUseCheckChanged(object sender, EventArgs e)
        {
            this.checkUseChecks();
        }

        /// <summary>
        /// Allow-clean is only offered while the generator-only option is checked. Unchecking
        /// clears it before disabling it, so a hidden true value is never saved.
        /// </summary>
        private void onGenOnlyCheckChanged(object sender, EventArgs e)
        {
            if (this.valGenGenOnlyCheck.Checked)
            {
                this.valGenAllowCleanCheck.Enabled = true;
            }
            else
            {
                this.valGenAllowCleanCheck.Checked = false;
                this.valGenAllowCleanCheck.Enabled = false;
            }
        }

        internal override void SetData(ITV.Misc.Msg message)
        {
            // The mask arrives as an integer and is cast straight to MaskModes.
            MaskModes mask = (MaskModes)message.GetParamAsInt32("pin_mask");

            string settingsData = message.GetParam("pin_settings");
            // Decodes Base64 to bytes, then text using Encoding.Default, then deserializes the
            // XML. A null result falls back to default settings; invalid Base64 makes Convert
            // throw FormatException.
            PINCodeSettings settings = new ITV.Serialization.XmlStringSerializer<PINCodeSettings>(System.Text.Encoding.Default.GetString(Convert.FromBase64String(settingsData))).Deserialize() ?? new PINCodeSettings();


            string generatorsData = message.GetParam("pin_generators");
            CoreObjectsList generators = PropUtils.ExtractObjects(generatorsData, "pgms");
            // The generator tab is kept only when at least one generator object is supplied.
            // Otherwise the page is removed, and GetDataBSTRString detects that through
            // TabPages.Contains.
            if (generators.Objects.Count > 0)
            {
                // Generator-only is set before allow-clean. Its CheckedChanged handler clears
                // allow-clean when it is unchecked, so setting the stored allow-clean value
                // afterwards keeps that value.
                this.valGenGenOnlyCheck.Checked = settings.PinGenerator.GeneratorOnly;
                this.valGenAllowCleanCheck.Checked = settings.PinGenerator.AllowClean;
                this.valGenForceShowCheck.Checked = settings.PinGenerator.ForceShow;
                this.valGenUseCheck.Checked = settings.PinGenerator.Use;

                foreach(CoreObject g in generators.Objects)
                {
                    // Items.Add returns the new index, which is selected when the object's GUID
                    // matches the stored generator.
                    int i = this.valGenGenCombo.Items.Add(g);
                    if(g.CoreGuid == settings.PinGenerator.GeneratorGuid)
                        this.valGenGenCombo.SelectedIndex = i;
                }
                // If the stored generator is absent, the first object is selected and the
                // generator option is turned off, so an unknown GUID is never silently used.
                if(this.valGenGenCombo.SelectedIndex < 0)
                {
                    this.valGenUseCheck.Checked = false;
                    this.valGenGenCombo.SelectedIndex = 0;
                }
                this.valGenGroup.Enabled = this.valBlackListUseCheck.Checked;
            }
            else
            {
                this.validationTab.TabPages.Remove(this.generatorPage);
            }

            // From here the mode combo is set programmatically; the flag stops its handler so that
            // setupValidationUI can run once with the real settings at the end.
            this._preventGUIChanges = true;

            PropUtils.SetItemInEnumCombo(this.maskPinCombo, mask);
            PropUtils.SetItemInEnumCombo(this.numPINModeCombo, settings.Mode);
            PropUtils.SetItemInEnumCombo(this.leadingZerosCombo, settings.LeadingZeros);

            // Setting each Use checkbox raises onAnyUseCheckChanged. The explicit Enabled lines
            // mirror the same value.
            this.valRepeatUseCheck.Checked = settings.Repeat.Use;
            this.valRepeatLeadingZerosCheck.Checked = settings.Repeat.SkipLeadingZeros;
            this.valRepeatInsideCheck.Checked = settings.Repeat.Inside;
            this.valRepeatGroup.Enabled = settings.Repeat.Use;

            this.valMirrorUseCheck.Checked = settings.Mirror.Use;
            this.valMirrorLeadingZerosCheck.Checked = settings.Mirror.SkipLeadingZeros;
            this.valMirrorInsideCheck.Checked = settings.Mirror.Inside;
            this.valMirrorGroup.Enabled = settings.Mirror.Use;

            this.valIncrementUseCheck.Checked = settings.Increment.Use;
            this.valIncrementModeCombo.SelectedIndex = (int)settings.Increment.Mode;
            this.valIncrementLeadingZerosCheck.Checked = settings.Increment.SkipLeadingZeros;
            this.valIncrementInsideCheck.Checked = settings.Increment.Inside;
            this.valIncrementGroup.Enabled = settings.Increment.Use;

            this.valBlackListUseCheck.Checked = settings.Blacklist.Use;
            this.valBlackListList.Items.AddRange(settings.Blacklist.Blacklist.Select(p => new ListViewItem(p)).ToArray());
            this.valBlacklistGroup.Enabled = settings.Blacklist.Use;

            this._preventGUIChanges = false;

            // Recomputes every group's Enabled from its Use checkbox, so all groups end up
            // consistent whatever was assigned above.
            this.checkUseChecks();
            this.setupValidationUI(settings);
        }

        /// <summary>
        /// Builds a fresh message from the current controls, mirroring SetData's encoding: XML,
        /// then Encoding.Default bytes, then Base64. Marshal.StringToBSTR allocates unmanaged
        /// memory that the receiver must free.
        /// </summary>
        internal override int GetDataBSTRString()
        {
            ITV.Misc.Msg result = new ITV.Misc.Msg("");
            result.SetParamInt("pin_mask", (int)(this.maskPinCombo.SelectedItem as EnumComboItem<MaskModes>).Value);

            PINCodeSettings settings = new PINCodeSettings();
            settings.Mode = (this.numPINModeCombo.SelectedItem as EnumComboItem<PINInputModes>).Value;
            settings.LeadingZeros = (this.leadingZerosCombo.SelectedItem as EnumComboItem<PINLeadingZerosModes>).Value;
            // Min and Max reorder the spins, so reversed input is stored as RangeMin ≤ RangeMax.
            settings.RangeMin = (uint)Math.Min(this.minPINSpin.Value, this.maxPINSpin.Value);
            settings.RangeMax = (uint)Math.Max(this.minPINSpin.Value, this.maxPINSpin.Value);

            // In Unlimited mode the repeat, mirror and increment data keep whatever a new
            // PINCodeSettings holds. In other modes every number combo must have a selected item,
            // which setupValidationUI is expected to provide.
            if (settings.Mode != PINInputModes.Unlimited)
            {
                settings.Repeat = new PINRepeatValidationData()
                {
                    Count = (this.valRepeatCountCombo.SelectedItem as NumberComboItem).Number,
                    Length = (this.valRepeatLengthCombo.SelectedItem as NumberComboItem).Number,
                    Inside = this.valRepeatInsideCheck.Checked,
                    SkipLeadingZeros = this.valRepeatLeadingZerosCheck.Checked,
                    Use = this.valRepeatUseCheck.Checked
                };
                settings.Mirror = new PINMirrorValidationData()
                {
                    Length = (this.valMirrorLengthCombo.SelectedItem as NumberComboItem).Number,
                    Inside = this.valMirrorInsideCheck.Checked,
                    SkipLeadingZeros = this.valMirrorLeadingZerosCheck.Checked,
                    Use = this.valMirrorUseCheck.Checked
                };
                settings.Increment = new PINIncrementValidationData()
                {
                    Length = (this.valIncrementLengthCombo.SelectedItem as NumberComboItem).Number,
                    Inside = this.valIncrementInsideCheck.Checked,
                    Mode = (this.valIncrementModeCombo.SelectedItem as EnumComboItem<IncrementModes>).Value,
                    Use = this.valIncrementUseCheck.Checked
                };
            }
            // The HashSet drops duplicate PIN strings before they are stored.
            HashSet<string> blackList = new HashSet<string>();
            foreach (ListViewItem item in this.valBlackListList.Items)
            {
                blackList.Add(item.Text);
            }
            settings.Blacklist = new PINBlacklistValidationData()
            {
                Use = this.valBlackListUseCheck.Checked,
                Blacklist = blackList
            };
            // Generator data is written only when the generator tab exists and an object is
            // selected; otherwise an empty PINGeneratorData is stored.
            if (this.validationTab.TabPages.Contains(this.generatorPage) && this.valGenGenCombo.SelectedItem != null)
            {
                CoreObject g = this.valGenGenCombo.SelectedItem as CoreObject;
                settings.PinGenerator = new PINGeneratorData()
                {
                    Use = this.valGenUseCheck.Checked,
                    GeneratorGuid = g.CoreGuid,
                    GeneratorType = g.CoreType,
                    GeneratorId = g.CoreId,
                    GeneratorOnly = this.valGenGenOnlyCheck.Checked,
                    ForceShow = this.valGenForceShowCheck.Checked,
                    AllowClean = this.valGenAllowCleanCheck.Checked,
                };
            }
            else
            {
                settings.PinGenerator = new PINGeneratorData();
            }

            result.SetParam("pin_settings", Convert.ToBase64String(System.Text.Encoding.Default.GetBytes(ITV.Serialization.XmlStringSerializer<PINCodeSettings>.ToXML(settings))));

            return (int)Marshal.StringToBSTR(result.ToString());
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            // Runs after base.OnHandleCreated, so the extended window style is applied once this
            // control's native window exists.
            PropImports.SetWindowLong(this.validationTab.Handle, PropImports.GWLParameter.GWL_EXSTYLE, 65536);
        }

        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
            // After this control paints, each direct child is invalidated together with its own
            // children, so the whole subtree repaints with it.
            if (m.Msg == PropImports.WM_PAINT)
            {
                foreach (Control control in this.Controls)
                {
                    control.Invalidate(true);
                }
            }
        }

        private void onValBlackListAdd(object sender, EventArgs e)
        {
            // The existing PIN texts are handed to AddPinForm along with the dialog request.
            HashSet<string> existedPins = new HashSet<string>();
            foreach(object o in this.valBlackListList.Items)
            {
                existedPins.Add((o as ListViewItem).Text);
            }

            AddPinForm addPinForm = new AddPinForm(existedPins);
            if (addPinForm.ShowDialog() == DialogResult.OK)
            {
                this.valBlackListList.Items.Add(addPinForm.Result);
                this.valBlackListList.Sort();
            }
        }

        private void onValBlackListRemove(object sender, EventArgs e)
        {
            // Selected items are copied first, because removing from Items while enumerating
            // SelectedItems would change the collection being iterated. BeginUpdate and EndUpdate
            // batch the redraw.
            List<ListViewItem> dead = new List<ListViewItem>();
            foreach (ListViewItem item in this.valBlackListList.SelectedItems)
            {
                dead.Add(item);
            }

            this.valBlackListList.BeginUpdate();
            dead.ForEach(i => this.valBlackListList.Items.Remove(i));
            this.valBlackListList.EndUpdate();
        }

        private void onNumPINModeComboChanged(object sender, EventArgs e)
        {
            if (!this._preventGUIChanges)
            {
                // A user mode change rebuilds the combos with no stored values. In Range mode the
                // digit count then comes from maxPINSpin's current value.
                this.setupValidationUI(null);
            }
        }
    }
}
