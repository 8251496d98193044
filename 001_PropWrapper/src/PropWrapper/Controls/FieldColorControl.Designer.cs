namespace PropWrapper.Controls
{
    partial class FieldColorControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label fieldNameLabel;
        private System.Windows.Forms.TableLayoutPanel mainLaout;
        private System.Windows.Forms.ContextMenuStrip styleContextMenu;
        private System.Windows.Forms.ToolStripMenuItem styleBoldToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem styleUnderlineToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem styleStrikeoutToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem styleItalicToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem backColorMenu;
        private System.Windows.Forms.ToolStripMenuItem setMenuBackColor;
        private System.Windows.Forms.ToolStripMenuItem resetMenuBackColor;
        private System.Windows.Forms.ToolStripMenuItem foreColorMenu;
        private System.Windows.Forms.ToolStripMenuItem setMenuForeColor;
        private System.Windows.Forms.ToolStripMenuItem resetMenuForeColor;
        private System.Windows.Forms.ToolStripMenuItem priorityParentMenu;
        private System.Windows.Forms.ToolStripMenuItem priority0Menu;
        private System.Windows.Forms.ToolStripMenuItem priority1Menu;
        private System.Windows.Forms.ToolStripMenuItem priority2Menu;
        private System.Windows.Forms.ToolStripMenuItem priority3Menu;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem fullResetToolStripMenuItem;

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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.fieldNameLabel = new System.Windows.Forms.Label();
            this.styleContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.styleBoldToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.styleUnderlineToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.styleStrikeoutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.styleItalicToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.backColorMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.setMenuBackColor = new System.Windows.Forms.ToolStripMenuItem();
            this.resetMenuBackColor = new System.Windows.Forms.ToolStripMenuItem();
            this.foreColorMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.setMenuForeColor = new System.Windows.Forms.ToolStripMenuItem();
            this.resetMenuForeColor = new System.Windows.Forms.ToolStripMenuItem();
            this.priorityParentMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.priority0Menu = new System.Windows.Forms.ToolStripMenuItem();
            this.priority1Menu = new System.Windows.Forms.ToolStripMenuItem();
            this.priority2Menu = new System.Windows.Forms.ToolStripMenuItem();
            this.priority3Menu = new System.Windows.Forms.ToolStripMenuItem();
            this.mainLaout = new System.Windows.Forms.TableLayoutPanel();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.fullResetToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.styleContextMenu.SuspendLayout();
            this.mainLaout.SuspendLayout();
            this.SuspendLayout();
            // 
            // fieldNameLabel
            // 
            this.fieldNameLabel.AutoSize = true;
            this.fieldNameLabel.ContextMenuStrip = this.styleContextMenu;
            this.fieldNameLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.fieldNameLabel.Location = new System.Drawing.Point(5, 5);
            this.fieldNameLabel.Margin = new System.Windows.Forms.Padding(0);
            this.fieldNameLabel.Name = "fieldNameLabel";
            this.fieldNameLabel.Size = new System.Drawing.Size(361, 17);
            this.fieldNameLabel.TabIndex = 0;
            this.fieldNameLabel.Text = "Field name";
            this.fieldNameLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // styleContextMenu
            // 
            this.styleContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.styleBoldToolStripMenuItem,
            this.styleUnderlineToolStripMenuItem,
            this.styleStrikeoutToolStripMenuItem,
            this.styleItalicToolStripMenuItem,
            this.toolStripSeparator1,
            this.backColorMenu,
            this.foreColorMenu,
            this.priorityParentMenu,
            this.toolStripSeparator2,
            this.fullResetToolStripMenuItem});
            this.styleContextMenu.Name = "contextMenuStrip1";
            this.styleContextMenu.Size = new System.Drawing.Size(181, 214);
            // 
            // styleBoldToolStripMenuItem
            // 
            this.styleBoldToolStripMenuItem.CheckOnClick = true;
            this.styleBoldToolStripMenuItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.styleBoldToolStripMenuItem.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.styleBoldToolStripMenuItem.Name = "styleBoldToolStripMenuItem";
            this.styleBoldToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.styleBoldToolStripMenuItem.Text = global::PropWrapper.Properties.Resources.ExtraUIFontBold;
            // 
            // styleUnderlineToolStripMenuItem
            // 
            this.styleUnderlineToolStripMenuItem.CheckOnClick = true;
            this.styleUnderlineToolStripMenuItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.styleUnderlineToolStripMenuItem.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Underline);
            this.styleUnderlineToolStripMenuItem.Name = "styleUnderlineToolStripMenuItem";
            this.styleUnderlineToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.styleUnderlineToolStripMenuItem.Text = global::PropWrapper.Properties.Resources.ExtraUIFontUnderline;
            // 
            // styleStrikeoutToolStripMenuItem
            // 
            this.styleStrikeoutToolStripMenuItem.CheckOnClick = true;
            this.styleStrikeoutToolStripMenuItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.styleStrikeoutToolStripMenuItem.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Strikeout);
            this.styleStrikeoutToolStripMenuItem.Name = "styleStrikeoutToolStripMenuItem";
            this.styleStrikeoutToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.styleStrikeoutToolStripMenuItem.Text = global::PropWrapper.Properties.Resources.ExtraUIFontStrikeout;
            // 
            // styleItalicToolStripMenuItem
            // 
            this.styleItalicToolStripMenuItem.CheckOnClick = true;
            this.styleItalicToolStripMenuItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.styleItalicToolStripMenuItem.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Italic);
            this.styleItalicToolStripMenuItem.Name = "styleItalicToolStripMenuItem";
            this.styleItalicToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.styleItalicToolStripMenuItem.Text = global::PropWrapper.Properties.Resources.ExtraUIFontItalic;
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(177, 6);
            // 
            // backColorMenu
            // 
            this.backColorMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.setMenuBackColor,
            this.resetMenuBackColor});
            this.backColorMenu.Name = "backColorMenu";
            this.backColorMenu.Size = new System.Drawing.Size(180, 22);
            this.backColorMenu.Text = global::PropWrapper.Properties.Resources.ExtraUIBackColor;
            // 
            // setMenuBackColor
            // 
            this.setMenuBackColor.Image = global::PropWrapper.Properties.Resources.misc_palette;
            this.setMenuBackColor.Name = "setMenuBackColor";
            this.setMenuBackColor.Size = new System.Drawing.Size(110, 22);
            this.setMenuBackColor.Text = global::PropWrapper.Properties.Resources.ExtraUISet;
            this.setMenuBackColor.Click += new System.EventHandler(this.onMenuSetBackColor);
            // 
            // resetMenuBackColor
            // 
            this.resetMenuBackColor.Image = global::PropWrapper.Properties.Resources.misc_cancel;
            this.resetMenuBackColor.Name = "resetMenuBackColor";
            this.resetMenuBackColor.Size = new System.Drawing.Size(110, 22);
            this.resetMenuBackColor.Text = global::PropWrapper.Properties.Resources.ExtraUIReset;
            this.resetMenuBackColor.Click += new System.EventHandler(this.onMenuResetBackColor);
            // 
            // foreColorMenu
            // 
            this.foreColorMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.setMenuForeColor,
            this.resetMenuForeColor});
            this.foreColorMenu.Name = "foreColorMenu";
            this.foreColorMenu.Size = new System.Drawing.Size(180, 22);
            this.foreColorMenu.Text = global::PropWrapper.Properties.Resources.ExtraUIForeColor;
            // 
            // setMenuForeColor
            // 
            this.setMenuForeColor.Image = global::PropWrapper.Properties.Resources.misc_palette;
            this.setMenuForeColor.Name = "setMenuForeColor";
            this.setMenuForeColor.Size = new System.Drawing.Size(110, 22);
            this.setMenuForeColor.Text = global::PropWrapper.Properties.Resources.ExtraUISet;
            this.setMenuForeColor.Click += new System.EventHandler(this.onMenuSetForeColor);
            // 
            // resetMenuForeColor
            // 
            this.resetMenuForeColor.Image = global::PropWrapper.Properties.Resources.misc_cancel;
            this.resetMenuForeColor.Name = "resetMenuForeColor";
            this.resetMenuForeColor.Size = new System.Drawing.Size(110, 22);
            this.resetMenuForeColor.Text = global::PropWrapper.Properties.Resources.ExtraUIReset;
            this.resetMenuForeColor.Click += new System.EventHandler(this.onMenuResetForeColor);
            // 
            // priorityParentMenu
            // 
            this.priorityParentMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.priority0Menu,
            this.priority1Menu,
            this.priority2Menu,
            this.priority3Menu});
            this.priorityParentMenu.Name = "priorityParentMenu";
            this.priorityParentMenu.Size = new System.Drawing.Size(180, 22);
            this.priorityParentMenu.Text = global::PropWrapper.Properties.Resources.ExtraUIPriority;
            // 
            // priority0Menu
            // 
            this.priority0Menu.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.priority0Menu.Name = "priority0Menu";
            this.priority0Menu.Size = new System.Drawing.Size(80, 22);
            this.priority0Menu.Tag = 0;
            this.priority0Menu.Text = "0";
            this.priority0Menu.Click += new System.EventHandler(this.onPriorityMenuClick);
            // 
            // priority1Menu
            // 
            this.priority1Menu.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.priority1Menu.Name = "priority1Menu";
            this.priority1Menu.Size = new System.Drawing.Size(80, 22);
            this.priority1Menu.Tag = 1;
            this.priority1Menu.Text = "1";
            this.priority1Menu.Click += new System.EventHandler(this.onPriorityMenuClick);
            // 
            // priority2Menu
            // 
            this.priority2Menu.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.priority2Menu.Name = "priority2Menu";
            this.priority2Menu.Size = new System.Drawing.Size(80, 22);
            this.priority2Menu.Tag = 2;
            this.priority2Menu.Text = "2";
            this.priority2Menu.Click += new System.EventHandler(this.onPriorityMenuClick);
            // 
            // priority3Menu
            // 
            this.priority3Menu.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.priority3Menu.Name = "priority3Menu";
            this.priority3Menu.Size = new System.Drawing.Size(80, 22);
            this.priority3Menu.Tag = 3;
            this.priority3Menu.Text = "3";
            this.priority3Menu.Click += new System.EventHandler(this.onPriorityMenuClick);
            // 
            // mainLaout
            // 
            this.mainLaout.ColumnCount = 3;
            this.mainLaout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.mainLaout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.mainLaout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.mainLaout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.mainLaout.Controls.Add(this.fieldNameLabel, 1, 1);
            this.mainLaout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainLaout.Location = new System.Drawing.Point(0, 0);
            this.mainLaout.Name = "mainLaout";
            this.mainLaout.RowCount = 3;
            this.mainLaout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.mainLaout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.mainLaout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.mainLaout.Size = new System.Drawing.Size(371, 27);
            this.mainLaout.TabIndex = 1;
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(177, 6);
            // 
            // fullResetToolStripMenuItem
            // 
            this.fullResetToolStripMenuItem.Image = global::PropWrapper.Properties.Resources.misc_cancel;
            this.fullResetToolStripMenuItem.Name = "fullResetToolStripMenuItem";
            this.fullResetToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.fullResetToolStripMenuItem.Text = global::PropWrapper.Properties.Resources.ExtraUIReset;
            this.fullResetToolStripMenuItem.Click += new System.EventHandler(this.onMenuFullReset);
            // 
            // FieldColorControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.mainLaout);
            this.Name = "FieldColorControl";
            this.Size = new System.Drawing.Size(371, 27);
            this.styleContextMenu.ResumeLayout(false);
            this.mainLaout.ResumeLayout(false);
            this.mainLaout.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
