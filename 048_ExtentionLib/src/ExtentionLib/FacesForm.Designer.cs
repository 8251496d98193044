using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using PersonExtentions;
using ExtentionLib.Properties;

namespace ExtentionLib
{
    public partial class FacesForm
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
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FacesForm));
            this.setFacesButton = new ColorizedButton();
            this.removeFacesButton = new ColorizedButton();
            this.okButton = new ColorizedButton();
            this.cancelButton = new ColorizedButton();
            this.personPhoto = new PictureBox();
            this.setAsPictureCheck = new CheckBox();
            this.sessionNotificationLabel = new Label();
            this.removeFacesProButton = new ColorizedButton();
            ((ISupportInitialize)(this.personPhoto)).BeginInit();
            this.SuspendLayout();
            // 
            // setFacesButton
            // 
            this.setFacesButton.Enabled = false;
            this.setFacesButton.Image = Resources.face_image;
            this.setFacesButton.ImageAlign = ContentAlignment.TopCenter;
            this.setFacesButton.Location = new Point(165, 272);
            this.setFacesButton.Name = "setFacesButton";
            this.setFacesButton.Size = new Size(160, 68);
            this.setFacesButton.TabIndex = 1;
            this.setFacesButton.Text = Resources.GUI_FACE_CAPTURE_START;
            this.setFacesButton.TextAlign = ContentAlignment.BottomCenter;
            this.setFacesButton.UseVisualStyleBackColor = true;
            this.setFacesButton.Click += this.onSetFacesButton;
            // 
            // removeFacesButton
            // 
            this.removeFacesButton.Enabled = false;
            this.removeFacesButton.Image = Resources.remove_picture_small;
            this.removeFacesButton.ImageAlign = ContentAlignment.MiddleLeft;
            this.removeFacesButton.Location = new Point(5, 272);
            this.removeFacesButton.Name = "removeFacesButton";
            this.removeFacesButton.Size = new Size(160, 34);
            this.removeFacesButton.TabIndex = 2;
            this.removeFacesButton.Text = Resources.GUI_FACE_REMOVE;
            this.removeFacesButton.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.removeFacesButton.UseVisualStyleBackColor = true;
            this.removeFacesButton.Click += this.onRemoveFacesButton;
            // 
            // okButton
            // 
            this.okButton.Enabled = false;
            this.okButton.Location = new Point(156, 346);
            this.okButton.Name = "okButton";
            this.okButton.Size = new Size(82, 24);
            this.okButton.TabIndex = 4;
            this.okButton.Text = Resources.GUI_OK;
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += this.onOkButton;
            // 
            // cancelButton
            // 
            this.cancelButton.Location = new Point(244, 346);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new Size(82, 24);
            this.cancelButton.TabIndex = 3;
            this.cancelButton.Text = Resources.GUI_CANCEL;
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += this.onCancelButton;
            // 
            // personPhoto
            // 
            this.personPhoto.BackgroundImageLayout = ImageLayout.Zoom;
            this.personPhoto.Enabled = false;
            this.personPhoto.Location = new Point(5, 31);
            this.personPhoto.Name = "personPhoto";
            this.personPhoto.Size = new Size(320, 240);
            this.personPhoto.TabIndex = 5;
            this.personPhoto.TabStop = false;
            // 
            // setAsPictureCheck
            // 
            this.setAsPictureCheck.Enabled = false;
            this.setAsPictureCheck.Location = new Point(13, 353);
            this.setAsPictureCheck.Name = "setAsPictureCheck";
            this.setAsPictureCheck.Size = new Size(137, 18);
            this.setAsPictureCheck.TabIndex = 6;
            this.setAsPictureCheck.Text = Resources.GUI_FACE_PICTURE_AS_PHOTO;
            this.setAsPictureCheck.UseVisualStyleBackColor = true;
            // 
            // sessionNotificationLabel
            // 
            this.sessionNotificationLabel.Location = new Point(12, 5);
            this.sessionNotificationLabel.Name = "sessionNotificationLabel";
            this.sessionNotificationLabel.Size = new Size(312, 23);
            this.sessionNotificationLabel.TabIndex = 7;
            this.sessionNotificationLabel.Text = Resources.SESSION_INITIALIZATION;
            this.sessionNotificationLabel.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // removeFacesProButton
            // 
            this.removeFacesProButton.Enabled = false;
            this.removeFacesProButton.Image = Resources.remove_picture_small_pro;
            this.removeFacesProButton.ImageAlign = ContentAlignment.MiddleLeft;
            this.removeFacesProButton.Location = new Point(5, 306);
            this.removeFacesProButton.Name = "removeFacesProButton";
            this.removeFacesProButton.Size = new Size(160, 34);
            this.removeFacesProButton.TabIndex = 8;
            this.removeFacesProButton.Text = Resources.GUI_FACE_PRO_REMOVE;
            this.removeFacesProButton.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.removeFacesProButton.UseVisualStyleBackColor = true;
            this.removeFacesProButton.Click += this.onRemoveFacesProButton;
            // 
            // FacesForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(331, 379);
            this.Controls.Add(this.removeFacesProButton);
            this.Controls.Add(this.sessionNotificationLabel);
            this.Controls.Add(this.setAsPictureCheck);
            this.Controls.Add(this.personPhoto);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.removeFacesButton);
            this.Controls.Add(this.setFacesButton);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FacesForm";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = Resources.GUI_MEF_CAPTION;
            this.Load += this.onMainExtentionFormLoad;
            ((System.ComponentModel.ISupportInitialize)(this.personPhoto)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private ColorizedButton setFacesButton;
        private ColorizedButton removeFacesButton;
        private ColorizedButton okButton;
        private ColorizedButton cancelButton;
        private PictureBox personPhoto;
        private CheckBox setAsPictureCheck;
        private Label sessionNotificationLabel;
        private ColorizedButton removeFacesProButton;
    }
}
