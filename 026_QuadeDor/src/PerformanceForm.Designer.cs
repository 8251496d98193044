namespace QuadeDor
{
    partial class PerformanceForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PerformanceForm));
            this.diagTab = new System.Windows.Forms.TabControl();
            this.SuspendLayout();
            // 
            // diagTab
            // 
            this.diagTab.Dock = System.Windows.Forms.DockStyle.Fill;
            this.diagTab.Location = new System.Drawing.Point(0, 0);
            this.diagTab.Name = "diagTab";
            this.diagTab.SelectedIndex = 0;
            this.diagTab.Size = new System.Drawing.Size(446, 216);
            this.diagTab.TabIndex = 3;
            // 
            // PerformanceForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Gold;
            this.ClientSize = new System.Drawing.Size(446, 216);
            this.Controls.Add(this.diagTab);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "PerformanceForm";
            this.Text = "PerformanceForm";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.onClosing);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.TabControl diagTab;
    }
}
