/*
 * Modal dialog that asks for a category name and hands it back through Result. Every text change
 * re-validates the input: restricted characters turn the box MistyRose, show a two-second tooltip
 * and disable Add, and otherwise Add is enabled for any non-empty text. Enter and the Add button
 * both copy the text into Result and set DialogResult to OK, which closes a form shown with
 * ShowDialog. Enter is accepted only while Add is enabled, so both paths share the same check.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using PropWrapper.Properties;
using SharpUtils;

namespace PropWrapper
{
    public class AddCategoryForm : ColorizedForm
    {
        private ToolTip _depToolTip;
        private readonly Color _defTextBackColor;
        /// <summary>
        /// Stays null unless the user confirms, so read it only after DialogResult is OK.
        /// </summary>
        internal string Result { get; private set; }
        
        public AddCategoryForm(string initialCategory)
        {
            InitializeComponent();
            var clr = ColorScheme.Get();
            ForeColor = clr.MainForeColor;
            BackColor = clr.MainBackColor;
            // Handlers are attached before the initial text is assigned, so a non-empty
            // initialCategory is validated at once and can enable Add.
            categoryText.TextChanged += onCategoryTextChanged;
            categoryText.KeyDown += onCategoryTextKeyDown;
            _depToolTip = new ToolTip();
            // Captured before any validation runs, so it holds the box's normal colour that valid
            // text restores.
            _defTextBackColor = categoryText.BackColor;
            categoryText.Text = initialCategory;
        }

        /// <summary>
        /// Starts with an empty box, which leaves Add disabled until text is typed.
        /// </summary>
        public AddCategoryForm() : this(string.Empty) { }

        private void onCategoryTextKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return && addButton.Enabled)
            {
                e.Handled = true;
                Result = categoryText.Text;
                DialogResult = DialogResult.OK;
            }
        }

        private void onCategoryTextChanged(object sender, EventArgs e)
        {
            if (StringExtension.HasRestrictedCharacrters(categoryText.Text))
            {
                _depToolTip.Show(Resources.RestrictedCharsWarning, categoryText, 0, 20, 2000);
                categoryText.BackColor = Color.MistyRose;
                addButton.Enabled = false;
            }
            else
            {
                categoryText.BackColor = _defTextBackColor;
                addButton.Enabled = !string.IsNullOrEmpty(categoryText.Text);
            }
        }

        private void onAddButton(object sender, EventArgs e)
        {
            Result = categoryText.Text;
            DialogResult = DialogResult.OK;
        }

        /* Windows form designer generated code */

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
            this.categoryText = new System.Windows.Forms.TextBox();
            this.addButton = new System.Windows.Forms.ColorizedButton();
            this.SuspendLayout();
            // 
            // categoryText
            // 
            this.categoryText.Location = new System.Drawing.Point(12, 12);
            this.categoryText.Name = "categoryText";
            this.categoryText.Size = new System.Drawing.Size(379, 20);
            this.categoryText.TabIndex = 0;
            // 
            // addButton
            // 
            this.addButton.Enabled = false;
            this.addButton.Location = new System.Drawing.Point(316, 38);
            this.addButton.Name = "addButton";
            this.addButton.Size = new System.Drawing.Size(75, 23);
            this.addButton.TabIndex = 1;
            this.addButton.Text = global::PropWrapper.Properties.Resources.AddButton;
            this.addButton.UseVisualStyleBackColor = true;
            this.addButton.Click += new System.EventHandler(this.onAddButton);
            // 
            // AddCategoryForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(403, 69);
            this.Controls.Add(this.addButton);
            this.Controls.Add(this.categoryText);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "AddCategoryForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = global::PropWrapper.Properties.Resources.AddCategoryCaption;
            this.TopMost = true;
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.TextBox categoryText;
        private System.Windows.Forms.ColorizedButton addButton;
    }
}
