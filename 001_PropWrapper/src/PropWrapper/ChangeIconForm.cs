/*
 * Modal picker that shows every icon in PropUtils.DepIcons as a 32×32 tile and returns the chosen
 * icon's position in that list. The constructor fills an image list and adds one list item per
 * icon, giving item i image index i. The double-clicked item's ImageIndex is therefore an index
 * into PropUtils.DepIcons.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using PropWrapper.Properties;
using SharpUtils;

namespace PropWrapper
{
    public class ChangeIconForm : ColorizedForm
    {
        /// <summary>
        /// Defaults to 0, which is also a valid icon index, so callers must check for
        /// DialogResult.OK before using it.
        /// </summary>
        internal int Result { get; private set; }

        public ChangeIconForm()
        {
            InitializeComponent();
            // BeginUpdate and EndUpdate bracket the loop so the list view redraws once after all
            // items are added rather than once per item.
            iconsList.BeginUpdate();
            iconsList.LargeImageList = new ImageList()
            {
                ColorDepth = ColorDepth.Depth32Bit, ImageSize = new Size(32, 32)
            };
            for (int i = 0; i < PropUtils.DepIcons.Count; i++)
            {
                iconsList.LargeImageList.Images.Add(PropUtils.DepIcons[i]);
                iconsList.Items.Add(new ListViewItem() {ImageIndex = i});
            }
            iconsList.EndUpdate();
            iconsList.DoubleClick += onIconsListDoubleClick;
            var clr = ColorScheme.Get();
            BackColor = clr.MainBackColor;
            ForeColor = clr.MainForeColor;
        }

        private void onIconsListDoubleClick(object sender, EventArgs e)
        {
            // The list is single-select, so this is false only when the double-click happened with
            // nothing selected.
            if (iconsList.SelectedItems.Count == 1)
            {
                Result = iconsList.SelectedItems[0].ImageIndex;
                DialogResult = DialogResult.OK;
            }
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
            this.iconsList = new System.Windows.Forms.ColorizedListView();
            this.SuspendLayout();
            // 
            // iconsList
            // 
            this.iconsList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.iconsList.HideSelection = false;
            this.iconsList.Location = new System.Drawing.Point(0, 0);
            this.iconsList.MultiSelect = false;
            this.iconsList.Name = "iconsList";
            this.iconsList.Size = new System.Drawing.Size(503, 353);
            this.iconsList.TabIndex = 0;
            this.iconsList.UseCompatibleStateImageBehavior = false;
            // 
            // ChangeIconForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(503, 353);
            this.Controls.Add(this.iconsList);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "ChangeIconForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = global::PropWrapper.Properties.Resources.UIFieldSetIconCaption;
            this.TopMost = true;
            this.ResumeLayout(false);

        }

        #endregion

        private ColorizedListView iconsList;
    }
}
