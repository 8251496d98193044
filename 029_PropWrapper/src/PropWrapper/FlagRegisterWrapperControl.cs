/*
 * Provides the settings panel for flag-type registers, which holds an interpretation mode and an
 * ordered list of bit operations. setupSpecialData reads the message's "options" parameter, fills
 * the mode combo and rebuilds the operation list. saveSpecialData splits that list back into
 * inversion and mask arrays and writes it back serialized. In between, add, remove and move
 * handlers edit the list and renumber each operation's Index to match its row. checkButtonsState
 * keeps the remove, up and down buttons in step with the selection.
 */
using ITVDBManager;
using QuadeDor;
using SharpUtils;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;


namespace PropWrapper
{
    /// <summary>
    /// Hands its designer-made controls to CommonWrapperControl through the overridden properties
    /// below, so the base class can drive the shared address, rule and skip fields.
    /// </summary>
    internal class FlagRegisterWrapperControl : CommonWrapperControl
    {
        /// <summary>
        /// Popup for the add button, built in the constructor rather than in InitializeComponent.
        /// </summary>
        private ContextMenuStrip _addMenu;
        /// <summary>
        /// Kept as a field so its Enabled state can follow the selected mode, both on load and on
        /// every mode change.
        /// </summary>
        private ToolStripMenuItem _maskMenuItem;
        private IContainer components;
        private TableLayoutPanel _mainLayout;
        private NumericUpDown _addressSpin;
        private Label addressLabel;
        private Label numberLabel;
        private Label ruleLabel;
        private Label modeLabel;
        private ComboBox _ruleCombo;
        private CheckBox _skipVCCheck;
        private CheckBox _skipAPCheck;
        private CheckBox _skipCECheck;
        private ComboBox modeCombo;
        private TextBox _numberText;
        private Label regCountLabel;
        private Label sizeLabel;
        private Label sizeText;
        private ColorizedListView operationsList;
        private ColumnHeader indexColumn;
        private ColumnHeader operationColumn;
        private ColorizedButton opAddButton;
        private ColorizedButton opRemoveButton;
        private ColorizedButton opUpButton;
        private ColorizedButton opDownButton;
        private Label regCountText;
        private CheckBox _enableUpCheck;
        /// <summary>
        /// The menu gets two entries, inversion and mask. A selection change passes the single
        /// selected row, or null when there is none, to checkButtonsState.
        /// </summary>
        public FlagRegisterWrapperControl()
        {
            InitializeComponent();
            _addMenu = new ContextMenuStrip();
            _addMenu.Items.Add(Properties.Resources.OP_INVERT, Properties.Resources.shift, this.onAddInversion);
            _maskMenuItem = new ToolStripMenuItem(Properties.Resources.OP_MASK, Properties.Resources.binary_mask, this.onAddMask);
            _addMenu.Items.Add(_maskMenuItem);
            GUIHelper.SetListViewDoubleBuffered(operationsList);
            operationsList.SelectedIndexChanged += (s, e) => checkButtonsState(operationsList.SelectedItems.Count == 1 ? operationsList.SelectedItems[0] : null);
        }

        /// <summary>
        /// Returns the byte size and gives the flag count through bits: OneFlag gives 1 bit in 1
        /// byte, EightFlags 8 in 1, SixteenFlags 16 in 2. It expects modeCombo to have a selected
        /// item.
        /// </summary>
        private int getSizeInBytes(out int bits)
        {
            switch((modeCombo.SelectedItem as EnumComboItem<FlagRegisterSettings.Interpretations>).Value)
            {
                case FlagRegisterSettings.Interpretations.OneFlag:
                    {
                        bits = 1;
                        return 1;
                    }
                case FlagRegisterSettings.Interpretations.EightFlags:
                    {
                        bits = 8;
                        return 1;
                    }
                case FlagRegisterSettings.Interpretations.SixteenFlags:
                    {
                        bits = 16;
                        return 2;
                    }
                default:
                    {
                        // Reached for any interpretation value not handled by the cases above.
                        throw new InvalidOperationException(String.Format("Uknown interpretation mode (flags:{0})!", (modeCombo.SelectedItem as EnumComboItem<FlagRegisterSettings.Interpretations>).Value));
                    }
            }
        }

        /// <summary>
        /// For example, SixteenFlags shows "16" in regCountText and "2" in sizeText.
        /// </summary>
        private void updateSizeAndCountText()
        {
            int bits;
            var size = getSizeInBytes(out bits);
            regCountText.Text = String.Format("{0}", bits);
            sizeText.Text = String.Format("{0}", size);
        }

        /// <summary>
        /// Each of these overrides returns the designer field with the matching underscore name.
        /// </summary>
        protected override NumericUpDown addressSpin
        {
            get { return _addressSpin; }
        }

        protected override TableLayoutPanel mainLayout
        {
            get { return _mainLayout; }
        }

        protected override CheckBox enableUpCheck
        {
            get { return _enableUpCheck; }
        }

        protected override TextBox numberText
        {
            get { return _numberText; }
        }

        protected override ComboBox ruleCombo
        {
            get { return _ruleCombo; }
        }

        protected override CheckBox skipAPCheck
        {
            get { return _skipAPCheck; }
        }

        protected override CheckBox skipVCCheck
        {
            get { return _skipVCCheck; }
        }

        protected override CheckBox skipCECheck
        {
            get { return _skipCECheck; }
        }

        protected override void setupSpecialData(ITV.Misc.Msg message)
        {
            var options = FlagRegisterSettings.Parse(message.GetParam("options"));
            // The combo is filled only while it is empty, so repeated loads reuse the same items
            // instead of adding duplicates.
            if (modeCombo.Items.Count == 0)
            {
                modeCombo.BeginUpdate();
                modeCombo.Items.Clear();
                foreach (FlagRegisterSettings.Interpretations mode in Enum.GetValues(typeof(FlagRegisterSettings.Interpretations)))
                {
                    modeCombo.Items.Add(new EnumComboItem<FlagRegisterSettings.Interpretations>(mode, WrapperUtils.GetInterpretationDescription(mode)));
                }
                modeCombo.EndUpdate();
            }
            WrapperUtils.SetItemInEnumCombo<FlagRegisterSettings.Interpretations>(modeCombo, options.Mode);
            // The mask entry is offered only for modes whose numeric enum value is not zero.
            _maskMenuItem.Enabled = (int)options.Mode != 0;
            updateSizeAndCountText();
            // Both kinds of operation go into one list, because each operation's Index, not its
            // kind, decides its row.
            var opsList = new List<RegisterSettingsBase.Operation>();
            opsList.AddRange(options.InversionOperations);
            opsList.AddRange(options.MaskOperations);
            operationsList.BeginUpdate();
            operationsList.Items.Clear();
            var distIndecies = (from ops in opsList select ops.Index).Distinct().ToList();
            // Rows are loaded only when there is at least one operation and no Index repeats;
            // otherwise the list stays empty.
            if (distIndecies.Count != 0 && distIndecies.Count == opsList.Count)
            {                
                // Row n takes the operation whose Index is n, so indices must run from 0 without
                // gaps. With indices 0 and 2, the range asks for 1, and First throws.
                operationsList.Items.AddRange((from index in Enumerable.Range(0, distIndecies.Count)
                                               select new OperationListItem(opsList.First(ops => ops.Index == index))).ToArray());
            }
            operationsList.EndUpdate();
            _mainLayout.Enabled = true;
        }

        /// <summary>
        /// Row order is not written directly. It survives through each operation's Index, which the
        /// add, remove and move handlers keep equal to the row position.
        /// </summary>
        protected override void saveSpecialData(ITV.Misc.Msg message)
        {
            var inverstionOps = new List<RegisterSettingsBase.InversionOperation>();
            var maskOps = new List<RegisterSettingsBase.BitMaskOperation>();

            foreach(OperationListItem item in operationsList.Items)
            {
                if(item.Operation is RegisterSettingsBase.InversionOperation)
                {
                    inverstionOps.Add(item.Operation as RegisterSettingsBase.InversionOperation);
                }
                else if(item.Operation is RegisterSettingsBase.BitMaskOperation)
                {
                    maskOps.Add(item.Operation as RegisterSettingsBase.BitMaskOperation);
                }
            }
            // The constructor takes the mode first, then the mask array, then the inversion array.
            var settings = new FlagRegisterSettings((modeCombo.SelectedItem as EnumComboItem<FlagRegisterSettings.Interpretations>).Value,
                maskOps.ToArray(),
                inverstionOps.ToArray());

            message.SetParam("options", settings.Serialize());
        }

        /// <summary>
        /// Skipped while the base flag _preventUIEvents is set. Otherwise the size labels and the
        /// mask entry are refreshed, and all operations are dropped, since masks are built for the
        /// previous byte size.
        /// </summary>
        private void onModeChanged(object sender, EventArgs e)
        {
            if(!_preventUIEvents)
            {
                updateSizeAndCountText();
                _maskMenuItem.Enabled = (int)(modeCombo.SelectedItem as EnumComboItem<FlagRegisterSettings.Interpretations>).Value != 0;
                operationsList.Items.Clear();
            }
        }

        private void onOpAdd(object sender, EventArgs e)
        {
            // Opens the menu at the button's right edge, level with its top.
            _addMenu.Show(opAddButton, opAddButton.Width, 0);
        }

        private void onAddInversion(object sender, EventArgs e)
        {
            // The new Index equals the current row count, so it matches the row the item is
            // appended to.
            operationsList.Items.Add(new OperationListItem(new RegisterSettingsBase.InversionOperation(operationsList.Items.Count)));
        }

        private void onAddMask(object sender, EventArgs e)
        {
            int bits;
            // The dialog gets the current byte size and a default And mask with value 1 at the
            // next Index. The result is added only when the dialog returns OK.
            MaskControlForm maskDlg = new MaskControlForm(getSizeInBytes(out bits), new RegisterSettingsBase.BitMaskOperation(operationsList.Items.Count, RegisterSettingsBase.BitMaskOperation.Modes.And, 1));
            if (maskDlg.ShowDialog() == DialogResult.OK)
            {
                operationsList.Items.Add(new OperationListItem(maskDlg.Result));
            }
        }

        private void onOpRemove(object sender, EventArgs e)
        {
            if(operationsList.SelectedItems.Count == 0)
                return ;
           
            // Selected items are copied first, so the list is not changed while SelectedItems is
            // being enumerated.
            List<OperationListItem> toRemove = new List<OperationListItem>();
            foreach (OperationListItem curItem in operationsList.SelectedItems)
            {
                toRemove.Add(curItem);
            }
            operationsList.BeginUpdate();
            toRemove.ForEach(i => { operationsList.Items.Remove(i); });
            // Renumbers the remaining rows. Removing row 0 from operations 0,1,2 leaves operations
            // 1 and 2 in rows 0 and 1, and these are replaced by clones with Index 0 and 1.
            foreach (OperationListItem curItem in operationsList.Items)
            {
                if (curItem.Operation.Index != curItem.Index)
                {
                    curItem.Update(curItem.Operation.Clone(curItem.Index));
                }
            }
            operationsList.EndUpdate();
            // Nothing is selected after a removal, so remove, up and down are turned off.
            checkButtonsState(null);
        }

        protected override void changeSettingsState(bool isEnabled)
        {
            modeCombo.Enabled = isEnabled;
            operationsList.Enabled = isEnabled;
            if (isEnabled)
            {
                opAddButton.Enabled = true;
                // When enabling, add is always on and the other buttons follow the current single
                // selection.
                checkButtonsState(operationsList.SelectedItems.Count == 1 ? operationsList.SelectedItems[0] : null);
            }
            else
            {
                opAddButton.Enabled = false;
                opRemoveButton.Enabled = false;
                opUpButton.Enabled = false;
                opDownButton.Enabled = false;
            }
        }

        /// <summary>
        /// Rebuilds the whole list with the selected item moved one place, reselects it, then
        /// renumbers as in onOpRemove. Moving the row at position 2 up inserts it at 1. It relies
        /// on checkButtonsState turning off up on the first row and down on the last, since those
        /// moves would give -1 or one past the end.
        /// </summary>
        private void moveOperationItem(bool isUp)
        {
            if (operationsList.SelectedItems.Count != 1)
                return;

            operationsList.BeginUpdate();
            var opItems = new List<OperationListItem>();
            foreach (OperationListItem curItem in operationsList.Items)
            {
                opItems.Add(curItem);
            }
            var curItemSel = operationsList.SelectedItems[0] as OperationListItem;
            var index = opItems.IndexOf(curItemSel);
            opItems.Remove(curItemSel);
            opItems.Insert(isUp ? --index : ++index, curItemSel);
            operationsList.Items.Clear();
            operationsList.Items.AddRange(opItems.ToArray());
            curItemSel.Selected = true;
            foreach (OperationListItem curItem in operationsList.Items)
            {
                if (curItem.Operation.Index != curItem.Index)
                {
                    curItem.Update(curItem.Operation.Clone(curItem.Index));
                }
            }
            operationsList.EndUpdate();
            checkButtonsState(curItemSel);
        }

        private void onOpUp(object sender, EventArgs e)
        {
            moveOperationItem(true);
        }

        private void onOpDown(object sender, EventArgs e)
        {
            moveOperationItem(false);
        }

        /// <summary>
        /// With null, remove, up and down are all off. Up is off on the first row, down on the
        /// last, and both are off when the list holds a single item.
        /// </summary>
        private void checkButtonsState(ListViewItem item)
        {
            bool isLast = item != null ? item.Index == operationsList.Items.Count - 1 : false;
            bool isFirst = item != null ? item.Index == 0 : false;
            opRemoveButton.Enabled = item != null;
            opUpButton.Enabled = item != null ? !isFirst : false;
            opDownButton.Enabled = item != null ? !isLast : false;
        }

        private void onOperationsListMouseDown(object sender, MouseEventArgs e)
        {
            // GetItemAt returns null for a click on empty space, which turns the item buttons off.
            checkButtonsState(operationsList.GetItemAt(e.X, e.Y));
        }

        protected override bool isRegTypeSuitable(string coreType)
        {
            // Only these two core type strings are accepted; every other type returns false.
            if( coreType == "MODBUS_WRAPPER_COIL" ||
                coreType == "MODBUS_WRAPPER_DESCRETE")
                return true;

            return false;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds a 6-column, 15-row layout. The operation list spans rows 9 to 14, and the four
        /// item buttons sit in column 4. The address spin allows 0 to 65535 and starts at 40000.
        /// The mode combo, the list's mouse-down and the buttons are wired to the handlers above.
        /// </summary>
        private void InitializeComponent()
        {
            this._mainLayout = new TableLayoutPanel();
            this._addressSpin = new NumericUpDown();
            this.addressLabel = new Label();
            this.numberLabel = new Label();
            this.ruleLabel = new Label();
            this.modeLabel = new Label();
            this._ruleCombo = new ComboBox();
            this._skipVCCheck = new CheckBox();
            this._skipAPCheck = new CheckBox();
            this._skipCECheck = new CheckBox();
            this.modeCombo = new ComboBox();
            this._numberText = new TextBox();
            this.regCountLabel = new Label();
            this.sizeLabel = new Label();
            this.regCountText = new Label();
            this.sizeText = new Label();
            this.operationsList = new ColorizedListView();
            this.indexColumn = new ColumnHeader();
            this.operationColumn = new ColumnHeader();
            this.opAddButton = new ColorizedButton();
            this.opRemoveButton = new ColorizedButton();
            this.opUpButton = new ColorizedButton();
            this.opDownButton = new ColorizedButton();
            this._enableUpCheck = new CheckBox();
            this._mainLayout.SuspendLayout();
            ((ISupportInitialize)(this._addressSpin)).BeginInit();
            this.SuspendLayout();
            // 
            // _mainLayout
            // 
            this._mainLayout.ColumnCount = 6;
            this._mainLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 100F));
            this._mainLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 80F));
            this._mainLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 100F));
            this._mainLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this._mainLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 30F));
            this._mainLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 2F));
            this._mainLayout.Controls.Add(this._addressSpin, 1, 0);
            this._mainLayout.Controls.Add(this.addressLabel, 0, 0);
            this._mainLayout.Controls.Add(this.numberLabel, 0, 1);
            this._mainLayout.Controls.Add(this.ruleLabel, 0, 2);
            this._mainLayout.Controls.Add(this.modeLabel, 0, 6);
            this._mainLayout.Controls.Add(this._ruleCombo, 1, 2);
            this._mainLayout.Controls.Add(this._skipVCCheck, 1, 3);
            this._mainLayout.Controls.Add(this._skipAPCheck, 1, 4);
            this._mainLayout.Controls.Add(this._skipCECheck, 1, 5);
            this._mainLayout.Controls.Add(this.modeCombo, 1, 6);
            this._mainLayout.Controls.Add(this._numberText, 1, 1);
            this._mainLayout.Controls.Add(this.regCountLabel, 0, 7);
            this._mainLayout.Controls.Add(this.sizeLabel, 0, 8);
            this._mainLayout.Controls.Add(this.regCountText, 1, 7);
            this._mainLayout.Controls.Add(this.sizeText, 1, 8);
            this._mainLayout.Controls.Add(this.operationsList, 1, 9);
            this._mainLayout.Controls.Add(this.opAddButton, 4, 10);
            this._mainLayout.Controls.Add(this.opRemoveButton, 4, 11);
            this._mainLayout.Controls.Add(this.opUpButton, 4, 12);
            this._mainLayout.Controls.Add(this.opDownButton, 4, 13);
            this._mainLayout.Controls.Add(this._enableUpCheck, 2, 0);
            this._mainLayout.Dock = DockStyle.Fill;
            this._mainLayout.Location = new Point(0, 0);
            this._mainLayout.Name = "_mainLayout";
            this._mainLayout.RowCount = 15;
            this._mainLayout.RowStyles.Add(new RowStyle(SizeType.Absolute, 24F));
            this._mainLayout.RowStyles.Add(new RowStyle(SizeType.Absolute, 24F));
            this._mainLayout.RowStyles.Add(new RowStyle(SizeType.Absolute, 24F));
            this._mainLayout.RowStyles.Add(new RowStyle(SizeType.Absolute, 24F));
            this._mainLayout.RowStyles.Add(new RowStyle(SizeType.Absolute, 24F));
            this._mainLayout.RowStyles.Add(new RowStyle(SizeType.Absolute, 24F));
            this._mainLayout.RowStyles.Add(new RowStyle(SizeType.Absolute, 24F));
            this._mainLayout.RowStyles.Add(new RowStyle(SizeType.Absolute, 24F));
            this._mainLayout.RowStyles.Add(new RowStyle(SizeType.Absolute, 24F));
            this._mainLayout.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            this._mainLayout.RowStyles.Add(new RowStyle(SizeType.Absolute, 30F));
            this._mainLayout.RowStyles.Add(new RowStyle(SizeType.Absolute, 30F));
            this._mainLayout.RowStyles.Add(new RowStyle(SizeType.Absolute, 30F));
            this._mainLayout.RowStyles.Add(new RowStyle(SizeType.Absolute, 30F));
            this._mainLayout.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            this._mainLayout.Size = new Size(385, 423);
            this._mainLayout.TabIndex = 0;
            // 
            // _addressSpin
            // 
            this._addressSpin.Dock = DockStyle.Fill;
            this._addressSpin.Location = new Point(101, 2);
            this._addressSpin.Margin = new Padding(1, 2, 1, 1);
            this._addressSpin.Maximum = new decimal(new int[] { 65535, 0, 0, 0 });
            this._addressSpin.Name = "_addressSpin";
            this._addressSpin.Size = new Size(78, 20);
            this._addressSpin.TabIndex = 0;
            this._addressSpin.TextAlign = HorizontalAlignment.Center;
            this._addressSpin.Value = new decimal(new int[] { 40000, 0, 0, 0 });
            this._addressSpin.ValueChanged += new EventHandler(this.onAddressSpinChanged);
            // 
            // addressLabel
            // 
            this.addressLabel.Dock = DockStyle.Fill;
            this.addressLabel.Location = new Point(3, 0);
            this.addressLabel.Name = "addressLabel";
            this.addressLabel.Size = new Size(94, 24);
            this.addressLabel.TabIndex = 2;
            this.addressLabel.Text = Properties.Resources.GUI_REG_ADDR_LABEL;
            this.addressLabel.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // numberLabel
            // 
            this.numberLabel.Dock = DockStyle.Fill;
            this.numberLabel.Location = new Point(3, 24);
            this.numberLabel.Name = "numberLabel";
            this.numberLabel.Size = new Size(94, 24);
            this.numberLabel.TabIndex = 3;
            this.numberLabel.Text = Properties.Resources.GUI_MODICON_NUM_LABEL;
            this.numberLabel.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // ruleLabel
            // 
            this.ruleLabel.Dock = DockStyle.Fill;
            this.ruleLabel.Location = new Point(3, 48);
            this.ruleLabel.Name = "ruleLabel";
            this.ruleLabel.Size = new Size(94, 24);
            this.ruleLabel.TabIndex = 4;
            this.ruleLabel.Text = Properties.Resources.GUI_RULE_LABEL;
            this.ruleLabel.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // modeLabel
            // 
            this.modeLabel.Dock = DockStyle.Fill;
            this.modeLabel.Location = new Point(3, 144);
            this.modeLabel.Name = "modeLabel";
            this.modeLabel.Size = new Size(94, 24);
            this.modeLabel.TabIndex = 5;
            this.modeLabel.Text = Properties.Resources.GUI_INTERPRET_LABEL;
            this.modeLabel.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // _ruleCombo
            // 
            this._mainLayout.SetColumnSpan(this._ruleCombo, 4);
            this._ruleCombo.Dock = DockStyle.Fill;
            this._ruleCombo.DropDownStyle = ComboBoxStyle.DropDownList;
            this._ruleCombo.FormattingEnabled = true;
            this._ruleCombo.Location = new Point(101, 50);
            this._ruleCombo.Margin = new Padding(1, 2, 1, 1);
            this._ruleCombo.Name = "_ruleCombo";
            this._ruleCombo.Size = new Size(281, 21);
            this._ruleCombo.TabIndex = 6;
            // 
            // _skipVCCheck
            // 
            this._skipVCCheck.AutoSize = true;
            this._mainLayout.SetColumnSpan(this._skipVCCheck, 3);
            this._skipVCCheck.Dock = DockStyle.Fill;
            this._skipVCCheck.Location = new Point(103, 75);
            this._skipVCCheck.Name = "_skipVCCheck";
            this._skipVCCheck.Size = new Size(247, 18);
            this._skipVCCheck.TabIndex = 7;
            this._skipVCCheck.Text = Properties.Resources.GUI_SKIP_VC_CHECK;
            this._skipVCCheck.UseVisualStyleBackColor = true;
            // 
            // _skipAPCheck
            // 
            this._skipAPCheck.AutoSize = true;
            this._mainLayout.SetColumnSpan(this._skipAPCheck, 3);
            this._skipAPCheck.Dock = DockStyle.Fill;
            this._skipAPCheck.Location = new Point(103, 99);
            this._skipAPCheck.Name = "_skipAPCheck";
            this._skipAPCheck.Size = new Size(247, 18);
            this._skipAPCheck.TabIndex = 8;
            this._skipAPCheck.Text = Properties.Resources.GUI_SKIP_AP_CHECK;
            this._skipAPCheck.UseVisualStyleBackColor = true;
            // 
            // _skipCECheck
            // 
            this._skipCECheck.AutoSize = true;
            this._mainLayout.SetColumnSpan(this._skipCECheck, 3);
            this._skipCECheck.Dock = DockStyle.Fill;
            this._skipCECheck.Location = new Point(103, 123);
            this._skipCECheck.Name = "_skipCECheck";
            this._skipCECheck.Size = new Size(247, 18);
            this._skipCECheck.TabIndex = 9;
            this._skipCECheck.Text = Properties.Resources.GUI_SKIP_CE_CHECK;
            this._skipCECheck.UseVisualStyleBackColor = true;
            // 
            // modeCombo
            // 
            this._mainLayout.SetColumnSpan(this.modeCombo, 2);
            this.modeCombo.Dock = DockStyle.Fill;
            this.modeCombo.DropDownStyle = ComboBoxStyle.DropDownList;
            this.modeCombo.FormattingEnabled = true;
            this.modeCombo.Location = new Point(101, 146);
            this.modeCombo.Margin = new Padding(1, 2, 1, 1);
            this.modeCombo.Name = "modeCombo";
            this.modeCombo.Size = new Size(178, 21);
            this.modeCombo.TabIndex = 10;
            this.modeCombo.SelectedIndexChanged += new EventHandler(this.onModeChanged);
            // 
            // _numberText
            // 
            this._mainLayout.SetColumnSpan(this._numberText, 2);
            this._numberText.Dock = DockStyle.Fill;
            this._numberText.Location = new Point(101, 27);
            this._numberText.Margin = new Padding(1, 3, 1, 1);
            this._numberText.Name = "_numberText";
            this._numberText.ReadOnly = true;
            this._numberText.Size = new Size(178, 20);
            this._numberText.TabIndex = 11;
            this._numberText.TextAlign = HorizontalAlignment.Center;
            // 
            // regCountLabel
            // 
            this.regCountLabel.AutoSize = true;
            this.regCountLabel.Dock = DockStyle.Fill;
            this.regCountLabel.Location = new Point(3, 168);
            this.regCountLabel.Name = "regCountLabel";
            this.regCountLabel.Size = new Size(94, 24);
            this.regCountLabel.TabIndex = 12;
            this.regCountLabel.Text = Properties.Resources.GUI_REG_COUNT_LABEL;
            this.regCountLabel.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // sizeLabel
            // 
            this.sizeLabel.AutoSize = true;
            this.sizeLabel.Dock = DockStyle.Fill;
            this.sizeLabel.Location = new Point(3, 192);
            this.sizeLabel.Name = "sizeLabel";
            this.sizeLabel.Size = new Size(94, 24);
            this.sizeLabel.TabIndex = 13;
            this.sizeLabel.Text = Properties.Resources.GUI_SIZE_LABEL;
            this.sizeLabel.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // regCountText
            // 
            this.regCountText.BorderStyle = BorderStyle.FixedSingle;
            this.regCountText.Dock = DockStyle.Fill;
            this.regCountText.Location = new Point(101, 169);
            this.regCountText.Margin = new Padding(1);
            this.regCountText.Name = "regCountText";
            this.regCountText.Size = new Size(78, 22);
            this.regCountText.TabIndex = 24;
            this.regCountText.Text = "-";
            this.regCountText.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // sizeText
            // 
            this.sizeText.BorderStyle = BorderStyle.FixedSingle;
            this.sizeText.Dock = DockStyle.Fill;
            this.sizeText.Location = new Point(101, 193);
            this.sizeText.Margin = new Padding(1);
            this.sizeText.Name = "sizeText";
            this.sizeText.Size = new Size(78, 22);
            this.sizeText.TabIndex = 25;
            this.sizeText.Text = "-";
            this.sizeText.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // operationsList
            // 
            this.operationsList.BackColor = Color.AliceBlue;
            this.operationsList.Columns.AddRange(new ColumnHeader[] {
            this.indexColumn,
            this.operationColumn});
            this._mainLayout.SetColumnSpan(this.operationsList, 3);
            this.operationsList.Dock = DockStyle.Fill;
            this.operationsList.ForeColor = SystemColors.WindowText;
            this.operationsList.FullRowSelect = true;
            this.operationsList.GridLines = true;
            this.operationsList.HideSelection = false;
            this.operationsList.Location = new Point(101, 217);
            this.operationsList.Margin = new Padding(1, 1, 1, 3);
            this.operationsList.MultiSelect = false;
            this.operationsList.Name = "operationsList";
            this._mainLayout.SetRowSpan(this.operationsList, 6);
            this.operationsList.Size = new Size(251, 204);
            this.operationsList.TabIndex = 26;
            this.operationsList.UseCompatibleStateImageBehavior = false;
            this.operationsList.View = View.Details;
            this.operationsList.MouseDown += new MouseEventHandler(this.onOperationsListMouseDown);
            // 
            // indexColumn
            // 
            this.indexColumn.Text = "#";
            this.indexColumn.Width = 20;
            // 
            // operationColumn
            // 
            this.operationColumn.Text = Properties.Resources.GUI_COL_OPERATION;
            this.operationColumn.Width = 216;
            // 
            // opAddButton
            // 
            this.opAddButton.BackgroundImage = Properties.Resources.op_add;
            this.opAddButton.BackgroundImageLayout = ImageLayout.Zoom;
            this.opAddButton.Dock = DockStyle.Fill;
            this.opAddButton.ForeColor = SystemColors.ControlText;
            this.opAddButton.Location = new Point(354, 260);
            this.opAddButton.Margin = new Padding(1);
            this.opAddButton.Name = "opAddButton";
            this.opAddButton.Size = new Size(28, 28);
            this.opAddButton.TabIndex = 27;
            this.opAddButton.UseVisualStyleBackColor = true;
            this.opAddButton.Click += new EventHandler(this.onOpAdd);
            // 
            // opRemoveButton
            // 
            this.opRemoveButton.BackgroundImage = Properties.Resources.op_remove;
            this.opRemoveButton.BackgroundImageLayout = ImageLayout.Zoom;
            this.opRemoveButton.Dock = DockStyle.Fill;
            this.opRemoveButton.Enabled = false;
            this.opRemoveButton.ForeColor = SystemColors.ControlText;
            this.opRemoveButton.Location = new Point(354, 290);
            this.opRemoveButton.Margin = new Padding(1);
            this.opRemoveButton.Name = "opRemoveButton";
            this.opRemoveButton.Size = new Size(28, 28);
            this.opRemoveButton.TabIndex = 28;
            this.opRemoveButton.UseVisualStyleBackColor = true;
            this.opRemoveButton.Click += new EventHandler(this.onOpRemove);
            // 
            // opUpButton
            // 
            this.opUpButton.BackgroundImage = Properties.Resources.op_up;
            this.opUpButton.BackgroundImageLayout = ImageLayout.Zoom;
            this.opUpButton.Dock = DockStyle.Fill;
            this.opUpButton.Enabled = false;
            this.opUpButton.ForeColor = SystemColors.ControlText;
            this.opUpButton.Location = new Point(354, 320);
            this.opUpButton.Margin = new Padding(1);
            this.opUpButton.Name = "opUpButton";
            this.opUpButton.Size = new Size(28, 28);
            this.opUpButton.TabIndex = 29;
            this.opUpButton.UseVisualStyleBackColor = true;
            this.opUpButton.Click += new EventHandler(this.onOpUp);
            // 
            // opDownButton
            // 
            this.opDownButton.BackgroundImage = Properties.Resources.op_down;
            this.opDownButton.BackgroundImageLayout = ImageLayout.Zoom;
            this.opDownButton.Dock = DockStyle.Fill;
            this.opDownButton.Enabled = false;
            this.opDownButton.ForeColor = SystemColors.ControlText;
            this.opDownButton.Location = new Point(354, 350);
            this.opDownButton.Margin = new Padding(1);
            this.opDownButton.Name = "opDownButton";
            this.opDownButton.Size = new Size(28, 28);
            this.opDownButton.TabIndex = 30;
            this.opDownButton.UseVisualStyleBackColor = true;
            this.opDownButton.Click += new EventHandler(this.onOpDown);
            // 
            // _enableUpCheck
            // 
            this._mainLayout.SetColumnSpan(this._enableUpCheck, 3);
            this._enableUpCheck.Dock = DockStyle.Top;
            this._enableUpCheck.Location = new Point(190, 3);
            this._enableUpCheck.Margin = new Padding(10, 3, 3, 3);
            this._enableUpCheck.Name = "_enableUpCheck";
            this._enableUpCheck.Size = new Size(190, 18);
            this._enableUpCheck.TabIndex = 31;
            this._enableUpCheck.Text = Properties.Resources.GUI_POLL_CHECK;
            this._enableUpCheck.UseVisualStyleBackColor = true;
            this._enableUpCheck.CheckedChanged += new EventHandler(this.onEnableUpCheckChanged);
            // 
            // FlagRegisterWrapperControl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BorderStyle = BorderStyle.FixedSingle;
            this.Controls.Add(this._mainLayout);
            this.DoubleBuffered = true;
            this.Name = "FlagRegisterWrapperControl";
            this.Size = new Size(385, 423);
            this._mainLayout.ResumeLayout(false);
            this._mainLayout.PerformLayout();
            ((ISupportInitialize)(this._addressSpin)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
