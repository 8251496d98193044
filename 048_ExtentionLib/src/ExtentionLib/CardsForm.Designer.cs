using System.Windows.Forms;

namespace ExtentionLib
{
    partial class CardsForm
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

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CardsForm));
            this.okButton = new System.Windows.Forms.ColorizedButton();
            this.cancelButton = new System.Windows.Forms.ColorizedButton();
            this.interpretationCombo = new System.Windows.Forms.ComboBox();
            this.interpretationLabel = new System.Windows.Forms.Label();
            this.beginReadOnOpenCheck = new System.Windows.Forms.CheckBox();
            this.closeOnSuccessCheck = new System.Windows.Forms.CheckBox();
            this.mainLayout = new System.Windows.Forms.TableLayoutPanel();
            this.fullCodeLabel = new System.Windows.Forms.Label();
            this.processPicture = new System.Windows.Forms.PictureBox();
            this.resultLabel = new System.Windows.Forms.Label();
            this.fullCodeDataLabel = new System.Windows.Forms.Label();
            this.resultDataLabel = new System.Windows.Forms.Label();
            this.readCardButton = new System.Windows.Forms.ColorizedButton();
            this.infoLabel = new System.Windows.Forms.Label();
            this.readerCombo = new System.Windows.Forms.ComboBox();
            this.readerLabel = new System.Windows.Forms.Label();
            this.mainLayout.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.processPicture)).BeginInit();
            this.SuspendLayout();
            // 
            // okButton
            // 
            this.okButton.Dock = System.Windows.Forms.DockStyle.Fill;
            this.okButton.Enabled = false;
            this.okButton.Location = new System.Drawing.Point(1, 347);
            this.okButton.Margin = new System.Windows.Forms.Padding(1);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(98, 24);
            this.okButton.TabIndex = 4;
            this.okButton.Text = global::ExtentionLib.Properties.Resources.GUI_OK;
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += this.onOkButton;
            // 
            // cancelButton
            // 
            this.cancelButton.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cancelButton.Location = new System.Drawing.Point(129, 347);
            this.cancelButton.Margin = new System.Windows.Forms.Padding(1);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(98, 24);
            this.cancelButton.TabIndex = 3;
            this.cancelButton.Text = global::ExtentionLib.Properties.Resources.GUI_CANCEL;
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += this.onCancelButton;
            // 
            // interpretationCombo
            // 
            this.interpretationCombo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.interpretationCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.interpretationCombo.FormattingEnabled = true;
            this.interpretationCombo.Location = new System.Drawing.Point(129, 23);
            this.interpretationCombo.Margin = new System.Windows.Forms.Padding(1);
            this.interpretationCombo.Name = "interpretationCombo";
            this.interpretationCombo.Size = new System.Drawing.Size(98, 21);
            this.interpretationCombo.TabIndex = 5;
            // 
            // interpretationLabel
            // 
            this.mainLayout.SetColumnSpan(this.interpretationLabel, 2);
            this.interpretationLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.interpretationLabel.Location = new System.Drawing.Point(3, 22);
            this.interpretationLabel.Name = "interpretationLabel";
            this.interpretationLabel.Size = new System.Drawing.Size(122, 22);
            this.interpretationLabel.TabIndex = 6;
            this.interpretationLabel.Text = global::ExtentionLib.Properties.Resources.SC_GUI_INTERPRETATION;
            this.interpretationLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // beginReadOnOpenCheck
            // 
            this.beginReadOnOpenCheck.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.mainLayout.SetColumnSpan(this.beginReadOnOpenCheck, 3);
            this.beginReadOnOpenCheck.Dock = System.Windows.Forms.DockStyle.Fill;
            this.beginReadOnOpenCheck.Location = new System.Drawing.Point(3, 47);
            this.beginReadOnOpenCheck.Name = "beginReadOnOpenCheck";
            this.beginReadOnOpenCheck.Size = new System.Drawing.Size(222, 16);
            this.beginReadOnOpenCheck.TabIndex = 7;
            this.beginReadOnOpenCheck.Text = global::ExtentionLib.Properties.Resources.SC_GUI_BEGIN_READ;
            this.beginReadOnOpenCheck.UseVisualStyleBackColor = true;
            // 
            // closeOnSuccessCheck
            // 
            this.closeOnSuccessCheck.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.mainLayout.SetColumnSpan(this.closeOnSuccessCheck, 3);
            this.closeOnSuccessCheck.Dock = System.Windows.Forms.DockStyle.Fill;
            this.closeOnSuccessCheck.Location = new System.Drawing.Point(3, 69);
            this.closeOnSuccessCheck.Name = "closeOnSuccessCheck";
            this.closeOnSuccessCheck.Size = new System.Drawing.Size(222, 16);
            this.closeOnSuccessCheck.TabIndex = 8;
            this.closeOnSuccessCheck.Text = global::ExtentionLib.Properties.Resources.SC_GUI_CLOSE_ON_SUCCESS;
            this.closeOnSuccessCheck.UseVisualStyleBackColor = true;
            // 
            // mainLayout
            // 
            this.mainLayout.ColumnCount = 3;
            this.mainLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this.mainLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.mainLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this.mainLayout.Controls.Add(this.fullCodeLabel, 0, 5);
            this.mainLayout.Controls.Add(this.beginReadOnOpenCheck, 0, 2);
            this.mainLayout.Controls.Add(this.interpretationCombo, 2, 1);
            this.mainLayout.Controls.Add(this.interpretationLabel, 0, 1);
            this.mainLayout.Controls.Add(this.closeOnSuccessCheck, 0, 3);
            this.mainLayout.Controls.Add(this.okButton, 0, 9);
            this.mainLayout.Controls.Add(this.cancelButton, 2, 9);
            this.mainLayout.Controls.Add(this.processPicture, 0, 4);
            this.mainLayout.Controls.Add(this.resultLabel, 0, 6);
            this.mainLayout.Controls.Add(this.fullCodeDataLabel, 1, 5);
            this.mainLayout.Controls.Add(this.resultDataLabel, 1, 6);
            this.mainLayout.Controls.Add(this.readCardButton, 2, 8);
            this.mainLayout.Controls.Add(this.infoLabel, 0, 7);
            this.mainLayout.Controls.Add(this.readerCombo, 1, 0);
            this.mainLayout.Controls.Add(this.readerLabel, 0, 0);
            this.mainLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainLayout.Location = new System.Drawing.Point(0, 0);
            this.mainLayout.Name = "mainLayout";
            this.mainLayout.RowCount = 10;
            this.mainLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
            this.mainLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
            this.mainLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
            this.mainLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
            this.mainLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.mainLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
            this.mainLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
            this.mainLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
            this.mainLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.mainLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.mainLayout.Size = new System.Drawing.Size(228, 372);
            this.mainLayout.TabIndex = 9;
            // 
            // fullCodeLabel
            // 
            this.fullCodeLabel.AutoSize = true;
            this.fullCodeLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.fullCodeLabel.Location = new System.Drawing.Point(3, 254);
            this.fullCodeLabel.Name = "fullCodeLabel";
            this.fullCodeLabel.Size = new System.Drawing.Size(94, 22);
            this.fullCodeLabel.TabIndex = 10;
            this.fullCodeLabel.Text = global::ExtentionLib.Properties.Resources.SC_GUI_FULL_CODE_LABEL;
            this.fullCodeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.fullCodeLabel.Visible = false;
            // 
            // processPicture
            // 
            this.processPicture.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.processPicture.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.mainLayout.SetColumnSpan(this.processPicture, 3);
            this.processPicture.Dock = System.Windows.Forms.DockStyle.Fill;
            this.processPicture.Image = global::ExtentionLib.Properties.Resources.FOH02_gif;
            this.processPicture.Location = new System.Drawing.Point(1, 89);
            this.processPicture.Margin = new System.Windows.Forms.Padding(1);
            this.processPicture.Name = "processPicture";
            this.processPicture.Size = new System.Drawing.Size(226, 164);
            this.processPicture.TabIndex = 9;
            this.processPicture.TabStop = false;
            this.processPicture.Visible = false;
            // 
            // resultLabel
            // 
            this.resultLabel.AutoSize = true;
            this.resultLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.resultLabel.Location = new System.Drawing.Point(3, 276);
            this.resultLabel.Name = "resultLabel";
            this.resultLabel.Size = new System.Drawing.Size(94, 22);
            this.resultLabel.TabIndex = 11;
            this.resultLabel.Text = global::ExtentionLib.Properties.Resources.SC_GUI_RESULT_LABEL;
            this.resultLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.resultLabel.Visible = false;
            // 
            // fullCodeDataLabel
            // 
            this.fullCodeDataLabel.AutoSize = true;
            this.fullCodeDataLabel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.mainLayout.SetColumnSpan(this.fullCodeDataLabel, 2);
            this.fullCodeDataLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.fullCodeDataLabel.Location = new System.Drawing.Point(101, 254);
            this.fullCodeDataLabel.Margin = new System.Windows.Forms.Padding(1, 0, 1, 1);
            this.fullCodeDataLabel.Name = "fullCodeDataLabel";
            this.fullCodeDataLabel.Size = new System.Drawing.Size(126, 21);
            this.fullCodeDataLabel.TabIndex = 12;
            this.fullCodeDataLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.fullCodeDataLabel.Visible = false;
            // 
            // resultDataLabel
            // 
            this.resultDataLabel.AutoSize = true;
            this.resultDataLabel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.mainLayout.SetColumnSpan(this.resultDataLabel, 2);
            this.resultDataLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.resultDataLabel.Location = new System.Drawing.Point(101, 277);
            this.resultDataLabel.Margin = new System.Windows.Forms.Padding(1);
            this.resultDataLabel.Name = "resultDataLabel";
            this.resultDataLabel.Size = new System.Drawing.Size(126, 20);
            this.resultDataLabel.TabIndex = 13;
            this.resultDataLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.resultDataLabel.Visible = false;
            // 
            // readCardButton
            // 
            this.readCardButton.Dock = System.Windows.Forms.DockStyle.Fill;
            this.readCardButton.Location = new System.Drawing.Point(129, 321);
            this.readCardButton.Margin = new System.Windows.Forms.Padding(1);
            this.readCardButton.Name = "readCardButton";
            this.readCardButton.Size = new System.Drawing.Size(98, 24);
            this.readCardButton.TabIndex = 14;
            this.readCardButton.Text = global::ExtentionLib.Properties.Resources.SC_GUI_READ_LABEL;
            this.readCardButton.UseVisualStyleBackColor = true;
            this.readCardButton.Click += this.onReadCardButton;
            // 
            // infoLabel
            // 
            this.mainLayout.SetColumnSpan(this.infoLabel, 3);
            this.infoLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.infoLabel.Location = new System.Drawing.Point(1, 298);
            this.infoLabel.Margin = new System.Windows.Forms.Padding(1, 0, 1, 0);
            this.infoLabel.Name = "infoLabel";
            this.infoLabel.Size = new System.Drawing.Size(226, 22);
            this.infoLabel.TabIndex = 15;
            this.infoLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // readerCombo
            // 
            this.mainLayout.SetColumnSpan(this.readerCombo, 2);
            this.readerCombo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.readerCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.readerCombo.FormattingEnabled = true;
            this.readerCombo.Location = new System.Drawing.Point(101, 1);
            this.readerCombo.Margin = new System.Windows.Forms.Padding(1);
            this.readerCombo.Name = "readerCombo";
            this.readerCombo.Size = new System.Drawing.Size(126, 21);
            this.readerCombo.TabIndex = 16;
            // 
            // readerLabel
            // 
            this.readerLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.readerLabel.Location = new System.Drawing.Point(3, 0);
            this.readerLabel.Name = "readerLabel";
            this.readerLabel.Size = new System.Drawing.Size(94, 22);
            this.readerLabel.TabIndex = 17;
            this.readerLabel.Text = global::ExtentionLib.Properties.Resources.SC_GUI_READER;
            this.readerLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // CardsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(228, 372);
            this.Controls.Add(this.mainLayout);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CardsForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = global::ExtentionLib.Properties.Resources.SC_GUI_CAPTION;
            this.Load += this.onMainExtentionFormLoad;
            this.mainLayout.ResumeLayout(false);
            this.mainLayout.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.processPicture)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion

        private ColorizedButton okButton;
        private ColorizedButton cancelButton;
        private ComboBox interpretationCombo;
        private Label interpretationLabel;
        private CheckBox beginReadOnOpenCheck;
        private CheckBox closeOnSuccessCheck;
        private TableLayoutPanel mainLayout;
        private Label fullCodeLabel;
        private PictureBox processPicture;
        private Label resultLabel;
        private Label fullCodeDataLabel;
        private Label resultDataLabel;
        private ColorizedButton readCardButton;
        private Label infoLabel;
        private ComboBox readerCombo;
        private Label readerLabel;
    }
}
