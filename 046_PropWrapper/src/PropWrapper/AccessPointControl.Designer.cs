namespace PropWrapper
{
  partial class AccessPointControl
  {
    /// <summary>
    /// Обязательная переменная конструктора.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// Освободить все используемые ресурсы.
    /// </summary>
    /// <param name="disposing">истинно, если управляемый ресурс должен быть удален; иначе ложно.</param>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Код, автоматически созданный конструктором компонентов

    /// <summary>
    /// Метод поддержки конструктора — не изменяйте
    /// содержимое этого метода с помощью редактора кода.
    /// </summary>
    private void InitializeComponent()
    {
      this.controlModeLabel = new System.Windows.Forms.Label();
      this.controlModeCombo = new System.Windows.Forms.ComboBox();
      this.objectsTreeView = new System.Windows.Forms.ColorizedTreeView();
      this.timeOutSpin = new System.Windows.Forms.NumericUpDown();
      this.timeOutLabel = new System.Windows.Forms.Label();
      this.workModeLabel = new System.Windows.Forms.Label();
      this.workModeCombo = new System.Windows.Forms.ComboBox();
      this.beginModeLabel = new System.Windows.Forms.Label();
      this.beginModeCombo = new System.Windows.Forms.ComboBox();
      this.expireModeLabel = new System.Windows.Forms.Label();
      this.expireModeCombo = new System.Windows.Forms.ComboBox();
      this.lockUserCheck = new System.Windows.Forms.CheckBox();
      this.livenessCheck = new System.Windows.Forms.CheckBox();
      this.mainLayout = new System.Windows.Forms.TableLayoutPanel();
      this.apbModeLabel = new System.Windows.Forms.Label();
      this.apbModeCombo = new System.Windows.Forms.ComboBox();
      this.apbTimeoutLabel = new System.Windows.Forms.Label();
      this.apbTimeoutPicker = new System.Windows.Forms.DateTimePicker();
      ((System.ComponentModel.ISupportInitialize)(this.timeOutSpin)).BeginInit();
      this.mainLayout.SuspendLayout();
      this.SuspendLayout();
      // 
      // controlModeLabel
      // 
      this.controlModeLabel.Dock = System.Windows.Forms.DockStyle.Fill;
      this.controlModeLabel.Location = new System.Drawing.Point(3, 0);
      this.controlModeLabel.Name = "controlModeLabel";
      this.controlModeLabel.Size = new System.Drawing.Size(142, 24);
      this.controlModeLabel.TabIndex = 8;
      this.controlModeLabel.Text = PropWrapper.vas_prop_wrapper.Properties.Resources.GUI_VTYPE;
      this.controlModeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // controlModeCombo
      // 
      this.controlModeCombo.Dock = System.Windows.Forms.DockStyle.Fill;
      this.controlModeCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.controlModeCombo.FormattingEnabled = true;
      this.controlModeCombo.Location = new System.Drawing.Point(149, 3);
      this.controlModeCombo.Margin = new System.Windows.Forms.Padding(1, 3, 1, 1);
      this.controlModeCombo.Name = "controlModeCombo";
      this.controlModeCombo.Size = new System.Drawing.Size(146, 21);
      this.controlModeCombo.TabIndex = 7;
      // 
      // objectsTreeView
      // 
      this.objectsTreeView.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.objectsTreeView.CheckBoxes = true;
      this.objectsTreeView.Dock = System.Windows.Forms.DockStyle.Fill;
      this.objectsTreeView.LineColor = System.Drawing.Color.Empty;
      this.objectsTreeView.Location = new System.Drawing.Point(0, 24);
      this.objectsTreeView.Margin = new System.Windows.Forms.Padding(0);
      this.objectsTreeView.Name = "objectsTreeView";
      this.objectsTreeView.Size = new System.Drawing.Size(368, 367);
      this.objectsTreeView.TabIndex = 0;
      // 
      // timeOutSpin
      // 
      this.timeOutSpin.Location = new System.Drawing.Point(149, 51);
      this.timeOutSpin.Margin = new System.Windows.Forms.Padding(1, 3, 1, 1);
      this.timeOutSpin.Maximum = new decimal(new int[] {
            240,
            0,
            0,
            0});
      this.timeOutSpin.Minimum = new decimal(new int[] {
            2,
            0,
            0,
            0});
      this.timeOutSpin.Name = "timeOutSpin";
      this.timeOutSpin.Size = new System.Drawing.Size(146, 20);
      this.timeOutSpin.TabIndex = 9;
      this.timeOutSpin.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
      this.timeOutSpin.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
      // 
      // timeOutLabel
      // 
      this.timeOutLabel.Dock = System.Windows.Forms.DockStyle.Fill;
      this.timeOutLabel.Location = new System.Drawing.Point(3, 48);
      this.timeOutLabel.Name = "timeOutLabel";
      this.timeOutLabel.Size = new System.Drawing.Size(142, 24);
      this.timeOutLabel.TabIndex = 10;
      this.timeOutLabel.Text = PropWrapper.vas_prop_wrapper.Properties.Resources.GUI_OP_TIMEOUT;
      this.timeOutLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // workModeLabel
      // 
      this.workModeLabel.Dock = System.Windows.Forms.DockStyle.Fill;
      this.workModeLabel.Location = new System.Drawing.Point(3, 24);
      this.workModeLabel.Name = "workModeLabel";
      this.workModeLabel.Size = new System.Drawing.Size(142, 24);
      this.workModeLabel.TabIndex = 13;
      this.workModeLabel.Text = PropWrapper.vas_prop_wrapper.Properties.Resources.GUI_RTYPE;
      this.workModeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // workModeCombo
      // 
      this.workModeCombo.Dock = System.Windows.Forms.DockStyle.Fill;
      this.workModeCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.workModeCombo.FormattingEnabled = true;
      this.workModeCombo.Location = new System.Drawing.Point(149, 27);
      this.workModeCombo.Margin = new System.Windows.Forms.Padding(1, 3, 1, 1);
      this.workModeCombo.Name = "workModeCombo";
      this.workModeCombo.Size = new System.Drawing.Size(146, 21);
      this.workModeCombo.TabIndex = 12;
      // 
      // beginModeLabel
      // 
      this.beginModeLabel.Dock = System.Windows.Forms.DockStyle.Fill;
      this.beginModeLabel.Location = new System.Drawing.Point(3, 72);
      this.beginModeLabel.Name = "beginModeLabel";
      this.beginModeLabel.Size = new System.Drawing.Size(142, 24);
      this.beginModeLabel.TabIndex = 17;
      this.beginModeLabel.Text = PropWrapper.vas_prop_wrapper.Properties.Resources.GUI_CHECK_BEGIN;
      this.beginModeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // beginModeCombo
      // 
      this.beginModeCombo.Dock = System.Windows.Forms.DockStyle.Fill;
      this.beginModeCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.beginModeCombo.FormattingEnabled = true;
      this.beginModeCombo.Location = new System.Drawing.Point(149, 75);
      this.beginModeCombo.Margin = new System.Windows.Forms.Padding(1, 3, 1, 1);
      this.beginModeCombo.Name = "beginModeCombo";
      this.beginModeCombo.Size = new System.Drawing.Size(146, 21);
      this.beginModeCombo.TabIndex = 16;
      // 
      // expireModeLabel
      // 
      this.expireModeLabel.Dock = System.Windows.Forms.DockStyle.Fill;
      this.expireModeLabel.Location = new System.Drawing.Point(3, 96);
      this.expireModeLabel.Name = "expireModeLabel";
      this.expireModeLabel.Size = new System.Drawing.Size(142, 24);
      this.expireModeLabel.TabIndex = 19;
      this.expireModeLabel.Text = PropWrapper.vas_prop_wrapper.Properties.Resources.GUI_CHECK_EXPIRE;
      this.expireModeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // expireModeCombo
      // 
      this.expireModeCombo.Dock = System.Windows.Forms.DockStyle.Fill;
      this.expireModeCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.expireModeCombo.FormattingEnabled = true;
      this.expireModeCombo.Location = new System.Drawing.Point(149, 99);
      this.expireModeCombo.Margin = new System.Windows.Forms.Padding(1, 3, 1, 1);
      this.expireModeCombo.Name = "expireModeCombo";
      this.expireModeCombo.Size = new System.Drawing.Size(146, 21);
      this.expireModeCombo.TabIndex = 18;
      // 
      // lockUserCheck
      // 
      this.lockUserCheck.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
      this.mainLayout.SetColumnSpan(this.lockUserCheck, 2);
      this.lockUserCheck.Dock = System.Windows.Forms.DockStyle.Fill;
      this.lockUserCheck.Location = new System.Drawing.Point(3, 123);
      this.lockUserCheck.Name = "lockUserCheck";
      this.lockUserCheck.Size = new System.Drawing.Size(290, 18);
      this.lockUserCheck.TabIndex = 20;
      this.lockUserCheck.Text = PropWrapper.vas_prop_wrapper.Properties.Resources.GUI_LOCK_TEMP;
      this.lockUserCheck.UseVisualStyleBackColor = true;
      // 
      // livenessCheck
      // 
      this.livenessCheck.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
      this.mainLayout.SetColumnSpan(this.livenessCheck, 2);
      this.livenessCheck.Dock = System.Windows.Forms.DockStyle.Fill;
      this.livenessCheck.Location = new System.Drawing.Point(3, 171);
      this.livenessCheck.Name = "livenessCheck";
      this.livenessCheck.Size = new System.Drawing.Size(290, 18);
      this.livenessCheck.TabIndex = 21;
      this.livenessCheck.Text = PropWrapper.vas_prop_wrapper.Properties.Resources.GUI_CHECK_LIVENESS;
      this.livenessCheck.UseVisualStyleBackColor = true;
      // 
      // mainLayout
      // 
      this.mainLayout.ColumnCount = 2;
      this.mainLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
      this.mainLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
      this.mainLayout.Controls.Add(this.controlModeLabel, 0, 0);
      this.mainLayout.Controls.Add(this.controlModeCombo, 1, 0);
      this.mainLayout.Controls.Add(this.workModeLabel, 0, 1);
      this.mainLayout.Controls.Add(this.workModeCombo, 1, 1);
      this.mainLayout.Controls.Add(this.timeOutLabel, 0, 2);
      this.mainLayout.Controls.Add(this.timeOutSpin, 1, 2);
      this.mainLayout.Controls.Add(this.beginModeLabel, 0, 3);
      this.mainLayout.Controls.Add(this.beginModeCombo, 1, 3);
      this.mainLayout.Controls.Add(this.expireModeLabel, 0, 4);
      this.mainLayout.Controls.Add(this.expireModeCombo, 1, 4);
      this.mainLayout.Controls.Add(this.lockUserCheck, 0, 5);
      this.mainLayout.Controls.Add(this.livenessCheck, 0, 6);
      this.mainLayout.Controls.Add(this.apbModeLabel, 0, 7);
      this.mainLayout.Controls.Add(this.apbModeCombo, 1, 7);
      this.mainLayout.Controls.Add(this.apbTimeoutLabel, 0, 8);
      this.mainLayout.Controls.Add(this.apbTimeoutPicker, 1, 8);
      this.mainLayout.Dock = System.Windows.Forms.DockStyle.Fill;
      this.mainLayout.Location = new System.Drawing.Point(0, 0);
      this.mainLayout.Name = "mainLayout";
      this.mainLayout.RowCount = 10;
      this.mainLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
      this.mainLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
      this.mainLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
      this.mainLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
      this.mainLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
      this.mainLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
      this.mainLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
      this.mainLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
      this.mainLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
      this.mainLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this.mainLayout.Size = new System.Drawing.Size(296, 260);
      this.mainLayout.TabIndex = 22;
      // 
      // apbModeLabel
      // 
      this.apbModeLabel.AutoSize = true;
      this.apbModeLabel.Dock = System.Windows.Forms.DockStyle.Fill;
      this.apbModeLabel.Location = new System.Drawing.Point(3, 192);
      this.apbModeLabel.Name = "apbModeLabel";
      this.apbModeLabel.Size = new System.Drawing.Size(142, 24);
      this.apbModeLabel.TabIndex = 23;
      this.apbModeLabel.Text = PropWrapper.vas_prop_wrapper.Properties.Resources.GUI_CHECK_APB;
      this.apbModeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // apbModeCombo
      // 
      this.apbModeCombo.Dock = System.Windows.Forms.DockStyle.Fill;
      this.apbModeCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.apbModeCombo.FormattingEnabled = true;
      this.apbModeCombo.Location = new System.Drawing.Point(149, 195);
      this.apbModeCombo.Margin = new System.Windows.Forms.Padding(1, 3, 1, 1);
      this.apbModeCombo.Name = "apbModeCombo";
      this.apbModeCombo.Size = new System.Drawing.Size(146, 21);
      this.apbModeCombo.TabIndex = 23;
      // 
      // apbTimeoutLabel
      // 
      this.apbTimeoutLabel.AutoSize = true;
      this.apbTimeoutLabel.Dock = System.Windows.Forms.DockStyle.Fill;
      this.apbTimeoutLabel.Location = new System.Drawing.Point(3, 216);
      this.apbTimeoutLabel.Name = "apbTimeoutLabel";
      this.apbTimeoutLabel.Size = new System.Drawing.Size(142, 24);
      this.apbTimeoutLabel.TabIndex = 24;
      this.apbTimeoutLabel.Text = PropWrapper.vas_prop_wrapper.Properties.Resources.GUI_APB_TIMEOUT;
      this.apbTimeoutLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // apbTimeoutPicker
      // 
      this.apbTimeoutPicker.CustomFormat = "HH:mm:ss";
      this.apbTimeoutPicker.Dock = System.Windows.Forms.DockStyle.Fill;
      this.apbTimeoutPicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
      this.apbTimeoutPicker.Location = new System.Drawing.Point(149, 219);
      this.apbTimeoutPicker.Margin = new System.Windows.Forms.Padding(1, 3, 1, 1);
      this.apbTimeoutPicker.MaxDate = System.DateTime.Now.Date.AddSeconds(PropWrapper.PropUtils.MAX_APB_TIMEOUT);
      this.apbTimeoutPicker.MinDate = System.DateTime.Now.Date.AddSeconds(PropWrapper.PropUtils.MIN_APB_TIMEOUT);
      this.apbTimeoutPicker.Name = "apbTimeoutPicker";
      this.apbTimeoutPicker.ShowUpDown = true;
      this.apbTimeoutPicker.Size = new System.Drawing.Size(146, 20);
      this.apbTimeoutPicker.TabIndex = 23;
      // 
      // AccessPointControl
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.mainLayout);
      this.DoubleBuffered = true;
      this.Name = "AccessPointControl";
      this.Size = new System.Drawing.Size(296, 260);
      ((System.ComponentModel.ISupportInitialize)(this.timeOutSpin)).EndInit();
      this.mainLayout.ResumeLayout(false);
      this.mainLayout.PerformLayout();
      this.ResumeLayout(false);

    }

    #endregion
  }
}
