/*
 * A WinForms control for editing a list of person fields. For each field it sets a display mode
 * and, when enabled, a category; it can also pick an icon index. It trades these values with its
 * host through Msg key/value messages. SetData reads the mode flags, builds a baseline field list,
 * applies the stored per-field values and fills the list view. GetDataBSTRString writes each row
 * back out. Selecting rows fills the mode and category combos through setupSettings. Changing a
 * combo pushes its value to every selected row through processItemChange. _preventUIChanges keeps
 * combo updates made by the code from being applied back to the rows.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using QuadeDor;
using QuadeDor.GUI;
using SharpUtils;
using ITV.Misc;

// ReSharper disable LocalizableElement

namespace PropWrapper
{
    /// <summary>
    /// Hosted as an extension control; SetData must run before the icon-menu presets or
    /// GetDataBSTRString, since they use _allFields and _mode.
    /// </summary>
    internal sealed class PersonFieldsControl : MsgWrapperExtensionControl
    {
        /// <summary>
        /// WndProc compares against this value to repaint child controls after the control itself
        /// paints.
        /// </summary>
        private const int WM_PAINT = 0x000F;

        /// <summary>
        /// True while the code itself fills the combos, so their SelectedIndexChanged handlers
        /// leave the selected rows untouched.
        /// </summary>
        private bool _preventUIChanges;              
        /// <summary>
        /// Baseline field list built by the last SetData; presets copy it and then change modes, so
        /// every preset starts from the same state.
        /// </summary>
        private IReadOnlyList<PersonFieldInfo> _allFields;
        /// <summary>
        /// Flags read from the "mode" parameter; they decide the key prefix, the field source and
        /// whether the category and icon parts are shown.
        /// </summary>
        private ControlModes _mode;        
        /// <summary>
        /// Index into PropUtils.DepIcons; null shows the default person icon.
        /// </summary>
        private int? _depIconBitmapIndex;
        /// <summary>
        /// Bitmap now shown in iconPicture; this control owns it and disposes it when replacing it.
        /// </summary>
        private Bitmap _depIconBitmap;
        /// <summary>
        /// Starts sorted by column 2, the category column; the empty dictionary means no custom
        /// comparers are given.
        /// </summary>
        private readonly TextListViewSorter _sorter = new TextListViewSorter(new Dictionary<int, TextListViewSorter.CompareDelegate>()) { SortingColumnIndex = 2 };
        private readonly ContextMenuStrip _iconMenu;

        /// <summary>
        /// Shared instances that setupModeCombo adds and removes by reference, so Items.Contains
        /// finds them again.
        /// </summary>
        private static readonly FieldModeComboItem _fullModeItem = new FieldModeComboItem(FieldModes.Full, Properties.Resources.UIFieldModeFull);
        private static readonly FieldModeComboItem _requiredModeItem = new FieldModeComboItem(FieldModes.Required, Properties.Resources.UIFieldModeRequired);
        /// <summary>
        /// Parses custom titles like "Badge{ab%Card}": "name" captures "Badge", ex_type must be 1
        /// to 3 characters before '%', and "title" captures "Card".
        /// </summary>
        private static Regex _customPersonFieldRegex = new Regex(@"(?<name>.+)\{(?<ex_type>.{1,3})\%(?<title>.+)\}");
        /// <summary>
        /// Pre-rendered 24x24 images for the preset submenu entries.
        /// </summary>
        private static readonly Bitmap _employeeImage = iconToBitmap(Properties.Resources.person_large_icon);
        private static readonly Bitmap _carImage = iconToBitmap(Properties.Resources.icon_3_car_6);
        private static readonly Bitmap _visitorImage = iconToBitmap(Properties.Resources.icon_2_guest_1);

        /// <summary>
        /// Bit flags combined in one integer, e.g. 6 means Category and Icon are both on.
        /// </summary>
        [Flags]
        internal enum ControlModes
        {
            Extra = 1,
            Category = 2,
            Icon = 4,
            IconChange = 8
        }

        public PersonFieldsControl()
        {
            InitializeComponent();

            _depIconBitmapIndex = null;           
            _depIconBitmap = null;

            _preventUIChanges = false;
            _allFields = null;

            ColorScheme c = ColorScheme.Get();
            BackColor = c.MainBackColor;
            ForeColor = c.MainForeColor;

            // Only Hidden and Readonly are offered at first; setupModeCombo adds Full and Required
            // when the selected rows allow them.
            settingsModeCombo.Items.Add(new FieldModeComboItem(FieldModes.Hidden, Properties.Resources.UIFieldModeHidden));

            settingsModeCombo.Items.Add(new FieldModeComboItem(FieldModes.Readonly, Properties.Resources.UIFieldModeReadonly));
            // Selects Hidden; _preventUIChanges is false here but no rows are selected yet, so
            // processItemChange returns at once.
            settingsModeCombo.SelectedIndex = 0;
            fieldsList.ListViewItemSorter = _sorter;
            // Clicking a header re-sorts by that column through the shared sorter.
            fieldsList.ColumnClick += (s, e) => fieldsList.ChangeSortByColumnIndex(_sorter, e.Column);
            fieldsList.KeyDown += onFieldsListKeyDown;
            fieldsList.MouseUp += onFieldsListMouseUp;
            settingsModeCombo.SelectedIndexChanged += onModeChanged;
            settingsCategoryCombo.SelectedIndexChanged += onCategoryIndexChanged;
            GUIHelper.SetListViewDoubleBuffered(fieldsList);

            // Context menu for the icon picture; SetData attaches it only when IconChange is set.
            _iconMenu = new ContextMenuStrip();
           
            _iconMenu.Items.Add(Properties.Resources.UIFieldMenuChangeIcon, Properties.Resources.photo_change, onChangeIcon);
            // The Defaults entry's own click also opens the icon dialog; its submenu applies
            // field-and-icon presets.
            ToolStripMenuItem item = new ToolStripMenuItem(Properties.Resources.UIFIeldMenuDefaults, Properties.Resources.misc_select, onChangeIcon);
            item.DropDownItems.Add(Properties.Resources.UIFIeldMenuEmployee, _employeeImage, onSetupEmployee);
            item.DropDownItems.Add(Properties.Resources.UIFIeldMenuVisitors, _visitorImage, onSetupVisitor);
            item.DropDownItems.Add(Properties.Resources.UIFIeldMenuAuto, _carImage, onSetupAuto);
            _iconMenu.Items.Add(item);            
        }

        /// <summary>
        /// Employee preset: restores every field exactly as in the baseline and selects icon 0.
        /// </summary>
        private void onSetupEmployee(object source, EventArgs args)
        {
            resetFields(new List<PersonFieldInfo>(_allFields));
            _depIconBitmapIndex = 0;
            setupIcon(_depIconBitmapIndex);
        }

        private void onSetupVisitor(object source, EventArgs args)
        {
            // Visitor preset: the listed fields become Full and all others keep their baseline
            // mode; names not in the list are ignored.
            List<PersonFieldInfo> fields = new List<PersonFieldInfo>(_allFields);
            changeFieldMode(ref fields, FieldModes.Full, "person", "visit_purpose", "visit_document", "visit_birthplace", "visit_reg", "department", "whence");
            resetFields(fields);
            _depIconBitmapIndex = 16;
            setupIcon(_depIconBitmapIndex);
        }

        /// <summary>
        /// Replaces each matching entry with a new PersonFieldInfo that keeps name, description and
        /// category and takes the given mode; entries with other names are left as they are.
        /// </summary>
        private static void changeFieldMode(ref List<PersonFieldInfo> list, FieldModes mode, params String[] fieldNames)
        {
            for (int i = 0; i < list.Count; i++)
            {
                if (fieldNames.Contains(list[i].DBName))
                {
                    list[i] = new PersonFieldInfo(list[i].DBName, list[i].Description, list[i].Category, mode);
                }
            }
        }

        private void onSetupAuto(object source, EventArgs args)
        {
            // Vehicle preset: makes the vehicle and licence fields Full and shows icon 20.
            List<PersonFieldInfo> fields = new List<PersonFieldInfo>(_allFields);            
            changeFieldMode(ref fields, FieldModes.Full, "auto_brand", "auto_number", "drivers_licence");            
            resetFields(fields);
            _depIconBitmapIndex = 20;
            setupIcon(_depIconBitmapIndex);
        }

        /// <summary>
        /// Cancelling the dialog leaves the current icon index and bitmap as they were.
        /// </summary>
        private void onChangeIcon(object source, EventArgs args)
        {
            var dialog = new ChangeIconForm();
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                _depIconBitmapIndex = dialog.Result;
                setupIcon(_depIconBitmapIndex);
            }
        }

        /// <summary>
        /// Ctrl+A selects all rows, and Delete or Backspace set the selected rows to Hidden with an
        /// empty category; both then refresh the combos to match the new state.
        /// </summary>
        private void onFieldsListKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Control && (e.KeyCode == Keys.A))
            {
                fieldsList.SuspendLayout();
                foreach (ListViewItem item in fieldsList.Items)
                    item.Selected = true;
                fieldsList.ResumeLayout();
                setupSettings();
                e.Handled = true;
            }
            else if ((e.KeyCode == Keys.Delete) || (e.KeyCode == Keys.Back))
            {
                fieldsList.SuspendLayout();
                foreach (FieldsListItem item in getSelectedItems())
                    item.Update(FieldModes.Hidden, String.Empty);
                fieldsList.ResumeLayout();
                setupSettings();
                e.Handled = true;
            }
        }

        /// <summary>
        /// Applies the action to each selected row and re-sorts only if the list is sorted by the
        /// changed column (1 for mode, 2 for category), since other columns keep their order.
        /// </summary>
        private void processItemChange(Action<FieldsListItem> predicate, int sortingColumnIndex)
        {
            if (_preventUIChanges)
                return;
            List<FieldsListItem> list = getSelectedItems();
            if (list.Count == 0)
                return;
            fieldsList.BeginUpdate();
            list.ForEach(predicate);
            if (_sorter.SortingColumnIndex == sortingColumnIndex)
                fieldsList.Sort();
            fieldsList.EndUpdate();
        }

        private void onCategoryIndexChanged(object sender, EventArgs e)
        {
            // Passes null for the mode and the combo's selected category; the 2 tells
            // processItemChange this touches the category column.
            processItemChange(item => item.Update(null, settingsCategoryCombo.SelectedItem as String), 2);
        }

        private void onModeChanged(object sender, EventArgs e)
        {
            // Passes the chosen mode and a null category; the 1 marks the mode column.
            processItemChange(item => item.Update((settingsModeCombo.SelectedItem as FieldModeComboItem).Mode, null), 1);
        }

        /// <summary>
        /// Copies SelectedItems into a list so callers can count it and run LINQ over it.
        /// </summary>
        private List<FieldsListItem> getSelectedItems()
        {
            List<FieldsListItem> list = new List<FieldsListItem>();
            foreach (FieldsListItem item in fieldsList.SelectedItems)
                list.Add(item);
            return list;
        }

        /// <summary>
        /// With reset, rebuilds the combo as an empty entry followed by the distinct sorted
        /// categories of all rows, then selects the given category. The flag stops the selection
        /// change from being written back to rows.
        /// </summary>
        private void setupCategoryCombo(String category, bool reset = false)
        {
            _preventUIChanges = true;
            if (reset)
            {
                settingsCategoryCombo.BeginUpdate();
                settingsCategoryCombo.Items.Clear();
                settingsCategoryCombo.Items.Add(String.Empty);
                List<String> categories = new List<string>();
                foreach (FieldsListItem item in fieldsList.Items)
                    categories.Add(item.Category);
                categories = categories.Distinct().ToList();
                categories.Sort();
                settingsCategoryCombo.Items.AddRange(categories.ToArray());
                settingsCategoryCombo.EndUpdate();
            }
            settingsCategoryCombo.SelectedItem = category;
            _preventUIChanges = false;
        }

        /// <summary>
        /// Full and Required appear only when fullSet is true. Then the matching mode is selected,
        /// or nothing is selected when mode is null or not among the items offered (e.g. Full while
        /// fullSet is false). The finally block clears the flag on every return path.
        /// </summary>
        private void setupModeCombo(FieldModes? mode, bool fullSet)
        {
            _preventUIChanges = true;
            try
            {
                if (fullSet && !settingsModeCombo.Items.Contains(_fullModeItem))
                {
                    settingsModeCombo.Items.Add(_fullModeItem);
                    settingsModeCombo.Items.Add(_requiredModeItem);
                }
                else if (!fullSet && settingsModeCombo.Items.Contains(_fullModeItem))
                {
                    settingsModeCombo.Items.Remove(_requiredModeItem);
                    settingsModeCombo.Items.Remove(_fullModeItem);
                }
                if (!mode.HasValue)
                {
                    settingsModeCombo.SelectedItem = null;
                    return;
                }
                foreach (FieldModeComboItem item in settingsModeCombo.Items)
                    if (item.Mode == mode.Value)
                    {
                        settingsModeCombo.SelectedItem = item;
                        return;
                    }
                settingsModeCombo.SelectedItem = null;
            }
            finally
            {
                _preventUIChanges = false;
            }
        }

        /// <summary>
        /// Fills the combos from the selection. With no rows they are blanked and disabled. With
        /// one row they show its values. With several they show a value only if all rows share it.
        /// </summary>
        private void setupSettings()
        {
            List<FieldsListItem> list = getSelectedItems();
            if (list.Count == 0)
            {
                settingsCategoryCombo.Text = String.Empty;
                settingsCategoryCombo.SelectedItem = null;
                settingsCategoryCombo.Enabled = false;
                settingsModeCombo.SelectedItem = null;
                settingsModeCombo.Enabled = false;
                addCategoryButton.Enabled = false;
            }
            else
            {
                if (list.Count == 1)
                {
                    FieldsListItem item = list.First();
                    setupModeCombo(item.Mode, item.IsFullSet);
                    setupCategoryCombo(item.Category);
                }
                else
                {
                    List<FieldModes> modes = list.Select(i => i.Mode).Distinct().ToList();
                    // E.g. rows in Hidden and Readonly give two distinct modes, so null is passed
                    // and the mode combo shows blank; Full and Required are offered only if every
                    // row allows the full set.
                    setupModeCombo(modes.Count == 1 ? modes.First() : (FieldModes?)null, list.All(i => i.IsFullSet));
                    List<String> categories = list.Select(i => i.Category).Distinct().ToList();
                    setupCategoryCombo(categories.Count == 1 ? categories.First() : null);
                }
                settingsModeCombo.Enabled = true;
                settingsCategoryCombo.Enabled = true;
                addCategoryButton.Enabled = true;
            }
        }

        /// <summary>
        /// Any mouse release over the list may change the selection, so the combos are refreshed
        /// each time.
        /// </summary>
        private void onFieldsListMouseUp(object sender, MouseEventArgs e)
        {
            setupSettings();
        }
        
        private void onMenuDefault(object sender, EventArgs e)
        {
            _preventUIChanges = true;
            _preventUIChanges = false;
        }

        private void onMenuClear(object sender, EventArgs e)
        {
            _preventUIChanges = true;
            _preventUIChanges = false;
        }

        /// <summary>
        /// Replaces all rows with new items built from the infos, fits column widths, then re-sorts
        /// by the current sorter column.
        /// </summary>
        private void resetFields(List<PersonFieldInfo> infos)
        {
            fieldsList.BeginUpdate();
            fieldsList.Items.Clear();
            fieldsList.Items.AddRange(infos.Select(i => new FieldsListItem(i.DBName, i.Description, i.Mode, i.Category)).ToArray());            
            PropUtils.ResizeListColumsProperly(fieldsList);
            fieldsList.Sort();
            fieldsList.EndUpdate();
        }

        /// <summary>
        /// Key prefix for the message entries: "EXTRA_FIELDS" in Extra mode, otherwise "FIELDS".
        /// </summary>
        private string getExTableName()
        {
            return _mode.HasFlag(ControlModes.Extra) ? "EXTRA_FIELDS" : "FIELDS";
        }

        /// <summary>
        /// In Extra mode, fields come from custom_param{i}_name and custom_param{i}_title for i
        /// below custom_params. The description is the regex "name" group, or the whole title when
        /// it does not match. Each field starts Hidden with an empty category. Otherwise the result
        /// is a copy of the standard field list.
        /// </summary>
        private List<PersonFieldInfo> getFieldsInfo(Msg message)
        {
            if (_mode.HasFlag(ControlModes.Extra))
            {
                List<PersonFieldInfo> list = new List<PersonFieldInfo>();
                int ex_count = message.GetParamAsInt32("custom_params");
                for (int i = 0; i < ex_count; i++)
                {
                    string title = message.GetParam(string.Format("custom_param{0}_title", i));
                    string name = message.GetParam(string.Format("custom_param{0}_name", i));
                    Match match = _customPersonFieldRegex.Match(title);
                    list.Add(new PersonFieldInfo(name, match.Success ? match.Groups["name"].Value : title, string.Empty, FieldModes.Hidden));
                }
                return list;
            }
            else
                return new List<PersonFieldInfo>(PropUtils.StdPersonFields);
        }

        internal override void SetData(Msg message)
        {
            // Mode is read first because the prefix and field source depend on it.
            _mode = (ControlModes)message.GetParamAsInt32("mode");            
            string prefix = getExTableName();
            _allFields = getFieldsInfo(message);
            List<PersonFieldInfo> infos = new List<PersonFieldInfo>(_allFields);
            int count = message.GetParamAsInt32(prefix + ".field.count");
            // Stored entries come as prefix.field.N, prefix.mode.N and prefix.category.N. An entry
            // is skipped if its name is empty, its mode is not a FieldModes value, or its name is
            // not in the baseline.
            for (int c = 0; c < count; c++)
            {
                string field = message.GetParam(String.Format("{0}.field.{1}", prefix, c));
                int rawMode = message.GetParamAsInt32(String.Format("{0}.mode.{1}", prefix, c));
                string rawCategory = message.GetParam(String.Format("{0}.category.{1}", prefix, c));
                if (!String.IsNullOrEmpty(field) && Enum.IsDefined(typeof(FieldModes), rawMode))
                {
                    int index = infos.FindIndex(f => f.DBName == field);
                    if (index == -1)
                        continue;
                    infos[index] = new PersonFieldInfo(field, infos[index].Description, rawCategory, (FieldModes)rawMode);
                }
            }
            resetFields(infos);
            // The category column, combo, label and button appear only with the Category flag; the
            // column is added or removed so it is never there twice.
            bool categorized = _mode.HasFlag(ControlModes.Category);
            addCategoryButton.Visible = categorized;
            settingsCategoryCombo.Visible = categorized;
            settingsCategoryLabel.Visible = categorized;
            if (categorized)
            {
                // Rebuilds the category list from the freshly loaded rows and selects the empty
                // entry.
                setupCategoryCombo(String.Empty, true);
                if (!fieldsList.Columns.Contains(fieldCategoryColumn))
                    fieldsList.Columns.Add(fieldCategoryColumn);
            }
            else if (fieldsList.Columns.Contains(fieldCategoryColumn))
                fieldsList.Columns.Remove(fieldCategoryColumn);

            if (_mode.HasFlag(ControlModes.Icon))
            {
                // Only with IconChange is the index read from the message; otherwise the previous
                // value stays, null at first, which shows the default icon.
                if (_mode.HasFlag(ControlModes.IconChange))
                    _depIconBitmapIndex = message.GetParamAsInt32("icon");
                iconPicture.Visible = true;
                setupIcon(_depIconBitmapIndex);
                iconPicture.ContextMenuStrip = _mode.HasFlag(ControlModes.IconChange) ? _iconMenu : null;
            }
            else
                iconPicture.Visible = false;
        }

        /// <summary>
        /// Draws the icon scaled into a new transparent 24x24 bitmap; the caller owns the result.
        /// </summary>
        private static Bitmap iconToBitmap(Icon icon)
        {
            Bitmap bitmap = new Bitmap(24, 24);
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                g.Clear(Color.Transparent);
                g.DrawIcon(icon, new Rectangle(0, 0, 24, 24));
            }
            return bitmap;
        }

        /// <summary>
        /// The picture box lets go of the old bitmap before it is disposed, so it never points to a
        /// disposed image. A non-null index must be valid for PropUtils.DepIcons.
        /// </summary>
        private void setupIcon(int? index)
        {
            iconPicture.BackgroundImage = null;
            if (_depIconBitmap != null)
            {
                _depIconBitmap.Dispose();
                _depIconBitmap = null;
            }            
            _depIconBitmap = iconToBitmap(index == null ? Properties.Resources.person_large_icon : PropUtils.DepIcons[index.Value]);
            iconPicture.BackgroundImage = _depIconBitmap;
        }

        /// <summary>
        /// Writes each row in its current display order with running index c, then the counts.
        /// Categories are written only when categorized, and the icon only when Icon and IconChange
        /// are both set. The text is returned as a new BSTR whose pointer is cast to int; the
        /// receiver owns that memory.
        /// </summary>
        internal override int GetDataBSTRString()
        {
            Msg message = new Msg("");
            String prefix = getExTableName();
            bool categorized = _mode.HasFlag(ControlModes.Category);
            int c = 0;
            foreach (FieldsListItem item in fieldsList.Items)
                item.InjectToMessage(message, prefix, categorized, c++);
            // The field and mode counts are equal because every row writes both; SetData reads
            // only the field count.
            message.SetParamInt(prefix + ".field.count", c);
            message.SetParamInt(prefix + ".mode.count", c);
            if (categorized)
                message.SetParamInt(prefix + ".category.count", c);
            if (_mode.HasFlag(ControlModes.Icon) && _mode.HasFlag(ControlModes.IconChange))
                message.SetParamInt("icon", _depIconBitmapIndex.Value);
            return (int)Marshal.StringToBSTR(message.ToString());
        }

        /// <summary>
        /// After each paint message, every child control and its own children are invalidated so
        /// they redraw too.
        /// </summary>
        protected override void WndProc(ref System.Windows.Forms.Message m)
        {
            base.WndProc(ref m);
            if (m.Msg == WM_PAINT)
            {
                foreach (Control control in this.Controls)
                {
                    control.Invalidate(true);
                }
            }
        }


        /// <summary>
        /// The dialog is pre-filled with the shared category of the selected rows, or empty if they
        /// differ. On OK the rows take the new category first, so the rebuilt combo includes it and
        /// can select it.
        /// </summary>
        private void onAddCategoryButton(object sender, EventArgs e)
        {
            List<String> list = getSelectedItems().Select(i => i.Category).Distinct().ToList();
            AddCategoryForm acf = new AddCategoryForm(list.Count == 1 ? list.First() : String.Empty);
            if (acf.ShowDialog() == DialogResult.OK)
            {
                processItemChange(item => item.Update(null, acf.Result), 2);
                setupCategoryCombo(acf.Result, true);
                PropUtils.ResizeListColumsProperly(fieldsList);
            }
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Disposes designer components; _depIconBitmap and _iconMenu are not disposed here.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private System.Windows.Forms.TableLayoutPanel mainLayout;
        private System.Windows.Forms.ComboBox settingsModeCombo;
        private System.Windows.Forms.Label settingsModeLabel;
        private System.Windows.Forms.ComboBox settingsCategoryCombo;
        private System.Windows.Forms.Label settingsCategoryLabel;
        private System.Windows.Forms.ColorizedListView fieldsList;
        private System.Windows.Forms.ColumnHeader fieldNameColumn;
        private System.Windows.Forms.ColumnHeader fieldModeColumn;
        private System.Windows.Forms.ColumnHeader fieldCategoryColumn;
        private System.Windows.Forms.ColorizedButton addCategoryButton;
        private System.Windows.Forms.PictureBox iconPicture;

        private void InitializeComponent()
        {
            this.mainLayout = new System.Windows.Forms.TableLayoutPanel();
            this.settingsModeCombo = new System.Windows.Forms.ComboBox();
            this.settingsCategoryCombo = new System.Windows.Forms.ComboBox();
            this.fieldsList = new System.Windows.Forms.ColorizedListView();
            this.fieldNameColumn = new System.Windows.Forms.ColumnHeader();
            this.fieldModeColumn = new System.Windows.Forms.ColumnHeader();
            this.fieldCategoryColumn = new System.Windows.Forms.ColumnHeader();
            this.settingsCategoryLabel = new System.Windows.Forms.Label();
            this.settingsModeLabel = new System.Windows.Forms.Label();
            this.addCategoryButton = new System.Windows.Forms.ColorizedButton();
            this.iconPicture = new System.Windows.Forms.PictureBox();
            this.mainLayout.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.iconPicture)).BeginInit();
            this.SuspendLayout();
            // 
            // mainLayout
            // 
            this.mainLayout.ColumnCount = 6;
            this.mainLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.mainLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 60F));
            this.mainLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 140F));
            this.mainLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 70F));
            this.mainLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.mainLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.mainLayout.Controls.Add(this.settingsModeCombo, 2, 1);
            this.mainLayout.Controls.Add(this.settingsCategoryCombo, 4, 1);
            this.mainLayout.Controls.Add(this.fieldsList, 0, 0);
            this.mainLayout.Controls.Add(this.settingsCategoryLabel, 3, 1);
            this.mainLayout.Controls.Add(this.settingsModeLabel, 1, 1);
            this.mainLayout.Controls.Add(this.addCategoryButton, 5, 1);
            this.mainLayout.Controls.Add(this.iconPicture, 0, 1);
            this.mainLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainLayout.Location = new System.Drawing.Point(0, 0);
            this.mainLayout.Name = "mainLayout";
            this.mainLayout.RowCount = 2;
            this.mainLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.mainLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.mainLayout.Size = new System.Drawing.Size(574, 408);
            this.mainLayout.TabIndex = 0;
            // 
            // settingsModeCombo
            // 
            this.settingsModeCombo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.settingsModeCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.settingsModeCombo.Enabled = false;
            this.settingsModeCombo.FormattingEnabled = true;
            this.settingsModeCombo.Location = new System.Drawing.Point(85, 385);
            this.settingsModeCombo.Margin = new System.Windows.Forms.Padding(1);
            this.settingsModeCombo.MaxDropDownItems = 16;
            this.settingsModeCombo.Name = "settingsModeCombo";
            this.settingsModeCombo.Size = new System.Drawing.Size(138, 21);
            this.settingsModeCombo.TabIndex = 7;
            // 
            // settingsCategoryCombo
            // 
            this.settingsCategoryCombo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.settingsCategoryCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.settingsCategoryCombo.Enabled = false;
            this.settingsCategoryCombo.FormattingEnabled = true;
            this.settingsCategoryCombo.Location = new System.Drawing.Point(295, 385);
            this.settingsCategoryCombo.Margin = new System.Windows.Forms.Padding(1);
            this.settingsCategoryCombo.MaxDropDownItems = 16;
            this.settingsCategoryCombo.Name = "settingsCategoryCombo";
            this.settingsCategoryCombo.Size = new System.Drawing.Size(254, 21);
            this.settingsCategoryCombo.Sorted = true;
            this.settingsCategoryCombo.TabIndex = 9;
            // 
            // fieldsList
            // 
            this.fieldsList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.fieldNameColumn,
            this.fieldModeColumn,
            this.fieldCategoryColumn});
            this.mainLayout.SetColumnSpan(this.fieldsList, 6);
            this.fieldsList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.fieldsList.FullRowSelect = true;
            this.fieldsList.GridLines = true;
            this.fieldsList.HideSelection = false;
            this.fieldsList.Location = new System.Drawing.Point(1, 1);
            this.fieldsList.Margin = new System.Windows.Forms.Padding(1);
            this.fieldsList.Name = "fieldsList";
            this.fieldsList.Size = new System.Drawing.Size(572, 382);
            this.fieldsList.TabIndex = 0;
            this.fieldsList.UseCompatibleStateImageBehavior = false;
            this.fieldsList.View = System.Windows.Forms.View.Details;
            // 
            // fieldNameColumn
            // 
            this.fieldNameColumn.Text = global::PropWrapper.Properties.Resources.UIFieldName;
            this.fieldNameColumn.Width = 216;
            // 
            // fieldModeColumn
            // 
            this.fieldModeColumn.Text = global::PropWrapper.Properties.Resources.UIFIeldMode;
            this.fieldModeColumn.Width = 118;
            // 
            // fieldCategoryColumn
            // 
            this.fieldCategoryColumn.Text = global::PropWrapper.Properties.Resources.UIFieldCategory;
            this.fieldCategoryColumn.Width = 212;
            // 
            // settingsCategoryLabel
            // 
            this.settingsCategoryLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.settingsCategoryLabel.Location = new System.Drawing.Point(227, 384);
            this.settingsCategoryLabel.Name = "settingsCategoryLabel";
            this.settingsCategoryLabel.Size = new System.Drawing.Size(64, 24);
            this.settingsCategoryLabel.TabIndex = 8;
            this.settingsCategoryLabel.Text = global::PropWrapper.Properties.Resources.UIFieldCategory;
            this.settingsCategoryLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // settingsModeLabel
            // 
            this.settingsModeLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.settingsModeLabel.Location = new System.Drawing.Point(27, 384);
            this.settingsModeLabel.Name = "settingsModeLabel";
            this.settingsModeLabel.Size = new System.Drawing.Size(54, 24);
            this.settingsModeLabel.TabIndex = 6;
            this.settingsModeLabel.Text = global::PropWrapper.Properties.Resources.UIFIeldModeShort;
            this.settingsModeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // addCategoryButton
            // 
            this.addCategoryButton.BackgroundImage = global::PropWrapper.Properties.Resources.misc_add;
            this.addCategoryButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.addCategoryButton.Enabled = false;
            this.addCategoryButton.Location = new System.Drawing.Point(550, 384);
            this.addCategoryButton.Margin = new System.Windows.Forms.Padding(0);
            this.addCategoryButton.Name = "addCategoryButton";
            this.addCategoryButton.Size = new System.Drawing.Size(24, 23);
            this.addCategoryButton.TabIndex = 10;
            this.addCategoryButton.UseVisualStyleBackColor = true;
            this.addCategoryButton.Click += new System.EventHandler(this.onAddCategoryButton);
            // 
            // iconPicture
            // 
            this.iconPicture.Location = new System.Drawing.Point(0, 384);
            this.iconPicture.Margin = new System.Windows.Forms.Padding(0);
            this.iconPicture.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.iconPicture.Name = "iconPicture";
            this.iconPicture.Size = new System.Drawing.Size(24, 24);
            this.iconPicture.TabIndex = 11;
            this.iconPicture.TabStop = false;
            // 
            // PersonFieldsControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.mainLayout);
            this.DoubleBuffered = true;
            this.Name = "PersonFieldsControl";
            this.Size = new System.Drawing.Size(574, 408);
            this.mainLayout.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.iconPicture)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
