using System;
using System.Windows.Forms;

namespace DbImport2.DbImport2Run
{
    partial class DuplicateFoundForm
    {
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        ///  Designer support - do not modify
        ///  the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources
                = new System.ComponentModel.ComponentResourceManager(typeof(DuplicateFoundForm));
            RadioButtonStop = new RadioButton();
            RadioButtonWriteAsIs = new RadioButton();
            RadioButtonWriteEmpty = new RadioButton();
            buttonSelect = new Button();
            lblDuplFoundWhatToDo = new Label();
            SuspendLayout();
            //
            // RadioButtonStop
            //
            RadioButtonStop.AutoSize = true;
            RadioButtonStop.Checked = true;
            RadioButtonStop.Location = new System.Drawing.Point(12, 25);
            RadioButtonStop.Name = "RadioButtonStop";
            RadioButtonStop.Size = new System.Drawing.Size(140, 17);
            RadioButtonStop.TabIndex = 0;
            RadioButtonStop.TabStop = true;
            RadioButtonStop.Text = "Не записывать ничего";
            RadioButtonStop.UseVisualStyleBackColor = true;
            //
            // RadioButtonWriteAsIs
            //
            RadioButtonWriteAsIs.AutoSize = true;
            RadioButtonWriteAsIs.Location = new System.Drawing.Point(12, 47);
            RadioButtonWriteAsIs.Name = "RadioButtonWriteAsIs";
            RadioButtonWriteAsIs.Size = new System.Drawing.Size(130, 17);
            RadioButtonWriteAsIs.TabIndex = 1;
            RadioButtonWriteAsIs.Text = "Записать дубликаты";
            RadioButtonWriteAsIs.UseVisualStyleBackColor = true;
            //
            // RadioButtonWriteEmpty
            //
            RadioButtonWriteEmpty.AutoSize = true;
            RadioButtonWriteEmpty.Location = new System.Drawing.Point(12, 70);
            RadioButtonWriteEmpty.Name = "RadioButtonWriteEmpty";
            RadioButtonWriteEmpty.Size = new System.Drawing.Size(263, 17);
            RadioButtonWriteEmpty.TabIndex = 2;
            RadioButtonWriteEmpty.Text = "Записать вместо дубликатов пустые значения";
            RadioButtonWriteEmpty.UseVisualStyleBackColor = true;
            //
            // buttonSelect
            //
            buttonSelect.Location = new System.Drawing.Point(12, 93);
            buttonSelect.Name = "buttonSelect";
            buttonSelect.Size = new System.Drawing.Size(75, 23);
            buttonSelect.TabIndex = 3;
            buttonSelect.Text = "Выбрать";
            buttonSelect.UseVisualStyleBackColor = true;
            buttonSelect.Click += new EventHandler(buttonSelect_Click);
            //
            // lblDuplFoundWhatToDo
            //
            lblDuplFoundWhatToDo.AutoSize = true;
            lblDuplFoundWhatToDo.Location = new System.Drawing.Point(9, 9);
            lblDuplFoundWhatToDo.Name = "lblDuplFoundWhatToDo";
            lblDuplFoundWhatToDo.Size = new System.Drawing.Size(484, 13);
            lblDuplFoundWhatToDo.TabIndex = 4;
            lblDuplFoundWhatToDo.Text =
                "Некоторые импортируемые коды карт совпадают с имеющимися в Интеллекте. Что делать?";
            //
            // DuplicateFoundForm
            //
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(500, 125);
            Controls.Add(lblDuplFoundWhatToDo);
            Controls.Add(buttonSelect);
            Controls.Add(RadioButtonWriteEmpty);
            Controls.Add(RadioButtonWriteAsIs);
            Controls.Add(RadioButtonStop);
            Icon = ((System.Drawing.Icon) (resources.GetObject("$this.Icon")));
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "DuplicateFoundForm";
            StartPosition = FormStartPosition.CenterParent;
            Text = "Обнаружены дубликаты";
            FormClosing += new FormClosingEventHandler(DuplicateFoundForm_FormClosing);
            Load += new EventHandler(DuplicateFoundForm_Load);
            ResumeLayout(false);
            PerformLayout();
        }

        private System.ComponentModel.IContainer components;
        private Button buttonSelect;
        private Label lblDuplFoundWhatToDo;
        internal RadioButton RadioButtonStop;
        internal RadioButton RadioButtonWriteAsIs;
        internal RadioButton RadioButtonWriteEmpty;
    }
}
