/*
 * Backs a small editor for one field's display setting: a label previews the chosen colors, font
 * style and priority, and the label's context menu edits them. SetData loads a setting and must
 * run before the menu is used, since it attaches the style handlers and checks the starting
 * priority. Each menu handler changes the private fields or menu checks, then calls
 * updateNameLabel to redraw the preview. GetSetting turns the current state back into a setting,
 * storing colors that match the list defaults as null.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using QuadeDor.StorageObjects;
using SharpUtils;

namespace PropWrapper.Controls
{
    internal partial class FieldColorControl : UserControl
    {
        /// <summary>
        /// Set only during a full reset; the style and priority handlers return early while it is
        /// true.
        /// </summary>
        private bool _preventUIChanges;

        private string _fieldDescription;
        private Color _backColor;
        private Color _foreColor;
        private FontStyle _style;
        private int _priority;

        internal FieldColorControl()
        {
            InitializeComponent();
            BackColor = ColorScheme.Get().MainBackColor;
            ForeColor = ColorScheme.Get().MainForeColor;
        }

        /// <summary>
        /// Null colors in the setting fall back to the list colors of the current scheme, so the
        /// preview always has concrete colors.
        /// </summary>
        internal void SetData(string fieldDescription, FieldsColorSettings.ColorSetting initial)
        {
            _fieldDescription = fieldDescription;
            _backColor = initial.BackColor ?? ColorScheme.Get().ListBackColor;
            _foreColor = initial.ForeColor ?? ColorScheme.Get().ListForeColor;
            _style = initial.Style;
            _priority = initial.Priority;

            styleBoldToolStripMenuItem.Checked = initial.Style.HasFlag(FontStyle.Bold);
            styleUnderlineToolStripMenuItem.Checked = initial.Style.HasFlag(FontStyle.Underline);
            styleStrikeoutToolStripMenuItem.Checked = initial.Style.HasFlag(FontStyle.Strikeout);
            styleItalicToolStripMenuItem.Checked = initial.Style.HasFlag(FontStyle.Italic);

            styleBoldToolStripMenuItem.Click += onMenuFontStyleChanged;
            styleUnderlineToolStripMenuItem.Click += onMenuFontStyleChanged;
            styleStrikeoutToolStripMenuItem.Click += onMenuFontStyleChanged;
            styleItalicToolStripMenuItem.Click += onMenuFontStyleChanged;

            // ReSharper disable once PossibleNullReferenceException
            (priorityParentMenu.DropDownItems[initial.Priority] as ToolStripMenuItem).Checked = true;

            updateNameLabel();
        }

        /// <summary>
        /// Colors equal to the list defaults become null, so a user who picks exactly the default
        /// list fore color ends up with no stored fore color, the same as after a reset.
        /// </summary>
        internal FieldsColorSettings.ColorSetting GetSetting()
        {
            return new FieldsColorSettings.ColorSetting(
                        _foreColor != ColorScheme.Get().ListForeColor ? _foreColor : (Color?) null,
                        _backColor != ColorScheme.Get().ListBackColor ? _backColor : (Color?) null,
                        _style,
                        _priority);
        }

        /// <summary>
        /// Takes the field by ref so both color menus share one dialog; on Cancel the field and the
        /// label stay unchanged.
        /// </summary>
        private void processColorSelection(ref Color color)
        {
            ColorDialog cd = new ColorDialog
            {
                Color = color,
                AllowFullOpen = true,
                SolidColorOnly = true,
                AnyColor = true
            };

            if (cd.ShowDialog() == DialogResult.OK)
            {
                color = cd.Color;
                updateNameLabel();
            }
        }

        private void updateNameLabel()
        {
            fieldNameLabel.SuspendLayout();

            fieldNameLabel.ForeColor = _foreColor;
            fieldNameLabel.BackColor = _backColor;

            // The style is rebuilt from the four menu checks on every redraw, so those checks, not
            // _style, decide the font; e.g. Bold and Italic checked give Bold | Italic.
            _style = FontStyle.Regular;
            if (styleBoldToolStripMenuItem.Checked)
            {
                _style |= FontStyle.Bold;
            }
            if (styleUnderlineToolStripMenuItem.Checked)
            {
                _style |= FontStyle.Underline;
            }
            if (styleStrikeoutToolStripMenuItem.Checked)
            {
                _style |= FontStyle.Strikeout;
            }
            if (styleItalicToolStripMenuItem.Checked)
            {
                _style |= FontStyle.Italic;
            }
            fieldNameLabel.Font = new Font(fieldNameLabel.Font, _style);

            // Shows the priority after the name, e.g. a description "Name" with priority 3 reads
            // "Name [3]".
            fieldNameLabel.Text = $"{_fieldDescription} [{_priority}]";

            fieldNameLabel.ResumeLayout();
        }

        /// <summary>
        /// The style items use CheckOnClick, so their Checked state has already toggled when Click
        /// arrives and the redraw reads the new value.
        /// </summary>
        private void onMenuFontStyleChanged(object sender, EventArgs e)
        {
            if (!_preventUIChanges)
            {
                updateNameLabel();
            }
        }

        private void onMenuResetBackColor(object sender, EventArgs e)
        {
            _backColor = ColorScheme.Get().ListBackColor;
            updateNameLabel();
        }

        private void onMenuSetBackColor(object sender, EventArgs e)
        {
            processColorSelection(ref _backColor);
        }

        private void onMenuSetForeColor(object sender, EventArgs e)
        {
            processColorSelection(ref _foreColor);
        }

        private void onMenuResetForeColor(object sender, EventArgs e)
        {
            _foreColor = ColorScheme.Get().ListForeColor;
            updateNameLabel();
        }

        private void onPriorityMenuClick(object sender, EventArgs e)
        {
            if (_preventUIChanges) return;

            ToolStripMenuItem clicked = sender as ToolStripMenuItem;
            // Priority items have no CheckOnClick; clicking the already checked item does nothing,
            // so one item always stays checked.
            if (clicked.Checked) return;

            clicked.Checked = true;
            // Tag holds the priority number set in the designer, from 0 to 3.
            _priority = (int) clicked.Tag;

            // ReSharper disable once PossibleNullReferenceException
            foreach (ToolStripMenuItem i in priorityParentMenu.DropDownItems)
            {
                if (i != clicked && i.Checked)
                {
                    i.Checked = false;
                }
            }

            updateNameLabel();
        }

        private void onMenuFullReset(object sender, EventArgs e)
        {
            _foreColor = ColorScheme.Get().ListForeColor;
            _backColor = ColorScheme.Get().ListBackColor;
            _style = FontStyle.Regular;
            _preventUIChanges = true;
            styleBoldToolStripMenuItem.Checked = false;
            styleUnderlineToolStripMenuItem.Checked = false;
            styleStrikeoutToolStripMenuItem.Checked = false;
            styleItalicToolStripMenuItem.Checked = false;
            priority0Menu.Checked = true;
            priority1Menu.Checked = false;
            priority2Menu.Checked = false;
            priority3Menu.Checked = false;
            _preventUIChanges = false;
            // Priority returns to 0 to match the checked 0 item before the label is redrawn.
            _priority = 0;
            updateNameLabel();
        }
    }
}
