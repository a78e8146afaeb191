namespace ExPrD
{
    partial class frmDefaultPrinter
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblPreviewPrinter = new System.Windows.Forms.Label();
            this.cmbPreviewPrinter = new System.Windows.Forms.ComboBox();
            this.lblPrintPrinter = new System.Windows.Forms.Label();
            this.cmbPrintPrinter = new System.Windows.Forms.ComboBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblPreviewPrinter
            // 
            this.lblPreviewPrinter.AutoSize = true;
            this.lblPreviewPrinter.Location = new System.Drawing.Point(12, 9);
            this.lblPreviewPrinter.Name = "lblPreviewPrinter";
            this.lblPreviewPrinter.Size = new System.Drawing.Size(100, 13);
            this.lblPreviewPrinter.TabIndex = 0;
            this.lblPreviewPrinter.Text = "Tlačiareň pre náhľad:";
            // 
            // cmbPreviewPrinter
            // 
            this.cmbPreviewPrinter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbPreviewPrinter.FormattingEnabled = true;
            this.cmbPreviewPrinter.Location = new System.Drawing.Point(12, 28);
            this.cmbPreviewPrinter.Name = "cmbPreviewPrinter";
            this.cmbPreviewPrinter.Size = new System.Drawing.Size(320, 21);
            this.cmbPreviewPrinter.TabIndex = 1;
            // 
            // lblPrintPrinter
            // 
            this.lblPrintPrinter.AutoSize = true;
            this.lblPrintPrinter.Location = new System.Drawing.Point(12, 60);
            this.lblPrintPrinter.Name = "lblPrintPrinter";
            this.lblPrintPrinter.Size = new System.Drawing.Size(100, 13);
            this.lblPrintPrinter.TabIndex = 2;
            this.lblPrintPrinter.Text = "Tlačiareň pre tlač:";
            // 
            // cmbPrintPrinter
            // 
            this.cmbPrintPrinter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbPrintPrinter.FormattingEnabled = true;
            this.cmbPrintPrinter.Location = new System.Drawing.Point(12, 79);
            this.cmbPrintPrinter.Name = "cmbPrintPrinter";
            this.cmbPrintPrinter.Size = new System.Drawing.Size(320, 21);
            this.cmbPrintPrinter.TabIndex = 3;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(176, 114);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 25);
            this.btnOK.TabIndex = 4;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(257, 114);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 25);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "Zrušiť";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // frmDefaultPrinter
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(344, 151);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.cmbPrintPrinter);
            this.Controls.Add(this.lblPrintPrinter);
            this.Controls.Add(this.cmbPreviewPrinter);
            this.Controls.Add(this.lblPreviewPrinter);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmDefaultPrinter";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Predvolená tlačiareň";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblPreviewPrinter;
        private System.Windows.Forms.ComboBox cmbPreviewPrinter;
        private System.Windows.Forms.Label lblPrintPrinter;
        private System.Windows.Forms.ComboBox cmbPrintPrinter;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
    }
}
