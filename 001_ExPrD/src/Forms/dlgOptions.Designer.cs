namespace ExPrD.Forms
{
    partial class dlgOptions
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
            this.chkShowPrintRaw = new System.Windows.Forms.CheckBox();
            this.chkShowPrintCurrent = new System.Windows.Forms.CheckBox();
            this.chkShowEditor = new System.Windows.Forms.CheckBox();
            this.chkEnableNetworkCalls = new System.Windows.Forms.CheckBox();
            this.lblServerURL = new System.Windows.Forms.Label();
            this.txtServerURL = new System.Windows.Forms.TextBox();
            this.lblEncoding = new System.Windows.Forms.Label();
            this.cmbEncoding = new System.Windows.Forms.ComboBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // chkShowPrintRaw
            // 
            this.chkShowPrintRaw.AutoSize = true;
            this.chkShowPrintRaw.Location = new System.Drawing.Point(12, 12);
            this.chkShowPrintRaw.Name = "chkShowPrintRaw";
            this.chkShowPrintRaw.Size = new System.Drawing.Size(300, 17);
            this.chkShowPrintRaw.TabIndex = 0;
            this.chkShowPrintRaw.Text = "Zobraziť tlačidlo na tlač vstupných dát";
            this.chkShowPrintRaw.UseVisualStyleBackColor = true;
            // 
            // chkShowPrintCurrent
            // 
            this.chkShowPrintCurrent.AutoSize = true;
            this.chkShowPrintCurrent.Location = new System.Drawing.Point(12, 35);
            this.chkShowPrintCurrent.Name = "chkShowPrintCurrent";
            this.chkShowPrintCurrent.Size = new System.Drawing.Size(300, 17);
            this.chkShowPrintCurrent.TabIndex = 1;
            this.chkShowPrintCurrent.Text = "Zobraziť tlačidlo na tlač aktuálnej strany";
            this.chkShowPrintCurrent.UseVisualStyleBackColor = true;
            // 
            // chkShowEditor
            // 
            this.chkShowEditor.AutoSize = true;
            this.chkShowEditor.Location = new System.Drawing.Point(12, 58);
            this.chkShowEditor.Name = "chkShowEditor";
            this.chkShowEditor.Size = new System.Drawing.Size(300, 17);
            this.chkShowEditor.TabIndex = 2;
            this.chkShowEditor.Text = "Zobraziť editor";
            this.chkShowEditor.UseVisualStyleBackColor = true;
            // 
            // chkEnableNetworkCalls
            // 
            this.chkEnableNetworkCalls.AutoSize = true;
            this.chkEnableNetworkCalls.Location = new System.Drawing.Point(12, 81);
            this.chkEnableNetworkCalls.Name = "chkEnableNetworkCalls";
            this.chkEnableNetworkCalls.Size = new System.Drawing.Size(300, 17);
            this.chkEnableNetworkCalls.TabIndex = 3;
            this.chkEnableNetworkCalls.Text = "Povoliť komunikáciu so serverom ExPrint";
            this.chkEnableNetworkCalls.UseVisualStyleBackColor = true;
            // 
            // lblServerURL
            // 
            this.lblServerURL.AutoSize = true;
            this.lblServerURL.Location = new System.Drawing.Point(12, 110);
            this.lblServerURL.Name = "lblServerURL";
            this.lblServerURL.Size = new System.Drawing.Size(100, 13);
            this.lblServerURL.TabIndex = 4;
            this.lblServerURL.Text = "URL servera ExPrint:";
            // 
            // txtServerURL
            // 
            this.txtServerURL.Location = new System.Drawing.Point(130, 107);
            this.txtServerURL.Name = "txtServerURL";
            this.txtServerURL.Size = new System.Drawing.Size(252, 20);
            this.txtServerURL.TabIndex = 5;
            // 
            // lblEncoding
            // 
            this.lblEncoding.AutoSize = true;
            this.lblEncoding.Location = new System.Drawing.Point(12, 139);
            this.lblEncoding.Name = "lblEncoding";
            this.lblEncoding.Size = new System.Drawing.Size(100, 13);
            this.lblEncoding.TabIndex = 6;
            this.lblEncoding.Text = "Predvolené kódovanie:";
            // 
            // cmbEncoding
            // 
            this.cmbEncoding.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbEncoding.FormattingEnabled = true;
            this.cmbEncoding.Location = new System.Drawing.Point(130, 136);
            this.cmbEncoding.Name = "cmbEncoding";
            this.cmbEncoding.Size = new System.Drawing.Size(150, 21);
            this.cmbEncoding.TabIndex = 7;
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(226, 172);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 25);
            this.btnOK.TabIndex = 8;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(307, 172);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 25);
            this.btnCancel.TabIndex = 9;
            this.btnCancel.Text = "Zrušiť";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // dlgOptions
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(394, 209);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.cmbEncoding);
            this.Controls.Add(this.lblEncoding);
            this.Controls.Add(this.txtServerURL);
            this.Controls.Add(this.lblServerURL);
            this.Controls.Add(this.chkEnableNetworkCalls);
            this.Controls.Add(this.chkShowEditor);
            this.Controls.Add(this.chkShowPrintCurrent);
            this.Controls.Add(this.chkShowPrintRaw);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "dlgOptions";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Rozšírené nastavenia";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.CheckBox chkShowPrintRaw;
        private System.Windows.Forms.CheckBox chkShowPrintCurrent;
        private System.Windows.Forms.CheckBox chkShowEditor;
        private System.Windows.Forms.CheckBox chkEnableNetworkCalls;
        private System.Windows.Forms.Label lblServerURL;
        private System.Windows.Forms.TextBox txtServerURL;
        private System.Windows.Forms.Label lblEncoding;
        private System.Windows.Forms.ComboBox cmbEncoding;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
    }
}
