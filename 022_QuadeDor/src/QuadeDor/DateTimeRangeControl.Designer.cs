namespace QuadeDor
{
    partial class DateTimeRangeControl
    {
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.DateTimePicker dateTimeEndPicker;
        private System.Windows.Forms.DateTimePicker dateTimeBeginPicker;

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
            this.dateTimeEndPicker = new System.Windows.Forms.DateTimePicker();
            this.dateTimeBeginPicker = new System.Windows.Forms.DateTimePicker();
            this.SuspendLayout();
            // 
            // dateTimeEndPicker
            // 
            this.dateTimeEndPicker.CustomFormat = "dd-MMM-yyyy HH:mm";
            this.dateTimeEndPicker.DropDownAlign = System.Windows.Forms.LeftRightAlignment.Right;
            this.dateTimeEndPicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimeEndPicker.Location = new System.Drawing.Point(3, 29);
            this.dateTimeEndPicker.Name = "dateTimeEndPicker";
            this.dateTimeEndPicker.Size = new System.Drawing.Size(210, 20);
            this.dateTimeEndPicker.TabIndex = 3;
            this.dateTimeEndPicker.ValueChanged += new System.EventHandler(this.dateTimeEndChanged);
            // 
            // dateTimeBeginPicker
            // 
            this.dateTimeBeginPicker.CustomFormat = "dd-MMM-yyyy HH:mm";
            this.dateTimeBeginPicker.DropDownAlign = System.Windows.Forms.LeftRightAlignment.Right;
            this.dateTimeBeginPicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimeBeginPicker.Location = new System.Drawing.Point(3, 3);
            this.dateTimeBeginPicker.Name = "dateTimeBeginPicker";
            this.dateTimeBeginPicker.Size = new System.Drawing.Size(210, 20);
            this.dateTimeBeginPicker.TabIndex = 2;
            this.dateTimeBeginPicker.ValueChanged += new System.EventHandler(this.onDateTimeBeginChanged);
            // 
            // DateTimeRangeControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.dateTimeEndPicker);
            this.Controls.Add(this.dateTimeBeginPicker);
            this.Name = "DateTimeRangeControl";
            this.Size = new System.Drawing.Size(216, 52);
            this.ResumeLayout(false);
        }
    }
}
