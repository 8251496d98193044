/*
 * Designer half of the readers settings control, laying out the reader tree, the filter inputs,
 * the statistics label, the confirmation checkbox and the collapse and clear buttons. The tree
 * spans all four rows on the left, and the right side is two fixed 120-pixel columns. The clear
 * button starts disabled, and the delay bar starts hidden. Only the two button clicks are wired
 * here; the other handlers are attached in the constructor.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using PropWrapper.Properties;

namespace PropWrapper
{
    partial class ReadersSettingsControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // The components container is disposed only on an explicit Dispose call, and only if
            // the designer created it.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.mainLayout = new System.Windows.Forms.TableLayoutPanel();
            this.readersTree = new System.Windows.Forms.ColorizedTreeView();
            this.filterGroup = new System.Windows.Forms.ColorizedGroupBox();
            this.filterLayout = new System.Windows.Forms.TableLayoutPanel();
            this.filterTypeCombo = new System.Windows.Forms.ComboBox();
            this.filterTypeLabel = new System.Windows.Forms.Label();
            this.filterGroupCombo = new System.Windows.Forms.ComboBox();
            this.filterGroupLabel = new System.Windows.Forms.Label();
            this.filterServerLabel = new System.Windows.Forms.Label();
            this.filterIDText = new System.Windows.Forms.TextBox();
            this.filterIDLabel = new System.Windows.Forms.Label();
            this.filterNameText = new System.Windows.Forms.TextBox();
            this.filterNameLabel = new System.Windows.Forms.Label();
            this.filterServerCombo = new System.Windows.Forms.ComboBox();
            this.resetFiltersButton = new System.Windows.Forms.ColorizedButton();
            this.delayBar = new System.Windows.Forms.ProgressBar();
            this.controlClearButton = new System.Windows.Forms.ColorizedButton();
            this.controlCollapseButton = new System.Windows.Forms.ColorizedButton();
            this.statisticsLabel = new System.Windows.Forms.Label();
            this.confirmCheck = new System.Windows.Forms.CheckBox();
            this.mainLayout.SuspendLayout();
            this.filterGroup.SuspendLayout();
            this.filterLayout.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainLayout
            // 
            this.mainLayout.ColumnCount = 3;
            this.mainLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.mainLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 120F));
            this.mainLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 120F));
            this.mainLayout.Controls.Add(this.readersTree, 0, 0);
            this.mainLayout.Controls.Add(this.filterGroup, 1, 0);
            this.mainLayout.Controls.Add(this.controlClearButton, 2, 3);
            this.mainLayout.Controls.Add(this.controlCollapseButton, 1, 3);
            this.mainLayout.Controls.Add(this.statisticsLabel, 1, 1);
            this.mainLayout.Controls.Add(this.confirmCheck, 1, 2);
            this.mainLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainLayout.Location = new System.Drawing.Point(0, 0);
            this.mainLayout.Name = "mainLayout";
            this.mainLayout.RowCount = 4;
            this.mainLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 166F));
            this.mainLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.mainLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 36F));
            this.mainLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.mainLayout.Size = new System.Drawing.Size(574, 408);
            this.mainLayout.TabIndex = 0;
            // 
            // readersTree
            // 
            this.readersTree.Dock = System.Windows.Forms.DockStyle.Fill;
            this.readersTree.HideSelection = false;
            this.readersTree.Location = new System.Drawing.Point(0, 0);
            this.readersTree.Margin = new System.Windows.Forms.Padding(0);
            this.readersTree.Name = "readersTree";
            this.mainLayout.SetRowSpan(this.readersTree, 4);
            this.readersTree.ShowNodeToolTips = true;
            this.readersTree.Size = new System.Drawing.Size(334, 408);
            this.readersTree.TabIndex = 0;
            // 
            // filterGroup
            // 
            this.mainLayout.SetColumnSpan(this.filterGroup, 2);
            this.filterGroup.Controls.Add(this.filterLayout);
            this.filterGroup.Dock = System.Windows.Forms.DockStyle.Fill;
            this.filterGroup.Location = new System.Drawing.Point(337, 3);
            this.filterGroup.Name = "filterGroup";
            this.filterGroup.Size = new System.Drawing.Size(234, 160);
            this.filterGroup.TabIndex = 2;
            this.filterGroup.TabStop = false;
            this.filterGroup.Text = Resources.UIFilter;
            // 
            // filterLayout
            // 
            this.filterLayout.ColumnCount = 2;
            this.filterLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 80F));
            this.filterLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.filterLayout.Controls.Add(this.filterTypeCombo, 1, 2);
            this.filterLayout.Controls.Add(this.filterTypeLabel, 0, 2);
            this.filterLayout.Controls.Add(this.filterGroupCombo, 1, 0);
            this.filterLayout.Controls.Add(this.filterGroupLabel, 0, 0);
            this.filterLayout.Controls.Add(this.filterServerLabel, 0, 4);
            this.filterLayout.Controls.Add(this.filterIDText, 1, 3);
            this.filterLayout.Controls.Add(this.filterIDLabel, 0, 3);
            this.filterLayout.Controls.Add(this.filterNameText, 1, 1);
            this.filterLayout.Controls.Add(this.filterNameLabel, 0, 1);
            this.filterLayout.Controls.Add(this.filterServerCombo, 1, 4);
            this.filterLayout.Controls.Add(this.resetFiltersButton, 1, 5);
            this.filterLayout.Controls.Add(this.delayBar, 0, 5);
            this.filterLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.filterLayout.Location = new System.Drawing.Point(3, 16);
            this.filterLayout.Name = "filterLayout";
            this.filterLayout.RowCount = 6;
            this.filterLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.filterLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.filterLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.filterLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.filterLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.filterLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.filterLayout.Size = new System.Drawing.Size(228, 141);
            this.filterLayout.TabIndex = 0;
            // 
            // filterTypeCombo
            // 
            this.filterTypeCombo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.filterTypeCombo.FormattingEnabled = true;
            this.filterTypeCombo.Location = new System.Drawing.Point(81, 47);
            this.filterTypeCombo.Margin = new System.Windows.Forms.Padding(1);
            this.filterTypeCombo.MaxDropDownItems = 16;
            this.filterTypeCombo.Name = "filterTypeCombo";
            this.filterTypeCombo.Size = new System.Drawing.Size(146, 21);
            this.filterTypeCombo.Sorted = true;
            this.filterTypeCombo.TabIndex = 9;
            // 
            // filterTypeLabel
            // 
            this.filterTypeLabel.AutoSize = true;
            this.filterTypeLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.filterTypeLabel.Location = new System.Drawing.Point(3, 46);
            this.filterTypeLabel.Name = "filterTypeLabel";
            this.filterTypeLabel.Size = new System.Drawing.Size(74, 23);
            this.filterTypeLabel.TabIndex = 8;
            this.filterTypeLabel.Text = Resources.UIType;
            this.filterTypeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // filterGroupCombo
            // 
            this.filterGroupCombo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.filterGroupCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.filterGroupCombo.FormattingEnabled = true;
            this.filterGroupCombo.Location = new System.Drawing.Point(81, 1);
            this.filterGroupCombo.Margin = new System.Windows.Forms.Padding(1);
            this.filterGroupCombo.MaxDropDownItems = 16;
            this.filterGroupCombo.Name = "filterGroupCombo";
            this.filterGroupCombo.Size = new System.Drawing.Size(146, 21);
            this.filterGroupCombo.TabIndex = 7;
            // 
            // filterGroupLabel
            // 
            this.filterGroupLabel.AutoSize = true;
            this.filterGroupLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.filterGroupLabel.Location = new System.Drawing.Point(3, 0);
            this.filterGroupLabel.Name = "filterGroupLabel";
            this.filterGroupLabel.Size = new System.Drawing.Size(74, 23);
            this.filterGroupLabel.TabIndex = 6;
            this.filterGroupLabel.Text = Resources.UIStatus;
            this.filterGroupLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // filterServerLabel
            // 
            this.filterServerLabel.AutoSize = true;
            this.filterServerLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.filterServerLabel.Location = new System.Drawing.Point(3, 92);
            this.filterServerLabel.Name = "filterServerLabel";
            this.filterServerLabel.Size = new System.Drawing.Size(74, 23);
            this.filterServerLabel.TabIndex = 4;
            this.filterServerLabel.Text = Resources.UIServer;
            this.filterServerLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // filterIDText
            // 
            this.filterIDText.Dock = System.Windows.Forms.DockStyle.Fill;
            this.filterIDText.Location = new System.Drawing.Point(81, 71);
            this.filterIDText.Margin = new System.Windows.Forms.Padding(1, 2, 1, 1);
            this.filterIDText.Name = "filterIDText";
            this.filterIDText.Size = new System.Drawing.Size(146, 20);
            this.filterIDText.TabIndex = 3;
            this.filterIDText.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // filterIDLabel
            // 
            this.filterIDLabel.AutoSize = true;
            this.filterIDLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.filterIDLabel.Location = new System.Drawing.Point(3, 69);
            this.filterIDLabel.Name = "filterIDLabel";
            this.filterIDLabel.Size = new System.Drawing.Size(74, 23);
            this.filterIDLabel.TabIndex = 2;
            this.filterIDLabel.Text = Resources.UIID;
            this.filterIDLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // filterNameText
            // 
            this.filterNameText.Dock = System.Windows.Forms.DockStyle.Fill;
            this.filterNameText.Location = new System.Drawing.Point(81, 25);
            this.filterNameText.Margin = new System.Windows.Forms.Padding(1, 2, 1, 1);
            this.filterNameText.Name = "filterNameText";
            this.filterNameText.Size = new System.Drawing.Size(146, 20);
            this.filterNameText.TabIndex = 0;
            this.filterNameText.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // filterNameLabel
            // 
            this.filterNameLabel.AutoSize = true;
            this.filterNameLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.filterNameLabel.Location = new System.Drawing.Point(3, 23);
            this.filterNameLabel.Name = "filterNameLabel";
            this.filterNameLabel.Size = new System.Drawing.Size(74, 23);
            this.filterNameLabel.TabIndex = 1;
            this.filterNameLabel.Text = Resources.UIName;
            this.filterNameLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // filterServerCombo
            // 
            this.filterServerCombo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.filterServerCombo.FormattingEnabled = true;
            this.filterServerCombo.Location = new System.Drawing.Point(81, 93);
            this.filterServerCombo.Margin = new System.Windows.Forms.Padding(1);
            this.filterServerCombo.MaxDropDownItems = 16;
            this.filterServerCombo.Name = "filterServerCombo";
            this.filterServerCombo.Size = new System.Drawing.Size(146, 21);
            this.filterServerCombo.Sorted = true;
            this.filterServerCombo.TabIndex = 5;
            // 
            // resetFiltersButton
            // 
            this.resetFiltersButton.Dock = System.Windows.Forms.DockStyle.Fill;
            this.resetFiltersButton.Location = new System.Drawing.Point(81, 116);
            this.resetFiltersButton.Margin = new System.Windows.Forms.Padding(1);
            this.resetFiltersButton.Name = "resetFiltersButton";
            this.resetFiltersButton.Size = new System.Drawing.Size(146, 24);
            this.resetFiltersButton.TabIndex = 10;
            this.resetFiltersButton.Text = Resources.UIResetFilters;
            this.resetFiltersButton.UseVisualStyleBackColor = true;
            // 
            // delayBar
            // 
            this.delayBar.Location = new System.Drawing.Point(3, 118);
            this.delayBar.MarqueeAnimationSpeed = 140;
            this.delayBar.Maximum = 120;
            this.delayBar.Name = "delayBar";
            this.delayBar.Size = new System.Drawing.Size(74, 20);
            this.delayBar.Step = 5;
            this.delayBar.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            this.delayBar.TabIndex = 11;
            this.delayBar.Visible = false;
            // 
            // controlClearButton
            // 
            this.controlClearButton.Dock = System.Windows.Forms.DockStyle.Fill;
            this.controlClearButton.Enabled = false;
            this.controlClearButton.Location = new System.Drawing.Point(455, 383);
            this.controlClearButton.Margin = new System.Windows.Forms.Padding(1);
            this.controlClearButton.Name = "controlClearButton";
            this.controlClearButton.Size = new System.Drawing.Size(118, 24);
            this.controlClearButton.TabIndex = 4;
            this.controlClearButton.Text = Resources.UIClear;
            this.controlClearButton.UseVisualStyleBackColor = true;
            this.controlClearButton.Click += new System.EventHandler(this.onControlClearButton);
            // 
            // controlCollapseButton
            // 
            this.controlCollapseButton.Dock = System.Windows.Forms.DockStyle.Fill;
            this.controlCollapseButton.Location = new System.Drawing.Point(335, 383);
            this.controlCollapseButton.Margin = new System.Windows.Forms.Padding(1);
            this.controlCollapseButton.Name = "controlCollapseButton";
            this.controlCollapseButton.Size = new System.Drawing.Size(118, 24);
            this.controlCollapseButton.TabIndex = 3;
            this.controlCollapseButton.Text = Resources.UICollapseAll;
            this.controlCollapseButton.UseVisualStyleBackColor = true;
            this.controlCollapseButton.Click += new System.EventHandler(this.onControlCollapseButton);
            // 
            // statisticsLabel
            // 
            this.mainLayout.SetColumnSpan(this.statisticsLabel, 2);
            this.statisticsLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.statisticsLabel.Location = new System.Drawing.Point(337, 166);
            this.statisticsLabel.Name = "statisticsLabel";
            this.statisticsLabel.Size = new System.Drawing.Size(234, 180);
            this.statisticsLabel.TabIndex = 5;
            this.statisticsLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // confirmCheck
            // 
            this.mainLayout.SetColumnSpan(this.confirmCheck, 2);
            this.confirmCheck.Dock = System.Windows.Forms.DockStyle.Fill;
            this.confirmCheck.Location = new System.Drawing.Point(337, 349);
            this.confirmCheck.Name = "confirmCheck";
            this.confirmCheck.Size = new System.Drawing.Size(234, 30);
            this.confirmCheck.TabIndex = 6;
            this.confirmCheck.Text = Resources.ReadersUIConfirm;
            this.confirmCheck.UseVisualStyleBackColor = true;
            // 
            // ReadersSettingsControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.mainLayout);
            this.DoubleBuffered = true;
            this.Name = "ReadersSettingsControl";
            this.Size = new System.Drawing.Size(574, 408);
            this.mainLayout.ResumeLayout(false);
            this.filterGroup.ResumeLayout(false);
            this.filterLayout.ResumeLayout(false);
            this.filterLayout.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        /// <summary>
        /// These controls are created in InitializeComponent, then read and filled by the other
        /// partial.
        /// </summary>
        private System.Windows.Forms.TableLayoutPanel mainLayout;
        private ColorizedTreeView readersTree;
        private ColorizedGroupBox filterGroup;
        private TableLayoutPanel filterLayout;
        private Label filterServerLabel;
        private TextBox filterIDText;
        private Label filterIDLabel;
        private TextBox filterNameText;
        private Label filterNameLabel;
        private ComboBox filterServerCombo;
        private ComboBox filterGroupCombo;
        private Label filterGroupLabel;
        private ColorizedButton controlClearButton;
        private ColorizedButton controlCollapseButton;
        private ComboBox filterTypeCombo;
        private Label filterTypeLabel;
        private Label statisticsLabel;
        private ColorizedButton resetFiltersButton;
        private ProgressBar delayBar;
        private CheckBox confirmCheck;
    }
}
