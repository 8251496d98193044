namespace ExtentionLib {
	partial class ExtDialogForm {
		/// <summary>
		/// Обязательная переменная конструктора.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Освободить все используемые ресурсы.
		/// </summary>
		/// <param name="disposing">истинно, если управляемый ресурс должен быть удален; иначе ложно.</param>
		protected override void Dispose(bool disposing) {
			if(disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Код, автоматически созданный конструктором форм Windows

		/// <summary>
		/// Требуемый метод для поддержки конструктора — не изменяйте 
		/// содержимое этого метода с помощью редактора кода.
		/// </summary>
		private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExtDialogForm));
			this.settingsGroup = new System.Windows.Forms.ColorizedGroupBox();
			this.visEscortGroupOrListCombo = new System.Windows.Forms.ComboBox();
			this.visEscortTypeCombo = new System.Windows.Forms.ComboBox();
			this.visEscortGroupOrListLabel = new System.Windows.Forms.Label();
			this.visEscortTypeLabel = new System.Windows.Forms.Label();
			this.allowOnePassCheck = new System.Windows.Forms.CheckBox();
			this.useLongTimesCheck = new System.Windows.Forms.CheckBox();
			this.hostCheckBeforeGrantCheck = new System.Windows.Forms.CheckBox();
			this.hostCheckBeforeDeniedCheck = new System.Windows.Forms.CheckBox();
			this.cancelButton = new System.Windows.Forms.ColorizedButton();
			this.applyButton = new System.Windows.Forms.ColorizedButton();
			this.mainTree = new System.Windows.Forms.ColorizedTreeView();
			this.customizeCheck = new System.Windows.Forms.CheckBox();
			this.panelWithOptions = new System.Windows.Forms.Panel();
			this.settingsGroup.SuspendLayout();
			this.panelWithOptions.SuspendLayout();
			this.SuspendLayout();
			// 
			// settingsGroup
			// 
			this.settingsGroup.Controls.Add(this.visEscortGroupOrListCombo);
			this.settingsGroup.Controls.Add(this.visEscortTypeCombo);
			this.settingsGroup.Controls.Add(this.visEscortGroupOrListLabel);
			this.settingsGroup.Controls.Add(this.visEscortTypeLabel);
			this.settingsGroup.Controls.Add(this.allowOnePassCheck);
			this.settingsGroup.Controls.Add(this.useLongTimesCheck);
			this.settingsGroup.Controls.Add(this.hostCheckBeforeGrantCheck);
			this.settingsGroup.Controls.Add(this.hostCheckBeforeDeniedCheck);
			this.settingsGroup.Enabled = false;
			this.settingsGroup.Location = new System.Drawing.Point(3, 3);
			this.settingsGroup.Name = "settingsGroup";
			this.settingsGroup.Size = new System.Drawing.Size(222, 183);
			this.settingsGroup.TabIndex = 1;
			this.settingsGroup.TabStop = false;
			this.settingsGroup.Text = Properties.Resources.Options;
			this.settingsGroup.Visible = false;
			// 
			// visEscortGroupOrListCombo
			// 
			this.visEscortGroupOrListCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.visEscortGroupOrListCombo.FormattingEnabled = true;
			this.visEscortGroupOrListCombo.Items.AddRange(new object[] {
			"0",
			"1",
			"2",
			"3",
			"4",
			"5",
			"6",
			"7",
			"8",
			"9",
			"10"});
			this.visEscortGroupOrListCombo.Location = new System.Drawing.Point(11, 152);
			this.visEscortGroupOrListCombo.Name = "visEscortGroupOrListCombo";
			this.visEscortGroupOrListCombo.Size = new System.Drawing.Size(201, 21);
			this.visEscortGroupOrListCombo.TabIndex = 7;
			this.visEscortGroupOrListCombo.SelectedIndexChanged += new System.EventHandler(this.onSomeOptionChanged);
			// 
			// visEscortTypeCombo
			// 
			this.visEscortTypeCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.visEscortTypeCombo.FormattingEnabled = true;
			this.visEscortTypeCombo.Items.AddRange(new object[] {
			Properties.Resources.VisType0,
			Properties.Resources.VisType1,
			Properties.Resources.VisType2,
			Properties.Resources.VisType3});
			this.visEscortTypeCombo.Location = new System.Drawing.Point(11, 112);
			this.visEscortTypeCombo.Name = "visEscortTypeCombo";
			this.visEscortTypeCombo.Size = new System.Drawing.Size(201, 21);
			this.visEscortTypeCombo.TabIndex = 6;
			this.visEscortTypeCombo.SelectedIndexChanged += new System.EventHandler(this.onVisTypeOptionChanged);
			// 
			// visEscortGroupOrListLabel
			// 
			this.visEscortGroupOrListLabel.AutoSize = true;
			this.visEscortGroupOrListLabel.Location = new System.Drawing.Point(8, 136);
			this.visEscortGroupOrListLabel.Name = "visEscortGroupOrListLabel";
			this.visEscortGroupOrListLabel.Size = new System.Drawing.Size(172, 13);
			this.visEscortGroupOrListLabel.TabIndex = 7;
			this.visEscortGroupOrListLabel.Text = global::ExtentionLib.Properties.Resources.VisEscortGroup;
			// 
			// visEscortTypeLabel
			// 
			this.visEscortTypeLabel.AutoSize = true;
			this.visEscortTypeLabel.Location = new System.Drawing.Point(8, 96);
			this.visEscortTypeLabel.Name = "visEscortTypeLabel";
			this.visEscortTypeLabel.Size = new System.Drawing.Size(73, 13);
			this.visEscortTypeLabel.TabIndex = 6;
			this.visEscortTypeLabel.Text = Properties.Resources.VisEscortType;
			// 
			// allowOnePassCheck
			// 
			this.allowOnePassCheck.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.allowOnePassCheck.Location = new System.Drawing.Point(6, 75);
			this.allowOnePassCheck.Name = "allowOnePassCheck";
			this.allowOnePassCheck.Size = new System.Drawing.Size(207, 17);
			this.allowOnePassCheck.TabIndex = 5;
			this.allowOnePassCheck.Text = Properties.Resources.AllowOnePass;
			this.allowOnePassCheck.UseVisualStyleBackColor = true;
			this.allowOnePassCheck.CheckedChanged += new System.EventHandler(this.onSomeOptionChanged);
			// 
			// useLongTimesCheck
			// 
			this.useLongTimesCheck.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.useLongTimesCheck.Location = new System.Drawing.Point(6, 57);
			this.useLongTimesCheck.Name = "useLongTimesCheck";
			this.useLongTimesCheck.Size = new System.Drawing.Size(207, 17);
			this.useLongTimesCheck.TabIndex = 4;
			this.useLongTimesCheck.Text = Properties.Resources.UseLongTimes;
			this.useLongTimesCheck.UseVisualStyleBackColor = true;
			this.useLongTimesCheck.CheckedChanged += new System.EventHandler(this.onSomeOptionChanged);
			// 
			// hostCheckBeforeGrantCheck
			// 
			this.hostCheckBeforeGrantCheck.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.hostCheckBeforeGrantCheck.Location = new System.Drawing.Point(6, 38);
			this.hostCheckBeforeGrantCheck.Name = "hostCheckBeforeGrantCheck";
			this.hostCheckBeforeGrantCheck.Size = new System.Drawing.Size(207, 17);
			this.hostCheckBeforeGrantCheck.TabIndex = 3;
			this.hostCheckBeforeGrantCheck.Text = Properties.Resources.HostCheckBeforeGrant;
			this.hostCheckBeforeGrantCheck.UseVisualStyleBackColor = true;
			this.hostCheckBeforeGrantCheck.CheckedChanged += new System.EventHandler(this.onSomeOptionChanged);
			// 
			// hostCheckBeforeDeniedCheck
			// 
			this.hostCheckBeforeDeniedCheck.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.hostCheckBeforeDeniedCheck.Location = new System.Drawing.Point(6, 20);
			this.hostCheckBeforeDeniedCheck.Name = "hostCheckBeforeDeniedCheck";
			this.hostCheckBeforeDeniedCheck.Size = new System.Drawing.Size(207, 17);
			this.hostCheckBeforeDeniedCheck.TabIndex = 2;
			this.hostCheckBeforeDeniedCheck.Text = Properties.Resources.HostCheckBeforeDenied;
			this.hostCheckBeforeDeniedCheck.UseVisualStyleBackColor = true;
			this.hostCheckBeforeDeniedCheck.CheckedChanged += new System.EventHandler(this.onSomeOptionChanged);
			// 
			// cancelButton
			// 
			this.cancelButton.Location = new System.Drawing.Point(165, 191);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new System.Drawing.Size(60, 23);
			this.cancelButton.TabIndex = 10;
			this.cancelButton.Text = Properties.Resources.CaptionCancel;
			this.cancelButton.UseVisualStyleBackColor = true;
			this.cancelButton.Click += new System.EventHandler(this.onCancelButtonClick);
			// 
			// applyButton
			// 
			this.applyButton.Enabled = false;
			this.applyButton.Location = new System.Drawing.Point(99, 191);
			this.applyButton.Name = "applyButton";
			this.applyButton.Size = new System.Drawing.Size(60, 23);
			this.applyButton.TabIndex = 9;
			this.applyButton.Text = Properties.Resources.CaptionApply;
			this.applyButton.UseVisualStyleBackColor = true;
			this.applyButton.Click += new System.EventHandler(this.onApplyButtonClick);
			// 
			// mainTree
			// 
			this.mainTree.Dock = System.Windows.Forms.DockStyle.Fill;
			this.mainTree.FullRowSelect = true;
			this.mainTree.HideSelection = false;
			this.mainTree.Location = new System.Drawing.Point(0, 0);
			this.mainTree.Name = "mainTree";
			this.mainTree.Size = new System.Drawing.Size(256, 217);
			this.mainTree.TabIndex = 4;
			this.mainTree.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.onMainTreeAfterSelect);
			// 
			// customizeCheck
			// 
			this.customizeCheck.Location = new System.Drawing.Point(3, 191);
			this.customizeCheck.Name = "customizeCheck";
			this.customizeCheck.Size = new System.Drawing.Size(90, 24);
			this.customizeCheck.TabIndex = 8;
			this.customizeCheck.Text = Properties.Resources.CaptionCustomize;
			this.customizeCheck.UseVisualStyleBackColor = true;
			this.customizeCheck.Visible = false;
			this.customizeCheck.CheckedChanged += new System.EventHandler(this.onCustomizeCheckChanged);
			// 
			// panelWithOptions
			// 
			this.panelWithOptions.Controls.Add(this.settingsGroup);
			this.panelWithOptions.Controls.Add(this.applyButton);
			this.panelWithOptions.Controls.Add(this.customizeCheck);
			this.panelWithOptions.Controls.Add(this.cancelButton);
			this.panelWithOptions.Dock = System.Windows.Forms.DockStyle.Right;
			this.panelWithOptions.Location = new System.Drawing.Point(256, 0);
			this.panelWithOptions.MaximumSize = new System.Drawing.Size(228, 0);
			this.panelWithOptions.MinimumSize = new System.Drawing.Size(228, 0);
			this.panelWithOptions.Name = "panelWithOptions";
			this.panelWithOptions.Size = new System.Drawing.Size(228, 217);
			this.panelWithOptions.TabIndex = 1;
			// 
			// ExtDialogForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(484, 217);
			this.Controls.Add(this.mainTree);
			this.Controls.Add(this.panelWithOptions);
			this.DoubleBuffered = true;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(500, 255);
			this.Name = "ExtDialogForm";
			this.Text = Properties.Resources.FormCaption;
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.onExtDialogFormClosed);
			this.Load += new System.EventHandler(this.onExtDialogFormLoad);
			this.settingsGroup.ResumeLayout(false);
			this.settingsGroup.PerformLayout();
			this.panelWithOptions.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion
		private System.Windows.Forms.ColorizedGroupBox settingsGroup;
		private System.Windows.Forms.CheckBox hostCheckBeforeDeniedCheck;
		private System.Windows.Forms.CheckBox allowOnePassCheck;
		private System.Windows.Forms.CheckBox useLongTimesCheck;
		private System.Windows.Forms.CheckBox hostCheckBeforeGrantCheck;
		private System.Windows.Forms.Label visEscortGroupOrListLabel;
		private System.Windows.Forms.Label visEscortTypeLabel;
		private System.Windows.Forms.ColorizedButton cancelButton;
		private System.Windows.Forms.ColorizedButton applyButton;
		private System.Windows.Forms.ColorizedTreeView mainTree;
		private System.Windows.Forms.CheckBox customizeCheck;
		private System.Windows.Forms.ComboBox visEscortGroupOrListCombo;
		private System.Windows.Forms.ComboBox visEscortTypeCombo;
		private System.Windows.Forms.Panel panelWithOptions;
	}
}
