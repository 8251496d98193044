namespace QuadeDor
{
    partial class RuleControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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
            this.paramsTree = new System.Windows.Forms.ColorizedTreeView();
            this.gridGroupBox = new System.Windows.Forms.ColorizedGroupBox();
            this.gridGroupBox.SuspendLayout();
            this.SuspendLayout();
            //
            // paramsTree
            //
            this.paramsTree.CheckBoxes = true;
            this.paramsTree.Dock = System.Windows.Forms.DockStyle.Fill;
            this.paramsTree.FullRowSelect = true;
            this.paramsTree.HideSelection = false;
            this.paramsTree.Location = new System.Drawing.Point(3, 16);
            this.paramsTree.Name = "paramsTree";
            this.paramsTree.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.paramsTree.Size = new System.Drawing.Size(396, 454);
            this.paramsTree.TabIndex = 0;
            this.paramsTree.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.onAfterCheck);
            //
            // gridGroupBox
            //
            this.gridGroupBox.Controls.Add(this.paramsTree);
            this.gridGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridGroupBox.Location = new System.Drawing.Point(0, 0);
            this.gridGroupBox.Name = "gridGroupBox";
            this.gridGroupBox.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.gridGroupBox.Size = new System.Drawing.Size(402, 473);
            this.gridGroupBox.TabIndex = 2;
            this.gridGroupBox.TabStop = false;
            this.gridGroupBox.Text = "Parameters/Events usage";
            //
            // RuleControl
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gridGroupBox);
            this.Name = "RuleControl";
            this.Size = new System.Drawing.Size(402, 473);
            this.gridGroupBox.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ColorizedTreeView paramsTree;
        private System.Windows.Forms.ColorizedGroupBox gridGroupBox;
    }
}
