/*
 * Hosts an IntrepidDiagPanel above an info label and a Clear button, in a control fixed at
 * 440x190. Segment and cable data handed to this control are forwarded to the panel. The panel
 * reports what lies under the mouse through onNotifyStatus, and that text is shown in the label.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace QuadeDor
{
    public class IntrepidDiagControl : UserControl
    {
        private Button clearButton;
        private Label infoLabel;
        private IntrepidDiagPanel diagPanel;
        private System.Windows.Forms.TableLayoutPanel mainLayoutPanel;

        private System.ComponentModel.IContainer components = null;

        public IntrepidDiagControl()
        {
            InitializeComponent();
        }

        void updateInfo(string text)
        {
            infoLabel.Text = text;
        }

        /// <summary>
        /// The panel raises this from its mouse-move handler. Invoke runs updateInfo on the
        /// control's UI thread and blocks until it finishes.
        /// </summary>
        private void onNotifyStatus(object sender, NotifyStatusArgs e)
        {
            // Ensure the UI updates are performed on the main UI thread
            this.Invoke(new Action<string>(updateInfo), e.Info);
        }

        private void onClear(object sender, EventArgs e)
        {
            diagPanel.ClearHistory();
        }

        /// <summary>
        /// Updates a segments list with specific segment data if exist,
        /// Segment are identified by it's ID provided as param.
        /// If segment does not exist yet in list, add it.
        /// </summary>
        internal void UpdateSegmentData(string id, string name, bool isCableA, byte begin, byte end)
        {
           // The panel replaces the entry with the same Id, or appends it if none exists, then
           // repaints.
           diagPanel.UpdateSegmentData(new SegmentData(id, name, isCableA, begin, end));
        }

        internal void PushCableData(byte[] rawData)
        {
            // The panel stores the bytes as bits, skips a sample equal to the previous one, and
            // keeps at most 20 samples.
            diagPanel.PushCableData(rawData);
        }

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
            this.clearButton = new System.Windows.Forms.Button();
            this.infoLabel = new System.Windows.Forms.Label();
            this.diagPanel = new QuadeDor.IntrepidDiagPanel();
            this.mainLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.mainLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // clearButton
            // 
            this.clearButton.Dock = System.Windows.Forms.DockStyle.Fill;
            this.clearButton.Location = new System.Drawing.Point(363, 145);
            this.clearButton.Name = "clearButton";
            this.clearButton.Size = new System.Drawing.Size(74, 42);
            this.clearButton.TabIndex = 5;
            this.clearButton.Text = "Clear";
            this.clearButton.UseVisualStyleBackColor = true;
            this.clearButton.Click += new System.EventHandler(this.onClear);
            // 
            // infoLabel
            // 
            this.infoLabel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.infoLabel.Location = new System.Drawing.Point(0, 142);
            this.infoLabel.Margin = new System.Windows.Forms.Padding(0);
            this.infoLabel.Name = "infoLabel";
            this.infoLabel.Size = new System.Drawing.Size(360, 48);
            this.infoLabel.TabIndex = 4;
            this.infoLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // diagPanel
            // 
            this.mainLayoutPanel.SetColumnSpan(this.diagPanel, 2);
            this.diagPanel.Location = new System.Drawing.Point(0, 0);
            this.diagPanel.Margin = new System.Windows.Forms.Padding(0);
            this.diagPanel.Name = "diagPanel";
            this.diagPanel.Size = new System.Drawing.Size(440, 142);
            this.diagPanel.TabIndex = 3;
            this.diagPanel.OnNotifyStatus += new System.EventHandler<NotifyStatusArgs>(this.onNotifyStatus);
            // 
            // mainLayoutPanel
            // 
            this.mainLayoutPanel.ColumnCount = 2;
            this.mainLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.mainLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 80F));
            this.mainLayoutPanel.Controls.Add(this.diagPanel, 0, 0);
            this.mainLayoutPanel.Controls.Add(this.infoLabel, 0, 1);
            this.mainLayoutPanel.Controls.Add(this.clearButton, 1, 1);
            this.mainLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.mainLayoutPanel.Name = "mainLayoutPanel";
            this.mainLayoutPanel.RowCount = 2;
            this.mainLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 142F));
            this.mainLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.mainLayoutPanel.Size = new System.Drawing.Size(440, 190);
            this.mainLayoutPanel.TabIndex = 6;
            // 
            // IntrepidDiagControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Gold;
            this.Controls.Add(this.mainLayoutPanel);
            this.MaximumSize = new System.Drawing.Size(440, 190);
            this.MinimumSize = new System.Drawing.Size(440, 190);
            this.Name = "IntrepidDiagControl";
            this.Size = new System.Drawing.Size(440, 190);
            this.mainLayoutPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }


}
