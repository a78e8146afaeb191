namespace ExPrD
{
    partial class frmLicense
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmLicense));
            this.btnAccept = new System.Windows.Forms.Button();
            this.lblCompany = new System.Windows.Forms.Label();
            this.lblSerialNumber = new System.Windows.Forms.Label();
            this.lblLicenseKey = new System.Windows.Forms.Label();
            this.txtCompany = new System.Windows.Forms.TextBox();
            this.txtSerialNumber = new System.Windows.Forms.TextBox();
            this.txtLicenseValue = new System.Windows.Forms.TextBox();
            this.btnCancel = new System.Windows.Forms.Button();
            this.lblRegistered = new System.Windows.Forms.Label();
            this.lblLicenseType = new System.Windows.Forms.Label();
            this.radioLicBasic = new System.Windows.Forms.RadioButton();
            this.radioLicDeveloper = new System.Windows.Forms.RadioButton();
            this.radioModeServer = new System.Windows.Forms.RadioButton();
            this.radioModePC = new System.Windows.Forms.RadioButton();
            this.label1 = new System.Windows.Forms.Label();
            this.panelLicenseMode = new System.Windows.Forms.Panel();
            this.numUsers = new System.Windows.Forms.NumericUpDown();
            this.btnShowLicensedUsers = new System.Windows.Forms.Button();
            this.panelLicenseType = new System.Windows.Forms.Panel();
            this.radioLicRestricted = new System.Windows.Forms.RadioButton();
            this.btnChangeLicense = new System.Windows.Forms.Button();
            this.panelLicenseMode.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numUsers)).BeginInit();
            this.panelLicenseType.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnAccept
            // 
            resources.ApplyResources(this.btnAccept, "btnAccept");
            this.btnAccept.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnAccept.Name = "btnAccept";
            this.btnAccept.UseVisualStyleBackColor = true;
            this.btnAccept.Click += new System.EventHandler(this.btnAccept_Click);
            // 
            // lblCompany
            // 
            resources.ApplyResources(this.lblCompany, "lblCompany");
            this.lblCompany.Name = "lblCompany";
            // 
            // lblSerialNumber
            // 
            resources.ApplyResources(this.lblSerialNumber, "lblSerialNumber");
            this.lblSerialNumber.Name = "lblSerialNumber";
            // 
            // lblLicenseKey
            // 
            resources.ApplyResources(this.lblLicenseKey, "lblLicenseKey");
            this.lblLicenseKey.Name = "lblLicenseKey";
            // 
            // txtCompany
            // 
            resources.ApplyResources(this.txtCompany, "txtCompany");
            this.txtCompany.Name = "txtCompany";
            this.txtCompany.ReadOnly = true;
            this.txtCompany.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtCompany_KeyDown);
            // 
            // txtSerialNumber
            // 
            resources.ApplyResources(this.txtSerialNumber, "txtSerialNumber");
            this.txtSerialNumber.Name = "txtSerialNumber";
            this.txtSerialNumber.ReadOnly = true;
            // 
            // txtLicenseValue
            // 
            resources.ApplyResources(this.txtLicenseValue, "txtLicenseKey");
            this.txtLicenseValue.Name = "txtLicenseKey";
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // lblRegistered
            // 
            resources.ApplyResources(this.lblRegistered, "lblRegistered");
            this.lblRegistered.Name = "lblRegistered";
            // 
            // lblLicenseType
            // 
            resources.ApplyResources(this.lblLicenseType, "lblLicenseType");
            this.lblLicenseType.Name = "lblLicenseType";
            // 
            // radioLicBasic
            // 
            resources.ApplyResources(this.radioLicBasic, "radioLicBasic");
            this.radioLicBasic.Name = "radioLicBasic";
            this.radioLicBasic.TabStop = true;
            this.radioLicBasic.UseVisualStyleBackColor = true;
            // 
            // radioLicDeveloper
            // 
            resources.ApplyResources(this.radioLicDeveloper, "radioLicDeveloper");
            this.radioLicDeveloper.Name = "radioLicDeveloper";
            this.radioLicDeveloper.TabStop = true;
            this.radioLicDeveloper.UseVisualStyleBackColor = true;
            // 
            // radioModeServer
            // 
            resources.ApplyResources(this.radioModeServer, "radioModeServer");
            this.radioModeServer.Name = "radioModeServer";
            this.radioModeServer.TabStop = true;
            this.radioModeServer.UseVisualStyleBackColor = true;
            this.radioModeServer.CheckedChanged += new System.EventHandler(this.radioModePC_CheckedChanged);
            // 
            // radioModePC
            // 
            resources.ApplyResources(this.radioModePC, "radioModePC");
            this.radioModePC.Name = "radioModePC";
            this.radioModePC.TabStop = true;
            this.radioModePC.UseVisualStyleBackColor = true;
            this.radioModePC.CheckedChanged += new System.EventHandler(this.radioModePC_CheckedChanged);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // panelLicenseMode
            // 
            resources.ApplyResources(this.panelLicenseMode, "panelLicenseMode");
            this.panelLicenseMode.Controls.Add(this.numUsers);
            this.panelLicenseMode.Controls.Add(this.radioModePC);
            this.panelLicenseMode.Controls.Add(this.label1);
            this.panelLicenseMode.Controls.Add(this.radioModeServer);
            this.panelLicenseMode.Name = "panelLicenseMode";
            // 
            // numUsers
            // 
            resources.ApplyResources(this.numUsers, "numUsers");
            this.numUsers.Maximum = new decimal(new int[] {
            999,
            0,
            0,
            0});
            this.numUsers.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numUsers.Name = "numUsers";
            this.numUsers.Value = new decimal(new int[] {
            999,
            0,
            0,
            0});
            // 
            // btnShowLicensedUsers
            // 
            resources.ApplyResources(this.btnShowLicensedUsers, "btnShowLicensedUsers");
            this.btnShowLicensedUsers.Name = "btnShowLicensedUsers";
            this.btnShowLicensedUsers.UseVisualStyleBackColor = true;
            this.btnShowLicensedUsers.Click += new System.EventHandler(this.btnShowLicensedUsers_Click);
            // 
            // panelLicenseType
            // 
            resources.ApplyResources(this.panelLicenseType, "panelLicenseType");
            this.panelLicenseType.Controls.Add(this.radioLicRestricted);
            this.panelLicenseType.Controls.Add(this.radioLicDeveloper);
            this.panelLicenseType.Controls.Add(this.radioLicBasic);
            this.panelLicenseType.Controls.Add(this.lblLicenseType);
            this.panelLicenseType.Name = "panelLicenseType";
            // 
            // radioLicRestricted
            // 
            resources.ApplyResources(this.radioLicRestricted, "radioLicRestricted");
            this.radioLicRestricted.Name = "radioLicRestricted";
            this.radioLicRestricted.TabStop = true;
            this.radioLicRestricted.UseVisualStyleBackColor = true;
            // 
            // btnChangeLicense
            // 
            resources.ApplyResources(this.btnChangeLicense, "btnChangeLicense");
            this.btnChangeLicense.Name = "btnChangeLicense";
            this.btnChangeLicense.UseVisualStyleBackColor = true;
            this.btnChangeLicense.Click += new System.EventHandler(this.btnChangeLicense_Click);
            // 
            // frmLicense
            // 
            this.AcceptButton = this.btnAccept;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.btnShowLicensedUsers);
            this.Controls.Add(this.btnChangeLicense);
            this.Controls.Add(this.panelLicenseType);
            this.Controls.Add(this.panelLicenseMode);
            this.Controls.Add(this.lblRegistered);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.txtLicenseValue);
            this.Controls.Add(this.txtSerialNumber);
            this.Controls.Add(this.txtCompany);
            this.Controls.Add(this.lblLicenseKey);
            this.Controls.Add(this.lblSerialNumber);
            this.Controls.Add(this.lblCompany);
            this.Controls.Add(this.btnAccept);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmLicense";
            this.TopMost = true;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmLicense_FormClosing);
            this.Shown += new System.EventHandler(this.frmLicense_Shown);
            this.panelLicenseMode.ResumeLayout(false);
            this.panelLicenseMode.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numUsers)).EndInit();
            this.panelLicenseType.ResumeLayout(false);
            this.panelLicenseType.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button btnAccept;
        private System.Windows.Forms.Label lblCompany;
        private System.Windows.Forms.Label lblSerialNumber;
        private System.Windows.Forms.Label lblLicenseKey;
        private System.Windows.Forms.TextBox txtCompany;
        private System.Windows.Forms.TextBox txtSerialNumber;
        private System.Windows.Forms.TextBox txtLicenseValue;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Label lblRegistered;
        private System.Windows.Forms.Label lblLicenseType;
        private System.Windows.Forms.RadioButton radioLicBasic;
        private System.Windows.Forms.RadioButton radioLicDeveloper;
        private System.Windows.Forms.RadioButton radioModeServer;
        private System.Windows.Forms.RadioButton radioModePC;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Panel panelLicenseMode;
        private System.Windows.Forms.Panel panelLicenseType;
        private System.Windows.Forms.NumericUpDown numUsers;
        private System.Windows.Forms.Button btnChangeLicense;
        private System.Windows.Forms.RadioButton radioLicRestricted;
        private System.Windows.Forms.Button btnShowLicensedUsers;
    }
}
