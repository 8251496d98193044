namespace QuadeDor
{
    partial class ReaderPassControl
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
        /// Требуемый метод для поддержки конструктора — не изменяйте 
        /// содержимое этого метода с помощью редактора кода.
        /// </summary>
        private void InitializeComponent()
        {
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.intervalEndPicker = new System.Windows.Forms.DateTimePicker();
            this.intervalStartPicker = new System.Windows.Forms.DateTimePicker();
            this.acsTypeRadio1 = new System.Windows.Forms.RadioButton();
            this.acsTypeRadio2 = new System.Windows.Forms.RadioButton();
            this.acsTypeRadio3 = new System.Windows.Forms.RadioButton();
            this.acsTypeRadio4 = new System.Windows.Forms.RadioButton();
            this.acsTypeRadio5 = new System.Windows.Forms.RadioButton();
            this.acsTypeRadio6 = new System.Windows.Forms.RadioButton();
            this.acsTypeRadio7 = new System.Windows.Forms.RadioButton();
            this.acsTypeRadio8 = new System.Windows.Forms.RadioButton();
            this.acsTypeRadio9 = new System.Windows.Forms.RadioButton();
            this.acsTypeRadio10 = new System.Windows.Forms.RadioButton();
            this.acsTypeRadio11 = new System.Windows.Forms.RadioButton();
            this.acsTypeRadio12 = new System.Windows.Forms.RadioButton();
            this.acsTypeRadio13 = new System.Windows.Forms.RadioButton();
            this.acsTypeRadio14 = new System.Windows.Forms.RadioButton();
            this.acsTypeRadio15 = new System.Windows.Forms.RadioButton();
            this.acsTypeRadio16 = new System.Windows.Forms.RadioButton();
            this.acsTypeRadio17 = new System.Windows.Forms.RadioButton();
            this.acsTypeRadio18 = new System.Windows.Forms.RadioButton();
            this.acsTypeRadio19 = new System.Windows.Forms.RadioButton();
            this.acsTypeRadio20 = new System.Windows.Forms.RadioButton();
            this.acsTypeRadio21 = new System.Windows.Forms.RadioButton();
            this.acsTypeRadio22 = new System.Windows.Forms.RadioButton();
            this.acsTypeRadio23 = new System.Windows.Forms.RadioButton();
            this.acsTypeRadio24 = new System.Windows.Forms.RadioButton();
            this.intervalSun = new QuadeDor.IntervalControl();
            this.intervalSat = new QuadeDor.IntervalControl();
            this.intervalFri = new QuadeDor.IntervalControl();
            this.intervalThu = new QuadeDor.IntervalControl();
            this.intervalWed = new QuadeDor.IntervalControl();
            this.intervalTue = new QuadeDor.IntervalControl();
            this.intervalMon = new QuadeDor.IntervalControl();
            this.SuspendLayout();
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(110, 330);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(10, 13);
            this.label2.TabIndex = 4;
            this.label2.Text = "-";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(1, 21);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(28, 13);
            this.label3.TabIndex = 4;
            this.label3.Text = QuadeDor.Properties.Resources.ReaderPCMon;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(1, 67);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(26, 13);
            this.label4.TabIndex = 6;
            this.label4.Text = QuadeDor.Properties.Resources.ReaderPCTue;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(1, 113);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(30, 13);
            this.label5.TabIndex = 8;
            this.label5.Text = QuadeDor.Properties.Resources.ReaderPCWed;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(1, 159);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(26, 13);
            this.label6.TabIndex = 10;
            this.label6.Text = QuadeDor.Properties.Resources.ReaderPCThu;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(1, 205);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(18, 13);
            this.label7.TabIndex = 12;
            this.label7.Text = QuadeDor.Properties.Resources.ReaderPCFri;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(1, 251);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(23, 13);
            this.label8.TabIndex = 14;
            this.label8.Text = QuadeDor.Properties.Resources.ReaderPCSat;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(1, 297);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(26, 13);
            this.label9.TabIndex = 16;
            this.label9.Text = QuadeDor.Properties.Resources.ReaderPCSun;
            // 
            // intervalEndPicker
            // 
            this.intervalEndPicker.CustomFormat = "HH:mm";
            this.intervalEndPicker.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.intervalEndPicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.intervalEndPicker.Location = new System.Drawing.Point(121, 323);
            this.intervalEndPicker.Name = "intervalEndPicker";
            this.intervalEndPicker.ShowUpDown = true;
            this.intervalEndPicker.Size = new System.Drawing.Size(65, 26);
            this.intervalEndPicker.TabIndex = 3;
            this.intervalEndPicker.ValueChanged += new System.EventHandler(this.onIntervalEndPickerValueChanged);
            // 
            // intervalStartPicker
            // 
            this.intervalStartPicker.CustomFormat = "HH:mm";
            this.intervalStartPicker.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.intervalStartPicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.intervalStartPicker.Location = new System.Drawing.Point(43, 323);
            this.intervalStartPicker.Name = "intervalStartPicker";
            this.intervalStartPicker.ShowUpDown = true;
            this.intervalStartPicker.Size = new System.Drawing.Size(65, 26);
            this.intervalStartPicker.TabIndex = 2;
            this.intervalStartPicker.ValueChanged += new System.EventHandler(this.onStartPickerValueChanged);
            // 
            // acsTypeRadio1
            // 
            this.acsTypeRadio1.BackColor = System.Drawing.Color.White;
            this.acsTypeRadio1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.acsTypeRadio1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.acsTypeRadio1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.acsTypeRadio1.Location = new System.Drawing.Point(44, 363);
            this.acsTypeRadio1.Name = "acsTypeRadio1";
            this.acsTypeRadio1.Size = new System.Drawing.Size(140, 18);
            this.acsTypeRadio1.TabIndex = 19;
            this.acsTypeRadio1.Tag = "1";
            this.acsTypeRadio1.Text = QuadeDor.Properties.Resources.ReaderPCType01;
            this.acsTypeRadio1.UseVisualStyleBackColor = false;
            // 
            // acsTypeRadio2
            // 
            this.acsTypeRadio2.BackColor = System.Drawing.Color.DarkOrange;
            this.acsTypeRadio2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.acsTypeRadio2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.acsTypeRadio2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.acsTypeRadio2.Location = new System.Drawing.Point(44, 382);
            this.acsTypeRadio2.Name = "acsTypeRadio2";
            this.acsTypeRadio2.Size = new System.Drawing.Size(140, 18);
            this.acsTypeRadio2.TabIndex = 20;
            this.acsTypeRadio2.Tag = "2";
            this.acsTypeRadio2.Text = QuadeDor.Properties.Resources.ReaderPCType02;
            this.acsTypeRadio2.UseVisualStyleBackColor = false;
            // 
            // acsTypeRadio3
            // 
            this.acsTypeRadio3.BackColor = System.Drawing.Color.Chocolate;
            this.acsTypeRadio3.Checked = true;
            this.acsTypeRadio3.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.acsTypeRadio3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.acsTypeRadio3.ForeColor = System.Drawing.SystemColors.ControlText;
            this.acsTypeRadio3.Location = new System.Drawing.Point(44, 401);
            this.acsTypeRadio3.Name = "acsTypeRadio3";
            this.acsTypeRadio3.Size = new System.Drawing.Size(140, 18);
            this.acsTypeRadio3.TabIndex = 21;
            this.acsTypeRadio3.TabStop = true;
            this.acsTypeRadio3.Tag = "3";
            this.acsTypeRadio3.Text = QuadeDor.Properties.Resources.ReaderPCType03;
            this.acsTypeRadio3.UseVisualStyleBackColor = false;
            // 
            // acsTypeRadio4
            // 
            this.acsTypeRadio4.BackColor = System.Drawing.Color.Peru;
            this.acsTypeRadio4.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.acsTypeRadio4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.acsTypeRadio4.ForeColor = System.Drawing.SystemColors.ControlText;
            this.acsTypeRadio4.Location = new System.Drawing.Point(44, 420);
            this.acsTypeRadio4.Name = "acsTypeRadio4";
            this.acsTypeRadio4.Size = new System.Drawing.Size(140, 18);
            this.acsTypeRadio4.TabIndex = 22;
            this.acsTypeRadio4.Tag = "4";
            this.acsTypeRadio4.Text = QuadeDor.Properties.Resources.ReaderPCType04;
            this.acsTypeRadio4.UseVisualStyleBackColor = false;
            // 
            // acsTypeRadio5
            // 
            this.acsTypeRadio5.BackColor = System.Drawing.Color.Cyan;
            this.acsTypeRadio5.Enabled = false;
            this.acsTypeRadio5.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.acsTypeRadio5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.acsTypeRadio5.ForeColor = System.Drawing.SystemColors.ControlText;
            this.acsTypeRadio5.Location = new System.Drawing.Point(190, 345);
            this.acsTypeRadio5.Name = "acsTypeRadio5";
            this.acsTypeRadio5.Size = new System.Drawing.Size(140, 18);
            this.acsTypeRadio5.TabIndex = 23;
            this.acsTypeRadio5.Tag = "5";
            this.acsTypeRadio5.Text = QuadeDor.Properties.Resources.ReaderPCType05;
            this.acsTypeRadio5.UseVisualStyleBackColor = false;
            // 
            // acsTypeRadio6
            // 
            this.acsTypeRadio6.BackColor = System.Drawing.Color.Turquoise;
            this.acsTypeRadio6.Enabled = false;
            this.acsTypeRadio6.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.acsTypeRadio6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.acsTypeRadio6.ForeColor = System.Drawing.SystemColors.ControlText;
            this.acsTypeRadio6.Location = new System.Drawing.Point(190, 364);
            this.acsTypeRadio6.Name = "acsTypeRadio6";
            this.acsTypeRadio6.Size = new System.Drawing.Size(140, 18);
            this.acsTypeRadio6.TabIndex = 24;
            this.acsTypeRadio6.Tag = "6";
            this.acsTypeRadio6.Text = QuadeDor.Properties.Resources.ReaderPCType06;
            this.acsTypeRadio6.UseVisualStyleBackColor = false;
            // 
            // acsTypeRadio7
            // 
            this.acsTypeRadio7.BackColor = System.Drawing.Color.MediumAquamarine;
            this.acsTypeRadio7.Enabled = false;
            this.acsTypeRadio7.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.acsTypeRadio7.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.acsTypeRadio7.ForeColor = System.Drawing.SystemColors.ControlText;
            this.acsTypeRadio7.Location = new System.Drawing.Point(190, 383);
            this.acsTypeRadio7.Name = "acsTypeRadio7";
            this.acsTypeRadio7.Size = new System.Drawing.Size(140, 18);
            this.acsTypeRadio7.TabIndex = 25;
            this.acsTypeRadio7.Tag = "7";
            this.acsTypeRadio7.Text = QuadeDor.Properties.Resources.ReaderPCType07;
            this.acsTypeRadio7.UseVisualStyleBackColor = false;
            // 
            // acsTypeRadio8
            // 
            this.acsTypeRadio8.BackColor = System.Drawing.Color.LightSeaGreen;
            this.acsTypeRadio8.Enabled = false;
            this.acsTypeRadio8.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.acsTypeRadio8.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.acsTypeRadio8.ForeColor = System.Drawing.SystemColors.ControlText;
            this.acsTypeRadio8.Location = new System.Drawing.Point(190, 402);
            this.acsTypeRadio8.Name = "acsTypeRadio8";
            this.acsTypeRadio8.Size = new System.Drawing.Size(140, 18);
            this.acsTypeRadio8.TabIndex = 26;
            this.acsTypeRadio8.Tag = "8";
            this.acsTypeRadio8.Text = QuadeDor.Properties.Resources.ReaderPCType08;
            this.acsTypeRadio8.UseVisualStyleBackColor = false;
            // 
            // acsTypeRadio9
            // 
            this.acsTypeRadio9.BackColor = System.Drawing.Color.Teal;
            this.acsTypeRadio9.Enabled = false;
            this.acsTypeRadio9.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.acsTypeRadio9.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.acsTypeRadio9.ForeColor = System.Drawing.SystemColors.ControlText;
            this.acsTypeRadio9.Location = new System.Drawing.Point(190, 421);
            this.acsTypeRadio9.Name = "acsTypeRadio9";
            this.acsTypeRadio9.Size = new System.Drawing.Size(140, 18);
            this.acsTypeRadio9.TabIndex = 27;
            this.acsTypeRadio9.Tag = "9";
            this.acsTypeRadio9.Text = QuadeDor.Properties.Resources.ReaderPCType09;
            this.acsTypeRadio9.UseVisualStyleBackColor = false;
            // 
            // acsTypeRadio10
            // 
            this.acsTypeRadio10.BackColor = System.Drawing.Color.Firebrick;
            this.acsTypeRadio10.Enabled = false;
            this.acsTypeRadio10.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.acsTypeRadio10.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.acsTypeRadio10.ForeColor = System.Drawing.SystemColors.ControlText;
            this.acsTypeRadio10.Location = new System.Drawing.Point(336, 345);
            this.acsTypeRadio10.Name = "acsTypeRadio10";
            this.acsTypeRadio10.Size = new System.Drawing.Size(140, 18);
            this.acsTypeRadio10.TabIndex = 28;
            this.acsTypeRadio10.Tag = "10";
            this.acsTypeRadio10.Text = QuadeDor.Properties.Resources.ReaderPCType10;
            this.acsTypeRadio10.UseVisualStyleBackColor = false;
            // 
            // acsTypeRadio11
            // 
            this.acsTypeRadio11.BackColor = System.Drawing.Color.IndianRed;
            this.acsTypeRadio11.Enabled = false;
            this.acsTypeRadio11.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.acsTypeRadio11.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.acsTypeRadio11.ForeColor = System.Drawing.SystemColors.ControlText;
            this.acsTypeRadio11.Location = new System.Drawing.Point(336, 364);
            this.acsTypeRadio11.Name = "acsTypeRadio11";
            this.acsTypeRadio11.Size = new System.Drawing.Size(140, 18);
            this.acsTypeRadio11.TabIndex = 29;
            this.acsTypeRadio11.Tag = "11";
            this.acsTypeRadio11.Text = QuadeDor.Properties.Resources.ReaderPCType11;
            this.acsTypeRadio11.UseVisualStyleBackColor = false;
            // 
            // acsTypeRadio12
            // 
            this.acsTypeRadio12.BackColor = System.Drawing.Color.Tomato;
            this.acsTypeRadio12.Enabled = false;
            this.acsTypeRadio12.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.acsTypeRadio12.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.acsTypeRadio12.ForeColor = System.Drawing.SystemColors.ControlText;
            this.acsTypeRadio12.Location = new System.Drawing.Point(336, 383);
            this.acsTypeRadio12.Name = "acsTypeRadio12";
            this.acsTypeRadio12.Size = new System.Drawing.Size(140, 18);
            this.acsTypeRadio12.TabIndex = 30;
            this.acsTypeRadio12.Tag = "12";
            this.acsTypeRadio12.Text = QuadeDor.Properties.Resources.ReaderPCType12;
            this.acsTypeRadio12.UseVisualStyleBackColor = false;
            // 
            // acsTypeRadio13
            // 
            this.acsTypeRadio13.BackColor = System.Drawing.Color.LightSalmon;
            this.acsTypeRadio13.Enabled = false;
            this.acsTypeRadio13.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.acsTypeRadio13.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.acsTypeRadio13.ForeColor = System.Drawing.SystemColors.ControlText;
            this.acsTypeRadio13.Location = new System.Drawing.Point(336, 402);
            this.acsTypeRadio13.Name = "acsTypeRadio13";
            this.acsTypeRadio13.Size = new System.Drawing.Size(140, 18);
            this.acsTypeRadio13.TabIndex = 31;
            this.acsTypeRadio13.Tag = "13";
            this.acsTypeRadio13.Text = QuadeDor.Properties.Resources.ReaderPCType13;
            this.acsTypeRadio13.UseVisualStyleBackColor = false;
            // 
            // acsTypeRadio14
            // 
            this.acsTypeRadio14.BackColor = System.Drawing.Color.PeachPuff;
            this.acsTypeRadio14.Enabled = false;
            this.acsTypeRadio14.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.acsTypeRadio14.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.acsTypeRadio14.ForeColor = System.Drawing.SystemColors.ControlText;
            this.acsTypeRadio14.Location = new System.Drawing.Point(336, 421);
            this.acsTypeRadio14.Name = "acsTypeRadio14";
            this.acsTypeRadio14.Size = new System.Drawing.Size(140, 18);
            this.acsTypeRadio14.TabIndex = 32;
            this.acsTypeRadio14.Tag = "14";
            this.acsTypeRadio14.Text = QuadeDor.Properties.Resources.ReaderPCType14;
            this.acsTypeRadio14.UseVisualStyleBackColor = false;
            // 
            // acsTypeRadio15
            // 
            this.acsTypeRadio15.BackColor = System.Drawing.Color.SlateBlue;
            this.acsTypeRadio15.Enabled = false;
            this.acsTypeRadio15.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.acsTypeRadio15.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.acsTypeRadio15.ForeColor = System.Drawing.SystemColors.ControlText;
            this.acsTypeRadio15.Location = new System.Drawing.Point(482, 345);
            this.acsTypeRadio15.Name = "acsTypeRadio15";
            this.acsTypeRadio15.Size = new System.Drawing.Size(140, 18);
            this.acsTypeRadio15.TabIndex = 33;
            this.acsTypeRadio15.Tag = "15";
            this.acsTypeRadio15.Text = QuadeDor.Properties.Resources.ReaderPCType15;
            this.acsTypeRadio15.UseVisualStyleBackColor = false;
            // 
            // acsTypeRadio16
            // 
            this.acsTypeRadio16.BackColor = System.Drawing.Color.MediumOrchid;
            this.acsTypeRadio16.Enabled = false;
            this.acsTypeRadio16.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.acsTypeRadio16.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.acsTypeRadio16.ForeColor = System.Drawing.SystemColors.ControlText;
            this.acsTypeRadio16.Location = new System.Drawing.Point(482, 364);
            this.acsTypeRadio16.Name = "acsTypeRadio16";
            this.acsTypeRadio16.Size = new System.Drawing.Size(140, 18);
            this.acsTypeRadio16.TabIndex = 34;
            this.acsTypeRadio16.Tag = "16";
            this.acsTypeRadio16.Text = QuadeDor.Properties.Resources.ReaderPCType16;
            this.acsTypeRadio16.UseVisualStyleBackColor = false;
            // 
            // acsTypeRadio17
            // 
            this.acsTypeRadio17.BackColor = System.Drawing.Color.Thistle;
            this.acsTypeRadio17.Enabled = false;
            this.acsTypeRadio17.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.acsTypeRadio17.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.acsTypeRadio17.ForeColor = System.Drawing.SystemColors.ControlText;
            this.acsTypeRadio17.Location = new System.Drawing.Point(482, 383);
            this.acsTypeRadio17.Name = "acsTypeRadio17";
            this.acsTypeRadio17.Size = new System.Drawing.Size(140, 18);
            this.acsTypeRadio17.TabIndex = 35;
            this.acsTypeRadio17.Tag = "17";
            this.acsTypeRadio17.Text = QuadeDor.Properties.Resources.ReaderPCType17;
            this.acsTypeRadio17.UseVisualStyleBackColor = false;
            // 
            // acsTypeRadio18
            // 
            this.acsTypeRadio18.BackColor = System.Drawing.Color.LavenderBlush;
            this.acsTypeRadio18.Enabled = false;
            this.acsTypeRadio18.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.acsTypeRadio18.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.acsTypeRadio18.ForeColor = System.Drawing.SystemColors.ControlText;
            this.acsTypeRadio18.Location = new System.Drawing.Point(482, 402);
            this.acsTypeRadio18.Name = "acsTypeRadio18";
            this.acsTypeRadio18.Size = new System.Drawing.Size(140, 18);
            this.acsTypeRadio18.TabIndex = 36;
            this.acsTypeRadio18.Tag = "18";
            this.acsTypeRadio18.Text = QuadeDor.Properties.Resources.ReaderPCType18;
            this.acsTypeRadio18.UseVisualStyleBackColor = false;
            // 
            // acsTypeRadio19
            // 
            this.acsTypeRadio19.BackColor = System.Drawing.Color.OliveDrab;
            this.acsTypeRadio19.Enabled = false;
            this.acsTypeRadio19.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.acsTypeRadio19.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.acsTypeRadio19.ForeColor = System.Drawing.SystemColors.ControlText;
            this.acsTypeRadio19.Location = new System.Drawing.Point(628, 345);
            this.acsTypeRadio19.Name = "acsTypeRadio19";
            this.acsTypeRadio19.Size = new System.Drawing.Size(140, 18);
            this.acsTypeRadio19.TabIndex = 37;
            this.acsTypeRadio19.Tag = "19";
            this.acsTypeRadio19.Text = QuadeDor.Properties.Resources.ReaderPCType19;
            this.acsTypeRadio19.UseVisualStyleBackColor = false;
            // 
            // acsTypeRadio20
            // 
            this.acsTypeRadio20.BackColor = System.Drawing.Color.YellowGreen;
            this.acsTypeRadio20.Enabled = false;
            this.acsTypeRadio20.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.acsTypeRadio20.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.acsTypeRadio20.ForeColor = System.Drawing.SystemColors.ControlText;
            this.acsTypeRadio20.Location = new System.Drawing.Point(628, 364);
            this.acsTypeRadio20.Name = "acsTypeRadio20";
            this.acsTypeRadio20.Size = new System.Drawing.Size(140, 18);
            this.acsTypeRadio20.TabIndex = 38;
            this.acsTypeRadio20.Tag = "20";
            this.acsTypeRadio20.Text = QuadeDor.Properties.Resources.ReaderPCType20;
            this.acsTypeRadio20.UseVisualStyleBackColor = false;
            // 
            // acsTypeRadio21
            // 
            this.acsTypeRadio21.BackColor = System.Drawing.Color.PaleGreen;
            this.acsTypeRadio21.Enabled = false;
            this.acsTypeRadio21.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.acsTypeRadio21.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.acsTypeRadio21.ForeColor = System.Drawing.SystemColors.ControlText;
            this.acsTypeRadio21.Location = new System.Drawing.Point(628, 383);
            this.acsTypeRadio21.Name = "acsTypeRadio21";
            this.acsTypeRadio21.Size = new System.Drawing.Size(140, 18);
            this.acsTypeRadio21.TabIndex = 39;
            this.acsTypeRadio21.Tag = "21";
            this.acsTypeRadio21.Text = QuadeDor.Properties.Resources.ReaderPCType21;
            this.acsTypeRadio21.UseVisualStyleBackColor = false;
            // 
            // acsTypeRadio22
            // 
            this.acsTypeRadio22.BackColor = System.Drawing.Color.GreenYellow;
            this.acsTypeRadio22.Enabled = false;
            this.acsTypeRadio22.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.acsTypeRadio22.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.acsTypeRadio22.ForeColor = System.Drawing.SystemColors.ControlText;
            this.acsTypeRadio22.Location = new System.Drawing.Point(628, 402);
            this.acsTypeRadio22.Name = "acsTypeRadio22";
            this.acsTypeRadio22.Size = new System.Drawing.Size(140, 18);
            this.acsTypeRadio22.TabIndex = 40;
            this.acsTypeRadio22.Tag = "22";
            this.acsTypeRadio22.Text = QuadeDor.Properties.Resources.ReaderPCType22;
            this.acsTypeRadio22.UseVisualStyleBackColor = false;
            // 
            // acsTypeRadio23
            // 
            this.acsTypeRadio23.BackColor = System.Drawing.Color.Plum;
            this.acsTypeRadio23.Enabled = false;
            this.acsTypeRadio23.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.acsTypeRadio23.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.acsTypeRadio23.ForeColor = System.Drawing.SystemColors.ControlText;
            this.acsTypeRadio23.Location = new System.Drawing.Point(482, 421);
            this.acsTypeRadio23.Name = "acsTypeRadio23";
            this.acsTypeRadio23.Size = new System.Drawing.Size(140, 18);
            this.acsTypeRadio23.TabIndex = 40;
            this.acsTypeRadio23.Tag = "23";
            this.acsTypeRadio23.Text = QuadeDor.Properties.Resources.ReaderPCType23;
            this.acsTypeRadio23.UseVisualStyleBackColor = false;
            // 
            // acsTypeRadio24
            // 
            this.acsTypeRadio24.BackColor = System.Drawing.Color.SpringGreen;
            this.acsTypeRadio24.Enabled = false;
            this.acsTypeRadio24.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.acsTypeRadio24.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.acsTypeRadio24.ForeColor = System.Drawing.SystemColors.ControlText;
            this.acsTypeRadio24.Location = new System.Drawing.Point(628, 421);
            this.acsTypeRadio24.Name = "acsTypeRadio24";
            this.acsTypeRadio24.Size = new System.Drawing.Size(140, 18);
            this.acsTypeRadio24.TabIndex = 40;
            this.acsTypeRadio24.Tag = "24";
            this.acsTypeRadio24.Text = QuadeDor.Properties.Resources.ReaderPCType24;
            this.acsTypeRadio24.UseVisualStyleBackColor = false;
            // 
            // intervalSun
            // 
            this.intervalSun.Location = new System.Drawing.Point(35, 277);
            this.intervalSun.Name = "intervalSun";
            this.intervalSun.Size = new System.Drawing.Size(740, 40);
            this.intervalSun.TabIndex = 15;
            this.intervalSun.OnIntervalChanged += new System.EventHandler<QuadeDor.IntervalChangedArgs>(this.onIntervalChanged);
            // 
            // intervalSat
            // 
            this.intervalSat.Location = new System.Drawing.Point(35, 231);
            this.intervalSat.Name = "intervalSat";
            this.intervalSat.Size = new System.Drawing.Size(740, 40);
            this.intervalSat.TabIndex = 13;
            this.intervalSat.OnIntervalChanged += new System.EventHandler<QuadeDor.IntervalChangedArgs>(this.onIntervalChanged);
            // 
            // intervalFri
            // 
            this.intervalFri.Location = new System.Drawing.Point(35, 185);
            this.intervalFri.Name = "intervalFri";
            this.intervalFri.Size = new System.Drawing.Size(740, 40);
            this.intervalFri.TabIndex = 11;
            this.intervalFri.OnIntervalChanged += new System.EventHandler<QuadeDor.IntervalChangedArgs>(this.onIntervalChanged);
            // 
            // intervalThu
            // 
            this.intervalThu.Location = new System.Drawing.Point(35, 139);
            this.intervalThu.Name = "intervalThu";
            this.intervalThu.Size = new System.Drawing.Size(740, 40);
            this.intervalThu.TabIndex = 9;
            this.intervalThu.OnIntervalChanged += new System.EventHandler<QuadeDor.IntervalChangedArgs>(this.onIntervalChanged);
            // 
            // intervalWed
            // 
            this.intervalWed.Location = new System.Drawing.Point(35, 93);
            this.intervalWed.Name = "intervalWed";
            this.intervalWed.Size = new System.Drawing.Size(740, 40);
            this.intervalWed.TabIndex = 7;
            this.intervalWed.OnIntervalChanged += new System.EventHandler<QuadeDor.IntervalChangedArgs>(this.onIntervalChanged);
            // 
            // intervalTue
            // 
            this.intervalTue.Location = new System.Drawing.Point(35, 47);
            this.intervalTue.Name = "intervalTue";
            this.intervalTue.Size = new System.Drawing.Size(740, 40);
            this.intervalTue.TabIndex = 5;
            this.intervalTue.OnIntervalChanged += new System.EventHandler<QuadeDor.IntervalChangedArgs>(this.onIntervalChanged);
            // 
            // intervalMon
            // 
            this.intervalMon.Location = new System.Drawing.Point(35, 1);
            this.intervalMon.Name = "intervalMon";
            this.intervalMon.Size = new System.Drawing.Size(740, 40);
            this.intervalMon.TabIndex = 3;
            this.intervalMon.OnIntervalChanged += new System.EventHandler<QuadeDor.IntervalChangedArgs>(this.onIntervalChanged);
            // 
            // ReaderPassControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.intervalEndPicker);
            this.Controls.Add(this.intervalStartPicker);
            this.Controls.Add(this.acsTypeRadio1);
            this.Controls.Add(this.acsTypeRadio2);
            this.Controls.Add(this.acsTypeRadio3);
            this.Controls.Add(this.acsTypeRadio4);
            this.Controls.Add(this.acsTypeRadio5);
            this.Controls.Add(this.acsTypeRadio6);
            this.Controls.Add(this.acsTypeRadio7);
            this.Controls.Add(this.acsTypeRadio8);
            this.Controls.Add(this.acsTypeRadio9);
            this.Controls.Add(this.acsTypeRadio10);
            this.Controls.Add(this.acsTypeRadio11);
            this.Controls.Add(this.acsTypeRadio12);
            this.Controls.Add(this.acsTypeRadio13);
            this.Controls.Add(this.acsTypeRadio14);
            this.Controls.Add(this.acsTypeRadio15);
            this.Controls.Add(this.acsTypeRadio16);
            this.Controls.Add(this.acsTypeRadio17);
            this.Controls.Add(this.acsTypeRadio18);
            this.Controls.Add(this.acsTypeRadio19);
            this.Controls.Add(this.acsTypeRadio20);
            this.Controls.Add(this.acsTypeRadio21);
            this.Controls.Add(this.acsTypeRadio22);
            this.Controls.Add(this.acsTypeRadio23);
            this.Controls.Add(this.acsTypeRadio24);
            this.Controls.Add(this.intervalSun);
            this.Controls.Add(this.intervalSat);
            this.Controls.Add(this.intervalFri);
            this.Controls.Add(this.intervalThu);
            this.Controls.Add(this.intervalWed);
            this.Controls.Add(this.intervalTue);
            this.Controls.Add(this.intervalMon);
            this.DoubleBuffered = true;
            this.Name = "ReaderPassControl";
            this.Size = new System.Drawing.Size(774, 442);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private IntervalControl intervalMon;
        private IntervalControl intervalTue;
        private IntervalControl intervalWed;
        private IntervalControl intervalThu;
        private IntervalControl intervalFri;
        private IntervalControl intervalSat;
        private IntervalControl intervalSun;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.DateTimePicker intervalEndPicker;
        private System.Windows.Forms.DateTimePicker intervalStartPicker;
        private System.Windows.Forms.RadioButton acsTypeRadio1;
        private System.Windows.Forms.RadioButton acsTypeRadio2;
        private System.Windows.Forms.RadioButton acsTypeRadio3;
        private System.Windows.Forms.RadioButton acsTypeRadio4;
        private System.Windows.Forms.RadioButton acsTypeRadio8;
        private System.Windows.Forms.RadioButton acsTypeRadio7;
        private System.Windows.Forms.RadioButton acsTypeRadio6;
        private System.Windows.Forms.RadioButton acsTypeRadio5;
        private System.Windows.Forms.RadioButton acsTypeRadio9;
        private System.Windows.Forms.RadioButton acsTypeRadio10;
        private System.Windows.Forms.RadioButton acsTypeRadio11;
        private System.Windows.Forms.RadioButton acsTypeRadio12;
        private System.Windows.Forms.RadioButton acsTypeRadio13;
        private System.Windows.Forms.RadioButton acsTypeRadio14;
        private System.Windows.Forms.RadioButton acsTypeRadio15;
        private System.Windows.Forms.RadioButton acsTypeRadio16;
        private System.Windows.Forms.RadioButton acsTypeRadio17;
        private System.Windows.Forms.RadioButton acsTypeRadio18;
        private System.Windows.Forms.RadioButton acsTypeRadio19;
        private System.Windows.Forms.RadioButton acsTypeRadio20;
        private System.Windows.Forms.RadioButton acsTypeRadio21;
        private System.Windows.Forms.RadioButton acsTypeRadio22;
        private System.Windows.Forms.RadioButton acsTypeRadio23;
        private System.Windows.Forms.RadioButton acsTypeRadio24;
    }
}
