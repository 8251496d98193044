namespace PropWrapper
{
    partial class DigitalRegisterWrapperControl
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if(disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this._mainLayout = new System.Windows.Forms.TableLayoutPanel();
            this._addressSpin = new System.Windows.Forms.NumericUpDown();
            this.addressLabel = new System.Windows.Forms.Label();
            this.numberLabel = new System.Windows.Forms.Label();
            this.ruleLabel = new System.Windows.Forms.Label();
            this.modeLabel = new System.Windows.Forms.Label();
            this._ruleCombo = new System.Windows.Forms.ComboBox();
            this._skipVCCheck = new System.Windows.Forms.CheckBox();
            this._skipAPCheck = new System.Windows.Forms.CheckBox();
            this._skipCECheck = new System.Windows.Forms.CheckBox();
            this.modeCombo = new System.Windows.Forms.ComboBox();
            this._numberText = new System.Windows.Forms.TextBox();
            this.regCountLabel = new System.Windows.Forms.Label();
            this.sizeLabel = new System.Windows.Forms.Label();
            this.regCountText = new System.Windows.Forms.Label();
            this.sizeText = new System.Windows.Forms.Label();
            this.operationsList = new System.Windows.Forms.ColorizedListView();
            this.indexColumn = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.operationColumn = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.opAddButton = new System.Windows.Forms.ColorizedButton();
            this.opRemoveButton = new System.Windows.Forms.ColorizedButton();
            this.opUpButton = new System.Windows.Forms.ColorizedButton();
            this.opDownButton = new System.Windows.Forms.ColorizedButton();
            this._enableUpCheck = new System.Windows.Forms.CheckBox();
            this._mainLayout.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._addressSpin)).BeginInit();
            this.SuspendLayout();
            // 
            // _mainLayout
            // 
            this._mainLayout.ColumnCount = 6;
            this._mainLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this._mainLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 80F));
            this._mainLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this._mainLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._mainLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this._mainLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 2F));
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
            this._mainLayout.Controls.Add(this.enableUpCheck, 2, 0);
            this._mainLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            this._mainLayout.Location = new System.Drawing.Point(0, 0);
            this._mainLayout.Name = "_mainLayout";
            this._mainLayout.RowCount = 15;
            this._mainLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this._mainLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this._mainLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this._mainLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this._mainLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this._mainLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this._mainLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this._mainLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this._mainLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this._mainLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this._mainLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this._mainLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this._mainLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this._mainLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this._mainLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this._mainLayout.Size = new System.Drawing.Size(385, 423);
            this._mainLayout.TabIndex = 0;
            // 
            // _addressSpin
            // 
            this._addressSpin.Dock = System.Windows.Forms.DockStyle.Fill;
            this._addressSpin.Location = new System.Drawing.Point(101, 2);
            this._addressSpin.Margin = new System.Windows.Forms.Padding(1, 2, 1, 1);
            this._addressSpin.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this._addressSpin.Name = "_addressSpin";
            this._addressSpin.Size = new System.Drawing.Size(78, 20);
            this._addressSpin.TabIndex = 0;
            this._addressSpin.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this._addressSpin.Value = new decimal(new int[] {
            40000,
            0,
            0,
            0});
            this._addressSpin.ValueChanged += new System.EventHandler(this.onAddressSpinChanged);
            // 
            // addressLabel
            // 
            this.addressLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.addressLabel.Location = new System.Drawing.Point(3, 0);
            this.addressLabel.Name = "addressLabel";
            this.addressLabel.Size = new System.Drawing.Size(94, 24);
            this.addressLabel.TabIndex = 2;
            this.addressLabel.Text = PropWrapper.Properties.Resources.GUI_REG_ADDR_LABEL;
            this.addressLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // numberLabel
            // 
            this.numberLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.numberLabel.Location = new System.Drawing.Point(3, 24);
            this.numberLabel.Name = "numberLabel";
            this.numberLabel.Size = new System.Drawing.Size(94, 24);
            this.numberLabel.TabIndex = 3;
            this.numberLabel.Text = PropWrapper.Properties.Resources.GUI_MODICON_NUM_LABEL;
            this.numberLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ruleLabel
            // 
            this.ruleLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ruleLabel.Location = new System.Drawing.Point(3, 48);
            this.ruleLabel.Name = "ruleLabel";
            this.ruleLabel.Size = new System.Drawing.Size(94, 24);
            this.ruleLabel.TabIndex = 4;
            this.ruleLabel.Text = PropWrapper.Properties.Resources.GUI_RULE_LABEL;
            this.ruleLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // modeLabel
            // 
            this.modeLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.modeLabel.Location = new System.Drawing.Point(3, 144);
            this.modeLabel.Name = "modeLabel";
            this.modeLabel.Size = new System.Drawing.Size(94, 24);
            this.modeLabel.TabIndex = 5;
            this.modeLabel.Text = PropWrapper.Properties.Resources.GUI_INTERPRET_LABEL;
            this.modeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _ruleCombo
            // 
            this._mainLayout.SetColumnSpan(this._ruleCombo, 4);
            this._ruleCombo.Dock = System.Windows.Forms.DockStyle.Fill;
            this._ruleCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._ruleCombo.FormattingEnabled = true;
            this._ruleCombo.Location = new System.Drawing.Point(101, 50);
            this._ruleCombo.Margin = new System.Windows.Forms.Padding(1, 2, 1, 1);
            this._ruleCombo.Name = "_ruleCombo";
            this._ruleCombo.Size = new System.Drawing.Size(281, 21);
            this._ruleCombo.TabIndex = 6;
            // 
            // _skipVCCheck
            // 
            this._skipVCCheck.AutoSize = true;
            this._mainLayout.SetColumnSpan(this._skipVCCheck, 3);
            this._skipVCCheck.Dock = System.Windows.Forms.DockStyle.Fill;
            this._skipVCCheck.Location = new System.Drawing.Point(103, 75);
            this._skipVCCheck.Name = "_skipVCCheck";
            this._skipVCCheck.Size = new System.Drawing.Size(247, 18);
            this._skipVCCheck.TabIndex = 7;
            this._skipVCCheck.Text = PropWrapper.Properties.Resources.GUI_SKIP_VC_CHECK;
            this._skipVCCheck.UseVisualStyleBackColor = true;
            // 
            // _skipAPCheck
            // 
            this._skipAPCheck.AutoSize = true;
            this._mainLayout.SetColumnSpan(this._skipAPCheck, 3);
            this._skipAPCheck.Dock = System.Windows.Forms.DockStyle.Fill;
            this._skipAPCheck.Location = new System.Drawing.Point(103, 99);
            this._skipAPCheck.Name = "_skipAPCheck";
            this._skipAPCheck.Size = new System.Drawing.Size(247, 18);
            this._skipAPCheck.TabIndex = 8;
            this._skipAPCheck.Text = PropWrapper.Properties.Resources.GUI_SKIP_AP_CHECK;
            this._skipAPCheck.UseVisualStyleBackColor = true;
            // 
            // _skipCECheck
            // 
            this._skipCECheck.AutoSize = true;
            this._mainLayout.SetColumnSpan(this._skipCECheck, 3);
            this._skipCECheck.Dock = System.Windows.Forms.DockStyle.Fill;
            this._skipCECheck.Location = new System.Drawing.Point(103, 123);
            this._skipCECheck.Name = "_skipCECheck";
            this._skipCECheck.Size = new System.Drawing.Size(247, 18);
            this._skipCECheck.TabIndex = 9;
            this._skipCECheck.Text = PropWrapper.Properties.Resources.GUI_SKIP_CE_CHECK;
            this._skipCECheck.UseVisualStyleBackColor = true;
            // 
            // modeCombo
            // 
            this._mainLayout.SetColumnSpan(this.modeCombo, 2);
            this.modeCombo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.modeCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.modeCombo.FormattingEnabled = true;
            this.modeCombo.Location = new System.Drawing.Point(101, 146);
            this.modeCombo.Margin = new System.Windows.Forms.Padding(1, 2, 1, 1);
            this.modeCombo.Name = "modeCombo";
            this.modeCombo.Size = new System.Drawing.Size(178, 21);
            this.modeCombo.TabIndex = 10;
            this.modeCombo.SelectedIndexChanged += new System.EventHandler(this.onModeChanged);
            // 
            // _numberText
            // 
            this._mainLayout.SetColumnSpan(this._numberText, 2);
            this._numberText.Dock = System.Windows.Forms.DockStyle.Fill;
            this._numberText.Location = new System.Drawing.Point(101, 27);
            this._numberText.Margin = new System.Windows.Forms.Padding(1, 3, 1, 1);
            this._numberText.Name = "_numberText";
            this._numberText.ReadOnly = true;
            this._numberText.Size = new System.Drawing.Size(178, 20);
            this._numberText.TabIndex = 11;
            this._numberText.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // regCountLabel
            // 
            this.regCountLabel.AutoSize = true;
            this.regCountLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.regCountLabel.Location = new System.Drawing.Point(3, 168);
            this.regCountLabel.Name = "regCountLabel";
            this.regCountLabel.Size = new System.Drawing.Size(94, 24);
            this.regCountLabel.TabIndex = 12;
            this.regCountLabel.Text = PropWrapper.Properties.Resources.GUI_REG_COUNT_LABEL;
            this.regCountLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // sizeLabel
            // 
            this.sizeLabel.AutoSize = true;
            this.sizeLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sizeLabel.Location = new System.Drawing.Point(3, 192);
            this.sizeLabel.Name = "sizeLabel";
            this.sizeLabel.Size = new System.Drawing.Size(94, 24);
            this.sizeLabel.TabIndex = 13;
            this.sizeLabel.Text = PropWrapper.Properties.Resources.GUI_SIZE_LABEL;
            this.sizeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // regCountText
            // 
            this.regCountText.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.regCountText.Dock = System.Windows.Forms.DockStyle.Fill;
            this.regCountText.Location = new System.Drawing.Point(101, 169);
            this.regCountText.Margin = new System.Windows.Forms.Padding(1);
            this.regCountText.Name = "regCountText";
            this.regCountText.Size = new System.Drawing.Size(78, 22);
            this.regCountText.TabIndex = 24;
            this.regCountText.Text = "-";
            this.regCountText.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // sizeText
            // 
            this.sizeText.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.sizeText.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sizeText.Location = new System.Drawing.Point(101, 193);
            this.sizeText.Margin = new System.Windows.Forms.Padding(1);
            this.sizeText.Name = "sizeText";
            this.sizeText.Size = new System.Drawing.Size(78, 22);
            this.sizeText.TabIndex = 25;
            this.sizeText.Text = "-";
            this.sizeText.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // operationsList
            // 
            this.operationsList.BackColor = System.Drawing.Color.AliceBlue;
            this.operationsList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.indexColumn,
            this.operationColumn});
            this._mainLayout.SetColumnSpan(this.operationsList, 3);
            this.operationsList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.operationsList.ForeColor = System.Drawing.SystemColors.WindowText;
            this.operationsList.FullRowSelect = true;
            this.operationsList.GridLines = true;
            this.operationsList.HideSelection = false;
            this.operationsList.Location = new System.Drawing.Point(101, 217);
            this.operationsList.Margin = new System.Windows.Forms.Padding(1, 1, 1, 3);
            this.operationsList.MultiSelect = false;
            this.operationsList.Name = "operationsList";
            this._mainLayout.SetRowSpan(this.operationsList, 6);
            this.operationsList.Size = new System.Drawing.Size(251, 203);
            this.operationsList.TabIndex = 26;
            this.operationsList.UseCompatibleStateImageBehavior = false;
            this.operationsList.View = System.Windows.Forms.View.Details;
            this.operationsList.MouseDown += new System.Windows.Forms.MouseEventHandler(this.onOperationsListMouseDown);
            // 
            // indexColumn
            // 
            this.indexColumn.Text = "#";
            this.indexColumn.Width = 20;
            // 
            // operationColumn
            // 
            this.operationColumn.Text = PropWrapper.Properties.Resources.GUI_COL_OPERATION;
            this.operationColumn.Width = 216;
            // 
            // opAddButton
            // 
            this.opAddButton.BackgroundImage = PropWrapper.Properties.Resources.op_add;
            this.opAddButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.opAddButton.Dock = System.Windows.Forms.DockStyle.Fill;
            this.opAddButton.ForeColor = System.Drawing.SystemColors.ControlText;
            this.opAddButton.Location = new System.Drawing.Point(354, 260);
            this.opAddButton.Margin = new System.Windows.Forms.Padding(1);
            this.opAddButton.Name = "opAddButton";
            this.opAddButton.Size = new System.Drawing.Size(28, 28);
            this.opAddButton.TabIndex = 27;
            this.opAddButton.UseVisualStyleBackColor = true;
            this.opAddButton.Click += new System.EventHandler(this.onOpAdd);
            // 
            // opRemoveButton
            // 
            this.opRemoveButton.BackgroundImage = PropWrapper.Properties.Resources.op_remove;
            this.opRemoveButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.opRemoveButton.Dock = System.Windows.Forms.DockStyle.Fill;
            this.opRemoveButton.Enabled = false;
            this.opRemoveButton.ForeColor = System.Drawing.SystemColors.ControlText;
            this.opRemoveButton.Location = new System.Drawing.Point(354, 290);
            this.opRemoveButton.Margin = new System.Windows.Forms.Padding(1);
            this.opRemoveButton.Name = "opRemoveButton";
            this.opRemoveButton.Size = new System.Drawing.Size(28, 28);
            this.opRemoveButton.TabIndex = 28;
            this.opRemoveButton.UseVisualStyleBackColor = true;
            this.opRemoveButton.Click += new System.EventHandler(this.onOpRemove);
            // 
            // opUpButton
            // 
            this.opUpButton.BackgroundImage = PropWrapper.Properties.Resources.op_up;
            this.opUpButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.opUpButton.Dock = System.Windows.Forms.DockStyle.Fill;
            this.opUpButton.Enabled = false;
            this.opUpButton.ForeColor = System.Drawing.SystemColors.ControlText;
            this.opUpButton.Location = new System.Drawing.Point(354, 320);
            this.opUpButton.Margin = new System.Windows.Forms.Padding(1);
            this.opUpButton.Name = "opUpButton";
            this.opUpButton.Size = new System.Drawing.Size(28, 28);
            this.opUpButton.TabIndex = 29;
            this.opUpButton.UseVisualStyleBackColor = true;
            this.opUpButton.Click += new System.EventHandler(this.onOpUp);
            // 
            // opDownButton
            // 
            this.opDownButton.BackgroundImage = PropWrapper.Properties.Resources.op_down;
            this.opDownButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.opDownButton.Dock = System.Windows.Forms.DockStyle.Fill;
            this.opDownButton.Enabled = false;
            this.opDownButton.ForeColor = System.Drawing.SystemColors.ControlText;
            this.opDownButton.Location = new System.Drawing.Point(354, 350);
            this.opDownButton.Margin = new System.Windows.Forms.Padding(1);
            this.opDownButton.Name = "opDownButton";
            this.opDownButton.Size = new System.Drawing.Size(28, 28);
            this.opDownButton.TabIndex = 30;
            this.opDownButton.UseVisualStyleBackColor = true;
            this.opDownButton.Click += new System.EventHandler(this.onOpDown);
            // 
            // _enableUpCheck
            // 
            this._mainLayout.SetColumnSpan(this._enableUpCheck, 3);
            this._enableUpCheck.Dock = System.Windows.Forms.DockStyle.Fill;
            this._enableUpCheck.Location = new System.Drawing.Point(190, 4);
            this._enableUpCheck.Margin = new System.Windows.Forms.Padding(10, 4, 3, 3);
            this._enableUpCheck.Name = "_enableUpCheck";
            this._enableUpCheck.Size = new System.Drawing.Size(190, 17);
            this._enableUpCheck.TabIndex = 31;
            this._enableUpCheck.Text = PropWrapper.Properties.Resources.GUI_POLL_CHECK;
            this._enableUpCheck.UseVisualStyleBackColor = true;
            this._enableUpCheck.CheckedChanged += new System.EventHandler(this.onEnableUpCheckChanged);
            // 
            // DigitalRegisterWrapperControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this._mainLayout);
            this.DoubleBuffered = true;
            this.Name = "DigitalRegisterWrapperControl";
            this.Size = new System.Drawing.Size(385, 423);
            this._mainLayout.ResumeLayout(false);
            this._mainLayout.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._addressSpin)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion

        private System.Windows.Forms.TableLayoutPanel _mainLayout;
        private System.Windows.Forms.NumericUpDown _addressSpin;
        private System.Windows.Forms.Label addressLabel;
        private System.Windows.Forms.Label numberLabel;
        private System.Windows.Forms.Label ruleLabel;
        private System.Windows.Forms.Label modeLabel;
        private System.Windows.Forms.ComboBox _ruleCombo;
        private System.Windows.Forms.CheckBox _skipVCCheck;
        private System.Windows.Forms.CheckBox _skipAPCheck;
        private System.Windows.Forms.CheckBox _skipCECheck;
        private System.Windows.Forms.ComboBox modeCombo;
        private System.Windows.Forms.TextBox _numberText;
        private System.Windows.Forms.Label regCountLabel;
        private System.Windows.Forms.Label sizeLabel;
        private System.Windows.Forms.Label regCountText;
        private System.Windows.Forms.Label sizeText;
        private System.Windows.Forms.ColorizedListView operationsList;
        private System.Windows.Forms.ColumnHeader indexColumn;
        private System.Windows.Forms.ColumnHeader operationColumn;
        private System.Windows.Forms.ColorizedButton opAddButton;
        private System.Windows.Forms.ColorizedButton opRemoveButton;
        private System.Windows.Forms.ColorizedButton opUpButton;
        private System.Windows.Forms.ColorizedButton opDownButton;
        private System.Windows.Forms.CheckBox _enableUpCheck;
    }
}
