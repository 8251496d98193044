namespace QuadeDor
{
    partial class DoorMulticardControl
    {
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.ColorizedGroupBox settingsGroup;
        private System.Windows.Forms.ColorizedButton swipeDownBtn;
        private System.Windows.Forms.ColorizedButton swipeUpBtn;
        private System.Windows.Forms.ColorizedButton groupDownBtn;
        private System.Windows.Forms.ColorizedButton groupUpBtn;
        private System.Windows.Forms.ColorizedButton groupRemoveBtn;
        private System.Windows.Forms.ColorizedListView groupsListView;
        private System.Windows.Forms.ColorizedListView groupsResultListView;
        private System.Windows.Forms.ColumnHeader groupHeader;
        private System.Windows.Forms.ColumnHeader swipeTimesHeader;
        private System.Windows.Forms.ColorizedButton groupAddBtn;
        private System.Windows.Forms.SplitContainer mainSplitter;
        private System.Windows.Forms.SplitContainer buttonsSplitter;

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
            this.settingsGroup = new System.Windows.Forms.ColorizedGroupBox();
            this.mainSplitter = new System.Windows.Forms.SplitContainer();
            this.buttonsSplitter = new System.Windows.Forms.SplitContainer();
            this.groupsListView = new System.Windows.Forms.ColorizedListView();
            this.groupAddBtn = new System.Windows.Forms.ColorizedButton();
            this.groupDownBtn = new System.Windows.Forms.ColorizedButton();
            this.groupRemoveBtn = new System.Windows.Forms.ColorizedButton();
            this.groupUpBtn = new System.Windows.Forms.ColorizedButton();
            this.swipeDownBtn = new System.Windows.Forms.ColorizedButton();
            this.swipeUpBtn = new System.Windows.Forms.ColorizedButton();
            this.groupsResultListView = new System.Windows.Forms.ColorizedListView();
            this.groupHeader = new System.Windows.Forms.ColumnHeader();
            this.swipeTimesHeader = new System.Windows.Forms.ColumnHeader();
            this.settingsGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mainSplitter)).BeginInit();
            this.mainSplitter.Panel1.SuspendLayout();
            this.mainSplitter.Panel2.SuspendLayout();
            this.mainSplitter.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.buttonsSplitter)).BeginInit();
            this.buttonsSplitter.Panel1.SuspendLayout();
            this.buttonsSplitter.Panel2.SuspendLayout();
            this.buttonsSplitter.SuspendLayout();
            this.SuspendLayout();
            // 
            // settingsGroup
            // 
            this.settingsGroup.Controls.Add(this.mainSplitter);
            this.settingsGroup.Dock = System.Windows.Forms.DockStyle.Fill;
            this.settingsGroup.Location = new System.Drawing.Point(0, 0);
            this.settingsGroup.Name = "settingsGroup";
            this.settingsGroup.Size = new System.Drawing.Size(664, 342);
            this.settingsGroup.TabIndex = 7;
            this.settingsGroup.TabStop = false;
            this.settingsGroup.Text = global::QuadeDor.Properties.Resources.DoorMCCombination;
            // 
            // mainSplitter
            // 
            this.mainSplitter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainSplitter.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.mainSplitter.Location = new System.Drawing.Point(3, 16);
            this.mainSplitter.Name = "mainSplitter";
            // 
            // mainSplitter.Panel1
            // 
            this.mainSplitter.Panel1.Controls.Add(this.buttonsSplitter);
            // 
            // mainSplitter.Panel2
            // 
            this.mainSplitter.Panel2.Controls.Add(this.groupsResultListView);
            this.mainSplitter.Size = new System.Drawing.Size(658, 323);
            this.mainSplitter.SplitterDistance = 340;
            this.mainSplitter.TabIndex = 19;
            // 
            // buttonsSplitter
            // 
            this.buttonsSplitter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonsSplitter.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.buttonsSplitter.Location = new System.Drawing.Point(0, 0);
            this.buttonsSplitter.Name = "buttonsSplitter";
            // 
            // buttonsSplitter.Panel1
            // 
            this.buttonsSplitter.Panel1.Controls.Add(this.groupsListView);
            // 
            // buttonsSplitter.Panel2
            // 
            this.buttonsSplitter.Panel2.Controls.Add(this.groupAddBtn);
            this.buttonsSplitter.Panel2.Controls.Add(this.groupDownBtn);
            this.buttonsSplitter.Panel2.Controls.Add(this.groupRemoveBtn);
            this.buttonsSplitter.Panel2.Controls.Add(this.groupUpBtn);
            this.buttonsSplitter.Panel2.Controls.Add(this.swipeDownBtn);
            this.buttonsSplitter.Panel2.Controls.Add(this.swipeUpBtn);
            this.buttonsSplitter.Size = new System.Drawing.Size(340, 323);
            this.buttonsSplitter.SplitterDistance = 306;
            this.buttonsSplitter.TabIndex = 0;
            // 
            // groupsListView
            // 
            this.groupsListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupsListView.FullRowSelect = true;
            this.groupsListView.GridLines = true;
            this.groupsListView.HideSelection = false;
            this.groupsListView.Location = new System.Drawing.Point(0, 0);
            this.groupsListView.Name = "groupsListView";
            this.groupsListView.Size = new System.Drawing.Size(306, 323);
            this.groupsListView.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.groupsListView.TabIndex = 13;
            this.groupsListView.UseCompatibleStateImageBehavior = false;
            this.groupsListView.View = System.Windows.Forms.View.List;
            this.groupsListView.SelectedIndexChanged += new System.EventHandler(this.onGroupsListviewSelectionChanged);
            // 
            // groupAddBtn
            // 
            this.groupAddBtn.Enabled = false;
            this.groupAddBtn.Image = global::QuadeDor.Properties.Resources.GroupAdd;
            this.groupAddBtn.Location = new System.Drawing.Point(3, 67);
            this.groupAddBtn.Name = "groupAddBtn";
            this.groupAddBtn.Size = new System.Drawing.Size(24, 24);
            this.groupAddBtn.TabIndex = 11;
            this.groupAddBtn.UseVisualStyleBackColor = true;
            this.groupAddBtn.Click += new System.EventHandler(this.onGroupAdd);
            // 
            // groupDownBtn
            // 
            this.groupDownBtn.Enabled = false;
            this.groupDownBtn.Image = global::QuadeDor.Properties.Resources.GroupDown;
            this.groupDownBtn.Location = new System.Drawing.Point(3, 157);
            this.groupDownBtn.Name = "groupDownBtn";
            this.groupDownBtn.Size = new System.Drawing.Size(24, 24);
            this.groupDownBtn.TabIndex = 16;
            this.groupDownBtn.UseVisualStyleBackColor = true;
            this.groupDownBtn.Click += new System.EventHandler(this.onGroupDown);
            // 
            // groupRemoveBtn
            // 
            this.groupRemoveBtn.Enabled = false;
            this.groupRemoveBtn.Image = global::QuadeDor.Properties.Resources.GroupDel;
            this.groupRemoveBtn.Location = new System.Drawing.Point(3, 97);
            this.groupRemoveBtn.Name = "groupRemoveBtn";
            this.groupRemoveBtn.Size = new System.Drawing.Size(24, 24);
            this.groupRemoveBtn.TabIndex = 14;
            this.groupRemoveBtn.UseVisualStyleBackColor = true;
            this.groupRemoveBtn.Click += new System.EventHandler(this.onGroupRemove);
            // 
            // groupUpBtn
            // 
            this.groupUpBtn.Enabled = false;
            this.groupUpBtn.Image = global::QuadeDor.Properties.Resources.GroupUp;
            this.groupUpBtn.Location = new System.Drawing.Point(3, 127);
            this.groupUpBtn.Name = "groupUpBtn";
            this.groupUpBtn.Size = new System.Drawing.Size(24, 24);
            this.groupUpBtn.TabIndex = 15;
            this.groupUpBtn.UseVisualStyleBackColor = true;
            this.groupUpBtn.Click += new System.EventHandler(this.onGroupUp);
            // 
            // swipeDownBtn
            // 
            this.swipeDownBtn.Enabled = false;
            this.swipeDownBtn.Image = global::QuadeDor.Properties.Resources.GroupSwipeDown;
            this.swipeDownBtn.Location = new System.Drawing.Point(3, 217);
            this.swipeDownBtn.Name = "swipeDownBtn";
            this.swipeDownBtn.Size = new System.Drawing.Size(24, 24);
            this.swipeDownBtn.TabIndex = 18;
            this.swipeDownBtn.UseVisualStyleBackColor = true;
            this.swipeDownBtn.Click += new System.EventHandler(this.onSwipeDown);
            // 
            // swipeUpBtn
            // 
            this.swipeUpBtn.Enabled = false;
            this.swipeUpBtn.Image = global::QuadeDor.Properties.Resources.GroupSwipeUp;
            this.swipeUpBtn.Location = new System.Drawing.Point(3, 187);
            this.swipeUpBtn.Name = "swipeUpBtn";
            this.swipeUpBtn.Size = new System.Drawing.Size(24, 24);
            this.swipeUpBtn.TabIndex = 17;
            this.swipeUpBtn.UseVisualStyleBackColor = true;
            this.swipeUpBtn.Click += new System.EventHandler(this.onSwipeUp);
            // 
            // groupsResultListView
            // 
            this.groupsResultListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.groupHeader,
            this.swipeTimesHeader});
            this.groupsResultListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupsResultListView.FullRowSelect = true;
            this.groupsResultListView.GridLines = true;
            this.groupsResultListView.HideSelection = false;
            this.groupsResultListView.Location = new System.Drawing.Point(0, 0);
            this.groupsResultListView.Name = "groupsResultListView";
            this.groupsResultListView.Size = new System.Drawing.Size(314, 323);
            this.groupsResultListView.TabIndex = 12;
            this.groupsResultListView.UseCompatibleStateImageBehavior = false;
            this.groupsResultListView.View = System.Windows.Forms.View.Details;
            this.groupsResultListView.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.onGroupResultViewSelectionChanged);
            // 
            // groupHeader
            // 
            this.groupHeader.Text = global::QuadeDor.Properties.Resources.DoorMCCardGroup;
            this.groupHeader.Width = 231;
            // 
            // swipeTimesHeader
            // 
            this.swipeTimesHeader.Text = global::QuadeDor.Properties.Resources.DoorMCSwipeTimes;
            this.swipeTimesHeader.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // DoorMulticardControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.settingsGroup);
            this.DoubleBuffered = true;
            this.Name = "DoorMulticardControl";
            this.Size = new System.Drawing.Size(664, 342);
            this.settingsGroup.ResumeLayout(false);
            this.mainSplitter.Panel1.ResumeLayout(false);
            this.mainSplitter.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.mainSplitter)).EndInit();
            this.mainSplitter.ResumeLayout(false);
            this.buttonsSplitter.Panel1.ResumeLayout(false);
            this.buttonsSplitter.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.buttonsSplitter)).EndInit();
            this.buttonsSplitter.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
