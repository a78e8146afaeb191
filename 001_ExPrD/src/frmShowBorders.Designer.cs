namespace ExPrD
{
    partial class frmShowBorders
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
            this.lblObjects = new System.Windows.Forms.Label();
            this.lstObjects = new System.Windows.Forms.CheckedListBox();
            this.lblBorderColor = new System.Windows.Forms.Label();
            this.pnlBorderColor = new System.Windows.Forms.Panel();
            this.btnBorderColor = new System.Windows.Forms.Button();
            this.lblBorderWidth = new System.Windows.Forms.Label();
            this.numBorderWidth = new System.Windows.Forms.NumericUpDown();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.colorDialog = new System.Windows.Forms.ColorDialog();
            ((System.ComponentModel.ISupportInitialize)(this.numBorderWidth)).BeginInit();
            this.SuspendLayout();
            // 
            // lblObjects
            // 
            this.lblObjects.AutoSize = true;
            this.lblObjects.Location = new System.Drawing.Point(12, 9);
            this.lblObjects.Name = "lblObjects";
            this.lblObjects.Size = new System.Drawing.Size(150, 13);
            this.lblObjects.TabIndex = 0;
            this.lblObjects.Text = "Objekty kreslené s okrajom:";
            // 
            // lstObjects
            // 
            this.lstObjects.CheckOnClick = true;
            this.lstObjects.FormattingEnabled = true;
            this.lstObjects.Location = new System.Drawing.Point(12, 28);
            this.lstObjects.Name = "lstObjects";
            this.lstObjects.Size = new System.Drawing.Size(340, 139);
            this.lstObjects.TabIndex = 1;
            // 
            // lblBorderColor
            // 
            this.lblBorderColor.AutoSize = true;
            this.lblBorderColor.Location = new System.Drawing.Point(12, 182);
            this.lblBorderColor.Name = "lblBorderColor";
            this.lblBorderColor.Size = new System.Drawing.Size(70, 13);
            this.lblBorderColor.TabIndex = 2;
            this.lblBorderColor.Text = "Farba okraja:";
            // 
            // pnlBorderColor
            // 
            this.pnlBorderColor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlBorderColor.Location = new System.Drawing.Point(100, 178);
            this.pnlBorderColor.Name = "pnlBorderColor";
            this.pnlBorderColor.Size = new System.Drawing.Size(40, 21);
            this.pnlBorderColor.TabIndex = 3;
            // 
            // btnBorderColor
            // 
            this.btnBorderColor.Location = new System.Drawing.Point(146, 177);
            this.btnBorderColor.Name = "btnBorderColor";
            this.btnBorderColor.Size = new System.Drawing.Size(75, 23);
            this.btnBorderColor.TabIndex = 4;
            this.btnBorderColor.Text = "Zmeniť...";
            this.btnBorderColor.UseVisualStyleBackColor = true;
            this.btnBorderColor.Click += new System.EventHandler(this.btnBorderColor_Click);
            // 
            // lblBorderWidth
            // 
            this.lblBorderWidth.AutoSize = true;
            this.lblBorderWidth.Location = new System.Drawing.Point(12, 212);
            this.lblBorderWidth.Name = "lblBorderWidth";
            this.lblBorderWidth.Size = new System.Drawing.Size(70, 13);
            this.lblBorderWidth.TabIndex = 5;
            this.lblBorderWidth.Text = "Šírka okraja:";
            // 
            // numBorderWidth
            // 
            this.numBorderWidth.Location = new System.Drawing.Point(100, 210);
            this.numBorderWidth.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.numBorderWidth.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numBorderWidth.Name = "numBorderWidth";
            this.numBorderWidth.Size = new System.Drawing.Size(60, 20);
            this.numBorderWidth.TabIndex = 6;
            this.numBorderWidth.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(196, 244);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 25);
            this.btnOK.TabIndex = 7;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(277, 244);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 25);
            this.btnCancel.TabIndex = 8;
            this.btnCancel.Text = "Zrušiť";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // frmShowBorders
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(364, 281);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.numBorderWidth);
            this.Controls.Add(this.lblBorderWidth);
            this.Controls.Add(this.btnBorderColor);
            this.Controls.Add(this.pnlBorderColor);
            this.Controls.Add(this.lblBorderColor);
            this.Controls.Add(this.lstObjects);
            this.Controls.Add(this.lblObjects);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmShowBorders";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Zobraziť okraje objektov";
            ((System.ComponentModel.ISupportInitialize)(this.numBorderWidth)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblObjects;
        private System.Windows.Forms.CheckedListBox lstObjects;
        private System.Windows.Forms.Label lblBorderColor;
        private System.Windows.Forms.Panel pnlBorderColor;
        private System.Windows.Forms.Button btnBorderColor;
        private System.Windows.Forms.Label lblBorderWidth;
        private System.Windows.Forms.NumericUpDown numBorderWidth;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.ColorDialog colorDialog;
    }
}
