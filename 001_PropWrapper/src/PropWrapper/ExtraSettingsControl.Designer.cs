using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace PropWrapper
{
	partial class ExtraSettingsControl
	{	
		IContainer components = null;
		
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		
		private ColorizedGroupBox duplGroup;
		private ComboBox duplFIOCombo;
		private Label duplFIOLabel;
		private CheckBox duplEmailCheck;
		private CheckBox duplAutoNumberCheck;
		private CheckBox duplPINCodeCheck;
		private CheckBox duplExternalIdCheck;
		private CheckBox duplAPInALCheck;
		private ColorizedGroupBox dbGroup;
		private Label dbPassLabel;
		private Label dbLoginLabel;
		private TextBox dbLoginEdit;
		private TextBox dbPassEdit;
		private ColorizedGroupBox firGroup;
		private NumericUpDown firPortSpin;
		private Label firPortLabel;
		private ComboBox firServerCombo;
		private Label firServerLabel;
		private ComboBox masterServerCombo;
		private Label masterServerLabel;
		private ColorizedGroupBox fieldsColorsGroup;
		private Controls.FieldColorControl isLockedColorControl;
		private Controls.FieldColorControl beginColorControl;
		private Controls.FieldColorControl expiredColorControl;
		private ColorizedGroupBox feature2Group;
		private ColorizedGroupBox feature1Group;
		
		void InitializeComponent()
		{
			this.duplGroup = new ColorizedGroupBox();
			this.duplFIOCombo = new ComboBox();
			this.duplFIOLabel = new Label();
			this.duplEmailCheck = new CheckBox();
			this.duplAutoNumberCheck = new CheckBox();
			this.duplPINCodeCheck = new CheckBox();
			this.duplExternalIdCheck = new CheckBox();
			this.duplAPInALCheck = new CheckBox();
			this.dbGroup = new ColorizedGroupBox();
			this.dbPassLabel = new Label();
			this.dbLoginLabel = new Label();
			this.dbLoginEdit = new TextBox();
			this.dbPassEdit = new TextBox();
			this.firGroup = new ColorizedGroupBox();
			this.firPortSpin = new NumericUpDown();
			this.firPortLabel = new Label();
			this.firServerCombo = new ComboBox();
			this.firServerLabel = new Label();
			this.masterServerCombo = new ComboBox();
			this.masterServerLabel = new Label();
			this.fieldsColorsGroup = new ColorizedGroupBox();
			this.feature2Group = new ColorizedGroupBox();
			this.feature1Group = new ColorizedGroupBox();
			this.isLockedColorControl = new Controls.FieldColorControl();
			this.beginColorControl = new Controls.FieldColorControl();
			this.expiredColorControl = new Controls.FieldColorControl();
			this.duplGroup.SuspendLayout();
			this.dbGroup.SuspendLayout();
			this.firGroup.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.firPortSpin)).BeginInit();
			this.fieldsColorsGroup.SuspendLayout();
			this.SuspendLayout();
			// 
			// duplGroup
			// 
			this.duplGroup.Controls.Add(this.duplAPInALCheck);
			this.duplGroup.Controls.Add(this.duplFIOCombo);
			this.duplGroup.Controls.Add(this.duplFIOLabel);
			this.duplGroup.Controls.Add(this.duplEmailCheck);
			this.duplGroup.Controls.Add(this.duplAutoNumberCheck);
			this.duplGroup.Controls.Add(this.duplPINCodeCheck);
			this.duplGroup.Controls.Add(this.duplExternalIdCheck);
			this.duplGroup.Location = new System.Drawing.Point(3, 3);
			this.duplGroup.Name = "duplGroup";
			this.duplGroup.Size = new System.Drawing.Size(234, 161);
			this.duplGroup.TabIndex = 0;
			this.duplGroup.TabStop = false;
			this.duplGroup.Text = Properties.Resources.ExtraUIDuplCaption;
			// 
			// duplFIOCombo
			// 
			this.duplFIOCombo.DropDownStyle = ComboBoxStyle.DropDownList;
			this.duplFIOCombo.FormattingEnabled = true;
			this.duplFIOCombo.Location = new Point(72, 22);
			this.duplFIOCombo.Name = "duplFIOCombo";
			this.duplFIOCombo.Size = new Size(153, 21);
			this.duplFIOCombo.TabIndex = 5;
			// 
			// duplFIOLabel
			// 
			this.duplFIOLabel.Location = new Point(6, 22);
			this.duplFIOLabel.Name = "duplFIOLabel";
			this.duplFIOLabel.Size = new Size(68, 21);
			this.duplFIOLabel.TabIndex = 4;
			this.duplFIOLabel.Text = Properties.Resources.ExtraUIFIOField;
			this.duplFIOLabel.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// duplEmailCheck
			// 
			this.duplEmailCheck.CheckAlign = ContentAlignment.MiddleRight;
			this.duplEmailCheck.Location = new Point(6, 118);
			this.duplEmailCheck.Name = "duplEmailCheck";
			this.duplEmailCheck.Size = new Size(219, 17);
			this.duplEmailCheck.TabIndex = 3;
			this.duplEmailCheck.Text = Properties.Resources.ExtraUIEmailField;
			this.duplEmailCheck.UseVisualStyleBackColor = true;
			// 
			// duplAutoNumberCheck
			// 
			this.duplAutoNumberCheck.CheckAlign = ContentAlignment.MiddleRight;
			this.duplAutoNumberCheck.Location = new Point(6, 95);
			this.duplAutoNumberCheck.Name = "duplAutoNumberCheck";
			this.duplAutoNumberCheck.Size = new Size(219, 17);
			this.duplAutoNumberCheck.TabIndex = 2;
			this.duplAutoNumberCheck.Text = Properties.Resources.ExtraUIAutoField;
			this.duplAutoNumberCheck.UseVisualStyleBackColor = true;
			// 
			// duplPINCodeCheck
			// 
			this.duplPINCodeCheck.CheckAlign = ContentAlignment.MiddleRight;
			this.duplPINCodeCheck.Location = new Point(6, 72);
			this.duplPINCodeCheck.Name = "duplPINCodeCheck";
			this.duplPINCodeCheck.Size = new Size(219, 17);
			this.duplPINCodeCheck.TabIndex = 1;
			this.duplPINCodeCheck.Text = Properties.Resources.ExtraUIPinField;
			this.duplPINCodeCheck.UseVisualStyleBackColor = true;
			// 
			// duplExternalIdCheck
			// 
			this.duplExternalIdCheck.CheckAlign = ContentAlignment.MiddleRight;
			this.duplExternalIdCheck.Location = new Point(6, 49);
			this.duplExternalIdCheck.Name = "duplExternalIdCheck";
			this.duplExternalIdCheck.Size = new Size(219, 17);
			this.duplExternalIdCheck.TabIndex = 0;
			this.duplExternalIdCheck.Text = Properties.Resources.ExtraUIExternalIDField;
			this.duplExternalIdCheck.UseVisualStyleBackColor = true;
			// 
			// duplAPInALCheck
			// 
			this.duplAPInALCheck.CheckAlign = ContentAlignment.MiddleRight;
			this.duplAPInALCheck.Location = new Point(6, 141);
			this.duplAPInALCheck.Name = "duplAPInALCheck";
			this.duplAPInALCheck.Size = new Size(219, 17);
			this.duplAPInALCheck.TabIndex = 6;
			this.duplAPInALCheck.Text = Properties.Resources.ExtraUIAPInALDuplCaption;
			this.duplAPInALCheck.UseVisualStyleBackColor = true;
			// 
			// dbGroup
			// 
			this.dbGroup.Controls.Add(this.dbPassLabel);
			this.dbGroup.Controls.Add(this.dbLoginLabel);
			this.dbGroup.Controls.Add(this.dbLoginEdit);
			this.dbGroup.Controls.Add(this.dbPassEdit);
			this.dbGroup.Location = new System.Drawing.Point(3, 153);
			this.dbGroup.Location = new System.Drawing.Point(243, 82);
			this.dbGroup.Name = "dbGroup";
			this.dbGroup.Size = new System.Drawing.Size(328, 82);
			this.dbGroup.TabIndex = 1;
			this.dbGroup.TabStop = false;
			this.dbGroup.Text = Properties.Resources.ExtraUIDBCaption;
			// 
			// dbPassLabel
			// 
			this.dbPassLabel.Location = new Point(6, 47);
			this.dbPassLabel.Name = "dbPassLabel";
			this.dbPassLabel.Size = new Size(60, 20);
			this.dbPassLabel.TabIndex = 1;
			this.dbPassLabel.Text = Properties.Resources.ExtraUIDBPassLabel;
			this.dbPassLabel.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// dbLoginLabel
			// 
			this.dbLoginLabel.Location = new Point(6, 21);
			this.dbLoginLabel.Name = "dbLoginLabel";
			this.dbLoginLabel.Size = new Size(60, 20);
			this.dbLoginLabel.TabIndex = 0;
			this.dbLoginLabel.Text = Properties.Resources.ExtraUIDBLoginLabel;
			this.dbLoginLabel.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// dbLoginEdit
			// 
			this.dbLoginEdit.Location = new Point(72, 21);
			this.dbLoginEdit.Name = "dbLoginEdit";
			this.dbLoginEdit.PasswordChar = '*';
			this.dbLoginEdit.Size = new Size(153, 20);
			this.dbLoginEdit.TabIndex = 2;
			// 
			// dbPassEdit
			// 
			this.dbPassEdit.Location = new Point(72, 47);
			this.dbPassEdit.Name = "dbPassEdit";
			this.dbPassEdit.PasswordChar = '*';
			this.dbPassEdit.Size = new Size(153, 20);
			this.dbPassEdit.TabIndex = 3;
			// 
			// firGroup
			// 
			this.firGroup.Controls.Add(this.firPortSpin);
			this.firGroup.Controls.Add(this.firPortLabel);
			this.firGroup.Controls.Add(this.firServerCombo);
			this.firGroup.Controls.Add(this.firServerLabel);
			this.firGroup.Location = new System.Drawing.Point(243, 3);
			this.firGroup.Name = "firGroup";
			this.firGroup.Size = new System.Drawing.Size(328, 73);
			this.firGroup.TabIndex = 2;
			this.firGroup.TabStop = false;
			this.firGroup.Text = Properties.Resources.ExtraUIFirCaption;
			// 
			// firPortSpin
			// 
			this.firPortSpin.Location = new Point(65, 46);
			this.firPortSpin.Maximum = new decimal(new int[] {
									65535,
									0,
									0,
									0});
			this.firPortSpin.Minimum = new decimal(new int[] {
									1,
									0,
									0,
									0});
			this.firPortSpin.Name = "firPortSpin";
			this.firPortSpin.Size = new Size(62, 20);
			this.firPortSpin.TabIndex = 7;
			this.firPortSpin.TextAlign = HorizontalAlignment.Center;
			this.firPortSpin.Value = new decimal(new int[] {
									65535,
									0,
									0,
									0});
			// 
			// firPortLabel
			// 
			this.firPortLabel.Location = new Point(6, 46);
			this.firPortLabel.Name = "firPortLabel";
			this.firPortLabel.Size = new Size(53, 20);
			this.firPortLabel.TabIndex = 3;
			this.firPortLabel.Text = Properties.Resources.ExtraUIFirServerPortLabel;
			this.firPortLabel.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// firServerCombo
			// 
			this.firServerCombo.DropDownStyle = ComboBoxStyle.DropDownList;
			this.firServerCombo.FormattingEnabled = true;
			this.firServerCombo.Location = new Point(65, 19);
			this.firServerCombo.Name = "firServerCombo";
			this.firServerCombo.Size = new Size(257, 21);
			this.firServerCombo.TabIndex = 6;
			// 
			// firServerLabel
			// 
			this.firServerLabel.Location = new Point(6, 19);
			this.firServerLabel.Name = "firServerLabel";
			this.firServerLabel.Size = new Size(60, 20);
			this.firServerLabel.TabIndex = 2;
			this.firServerLabel.Text = Properties.Resources.ExtraUIFirServerLabel;
			this.firServerLabel.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// masterServerCombo
			// 
			this.masterServerCombo.DropDownStyle = ComboBoxStyle.DropDownList;
			this.masterServerCombo.FormattingEnabled = true;
			this.masterServerCombo.Location = new Point(346, 171);
			this.masterServerCombo.Name = "masterServerCombo";
			this.masterServerCombo.Size = new Size(225, 21);
			this.masterServerCombo.TabIndex = 8;
			// 
			// masterServerLabel
			// 
			this.masterServerLabel.Location = new Point(243, 170);
			this.masterServerLabel.Name = "masterServerLabel";
			this.masterServerLabel.Size = new Size(97, 20);
			this.masterServerLabel.TabIndex = 7;
			this.masterServerLabel.Text = Properties.Resources.ExtraUIMainServerLabel;
			this.masterServerLabel.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// fieldsColorsGroup
			// 
			this.fieldsColorsGroup.Controls.Add(this.isLockedColorControl);
			this.fieldsColorsGroup.Controls.Add(this.expiredColorControl);
			this.fieldsColorsGroup.Controls.Add(this.beginColorControl);
			this.fieldsColorsGroup.Location = new System.Drawing.Point(3, 170);
			this.fieldsColorsGroup.Name = "fieldsColorsGroup";
			this.fieldsColorsGroup.Size = new System.Drawing.Size(234, 102);
			this.fieldsColorsGroup.TabIndex = 9;
			this.fieldsColorsGroup.TabStop = false;
			this.fieldsColorsGroup.Text = Properties.Resources.ExtraUIColorSettingsCaption;
			// 
			// feature2Group
			// 
			this.feature2Group.Location = new System.Drawing.Point(3, 278);
			this.feature2Group.Name = "feature2Group";
			this.feature2Group.Size = new System.Drawing.Size(234, 127);
			this.feature2Group.TabIndex = 10;
			this.feature2Group.TabStop = false;
			this.feature2Group.Text = "Feature settings 2";
			this.feature2Group.Visible = false;
			// 
			// feature1Group
			// 
			this.feature1Group.Location = new System.Drawing.Point(243, 198);
			this.feature1Group.Name = "feature1Group";
			this.feature1Group.Size = new System.Drawing.Size(328, 207);
			this.feature1Group.TabIndex = 11;
			this.feature1Group.TabStop = false;
			this.feature1Group.Text = "Feature settings 1";
			this.feature1Group.Visible = false;
			// 
			// isLockedColorControl
			// 
			this.isLockedColorControl.Dock = DockStyle.Top;
			this.isLockedColorControl.Location = new System.Drawing.Point(3, 70);
			this.isLockedColorControl.Name = "isLockedColorControl";
			this.isLockedColorControl.Size = new System.Drawing.Size(228, 27);
			this.isLockedColorControl.TabIndex = 0;
			// 
			// expiredColorControl
			// 
			this.expiredColorControl.Dock = DockStyle.Top;
			this.expiredColorControl.Location = new System.Drawing.Point(3, 43);
			this.expiredColorControl.Name = "expiredColorControl";
			this.expiredColorControl.Size = new System.Drawing.Size(228, 27);
			this.expiredColorControl.TabIndex = 2;
			// 
			// beginColorControl
			// 
			this.beginColorControl.Dock = DockStyle.Top;
			this.beginColorControl.Location = new System.Drawing.Point(3, 16);
			this.beginColorControl.Name = "beginColorControl";
			this.beginColorControl.Size = new System.Drawing.Size(228, 27);
			this.beginColorControl.TabIndex = 1;
			// 
			// ExtraSettingsControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BorderStyle = BorderStyle.FixedSingle;
			this.Controls.Add(this.feature1Group);
			this.Controls.Add(this.feature2Group);
			this.Controls.Add(this.fieldsColorsGroup);
			this.Controls.Add(this.masterServerCombo);
			this.Controls.Add(this.masterServerLabel);
			this.Controls.Add(this.firGroup);
			this.Controls.Add(this.duplGroup);
			this.Controls.Add(this.dbGroup);
			this.DoubleBuffered = true;
			this.Name = "ExtraSettingsControl";
			this.Size = new System.Drawing.Size(574, 408);
			this.duplGroup.ResumeLayout(false);
			this.dbGroup.ResumeLayout(false);
			this.dbGroup.PerformLayout();
			this.firGroup.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.firPortSpin)).EndInit();
			this.fieldsColorsGroup.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
