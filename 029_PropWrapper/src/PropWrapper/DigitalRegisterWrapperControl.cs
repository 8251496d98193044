/*
 * Edits the digital-register part of a settings message: an interpretation mode that fixes the
 * value's byte width, and an ordered list of reverse, shift and bit-mask operations.
 * setupSpecialData parses the "options" parameter, fills and selects the mode combo, shows size
 * and register count, enables only the reverse modes that fit the width, and rebuilds the
 * operation list ordered by each operation's Index. saveSpecialData walks the list, splits it by
 * operation type and writes a new serialized DigitalRegisterSettings back to "options". The add,
 * remove and move handlers keep each operation's stored Index equal to its list position, which is
 * what lets the order survive the split by type. CommonWrapperControl reaches the designer-built
 * widgets through the overridden properties below.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using ITV.Misc;
using QuadeDor;
using SharpUtils;

namespace PropWrapper
{
    internal partial class DigitalRegisterWrapperControl : CommonWrapperControl
    {
        /// <summary>
        /// Popup shown beside the add button, holding the Reverse submenu and the shift and mask
        /// entries.
        /// </summary>
        private ContextMenuStrip _addMenu;
        /// <summary>
        /// One menu item per reverse mode, keyed by mode so a mode change can enable only the
        /// reverses that fit the current width.
        /// </summary>
        private Dictionary<RegisterSettingsBase.ReverseOperation.Modes, ToolStripMenuItem> _reversMenuItems;

        /// <summary>
        /// These overrides hand the designer-created widgets to the base class, which works with
        /// them only through these properties.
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

        public DigitalRegisterWrapperControl()
        {
            // Set before InitializeComponent so that handlers which check the flag, such as
            // onModeChanged, ignore events raised while the designer assigns initial values.
            _preventUIEvents = true;

            InitializeComponent();

            _addMenu = new ContextMenuStrip();
            _reversMenuItems = new Dictionary<RegisterSettingsBase.ReverseOperation.Modes, ToolStripMenuItem>();
            var reverse = new ToolStripMenuItem(PropWrapper.Properties.Resources.OP_REVERSE, PropWrapper.Properties.Resources.reverse);
            foreach(RegisterSettingsBase.ReverseOperation.Modes item in Enum.GetValues(typeof(RegisterSettingsBase.ReverseOperation.Modes)))
            {
                // Each click lambda captures its own copy of the mode, so each menu item adds the
                // reverse it is labelled with.
                var value = item;
                _reversMenuItems.Add(item, new ToolStripMenuItem(WrapperUtils.GetReverseDescription(item), null, (s,e)=>{addReverse(value);}));
                reverse.DropDownItems.Add(_reversMenuItems.Last().Value);
            }
            _addMenu.Items.Add(reverse);
            _addMenu.Items.Add(PropWrapper.Properties.Resources.OP_SHIFT, PropWrapper.Properties.Resources.shift, onAddShift);
            _addMenu.Items.Add(PropWrapper.Properties.Resources.OP_MASK, PropWrapper.Properties.Resources.binary_mask, onAddMask);

            SharpUtils.GUIHelper.SetListViewDoubleBuffered(operationsList);
            // The move and remove buttons are enabled only for exactly one selected item; zero or
            // several selected items pass null.
            operationsList.SelectedIndexChanged += (s, e) => checkButtonsState(operationsList.SelectedItems.Count == 1 ? operationsList.SelectedItems[0] : null);
        }

        /// <summary>
        /// Maps the selected interpretation to its byte width: 2, 4 or 8. A mode left out of the
        /// switch throws. A mode must be selected in modeCombo before this is called.
        /// </summary>
        private int getSizeInBytes()
        {
            switch((modeCombo.SelectedItem as EnumComboItem<DigitalRegisterSettings.Interpretations>).Value)
            {
                case DigitalRegisterSettings.Interpretations.TwoBytes:
                case DigitalRegisterSettings.Interpretations.TwoBytesSigned:
                    return 2;
                case DigitalRegisterSettings.Interpretations.FourBytes:
                case DigitalRegisterSettings.Interpretations.FourBytesSigned:
                case DigitalRegisterSettings.Interpretations.FourBytesFloating:
                    return 4;
                case DigitalRegisterSettings.Interpretations.EightBytes:
                case DigitalRegisterSettings.Interpretations.EightBytesSigned:
                case DigitalRegisterSettings.Interpretations.EightFloating:
                    return 8;
                default:
                    throw new InvalidOperationException("Uknown interpretation mode!");
            }
        }

        /// <summary>
        /// The register count is half the byte width, so FourBytesFloating gives 4 bytes and 2
        /// registers. The size is also returned through the out parameter.
        /// </summary>
        private void updateSizeAndCountText(out int sizeInBytes)
        {
            sizeInBytes = getSizeInBytes();
            regCountText.Text = string.Format("{0}", sizeInBytes / 2);
            sizeText.Text = string.Format("{0}", sizeInBytes);
        }

        /// <summary>
        /// Builds the set of reverse modes allowed for a width. Two-byte modes get three, four-byte
        /// modes six and eight-byte modes eight; any other mode gets an empty set, which disables
        /// every reverse item.
        /// </summary>
        private static HashSet<RegisterSettingsBase.ReverseOperation.Modes> getSuitableReverse(DigitalRegisterSettings.Interpretations mode)
        {
            var reverseSet = new HashSet<RegisterSettingsBase.ReverseOperation.Modes>();
            switch(mode)
            {
                case DigitalRegisterSettings.Interpretations.TwoBytes:
                case DigitalRegisterSettings.Interpretations.TwoBytesSigned:
                    reverseSet.Add(RegisterSettingsBase.ReverseOperation.Modes.OverallPerBits);
                    reverseSet.Add(RegisterSettingsBase.ReverseOperation.Modes.OverallPerBytes);
                    reverseSet.Add(RegisterSettingsBase.ReverseOperation.Modes.BitsInBytes);
                    break;
                case DigitalRegisterSettings.Interpretations.FourBytes:
                case DigitalRegisterSettings.Interpretations.FourBytesSigned:
                case DigitalRegisterSettings.Interpretations.FourBytesFloating:
                    reverseSet.Add(RegisterSettingsBase.ReverseOperation.Modes.OverallPerBits);
                    reverseSet.Add(RegisterSettingsBase.ReverseOperation.Modes.OverallPerBytes);
                    reverseSet.Add(RegisterSettingsBase.ReverseOperation.Modes.BitsInBytes);
                    reverseSet.Add(RegisterSettingsBase.ReverseOperation.Modes.BitsInWords);
                    reverseSet.Add(RegisterSettingsBase.ReverseOperation.Modes.BytesInWords);
                    reverseSet.Add(RegisterSettingsBase.ReverseOperation.Modes.WordsInDoubleWords);
                    break;
                case DigitalRegisterSettings.Interpretations.EightBytes:
                case DigitalRegisterSettings.Interpretations.EightBytesSigned:
                case DigitalRegisterSettings.Interpretations.EightFloating:
                    reverseSet.Add(RegisterSettingsBase.ReverseOperation.Modes.OverallPerBits);
                    reverseSet.Add(RegisterSettingsBase.ReverseOperation.Modes.OverallPerBytes);
                    reverseSet.Add(RegisterSettingsBase.ReverseOperation.Modes.BitsInBytes);
                    reverseSet.Add(RegisterSettingsBase.ReverseOperation.Modes.BytesInWords);
                    reverseSet.Add(RegisterSettingsBase.ReverseOperation.Modes.BitsInWords);
                    reverseSet.Add(RegisterSettingsBase.ReverseOperation.Modes.BytesInDoubleWords);
                    reverseSet.Add(RegisterSettingsBase.ReverseOperation.Modes.BitsInDoubleWords);
                    reverseSet.Add(RegisterSettingsBase.ReverseOperation.Modes.WordsInDoubleWords);
                    break;
            }
            return reverseSet;
        }

        protected override void setupSpecialData(Msg message)
        {
            var settings = DigitalRegisterSettings.Parse(message.GetParam("options"));
            #region MODE
            // The combo is filled only on the first call; later calls just select the parsed mode.
            if(modeCombo.Items.Count == 0)
            {
                modeCombo.BeginUpdate();
                modeCombo.Items.Clear();
                foreach (DigitalRegisterSettings.Interpretations item in Enum.GetValues(typeof(DigitalRegisterSettings.Interpretations)))
                {
                    modeCombo.Items.Add(new EnumComboItem<DigitalRegisterSettings.Interpretations>(item, WrapperUtils.GetInterpretationDescription(item)));
                }
                modeCombo.EndUpdate();
            }
            // Must run before updateSizeAndCountText, which reads the combo's selection.
            WrapperUtils.SetItemInEnumCombo(modeCombo, settings.Mode);
            #endregion
            #region SIZE&COUNT
            int size;
            updateSizeAndCountText(out size);
            #endregion
            #region REVERSE
            // Disables reverse menu items that do not fit the parsed mode.
            var reverseSet = getSuitableReverse(settings.Mode);
            foreach (var item in _reversMenuItems)
            {
                item.Value.Enabled = reverseSet.Contains(item.Key);
            }
            #endregion
            #region OPERATIONS
            // Operations arrive grouped by type; the list below places them by Index instead.
            var operations = new List<RegisterSettingsBase.Operation>();
            operations.AddRange(settings.ReverseOperations);
            operations.AddRange(settings.ShiftOperations);
            operations.AddRange(settings.MaskOperations);
            operationsList.BeginUpdate();
            operationsList.Items.Clear();
            var indicies = operations.Select(ops => ops.Index).Distinct().ToList();
            // The list is filled only when there is at least one operation and no two share an
            // Index; otherwise it stays empty.
            if(indicies.Count != 0 && indicies.Count == operations.Count)
            {
                // Position n takes the operation whose Index is n, so indices must run 0 to
                // count-1. With indices {0, 2}, First finds nothing for 1 and throws.
                operationsList.Items.AddRange(Enumerable.Range(0, indicies.Count).Select(index => new OperationListItem(operations.First(ops => ops.Index == index))).ToArray());
            }
            operationsList.EndUpdate();
            #endregion
            #region UI
            _mainLayout.Enabled = true;
            #endregion
        }

        /// <summary>
        /// Disabling turns off all four buttons. Enabling turns on add and derives the other three
        /// from the current selection.
        /// </summary>
        protected override void changeSettingsState(bool isEnabled)
        {
            modeCombo.Enabled = isEnabled;
            operationsList.Enabled = isEnabled;
            if(isEnabled)
            {
                opAddButton.Enabled = true;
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
        /// Walks the list in display order, splitting operations into per-type arrays. Each
        /// operation keeps its Index, so the display order can be rebuilt by setupSpecialData.
        /// Items of any other type are left out.
        /// </summary>
        protected override void saveSpecialData(Msg message)
        {
            #region OPERATIONS
            var reverseOps = new List<RegisterSettingsBase.ReverseOperation>();
            var shiftOps = new List<RegisterSettingsBase.ShiftOperation>();
            var maskOps = new List<RegisterSettingsBase.BitMaskOperation>();
            foreach(OperationListItem item in operationsList.Items)
            {
                if(item.Operation is RegisterSettingsBase.ReverseOperation)
                {
                    reverseOps.Add(item.Operation as RegisterSettingsBase.ReverseOperation);
                }
                else if(item.Operation is RegisterSettingsBase.ShiftOperation)
                {
                    shiftOps.Add(item.Operation as RegisterSettingsBase.ShiftOperation);
                }
                else if(item.Operation is RegisterSettingsBase.BitMaskOperation)
                {
                    maskOps.Add(item.Operation as RegisterSettingsBase.BitMaskOperation);
                }
            }
            #endregion
            #region SETTINGS
            // Requires a selected mode; the as-cast yields null otherwise.
            var settings = new DigitalRegisterSettings((modeCombo.SelectedItem as EnumComboItem<DigitalRegisterSettings.Interpretations>).Value, reverseOps.ToArray(), shiftOps.ToArray(), maskOps.ToArray());
            #endregion
            message.SetParam("options", settings.Serialize());
        }

        /// <summary>
        /// A mode change clears every operation, so none built for the old width remain. It also
        /// refreshes size, count and the enabled reverse items.
        /// </summary>
        private void onModeChanged(object sender, EventArgs e)
        {
            if(!_preventUIEvents)
            {
                int size;
                updateSizeAndCountText(out size);
                operationsList.Items.Clear();
                var reverseSet = getSuitableReverse((modeCombo.SelectedItem as EnumComboItem<DigitalRegisterSettings.Interpretations>).Value);
                foreach (var item in _reversMenuItems)
                {
                    item.Value.Enabled = reverseSet.Contains(item.Key);
                }
            }
        }

        #region operation buttons events

        private void onOpAdd(object sender, EventArgs e)
        {
            // Opens the add menu at the button's top-right corner.
            _addMenu.Show(opAddButton, opAddButton.Width, 0);
        }

        /// <summary>
        /// The new reverse gets Index equal to the current count, so it is appended. With two items
        /// present it gets Index 2.
        /// </summary>
        private void addReverse(RegisterSettingsBase.ReverseOperation.Modes reverse)
        {
            operationsList.Items.Add(new OperationListItem(new RegisterSettingsBase.ReverseOperation(operationsList.Items.Count, reverse)));
        }

        private void onAddShift(object sender, EventArgs e)
        {
            // The dialog receives the current width and a default left shift by 1 at the next
            // index. The result is added only when the dialog returns OK.
            var form = new ShiftControlForm(getSizeInBytes(), new RegisterSettingsBase.ShiftOperation(operationsList.Items.Count, RegisterSettingsBase.ShiftOperation.Directions.Left, 1));
            if(form.ShowDialog() == DialogResult.OK)
            {
                operationsList.Items.Add(new OperationListItem(form.Result));
            }
        }

        private void onAddMask(object sender, EventArgs e)
        {
            // Same pattern as shift: a default And mask at the next index, added only on OK.
            var form = new MaskControlForm(getSizeInBytes(), new RegisterSettingsBase.BitMaskOperation(operationsList.Items.Count, RegisterSettingsBase.BitMaskOperation.Modes.And, 0xAA0000));
            if(form.ShowDialog() == DialogResult.OK)
            {
                operationsList.Items.Add(new OperationListItem(form.Result));
            }
        }

        /// <summary>
        /// Selected items are copied first because removing them changes SelectedItems while it is
        /// enumerated. After removal, each item whose stored Index no longer matches its position
        /// is replaced by a clone carrying the position. Removing item 1 of 0, 1, 2 turns the
        /// former item 2 into Index 1.
        /// </summary>
        private void onOpRemove(object sender, EventArgs e)
        {
            if(operationsList.SelectedItems.Count == 0)
            {
                return;
            }
            var sel = new List<OperationListItem>();
            foreach(OperationListItem item in operationsList.SelectedItems)
            {
                sel.Add(item);
            }
            operationsList.BeginUpdate();
            sel.ForEach(i => operationsList.Items.Remove(i));
            foreach (OperationListItem item in operationsList.Items)
            {
                if(item.Operation.Index != item.Index)
                {
                    item.Update(item.Operation.Clone(item.Index));
                }
            }
            operationsList.EndUpdate();
            checkButtonsState(null);
        }

        /// <summary>
        /// Rebuilds the whole list with the selected item shifted one place, then renumbers as in
        /// onOpRemove. Selecting C in A0, B1, C2 and moving up gives A0, C1, B2.
        /// </summary>
        private void moveOperationItem(bool isUp)
        {
            if(operationsList.SelectedItems.Count != 1)
            {
                return;
            }
            operationsList.BeginUpdate();
            var items = new List<OperationListItem>();
            foreach(OperationListItem item in operationsList.Items)
            {
                items.Add(item);
            }
            var sel = operationsList.SelectedItems[0] as OperationListItem;
            var index = items.IndexOf(sel);
            items.Remove(sel);
            // Only the button state keeps this in range. The top item moved up or the bottom item
            // moved down would be an out-of-range insert.
            items.Insert(isUp ? checked(index - 1) : checked(index + 1), sel);
            operationsList.Items.Clear();
            operationsList.Items.AddRange(items.ToArray());
            // Reselects the moved item so repeated presses keep acting on it.
            sel.Selected = true;
            foreach(OperationListItem item in operationsList.Items)
            {
                if(item.Operation.Index != item.Index)
                {
                    item.Update(item.Operation.Clone(item.Index));
                }
            }
            operationsList.EndUpdate();
            checkButtonsState(sel);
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
        /// With no item all three buttons are off. The first item disables up and the last disables
        /// down; a single-item list disables both.
        /// </summary>
        private void checkButtonsState(ListViewItem item)
        {
            bool last = item != null && item.Index == checked(operationsList.Items.Count - 1);
            bool first = item != null && item.Index == 0;
            opRemoveButton.Enabled = item != null;
            opUpButton.Enabled = item != null && !first;
            opDownButton.Enabled = item != null && !last;
        }

        #endregion

        private void onOperationsListMouseDown(object sender, MouseEventArgs e)
        {
            // Uses the item under the cursor, which is null on empty space, so a click there
            // disables the buttons at once.
            checkButtonsState(operationsList.GetItemAt(e.X, e.Y));
        }

        /// <summary>
        /// Only the two listed core types accept this control.
        /// </summary>
        protected override bool isRegTypeSuitable(string coreType)
        {
            if(coreType == "MODBUS_WRAPPER_INPUT" || coreType == "MODBUS_WRAPPER_HOLDING")
            {
                return true;
            }
            return false;
        }

        #region STUPID HACK
        /// <summary>
        /// After the control itself paints, every child and their children are invalidated so they
        /// repaint too.
        /// </summary>
        protected override void WndProc(ref System.Windows.Forms.Message m)
        {
            base.WndProc(ref m);
            if(m.Msg == 0x000F)//WM_PAINT
            {
                foreach (System.Windows.Forms.Control c in Controls)
                {
                    c.Invalidate(true);
                }
            }
        }
        #endregion
    }
}
