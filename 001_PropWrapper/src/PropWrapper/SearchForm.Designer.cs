namespace PropWrapper
{
	partial class SearchForm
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
			if (disposing && (components != null)) {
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
		    var resources = new System.ComponentModel.ComponentResourceManager(typeof(SearchForm));
		    this.mainLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
		    this.idText = new System.Windows.Forms.TextBox();
		    this.idLabel = new System.Windows.Forms.Label();
		    this.resultsLestView = new System.Windows.Forms.ColorizedListView();
		    this.sourceColumn = new System.Windows.Forms.ColumnHeader();
		    this.idColumn = new System.Windows.Forms.ColumnHeader();
		    this.nameText = new System.Windows.Forms.TextBox();
		    this.nameLabel = new System.Windows.Forms.Label();
		    this.mainLayoutPanel.SuspendLayout();
		    this.SuspendLayout();
		    //
		    // mainLayoutPanel
		    //
		    this.mainLayoutPanel.ColumnCount = 2;
		    this.mainLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
		    this.mainLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
		    this.mainLayoutPanel.Controls.Add(this.idText, 1, 1);
		    this.mainLayoutPanel.Controls.Add(this.idLabel, 0, 1);
		    this.mainLayoutPanel.Controls.Add(this.resultsLestView, 0, 2);
		    this.mainLayoutPanel.Controls.Add(this.nameText, 1, 0);
		    this.mainLayoutPanel.Controls.Add(this.nameLabel, 0, 0);
		    this.mainLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
		    this.mainLayoutPanel.Location = new System.Drawing.Point(0, 0);
		    this.mainLayoutPanel.Name = "mainLayoutPanel";
		    this.mainLayoutPanel.RowCount = 3;
		    this.mainLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
		    this.mainLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
		    this.mainLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
		    this.mainLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
		    this.mainLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
		    this.mainLayoutPanel.Size = new System.Drawing.Size(364, 244);
		    this.mainLayoutPanel.TabIndex = 0;
		    //
		    // idText
		    //
		    this.idText.Dock = System.Windows.Forms.DockStyle.Left;
		    this.idText.Location = new System.Drawing.Point(185, 27);
		    this.idText.Name = "idText";
		    this.idText.Size = new System.Drawing.Size(146, 20);
		    this.idText.TabIndex = 4;
		    this.idText.TextChanged += new System.EventHandler(this.onSomeTextChanged);
		    //
		    // idLabel
		    //
		    this.idLabel.Dock = System.Windows.Forms.DockStyle.Right;
		    this.idLabel.Location = new System.Drawing.Point(79, 24);
		    this.idLabel.Name = "idLabel";
		    this.idLabel.Size = new System.Drawing.Size(100, 24);
		    this.idLabel.TabIndex = 3;
		    this.idLabel.Text = Properties.Resources.SearchFormId;
		    this.idLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
		    //
		    // resultsLestView
		    //
		    this.resultsLestView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
		            this.sourceColumn,
		            this.idColumn});
		    this.mainLayoutPanel.SetColumnSpan(this.resultsLestView, 2);
		    this.resultsLestView.Dock = System.Windows.Forms.DockStyle.Fill;
		    this.resultsLestView.FullRowSelect = true;
		    this.resultsLestView.GridLines = true;
		    this.resultsLestView.HideSelection = false;
		    this.resultsLestView.Location = new System.Drawing.Point(0, 50);
		    this.resultsLestView.Margin = new System.Windows.Forms.Padding(0, 2, 0, 0);
		    this.resultsLestView.MultiSelect = false;
		    this.resultsLestView.Name = "resultsLestView";
		    this.resultsLestView.Size = new System.Drawing.Size(364, 194);
		    this.resultsLestView.TabIndex = 0;
		    this.resultsLestView.UseCompatibleStateImageBehavior = false;
		    this.resultsLestView.View = System.Windows.Forms.View.Details;
		    this.resultsLestView.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.onResultsLestViewMouseDoubleClick);
		    //
		    // sourceColumn
		    //
		    this.sourceColumn.Text = Properties.Resources.SearchFormALOrFolder;
		    this.sourceColumn.Width = 300;
		    //
		    // idColumn
		    //
		    this.idColumn.Text = "ID";
		    this.idColumn.Width = 42;
		    //
		    // nameText
		    //
		    this.nameText.Dock = System.Windows.Forms.DockStyle.Left;
		    this.nameText.Location = new System.Drawing.Point(185, 3);
		    this.nameText.Name = "nameText";
		    this.nameText.Size = new System.Drawing.Size(146, 20);
		    this.nameText.TabIndex = 1;
		    this.nameText.TextChanged += new System.EventHandler(this.onSomeTextChanged);
		    //
		    // nameLabel
		    //
		    this.nameLabel.Dock = System.Windows.Forms.DockStyle.Right;
		    this.nameLabel.Location = new System.Drawing.Point(79, 0);
		    this.nameLabel.Name = "nameLabel";
		    this.nameLabel.Size = new System.Drawing.Size(100, 24);
		    this.nameLabel.TabIndex = 2;
		    this.nameLabel.Text = Properties.Resources.SearchFormCommonName;
		    this.nameLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
		    //
		    // SearchForm
		    //
		    this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
		    this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		    this.BackColor = SharpUtils.ColorScheme.Get().MainBackColor;
		    this.ForeColor = SharpUtils.ColorScheme.Get().MainForeColor;
		    this.ClientSize = new System.Drawing.Size(364, 244);
		    this.Controls.Add(this.mainLayoutPanel);
		    this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
		    this.MaximizeBox = false;
		    this.MinimizeBox = false;
		    this.MinimumSize = new System.Drawing.Size(380, 282);
		    this.Name = "SearchForm";
		    this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
		    this.Text = Properties.Resources.SearchFormCaption;
		    this.TopMost = true;
		    this.mainLayoutPanel.ResumeLayout(false);
		    this.mainLayoutPanel.PerformLayout();
		    this.ResumeLayout(false);
		}

		private System.Windows.Forms.TableLayoutPanel mainLayoutPanel;
		private System.Windows.Forms.TextBox idText;
		private System.Windows.Forms.Label idLabel;
		private System.Windows.Forms.ColorizedListView resultsLestView;
		private System.Windows.Forms.ColumnHeader sourceColumn;
		private System.Windows.Forms.TextBox nameText;
		private System.Windows.Forms.Label nameLabel;
		private System.Windows.Forms.ColumnHeader idColumn;
	}
	#endregion
}
