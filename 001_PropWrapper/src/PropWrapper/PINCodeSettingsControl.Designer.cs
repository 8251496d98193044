namespace PropWrapper
{
    internal partial class PINCodeSettingsControl
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.maskPinLabel = new System.Windows.Forms.Label();
            this.maskPinCombo = new System.Windows.Forms.ComboBox();
            this.validationTab = new System.Windows.Forms.TabControl();
            this.repeatPage = new System.Windows.Forms.ColorizedTabPage();
            this.valRepeatMainLayout = new System.Windows.Forms.TableLayoutPanel();
            this.valRepeatGroup = new System.Windows.Forms.ColorizedGroupBox();
            this.valRepeatSettingsLayout = new System.Windows.Forms.TableLayoutPanel();
            this.valRepeatInsideCheck = new System.Windows.Forms.CheckBox();
            this.valRepeatLengthLabel = new System.Windows.Forms.Label();
            this.valRepeatLeadingZerosCheck = new System.Windows.Forms.CheckBox();
            this.valRepeatCountLabel = new System.Windows.Forms.Label();
            this.valRepeatLengthCombo = new System.Windows.Forms.ComboBox();
            this.valRepeatCountCombo = new System.Windows.Forms.ComboBox();
            this.valRepeatUseCheck = new System.Windows.Forms.CheckBox();
            this.mirrorPage = new System.Windows.Forms.ColorizedTabPage();
            this.valMirrorMainLayout = new System.Windows.Forms.TableLayoutPanel();
            this.valMirrorGroup = new System.Windows.Forms.ColorizedGroupBox();
            this.valMirrorSettingsLayout = new System.Windows.Forms.TableLayoutPanel();
            this.valMirrorLengthCombo = new System.Windows.Forms.ComboBox();
            this.valMirrorLengthLabel = new System.Windows.Forms.Label();
            this.valMirrorInsideCheck = new System.Windows.Forms.CheckBox();
            this.valMirrorLeadingZerosCheck = new System.Windows.Forms.CheckBox();
            this.valMirrorUseCheck = new System.Windows.Forms.CheckBox();
            this.incrementPage = new System.Windows.Forms.ColorizedTabPage();
            this.valIncrementMainLayout = new System.Windows.Forms.TableLayoutPanel();
            this.valIncrementGroup = new System.Windows.Forms.ColorizedGroupBox();
            this.valIncrementSettingsLayout = new System.Windows.Forms.TableLayoutPanel();
            this.valIncrementLengthLabel = new System.Windows.Forms.Label();
            this.valIncrementLengthCombo = new System.Windows.Forms.ComboBox();
            this.valIncrementModeLabel = new System.Windows.Forms.Label();
            this.valIncrementModeCombo = new System.Windows.Forms.ComboBox();
            this.valIncrementLeadingZerosCheck = new System.Windows.Forms.CheckBox();
            this.valIncrementInsideCheck = new System.Windows.Forms.CheckBox();
            this.valIncrementUseCheck = new System.Windows.Forms.CheckBox();
            this.blackListPage = new System.Windows.Forms.ColorizedTabPage();
            this.valBlacklistMainLayout = new System.Windows.Forms.TableLayoutPanel();
            this.valBlackListUseCheck = new System.Windows.Forms.CheckBox();
            this.valBlacklistGroup = new System.Windows.Forms.ColorizedGroupBox();
            this.valBlacklistSettingsLayout = new System.Windows.Forms.TableLayoutPanel();
            this.valBlackListRemoveButton = new System.Windows.Forms.ColorizedButton();
            this.valBlackListList = new System.Windows.Forms.ColorizedListView();
            this.valBlackListAddButton = new System.Windows.Forms.ColorizedButton();
            this.generatorPage = new System.Windows.Forms.ColorizedTabPage();
            this.valGenMainLayout = new System.Windows.Forms.TableLayoutPanel();
            this.valGenUseCheck = new System.Windows.Forms.CheckBox();
            this.valGenGroup = new System.Windows.Forms.ColorizedGroupBox();
            this.valGenSettingsLayout = new System.Windows.Forms.TableLayoutPanel();
            this.valGenAllowCleanCheck = new System.Windows.Forms.CheckBox();
            this.valGenGenLabel = new System.Windows.Forms.Label();
            this.valGenGenCombo = new System.Windows.Forms.ComboBox();
            this.valGenGenOnlyCheck = new System.Windows.Forms.CheckBox();
            this.maxPINSpin = new System.Windows.Forms.NumericUpDown();
            this.numPINModeCombo = new System.Windows.Forms.ComboBox();
            this.minPINSpin = new System.Windows.Forms.NumericUpDown();
            this.leadingZerosLabel = new System.Windows.Forms.Label();
            this.rangeLabel = new System.Windows.Forms.Label();
            this.numPINModeLabel = new System.Windows.Forms.Label();
            this.leadingZerosCombo = new System.Windows.Forms.ComboBox();
            this.mainLayout = new System.Windows.Forms.TableLayoutPanel();
            this.valGenForceShowCheck = new System.Windows.Forms.CheckBox();
            this.validationTab.SuspendLayout();
            this.repeatPage.SuspendLayout();
            this.valRepeatMainLayout.SuspendLayout();
            this.valRepeatGroup.SuspendLayout();
            this.valRepeatSettingsLayout.SuspendLayout();
            this.mirrorPage.SuspendLayout();
            this.valMirrorMainLayout.SuspendLayout();
            this.valMirrorGroup.SuspendLayout();
            this.valMirrorSettingsLayout.SuspendLayout();
            this.incrementPage.SuspendLayout();
            this.valIncrementMainLayout.SuspendLayout();
            this.valIncrementGroup.SuspendLayout();
            this.valIncrementSettingsLayout.SuspendLayout();
            this.blackListPage.SuspendLayout();
            this.valBlacklistMainLayout.SuspendLayout();
            this.valBlacklistGroup.SuspendLayout();
            this.valBlacklistSettingsLayout.SuspendLayout();
            this.generatorPage.SuspendLayout();
            this.valGenMainLayout.SuspendLayout();
            this.valGenGroup.SuspendLayout();
            this.valGenSettingsLayout.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.maxPINSpin)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.minPINSpin)).BeginInit();
            this.mainLayout.SuspendLayout();
            this.SuspendLayout();
            // 
            // maskPinLabel
            // 
            this.maskPinLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.maskPinLabel.Location = new System.Drawing.Point(3, 0);
            this.maskPinLabel.Name = "maskPinLabel";
            this.maskPinLabel.Size = new System.Drawing.Size(256, 24);
            this.maskPinLabel.TabIndex = 0;
            this.maskPinLabel.Text = global::PropWrapper.Properties.Resources.PINMaskLabel;
            this.maskPinLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // maskPinCombo
            // 
            this.mainLayout.SetColumnSpan(this.maskPinCombo, 2);
            this.maskPinCombo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.maskPinCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.maskPinCombo.FormattingEnabled = true;
            this.maskPinCombo.Location = new System.Drawing.Point(265, 2);
            this.maskPinCombo.Margin = new System.Windows.Forms.Padding(3, 2, 3, 3);
            this.maskPinCombo.Name = "maskPinCombo";
            this.maskPinCombo.Size = new System.Drawing.Size(174, 21);
            this.maskPinCombo.TabIndex = 1;
            // 
            // validationTab
            // 
            this.mainLayout.SetColumnSpan(this.validationTab, 3);
            this.validationTab.Controls.Add(this.repeatPage);
            this.validationTab.Controls.Add(this.mirrorPage);
            this.validationTab.Controls.Add(this.incrementPage);
            this.validationTab.Controls.Add(this.blackListPage);
            this.validationTab.Controls.Add(this.generatorPage);
            this.validationTab.Dock = System.Windows.Forms.DockStyle.Fill;
            this.validationTab.Location = new System.Drawing.Point(3, 97);
            this.validationTab.Margin = new System.Windows.Forms.Padding(3, 1, 3, 3);
            this.validationTab.Name = "validationTab";
            this.validationTab.SelectedIndex = 0;
            this.validationTab.Size = new System.Drawing.Size(436, 276);
            this.validationTab.TabIndex = 0;
            // 
            // repeatPage
            // 
            this.repeatPage.Controls.Add(this.valRepeatMainLayout);
            this.repeatPage.Location = new System.Drawing.Point(4, 22);
            this.repeatPage.Name = "repeatPage";
            this.repeatPage.Padding = new System.Windows.Forms.Padding(3);
            this.repeatPage.Size = new System.Drawing.Size(428, 250);
            this.repeatPage.TabIndex = 0;
            this.repeatPage.Text = global::PropWrapper.Properties.Resources.PINRepeatTabName;
            // 
            // valRepeatMainLayout
            // 
            this.valRepeatMainLayout.ColumnCount = 1;
            this.valRepeatMainLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.valRepeatMainLayout.Controls.Add(this.valRepeatGroup, 0, 1);
            this.valRepeatMainLayout.Controls.Add(this.valRepeatUseCheck, 0, 0);
            this.valRepeatMainLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.valRepeatMainLayout.Location = new System.Drawing.Point(3, 3);
            this.valRepeatMainLayout.Name = "valRepeatMainLayout";
            this.valRepeatMainLayout.RowCount = 2;
            this.valRepeatMainLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.valRepeatMainLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.valRepeatMainLayout.Size = new System.Drawing.Size(422, 244);
            this.valRepeatMainLayout.TabIndex = 9;
            // 
            // valRepeatGroup
            // 
            this.valRepeatGroup.Controls.Add(this.valRepeatSettingsLayout);
            this.valRepeatGroup.Dock = System.Windows.Forms.DockStyle.Fill;
            this.valRepeatGroup.Location = new System.Drawing.Point(3, 27);
            this.valRepeatGroup.Name = "valRepeatGroup";
            this.valRepeatGroup.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.valRepeatGroup.Size = new System.Drawing.Size(416, 214);
            this.valRepeatGroup.TabIndex = 6;
            this.valRepeatGroup.TabStop = false;
            this.valRepeatGroup.Text = global::PropWrapper.Properties.Resources.PINSettingsGroupName;
            // 
            // valRepeatSettingsLayout
            // 
            this.valRepeatSettingsLayout.ColumnCount = 3;
            this.valRepeatSettingsLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.valRepeatSettingsLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.valRepeatSettingsLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 90F));
            this.valRepeatSettingsLayout.Controls.Add(this.valRepeatInsideCheck, 0, 3);
            this.valRepeatSettingsLayout.Controls.Add(this.valRepeatLengthLabel, 0, 1);
            this.valRepeatSettingsLayout.Controls.Add(this.valRepeatLeadingZerosCheck, 0, 2);
            this.valRepeatSettingsLayout.Controls.Add(this.valRepeatCountLabel, 0, 0);
            this.valRepeatSettingsLayout.Controls.Add(this.valRepeatLengthCombo, 1, 1);
            this.valRepeatSettingsLayout.Controls.Add(this.valRepeatCountCombo, 1, 0);
            this.valRepeatSettingsLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.valRepeatSettingsLayout.Location = new System.Drawing.Point(3, 16);
            this.valRepeatSettingsLayout.Name = "valRepeatSettingsLayout";
            this.valRepeatSettingsLayout.RowCount = 5;
            this.valRepeatSettingsLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.valRepeatSettingsLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.valRepeatSettingsLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.valRepeatSettingsLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.valRepeatSettingsLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.valRepeatSettingsLayout.Size = new System.Drawing.Size(410, 195);
            this.valRepeatSettingsLayout.TabIndex = 10;
            // 
            // valRepeatInsideCheck
            // 
            this.valRepeatInsideCheck.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.valRepeatSettingsLayout.SetColumnSpan(this.valRepeatInsideCheck, 2);
            this.valRepeatInsideCheck.Dock = System.Windows.Forms.DockStyle.Fill;
            this.valRepeatInsideCheck.Location = new System.Drawing.Point(3, 72);
            this.valRepeatInsideCheck.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.valRepeatInsideCheck.Name = "valRepeatInsideCheck";
            this.valRepeatInsideCheck.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.valRepeatInsideCheck.Size = new System.Drawing.Size(314, 24);
            this.valRepeatInsideCheck.TabIndex = 4;
            this.valRepeatInsideCheck.Text = global::PropWrapper.Properties.Resources.PINSearchInsideCommon;
            this.valRepeatInsideCheck.UseVisualStyleBackColor = true;
            // 
            // valRepeatLengthLabel
            // 
            this.valRepeatLengthLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.valRepeatLengthLabel.Location = new System.Drawing.Point(3, 24);
            this.valRepeatLengthLabel.Name = "valRepeatLengthLabel";
            this.valRepeatLengthLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.valRepeatLengthLabel.Size = new System.Drawing.Size(294, 24);
            this.valRepeatLengthLabel.TabIndex = 0;
            this.valRepeatLengthLabel.Text = global::PropWrapper.Properties.Resources.PINRepeatLengthLabel;
            this.valRepeatLengthLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // valRepeatLeadingZerosCheck
            // 
            this.valRepeatLeadingZerosCheck.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.valRepeatSettingsLayout.SetColumnSpan(this.valRepeatLeadingZerosCheck, 2);
            this.valRepeatLeadingZerosCheck.Dock = System.Windows.Forms.DockStyle.Fill;
            this.valRepeatLeadingZerosCheck.Location = new System.Drawing.Point(3, 48);
            this.valRepeatLeadingZerosCheck.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.valRepeatLeadingZerosCheck.Name = "valRepeatLeadingZerosCheck";
            this.valRepeatLeadingZerosCheck.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.valRepeatLeadingZerosCheck.Size = new System.Drawing.Size(314, 24);
            this.valRepeatLeadingZerosCheck.TabIndex = 3;
            this.valRepeatLeadingZerosCheck.Text = global::PropWrapper.Properties.Resources.PINSearchSkipLeadingZerosCommon;
            this.valRepeatLeadingZerosCheck.UseVisualStyleBackColor = true;
            // 
            // valRepeatCountLabel
            // 
            this.valRepeatCountLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.valRepeatCountLabel.Location = new System.Drawing.Point(3, 0);
            this.valRepeatCountLabel.Name = "valRepeatCountLabel";
            this.valRepeatCountLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.valRepeatCountLabel.Size = new System.Drawing.Size(294, 24);
            this.valRepeatCountLabel.TabIndex = 0;
            this.valRepeatCountLabel.Text = global::PropWrapper.Properties.Resources.PINRepeatCountLabel;
            this.valRepeatCountLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // valRepeatLengthCombo
            // 
            this.valRepeatSettingsLayout.SetColumnSpan(this.valRepeatLengthCombo, 2);
            this.valRepeatLengthCombo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.valRepeatLengthCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.valRepeatLengthCombo.FormattingEnabled = true;
            this.valRepeatLengthCombo.Location = new System.Drawing.Point(303, 26);
            this.valRepeatLengthCombo.Margin = new System.Windows.Forms.Padding(3, 2, 3, 3);
            this.valRepeatLengthCombo.Name = "valRepeatLengthCombo";
            this.valRepeatLengthCombo.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.valRepeatLengthCombo.Size = new System.Drawing.Size(104, 21);
            this.valRepeatLengthCombo.TabIndex = 2;
            // 
            // valRepeatCountCombo
            // 
            this.valRepeatSettingsLayout.SetColumnSpan(this.valRepeatCountCombo, 2);
            this.valRepeatCountCombo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.valRepeatCountCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.valRepeatCountCombo.FormattingEnabled = true;
            this.valRepeatCountCombo.Location = new System.Drawing.Point(303, 2);
            this.valRepeatCountCombo.Margin = new System.Windows.Forms.Padding(3, 2, 3, 3);
            this.valRepeatCountCombo.Name = "valRepeatCountCombo";
            this.valRepeatCountCombo.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.valRepeatCountCombo.Size = new System.Drawing.Size(104, 21);
            this.valRepeatCountCombo.TabIndex = 1;
            // 
            // valRepeatUseCheck
            // 
            this.valRepeatUseCheck.Dock = System.Windows.Forms.DockStyle.Fill;
            this.valRepeatUseCheck.Location = new System.Drawing.Point(3, 0);
            this.valRepeatUseCheck.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.valRepeatUseCheck.Name = "valRepeatUseCheck";
            this.valRepeatUseCheck.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.valRepeatUseCheck.Size = new System.Drawing.Size(416, 24);
            this.valRepeatUseCheck.TabIndex = 5;
            this.valRepeatUseCheck.Text = global::PropWrapper.Properties.Resources.PINUseCommon;
            this.valRepeatUseCheck.UseVisualStyleBackColor = true;
            this.valRepeatUseCheck.CheckedChanged += new System.EventHandler(this.onAnyUseCheckChanged);
            // 
            // mirrorPage
            // 
            this.mirrorPage.Controls.Add(this.valMirrorMainLayout);
            this.mirrorPage.Location = new System.Drawing.Point(4, 22);
            this.mirrorPage.Name = "mirrorPage";
            this.mirrorPage.Padding = new System.Windows.Forms.Padding(3);
            this.mirrorPage.Size = new System.Drawing.Size(428, 250);
            this.mirrorPage.TabIndex = 1;
            this.mirrorPage.Text = global::PropWrapper.Properties.Resources.PINMirrorTabName;
            // 
            // valMirrorMainLayout
            // 
            this.valMirrorMainLayout.ColumnCount = 1;
            this.valMirrorMainLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.valMirrorMainLayout.Controls.Add(this.valMirrorGroup, 0, 1);
            this.valMirrorMainLayout.Controls.Add(this.valMirrorUseCheck, 0, 0);
            this.valMirrorMainLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.valMirrorMainLayout.Location = new System.Drawing.Point(3, 3);
            this.valMirrorMainLayout.Name = "valMirrorMainLayout";
            this.valMirrorMainLayout.RowCount = 2;
            this.valMirrorMainLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.valMirrorMainLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.valMirrorMainLayout.Size = new System.Drawing.Size(422, 244);
            this.valMirrorMainLayout.TabIndex = 9;
            // 
            // valMirrorGroup
            // 
            this.valMirrorGroup.Controls.Add(this.valMirrorSettingsLayout);
            this.valMirrorGroup.Dock = System.Windows.Forms.DockStyle.Fill;
            this.valMirrorGroup.Location = new System.Drawing.Point(3, 27);
            this.valMirrorGroup.Name = "valMirrorGroup";
            this.valMirrorGroup.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.valMirrorGroup.Size = new System.Drawing.Size(416, 214);
            this.valMirrorGroup.TabIndex = 12;
            this.valMirrorGroup.TabStop = false;
            this.valMirrorGroup.Text = global::PropWrapper.Properties.Resources.PINSettingsGroupName;
            // 
            // valMirrorSettingsLayout
            // 
            this.valMirrorSettingsLayout.ColumnCount = 3;
            this.valMirrorSettingsLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.valMirrorSettingsLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.valMirrorSettingsLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 90F));
            this.valMirrorSettingsLayout.Controls.Add(this.valMirrorLengthCombo, 1, 0);
            this.valMirrorSettingsLayout.Controls.Add(this.valMirrorLengthLabel, 0, 0);
            this.valMirrorSettingsLayout.Controls.Add(this.valMirrorInsideCheck, 0, 2);
            this.valMirrorSettingsLayout.Controls.Add(this.valMirrorLeadingZerosCheck, 0, 1);
            this.valMirrorSettingsLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.valMirrorSettingsLayout.Location = new System.Drawing.Point(3, 16);
            this.valMirrorSettingsLayout.Name = "valMirrorSettingsLayout";
            this.valMirrorSettingsLayout.RowCount = 4;
            this.valMirrorSettingsLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.valMirrorSettingsLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.valMirrorSettingsLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.valMirrorSettingsLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.valMirrorSettingsLayout.Size = new System.Drawing.Size(410, 195);
            this.valMirrorSettingsLayout.TabIndex = 10;
            // 
            // valMirrorLengthCombo
            // 
            this.valMirrorSettingsLayout.SetColumnSpan(this.valMirrorLengthCombo, 2);
            this.valMirrorLengthCombo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.valMirrorLengthCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.valMirrorLengthCombo.FormattingEnabled = true;
            this.valMirrorLengthCombo.Location = new System.Drawing.Point(303, 2);
            this.valMirrorLengthCombo.Margin = new System.Windows.Forms.Padding(3, 2, 3, 3);
            this.valMirrorLengthCombo.Name = "valMirrorLengthCombo";
            this.valMirrorLengthCombo.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.valMirrorLengthCombo.Size = new System.Drawing.Size(104, 21);
            this.valMirrorLengthCombo.TabIndex = 7;
            // 
            // valMirrorLengthLabel
            // 
            this.valMirrorLengthLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.valMirrorLengthLabel.Location = new System.Drawing.Point(3, 0);
            this.valMirrorLengthLabel.Name = "valMirrorLengthLabel";
            this.valMirrorLengthLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.valMirrorLengthLabel.Size = new System.Drawing.Size(294, 24);
            this.valMirrorLengthLabel.TabIndex = 6;
            this.valMirrorLengthLabel.Text = global::PropWrapper.Properties.Resources.PINMirrorLength;
            this.valMirrorLengthLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // valMirrorInsideCheck
            // 
            this.valMirrorInsideCheck.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.valMirrorSettingsLayout.SetColumnSpan(this.valMirrorInsideCheck, 2);
            this.valMirrorInsideCheck.Dock = System.Windows.Forms.DockStyle.Fill;
            this.valMirrorInsideCheck.Location = new System.Drawing.Point(3, 48);
            this.valMirrorInsideCheck.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.valMirrorInsideCheck.Name = "valMirrorInsideCheck";
            this.valMirrorInsideCheck.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.valMirrorInsideCheck.Size = new System.Drawing.Size(314, 24);
            this.valMirrorInsideCheck.TabIndex = 10;
            this.valMirrorInsideCheck.Text = global::PropWrapper.Properties.Resources.PINSearchInsideCommon;
            this.valMirrorInsideCheck.UseVisualStyleBackColor = true;
            // 
            // valMirrorLeadingZerosCheck
            // 
            this.valMirrorLeadingZerosCheck.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.valMirrorSettingsLayout.SetColumnSpan(this.valMirrorLeadingZerosCheck, 2);
            this.valMirrorLeadingZerosCheck.Dock = System.Windows.Forms.DockStyle.Fill;
            this.valMirrorLeadingZerosCheck.Location = new System.Drawing.Point(3, 24);
            this.valMirrorLeadingZerosCheck.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.valMirrorLeadingZerosCheck.Name = "valMirrorLeadingZerosCheck";
            this.valMirrorLeadingZerosCheck.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.valMirrorLeadingZerosCheck.Size = new System.Drawing.Size(314, 24);
            this.valMirrorLeadingZerosCheck.TabIndex = 9;
            this.valMirrorLeadingZerosCheck.Text = global::PropWrapper.Properties.Resources.PINSearchSkipLeadingZerosCommon;
            this.valMirrorLeadingZerosCheck.UseVisualStyleBackColor = true;
            // 
            // valMirrorUseCheck
            // 
            this.valMirrorUseCheck.Dock = System.Windows.Forms.DockStyle.Fill;
            this.valMirrorUseCheck.Location = new System.Drawing.Point(3, 0);
            this.valMirrorUseCheck.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.valMirrorUseCheck.Name = "valMirrorUseCheck";
            this.valMirrorUseCheck.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.valMirrorUseCheck.Size = new System.Drawing.Size(416, 24);
            this.valMirrorUseCheck.TabIndex = 11;
            this.valMirrorUseCheck.Text = global::PropWrapper.Properties.Resources.PINUseCommon;
            this.valMirrorUseCheck.UseVisualStyleBackColor = true;
            this.valMirrorUseCheck.CheckedChanged += new System.EventHandler(this.onAnyUseCheckChanged);
            // 
            // incrementPage
            // 
            this.incrementPage.Controls.Add(this.valIncrementMainLayout);
            this.incrementPage.Location = new System.Drawing.Point(4, 22);
            this.incrementPage.Name = "incrementPage";
            this.incrementPage.Padding = new System.Windows.Forms.Padding(3);
            this.incrementPage.Size = new System.Drawing.Size(428, 250);
            this.incrementPage.TabIndex = 2;
            this.incrementPage.Text = global::PropWrapper.Properties.Resources.PINIncrementTabName;
            // 
            // valIncrementMainLayout
            // 
            this.valIncrementMainLayout.ColumnCount = 1;
            this.valIncrementMainLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.valIncrementMainLayout.Controls.Add(this.valIncrementGroup, 0, 1);
            this.valIncrementMainLayout.Controls.Add(this.valIncrementUseCheck, 0, 0);
            this.valIncrementMainLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.valIncrementMainLayout.Location = new System.Drawing.Point(3, 3);
            this.valIncrementMainLayout.Name = "valIncrementMainLayout";
            this.valIncrementMainLayout.RowCount = 2;
            this.valIncrementMainLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.valIncrementMainLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.valIncrementMainLayout.Size = new System.Drawing.Size(422, 244);
            this.valIncrementMainLayout.TabIndex = 9;
            // 
            // valIncrementGroup
            // 
            this.valIncrementGroup.Controls.Add(this.valIncrementSettingsLayout);
            this.valIncrementGroup.Dock = System.Windows.Forms.DockStyle.Fill;
            this.valIncrementGroup.Location = new System.Drawing.Point(3, 27);
            this.valIncrementGroup.Name = "valIncrementGroup";
            this.valIncrementGroup.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.valIncrementGroup.Size = new System.Drawing.Size(416, 214);
            this.valIncrementGroup.TabIndex = 12;
            this.valIncrementGroup.TabStop = false;
            this.valIncrementGroup.Text = global::PropWrapper.Properties.Resources.PINSettingsGroupName;
            // 
            // valIncrementSettingsLayout
            // 
            this.valIncrementSettingsLayout.ColumnCount = 3;
            this.valIncrementSettingsLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.valIncrementSettingsLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.valIncrementSettingsLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 90F));
            this.valIncrementSettingsLayout.Controls.Add(this.valIncrementLengthLabel, 0, 0);
            this.valIncrementSettingsLayout.Controls.Add(this.valIncrementLengthCombo, 1, 0);
            this.valIncrementSettingsLayout.Controls.Add(this.valIncrementModeLabel, 0, 1);
            this.valIncrementSettingsLayout.Controls.Add(this.valIncrementModeCombo, 1, 1);
            this.valIncrementSettingsLayout.Controls.Add(this.valIncrementLeadingZerosCheck, 0, 2);
            this.valIncrementSettingsLayout.Controls.Add(this.valIncrementInsideCheck, 0, 3);
            this.valIncrementSettingsLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.valIncrementSettingsLayout.Location = new System.Drawing.Point(3, 16);
            this.valIncrementSettingsLayout.Name = "valIncrementSettingsLayout";
            this.valIncrementSettingsLayout.RowCount = 5;
            this.valIncrementSettingsLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.valIncrementSettingsLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.valIncrementSettingsLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.valIncrementSettingsLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.valIncrementSettingsLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.valIncrementSettingsLayout.Size = new System.Drawing.Size(410, 195);
            this.valIncrementSettingsLayout.TabIndex = 10;
            // 
            // valIncrementLengthLabel
            // 
            this.valIncrementLengthLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.valIncrementLengthLabel.Location = new System.Drawing.Point(3, 0);
            this.valIncrementLengthLabel.Name = "valIncrementLengthLabel";
            this.valIncrementLengthLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.valIncrementLengthLabel.Size = new System.Drawing.Size(294, 24);
            this.valIncrementLengthLabel.TabIndex = 7;
            this.valIncrementLengthLabel.Text = global::PropWrapper.Properties.Resources.PINIncrementLength;
            this.valIncrementLengthLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // valIncrementLengthCombo
            // 
            this.valIncrementSettingsLayout.SetColumnSpan(this.valIncrementLengthCombo, 2);
            this.valIncrementLengthCombo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.valIncrementLengthCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.valIncrementLengthCombo.FormattingEnabled = true;
            this.valIncrementLengthCombo.Location = new System.Drawing.Point(303, 3);
            this.valIncrementLengthCombo.Name = "valIncrementLengthCombo";
            this.valIncrementLengthCombo.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.valIncrementLengthCombo.Size = new System.Drawing.Size(104, 21);
            this.valIncrementLengthCombo.TabIndex = 8;
            // 
            // valIncrementModeLabel
            // 
            this.valIncrementModeLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.valIncrementModeLabel.Location = new System.Drawing.Point(3, 24);
            this.valIncrementModeLabel.Name = "valIncrementModeLabel";
            this.valIncrementModeLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.valIncrementModeLabel.Size = new System.Drawing.Size(294, 24);
            this.valIncrementModeLabel.TabIndex = 6;
            this.valIncrementModeLabel.Text = global::PropWrapper.Properties.Resources.PINIncrementModeLabel;
            this.valIncrementModeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // valIncrementModeCombo
            // 
            this.valIncrementSettingsLayout.SetColumnSpan(this.valIncrementModeCombo, 2);
            this.valIncrementModeCombo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.valIncrementModeCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.valIncrementModeCombo.FormattingEnabled = true;
            this.valIncrementModeCombo.Location = new System.Drawing.Point(303, 27);
            this.valIncrementModeCombo.Name = "valIncrementModeCombo";
            this.valIncrementModeCombo.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.valIncrementModeCombo.Size = new System.Drawing.Size(104, 21);
            this.valIncrementModeCombo.TabIndex = 9;
            // 
            // valIncrementLeadingZerosCheck
            // 
            this.valIncrementLeadingZerosCheck.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.valIncrementSettingsLayout.SetColumnSpan(this.valIncrementLeadingZerosCheck, 2);
            this.valIncrementLeadingZerosCheck.Dock = System.Windows.Forms.DockStyle.Fill;
            this.valIncrementLeadingZerosCheck.Location = new System.Drawing.Point(3, 48);
            this.valIncrementLeadingZerosCheck.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.valIncrementLeadingZerosCheck.Name = "valIncrementLeadingZerosCheck";
            this.valIncrementLeadingZerosCheck.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.valIncrementLeadingZerosCheck.Size = new System.Drawing.Size(314, 24);
            this.valIncrementLeadingZerosCheck.TabIndex = 9;
            this.valIncrementLeadingZerosCheck.Text = global::PropWrapper.Properties.Resources.PINSearchSkipLeadingZerosCommon;
            this.valIncrementLeadingZerosCheck.UseVisualStyleBackColor = true;
            // 
            // valIncrementInsideCheck
            // 
            this.valIncrementInsideCheck.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.valIncrementSettingsLayout.SetColumnSpan(this.valIncrementInsideCheck, 2);
            this.valIncrementInsideCheck.Dock = System.Windows.Forms.DockStyle.Fill;
            this.valIncrementInsideCheck.Location = new System.Drawing.Point(3, 72);
            this.valIncrementInsideCheck.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.valIncrementInsideCheck.Name = "valIncrementInsideCheck";
            this.valIncrementInsideCheck.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.valIncrementInsideCheck.Size = new System.Drawing.Size(314, 24);
            this.valIncrementInsideCheck.TabIndex = 10;
            this.valIncrementInsideCheck.Text = global::PropWrapper.Properties.Resources.PINSearchInsideCommon;
            this.valIncrementInsideCheck.UseVisualStyleBackColor = true;
            // 
            // valIncrementUseCheck
            // 
            this.valIncrementUseCheck.Dock = System.Windows.Forms.DockStyle.Fill;
            this.valIncrementUseCheck.Location = new System.Drawing.Point(3, 0);
            this.valIncrementUseCheck.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.valIncrementUseCheck.Name = "valIncrementUseCheck";
            this.valIncrementUseCheck.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.valIncrementUseCheck.Size = new System.Drawing.Size(416, 24);
            this.valIncrementUseCheck.TabIndex = 11;
            this.valIncrementUseCheck.Text = global::PropWrapper.Properties.Resources.PINUseCommon;
            this.valIncrementUseCheck.UseVisualStyleBackColor = true;
            this.valIncrementUseCheck.CheckedChanged += new System.EventHandler(this.onAnyUseCheckChanged);
            // 
            // blackListPage
            // 
            this.blackListPage.Controls.Add(this.valBlacklistMainLayout);
            this.blackListPage.Location = new System.Drawing.Point(4, 22);
            this.blackListPage.Name = "blackListPage";
            this.blackListPage.Padding = new System.Windows.Forms.Padding(3);
            this.blackListPage.Size = new System.Drawing.Size(428, 250);
            this.blackListPage.TabIndex = 3;
            this.blackListPage.Text = global::PropWrapper.Properties.Resources.PINBlacklistTabName;
            // 
            // valBlacklistMainLayout
            // 
            this.valBlacklistMainLayout.ColumnCount = 1;
            this.valBlacklistMainLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.valBlacklistMainLayout.Controls.Add(this.valBlackListUseCheck, 0, 0);
            this.valBlacklistMainLayout.Controls.Add(this.valBlacklistGroup, 0, 1);
            this.valBlacklistMainLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.valBlacklistMainLayout.Location = new System.Drawing.Point(3, 3);
            this.valBlacklistMainLayout.Name = "valBlacklistMainLayout";
            this.valBlacklistMainLayout.RowCount = 2;
            this.valBlacklistMainLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.valBlacklistMainLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.valBlacklistMainLayout.Size = new System.Drawing.Size(422, 244);
            this.valBlacklistMainLayout.TabIndex = 9;
            // 
            // valBlackListUseCheck
            // 
            this.valBlackListUseCheck.Dock = System.Windows.Forms.DockStyle.Fill;
            this.valBlackListUseCheck.Location = new System.Drawing.Point(3, 0);
            this.valBlackListUseCheck.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.valBlackListUseCheck.Name = "valBlackListUseCheck";
            this.valBlackListUseCheck.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.valBlackListUseCheck.Size = new System.Drawing.Size(416, 24);
            this.valBlackListUseCheck.TabIndex = 6;
            this.valBlackListUseCheck.Text = global::PropWrapper.Properties.Resources.PINUseCommon;
            this.valBlackListUseCheck.UseVisualStyleBackColor = true;
            this.valBlackListUseCheck.CheckedChanged += new System.EventHandler(this.onAnyUseCheckChanged);
            // 
            // valBlacklistGroup
            // 
            this.valBlacklistGroup.Controls.Add(this.valBlacklistSettingsLayout);
            this.valBlacklistGroup.Dock = System.Windows.Forms.DockStyle.Fill;
            this.valBlacklistGroup.Location = new System.Drawing.Point(3, 27);
            this.valBlacklistGroup.Name = "valBlacklistGroup";
            this.valBlacklistGroup.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.valBlacklistGroup.Size = new System.Drawing.Size(416, 214);
            this.valBlacklistGroup.TabIndex = 9;
            this.valBlacklistGroup.TabStop = false;
            this.valBlacklistGroup.Text = global::PropWrapper.Properties.Resources.PINSettingsGroupName;
            // 
            // valBlacklistSettingsLayout
            // 
            this.valBlacklistSettingsLayout.ColumnCount = 2;
            this.valBlacklistSettingsLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.valBlacklistSettingsLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 29F));
            this.valBlacklistSettingsLayout.Controls.Add(this.valBlackListRemoveButton, 1, 2);
            this.valBlacklistSettingsLayout.Controls.Add(this.valBlackListList, 0, 0);
            this.valBlacklistSettingsLayout.Controls.Add(this.valBlackListAddButton, 1, 1);
            this.valBlacklistSettingsLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.valBlacklistSettingsLayout.Location = new System.Drawing.Point(3, 16);
            this.valBlacklistSettingsLayout.Name = "valBlacklistSettingsLayout";
            this.valBlacklistSettingsLayout.RowCount = 4;
            this.valBlacklistSettingsLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.valBlacklistSettingsLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 29F));
            this.valBlacklistSettingsLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 29F));
            this.valBlacklistSettingsLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.valBlacklistSettingsLayout.Size = new System.Drawing.Size(410, 195);
            this.valBlacklistSettingsLayout.TabIndex = 10;
            // 
            // valBlackListRemoveButton
            // 
            this.valBlackListRemoveButton.BackgroundImage = global::PropWrapper.Properties.Resources.misc_cancel;
            this.valBlackListRemoveButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.valBlackListRemoveButton.Dock = System.Windows.Forms.DockStyle.Fill;
            this.valBlackListRemoveButton.Location = new System.Drawing.Point(384, 100);
            this.valBlackListRemoveButton.Margin = new System.Windows.Forms.Padding(3, 3, 3, 2);
            this.valBlackListRemoveButton.Name = "valBlackListRemoveButton";
            this.valBlackListRemoveButton.Size = new System.Drawing.Size(23, 24);
            this.valBlackListRemoveButton.TabIndex = 7;
            this.valBlackListRemoveButton.UseVisualStyleBackColor = true;
            this.valBlackListRemoveButton.Click += new System.EventHandler(this.onValBlackListRemove);
            // 
            // valBlackListList
            // 
            this.valBlackListList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.valBlackListList.HideSelection = false;
            this.valBlackListList.Location = new System.Drawing.Point(1, 1);
            this.valBlackListList.Margin = new System.Windows.Forms.Padding(1);
            this.valBlackListList.Name = "valBlackListList";
            this.valBlacklistSettingsLayout.SetRowSpan(this.valBlackListList, 4);
            this.valBlackListList.Size = new System.Drawing.Size(379, 193);
            this.valBlackListList.TabIndex = 0;
            this.valBlackListList.UseCompatibleStateImageBehavior = false;
            this.valBlackListList.View = System.Windows.Forms.View.List;
            // 
            // valBlackListAddButton
            // 
            this.valBlackListAddButton.BackgroundImage = global::PropWrapper.Properties.Resources.misc_add;
            this.valBlackListAddButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.valBlackListAddButton.Dock = System.Windows.Forms.DockStyle.Fill;
            this.valBlackListAddButton.Location = new System.Drawing.Point(384, 71);
            this.valBlackListAddButton.Margin = new System.Windows.Forms.Padding(3, 3, 3, 2);
            this.valBlackListAddButton.Name = "valBlackListAddButton";
            this.valBlackListAddButton.Size = new System.Drawing.Size(23, 24);
            this.valBlackListAddButton.TabIndex = 8;
            this.valBlackListAddButton.UseVisualStyleBackColor = true;
            this.valBlackListAddButton.Click += new System.EventHandler(this.onValBlackListAdd);
            // 
            // generatorPage
            // 
            this.generatorPage.Controls.Add(this.valGenMainLayout);
            this.generatorPage.Location = new System.Drawing.Point(4, 22);
            this.generatorPage.Name = "generatorPage";
            this.generatorPage.Padding = new System.Windows.Forms.Padding(3);
            this.generatorPage.Size = new System.Drawing.Size(428, 250);
            this.generatorPage.TabIndex = 4;
            this.generatorPage.Text = global::PropWrapper.Properties.Resources.PINGenerator;
            this.generatorPage.UseVisualStyleBackColor = true;
            // 
            // valGenMainLayout
            // 
            this.valGenMainLayout.ColumnCount = 1;
            this.valGenMainLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.valGenMainLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.valGenMainLayout.Controls.Add(this.valGenUseCheck, 0, 0);
            this.valGenMainLayout.Controls.Add(this.valGenGroup, 0, 1);
            this.valGenMainLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.valGenMainLayout.Location = new System.Drawing.Point(3, 3);
            this.valGenMainLayout.Name = "valGenMainLayout";
            this.valGenMainLayout.RowCount = 2;
            this.valGenMainLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.valGenMainLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.valGenMainLayout.Size = new System.Drawing.Size(422, 244);
            this.valGenMainLayout.TabIndex = 15;
            // 
            // valGenUseCheck
            // 
            this.valGenUseCheck.Dock = System.Windows.Forms.DockStyle.Fill;
            this.valGenUseCheck.Location = new System.Drawing.Point(3, 0);
            this.valGenUseCheck.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.valGenUseCheck.Name = "valGenUseCheck";
            this.valGenUseCheck.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.valGenUseCheck.Size = new System.Drawing.Size(416, 24);
            this.valGenUseCheck.TabIndex = 6;
            this.valGenUseCheck.Text = global::PropWrapper.Properties.Resources.PINUseCommon;
            this.valGenUseCheck.UseVisualStyleBackColor = true;
            this.valGenUseCheck.CheckedChanged += new System.EventHandler(this.onAnyUseCheckChanged);
            // 
            // valGenGroup
            // 
            this.valGenGroup.Controls.Add(this.valGenSettingsLayout);
            this.valGenGroup.Dock = System.Windows.Forms.DockStyle.Fill;
            this.valGenGroup.Location = new System.Drawing.Point(3, 27);
            this.valGenGroup.Name = "valGenGroup";
            this.valGenGroup.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.valGenGroup.Size = new System.Drawing.Size(416, 214);
            this.valGenGroup.TabIndex = 14;
            this.valGenGroup.TabStop = false;
            this.valGenGroup.Text = global::PropWrapper.Properties.Resources.PINSettingsGroupName;
            // 
            // valGenSettingsLayout
            // 
            this.valGenSettingsLayout.ColumnCount = 2;
            this.valGenSettingsLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 80F));
            this.valGenSettingsLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.valGenSettingsLayout.Controls.Add(this.valGenForceShowCheck, 1, 3);
            this.valGenSettingsLayout.Controls.Add(this.valGenAllowCleanCheck, 1, 2);
            this.valGenSettingsLayout.Controls.Add(this.valGenGenLabel, 0, 0);
            this.valGenSettingsLayout.Controls.Add(this.valGenGenCombo, 1, 0);
            this.valGenSettingsLayout.Controls.Add(this.valGenGenOnlyCheck, 1, 1);
            this.valGenSettingsLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.valGenSettingsLayout.Location = new System.Drawing.Point(3, 16);
            this.valGenSettingsLayout.Name = "valGenSettingsLayout";
            this.valGenSettingsLayout.RowCount = 5;
            this.valGenSettingsLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.valGenSettingsLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.valGenSettingsLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.valGenSettingsLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.valGenSettingsLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.valGenSettingsLayout.Size = new System.Drawing.Size(410, 195);
            this.valGenSettingsLayout.TabIndex = 10;
            // 
            // valGenAllowCleanCheck
            // 
            this.valGenAllowCleanCheck.Dock = System.Windows.Forms.DockStyle.Fill;
            this.valGenAllowCleanCheck.Location = new System.Drawing.Point(83, 51);
            this.valGenAllowCleanCheck.Name = "valGenAllowCleanCheck";
            this.valGenAllowCleanCheck.Size = new System.Drawing.Size(324, 18);
            this.valGenAllowCleanCheck.TabIndex = 10;
            this.valGenAllowCleanCheck.Text = global::PropWrapper.Properties.Resources.PINGenAllowClean;
            this.valGenAllowCleanCheck.UseVisualStyleBackColor = true;
            // 
            // valGenGenLabel
            // 
            this.valGenGenLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.valGenGenLabel.Location = new System.Drawing.Point(3, 0);
            this.valGenGenLabel.Name = "valGenGenLabel";
            this.valGenGenLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.valGenGenLabel.Size = new System.Drawing.Size(74, 24);
            this.valGenGenLabel.TabIndex = 7;
            this.valGenGenLabel.Text = global::PropWrapper.Properties.Resources.PINGenerator;
            this.valGenGenLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // valGenGenCombo
            // 
            this.valGenGenCombo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.valGenGenCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.valGenGenCombo.FormattingEnabled = true;
            this.valGenGenCombo.Location = new System.Drawing.Point(83, 2);
            this.valGenGenCombo.Margin = new System.Windows.Forms.Padding(3, 2, 3, 3);
            this.valGenGenCombo.Name = "valGenGenCombo";
            this.valGenGenCombo.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.valGenGenCombo.Size = new System.Drawing.Size(324, 21);
            this.valGenGenCombo.TabIndex = 8;
            // 
            // valGenGenOnlyCheck
            // 
            this.valGenGenOnlyCheck.Dock = System.Windows.Forms.DockStyle.Fill;
            this.valGenGenOnlyCheck.Location = new System.Drawing.Point(83, 27);
            this.valGenGenOnlyCheck.Name = "valGenGenOnlyCheck";
            this.valGenGenOnlyCheck.Size = new System.Drawing.Size(324, 18);
            this.valGenGenOnlyCheck.TabIndex = 9;
            this.valGenGenOnlyCheck.Text = global::PropWrapper.Properties.Resources.PINGenManualRestrictCheck;
            this.valGenGenOnlyCheck.UseVisualStyleBackColor = true;
            this.valGenGenOnlyCheck.CheckedChanged += new System.EventHandler(this.onGenOnlyCheckChanged);
            // 
            // maxPINSpin
            // 
            this.maxPINSpin.Dock = System.Windows.Forms.DockStyle.Fill;
            this.maxPINSpin.Location = new System.Drawing.Point(355, 74);
            this.maxPINSpin.Margin = new System.Windows.Forms.Padding(3, 2, 3, 3);
            this.maxPINSpin.Maximum = new decimal(new int[] {
            99999999,
            0,
            0,
            0});
            this.maxPINSpin.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.maxPINSpin.Name = "maxPINSpin";
            this.maxPINSpin.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.maxPINSpin.Size = new System.Drawing.Size(84, 20);
            this.maxPINSpin.TabIndex = 5;
            this.maxPINSpin.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.maxPINSpin.Value = new decimal(new int[] {
            9999999,
            0,
            0,
            0});
            // 
            // numPINModeCombo
            // 
            this.mainLayout.SetColumnSpan(this.numPINModeCombo, 2);
            this.numPINModeCombo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.numPINModeCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.numPINModeCombo.FormattingEnabled = true;
            this.numPINModeCombo.Location = new System.Drawing.Point(265, 26);
            this.numPINModeCombo.Margin = new System.Windows.Forms.Padding(3, 2, 3, 3);
            this.numPINModeCombo.Name = "numPINModeCombo";
            this.numPINModeCombo.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.numPINModeCombo.Size = new System.Drawing.Size(174, 21);
            this.numPINModeCombo.TabIndex = 4;
            this.numPINModeCombo.SelectedValueChanged += new System.EventHandler(this.onNumPINModeComboChanged);
            // 
            // minPINSpin
            // 
            this.minPINSpin.Dock = System.Windows.Forms.DockStyle.Fill;
            this.minPINSpin.Location = new System.Drawing.Point(265, 74);
            this.minPINSpin.Margin = new System.Windows.Forms.Padding(3, 2, 3, 3);
            this.minPINSpin.Maximum = new decimal(new int[] {
            999999998,
            0,
            0,
            0});
            this.minPINSpin.Name = "minPINSpin";
            this.minPINSpin.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.minPINSpin.Size = new System.Drawing.Size(84, 20);
            this.minPINSpin.TabIndex = 2;
            this.minPINSpin.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.minPINSpin.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // leadingZerosLabel
            // 
            this.leadingZerosLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.leadingZerosLabel.Location = new System.Drawing.Point(3, 48);
            this.leadingZerosLabel.Name = "leadingZerosLabel";
            this.leadingZerosLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.leadingZerosLabel.Size = new System.Drawing.Size(256, 24);
            this.leadingZerosLabel.TabIndex = 6;
            this.leadingZerosLabel.Text = global::PropWrapper.Properties.Resources.PINLeadingZerosLabel;
            this.leadingZerosLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // rangeLabel
            // 
            this.rangeLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rangeLabel.Location = new System.Drawing.Point(3, 72);
            this.rangeLabel.Name = "rangeLabel";
            this.rangeLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.rangeLabel.Size = new System.Drawing.Size(256, 24);
            this.rangeLabel.TabIndex = 1;
            this.rangeLabel.Text = global::PropWrapper.Properties.Resources.PINRangeLabel;
            this.rangeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // numPINModeLabel
            // 
            this.numPINModeLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.numPINModeLabel.Location = new System.Drawing.Point(3, 24);
            this.numPINModeLabel.Name = "numPINModeLabel";
            this.numPINModeLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.numPINModeLabel.Size = new System.Drawing.Size(256, 24);
            this.numPINModeLabel.TabIndex = 3;
            this.numPINModeLabel.Text = global::PropWrapper.Properties.Resources.PINModeLabel;
            this.numPINModeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // leadingZerosCombo
            // 
            this.mainLayout.SetColumnSpan(this.leadingZerosCombo, 2);
            this.leadingZerosCombo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.leadingZerosCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.leadingZerosCombo.FormattingEnabled = true;
            this.leadingZerosCombo.Location = new System.Drawing.Point(265, 50);
            this.leadingZerosCombo.Margin = new System.Windows.Forms.Padding(3, 2, 3, 3);
            this.leadingZerosCombo.Name = "leadingZerosCombo";
            this.leadingZerosCombo.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.leadingZerosCombo.Size = new System.Drawing.Size(174, 21);
            this.leadingZerosCombo.TabIndex = 7;
            // 
            // mainLayout
            // 
            this.mainLayout.ColumnCount = 3;
            this.mainLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.mainLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 90F));
            this.mainLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 90F));
            this.mainLayout.Controls.Add(this.maskPinCombo, 1, 0);
            this.mainLayout.Controls.Add(this.numPINModeCombo, 1, 1);
            this.mainLayout.Controls.Add(this.rangeLabel, 0, 3);
            this.mainLayout.Controls.Add(this.numPINModeLabel, 0, 1);
            this.mainLayout.Controls.Add(this.leadingZerosLabel, 0, 2);
            this.mainLayout.Controls.Add(this.leadingZerosCombo, 1, 2);
            this.mainLayout.Controls.Add(this.minPINSpin, 1, 3);
            this.mainLayout.Controls.Add(this.maxPINSpin, 2, 3);
            this.mainLayout.Controls.Add(this.maskPinLabel, 0, 0);
            this.mainLayout.Controls.Add(this.validationTab, 0, 4);
            this.mainLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainLayout.Location = new System.Drawing.Point(0, 0);
            this.mainLayout.Name = "mainLayout";
            this.mainLayout.RowCount = 5;
            this.mainLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.mainLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.mainLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.mainLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.mainLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.mainLayout.Size = new System.Drawing.Size(442, 376);
            this.mainLayout.TabIndex = 8;
            // 
            // valGenForceShowCheck
            // 
            this.valGenForceShowCheck.Dock = System.Windows.Forms.DockStyle.Fill;
            this.valGenForceShowCheck.Location = new System.Drawing.Point(83, 75);
            this.valGenForceShowCheck.Name = "valGenForceShowCheck";
            this.valGenForceShowCheck.Size = new System.Drawing.Size(324, 18);
            this.valGenForceShowCheck.TabIndex = 11;
            this.valGenForceShowCheck.Text = global::PropWrapper.Properties.Resources.PINGenForceShow;
            this.valGenForceShowCheck.UseVisualStyleBackColor = true;
            // 
            // PINCodeSettingsControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.mainLayout);
            this.DoubleBuffered = true;
            this.Name = "PINCodeSettingsControl";
            this.Size = new System.Drawing.Size(442, 376);
            this.validationTab.ResumeLayout(false);
            this.repeatPage.ResumeLayout(false);
            this.valRepeatMainLayout.ResumeLayout(false);
            this.valRepeatGroup.ResumeLayout(false);
            this.valRepeatSettingsLayout.ResumeLayout(false);
            this.mirrorPage.ResumeLayout(false);
            this.valMirrorMainLayout.ResumeLayout(false);
            this.valMirrorGroup.ResumeLayout(false);
            this.valMirrorSettingsLayout.ResumeLayout(false);
            this.incrementPage.ResumeLayout(false);
            this.valIncrementMainLayout.ResumeLayout(false);
            this.valIncrementGroup.ResumeLayout(false);
            this.valIncrementSettingsLayout.ResumeLayout(false);
            this.blackListPage.ResumeLayout(false);
            this.valBlacklistMainLayout.ResumeLayout(false);
            this.valBlacklistGroup.ResumeLayout(false);
            this.valBlacklistSettingsLayout.ResumeLayout(false);
            this.generatorPage.ResumeLayout(false);
            this.valGenMainLayout.ResumeLayout(false);
            this.valGenGroup.ResumeLayout(false);
            this.valGenSettingsLayout.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.maxPINSpin)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.minPINSpin)).EndInit();
            this.mainLayout.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Label maskPinLabel;
        private System.Windows.Forms.ComboBox maskPinCombo;
        private System.Windows.Forms.TabControl validationTab;
        private System.Windows.Forms.ColorizedTabPage repeatPage;
        private System.Windows.Forms.CheckBox valRepeatInsideCheck;
        private System.Windows.Forms.CheckBox valRepeatLeadingZerosCheck;
        private System.Windows.Forms.ComboBox valRepeatLengthCombo;
        private System.Windows.Forms.ComboBox valRepeatCountCombo;
        private System.Windows.Forms.Label valRepeatLengthLabel;
        private System.Windows.Forms.Label valRepeatCountLabel;
        private System.Windows.Forms.ColorizedTabPage mirrorPage;
        private System.Windows.Forms.CheckBox valMirrorInsideCheck;
        private System.Windows.Forms.CheckBox valMirrorLeadingZerosCheck;
        private System.Windows.Forms.ComboBox valMirrorLengthCombo;
        private System.Windows.Forms.Label valMirrorLengthLabel;
        private System.Windows.Forms.ColorizedTabPage incrementPage;
        private System.Windows.Forms.ColorizedTabPage blackListPage;
        private System.Windows.Forms.CheckBox valRepeatUseCheck;
        private System.Windows.Forms.CheckBox valMirrorUseCheck;
        private System.Windows.Forms.CheckBox valIncrementUseCheck;
        private System.Windows.Forms.CheckBox valIncrementInsideCheck;
        private System.Windows.Forms.CheckBox valIncrementLeadingZerosCheck;
        private System.Windows.Forms.ComboBox valIncrementModeCombo;
        private System.Windows.Forms.ComboBox valIncrementLengthCombo;
        private System.Windows.Forms.Label valIncrementModeLabel;
        private System.Windows.Forms.Label valIncrementLengthLabel;
        private System.Windows.Forms.ColorizedButton valBlackListAddButton;
        private System.Windows.Forms.ColorizedButton valBlackListRemoveButton;
        private System.Windows.Forms.CheckBox valBlackListUseCheck;
        private System.Windows.Forms.ColorizedListView valBlackListList;
        private System.Windows.Forms.ColorizedGroupBox valRepeatGroup;
        private System.Windows.Forms.ColorizedGroupBox valMirrorGroup;
        private System.Windows.Forms.ColorizedGroupBox valIncrementGroup;
        private System.Windows.Forms.ColorizedGroupBox valBlacklistGroup;
        private System.Windows.Forms.NumericUpDown maxPINSpin;
        private System.Windows.Forms.ComboBox numPINModeCombo;
        private System.Windows.Forms.NumericUpDown minPINSpin;
        private System.Windows.Forms.Label leadingZerosLabel;
        private System.Windows.Forms.Label rangeLabel;
        private System.Windows.Forms.Label numPINModeLabel;
        private System.Windows.Forms.ComboBox leadingZerosCombo;
        private System.Windows.Forms.TableLayoutPanel mainLayout;
        private System.Windows.Forms.TableLayoutPanel valMirrorMainLayout;
        private System.Windows.Forms.TableLayoutPanel valMirrorSettingsLayout;
        private System.Windows.Forms.TableLayoutPanel valRepeatMainLayout;
        private System.Windows.Forms.TableLayoutPanel valRepeatSettingsLayout;
        private System.Windows.Forms.TableLayoutPanel valIncrementMainLayout;
        private System.Windows.Forms.TableLayoutPanel valIncrementSettingsLayout;
        private System.Windows.Forms.TableLayoutPanel valBlacklistMainLayout;
        private System.Windows.Forms.TableLayoutPanel valBlacklistSettingsLayout;
        private System.Windows.Forms.ColorizedTabPage generatorPage;
        private System.Windows.Forms.TableLayoutPanel valGenMainLayout;
        private System.Windows.Forms.CheckBox valGenUseCheck;
        private System.Windows.Forms.ColorizedGroupBox valGenGroup;
        private System.Windows.Forms.TableLayoutPanel valGenSettingsLayout;
        private System.Windows.Forms.Label valGenGenLabel;
        private System.Windows.Forms.ComboBox valGenGenCombo;
        private System.Windows.Forms.CheckBox valGenGenOnlyCheck;
        private System.Windows.Forms.CheckBox valGenAllowCleanCheck;
        private System.Windows.Forms.CheckBox valGenForceShowCheck;
    }
}
