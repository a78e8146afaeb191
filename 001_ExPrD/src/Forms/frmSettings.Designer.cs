namespace ExPrD.Forms
{
    partial class frmSettings
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmSettings));
            this.dgSettings = new System.Windows.Forms.DataGridView();
            this.colName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colDefaultValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colIsReadOnly = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.colPropertyType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colSerializeAs = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.btnClose = new System.Windows.Forms.Button();
            this.settingsBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.btnClearSettings = new System.Windows.Forms.Button();
            this.tabSettings = new System.Windows.Forms.TabControl();
            this.tabApplication = new System.Windows.Forms.TabPage();
            this.tabDB = new System.Windows.Forms.TabPage();
            this.dgSettingsDB = new System.Windows.Forms.DataGridView();
            this.dsUserSettings = new System.Data.DataSet();
            this.tblUserSettings = new System.Data.DataTable();
            this.dataColumn1 = new System.Data.DataColumn();
            this.dataColumn2 = new System.Data.DataColumn();
            this.dataColumn3 = new System.Data.DataColumn();
            this.dataColumn4 = new System.Data.DataColumn();
            this.dataColumn5 = new System.Data.DataColumn();
            this.dataColumn6 = new System.Data.DataColumn();
            this.dataColumn7 = new System.Data.DataColumn();
            this.dataColumn8 = new System.Data.DataColumn();
            this.dataColumn9 = new System.Data.DataColumn();
            this.colKey = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colStrVal = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colIntVal = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colBoolVal = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.colDateVal = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colDecVal = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colModifiedUser = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colModifiedDate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colSystemKey = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.dgSettings)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.settingsBindingSource)).BeginInit();
            this.tabSettings.SuspendLayout();
            this.tabApplication.SuspendLayout();
            this.tabDB.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgSettingsDB)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsUserSettings)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tblUserSettings)).BeginInit();
            this.SuspendLayout();
            // 
            // dgSettings
            // 
            this.dgSettings.AllowUserToAddRows = false;
            this.dgSettings.AllowUserToDeleteRows = false;
            this.dgSettings.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgSettings.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colName,
            this.colDefaultValue,
            this.colIsReadOnly,
            this.colPropertyType,
            this.colSerializeAs});
            resources.ApplyResources(this.dgSettings, "dgSettings");
            this.dgSettings.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this.dgSettings.Name = "dgSettings";
            this.dgSettings.RowHeadersVisible = false;
            // 
            // colName
            // 
            resources.ApplyResources(this.colName, "colName");
            this.colName.Name = "colName";
            // 
            // colDefaultValue
            // 
            this.colDefaultValue.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            resources.ApplyResources(this.colDefaultValue, "colDefaultValue");
            this.colDefaultValue.Name = "colDefaultValue";
            // 
            // colIsReadOnly
            // 
            resources.ApplyResources(this.colIsReadOnly, "colIsReadOnly");
            this.colIsReadOnly.Name = "colIsReadOnly";
            // 
            // colPropertyType
            // 
            resources.ApplyResources(this.colPropertyType, "colPropertyType");
            this.colPropertyType.Name = "colPropertyType";
            // 
            // colSerializeAs
            // 
            resources.ApplyResources(this.colSerializeAs, "colSerializeAs");
            this.colSerializeAs.Name = "colSerializeAs";
            // 
            // btnClose
            // 
            resources.ApplyResources(this.btnClose, "btnClose");
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Name = "btnClose";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // btnClearSettings
            // 
            resources.ApplyResources(this.btnClearSettings, "btnClearSettings");
            this.btnClearSettings.Name = "btnClearSettings";
            this.btnClearSettings.UseVisualStyleBackColor = true;
            this.btnClearSettings.Click += new System.EventHandler(this.btnClearSettings_Click);
            // 
            // tabSettings
            // 
            resources.ApplyResources(this.tabSettings, "tabSettings");
            this.tabSettings.Controls.Add(this.tabApplication);
            this.tabSettings.Controls.Add(this.tabDB);
            this.tabSettings.Name = "tabSettings";
            this.tabSettings.SelectedIndex = 0;
            // 
            // tabApplication
            // 
            this.tabApplication.Controls.Add(this.dgSettings);
            this.tabApplication.Controls.Add(this.btnClearSettings);
            resources.ApplyResources(this.tabApplication, "tabApplication");
            this.tabApplication.Name = "tabApplication";
            this.tabApplication.UseVisualStyleBackColor = true;
            // 
            // tabDB
            // 
            this.tabDB.Controls.Add(this.dgSettingsDB);
            resources.ApplyResources(this.tabDB, "tabDB");
            this.tabDB.Name = "tabDB";
            this.tabDB.UseVisualStyleBackColor = true;
            // 
            // dgSettingsDB
            // 
            this.dgSettingsDB.AllowUserToAddRows = false;
            this.dgSettingsDB.AllowUserToDeleteRows = false;
            this.dgSettingsDB.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgSettingsDB.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colKey,
            this.colStrVal,
            this.colIntVal,
            this.colBoolVal,
            this.colDateVal,
            this.colDecVal,
            this.colModifiedUser,
            this.colModifiedDate,
            this.colSystemKey});
            resources.ApplyResources(this.dgSettingsDB, "dgSettingsDB");
            this.dgSettingsDB.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this.dgSettingsDB.Name = "dgSettingsDB";
            this.dgSettingsDB.RowHeadersVisible = false;
            // 
            // dsUserSettings
            // 
            this.dsUserSettings.DataSetName = "UserSettingsDataset";
            this.dsUserSettings.Locale = new System.Globalization.CultureInfo("");
            this.dsUserSettings.Tables.AddRange(new System.Data.DataTable[] {
            this.tblUserSettings});
            // 
            // tblUserSettings
            // 
            this.tblUserSettings.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumn1,
            this.dataColumn2,
            this.dataColumn3,
            this.dataColumn4,
            this.dataColumn5,
            this.dataColumn6,
            this.dataColumn7,
            this.dataColumn8,
            this.dataColumn9});
            this.tblUserSettings.TableName = "UserSettings";
            // 
            // dataColumn1
            // 
            this.dataColumn1.ColumnName = "Key";
            // 
            // dataColumn2
            // 
            this.dataColumn2.ColumnName = "strval";
            // 
            // dataColumn3
            // 
            this.dataColumn3.ColumnName = "intval";
            this.dataColumn3.DataType = typeof(int);
            // 
            // dataColumn4
            // 
            this.dataColumn4.ColumnName = "boolval";
            this.dataColumn4.DataType = typeof(bool);
            // 
            // dataColumn5
            // 
            this.dataColumn5.ColumnName = "dateval";
            this.dataColumn5.DataType = typeof(System.DateTime);
            // 
            // dataColumn6
            // 
            this.dataColumn6.ColumnName = "decval";
            this.dataColumn6.DataType = typeof(decimal);
            // 
            // dataColumn7
            // 
            this.dataColumn7.ColumnName = "modifiedUser";
            // 
            // dataColumn8
            // 
            this.dataColumn8.ColumnName = "modifiedDate";
            this.dataColumn8.DataType = typeof(System.DateTime);
            // 
            // dataColumn9
            // 
            this.dataColumn9.ColumnName = "systemKey";
            this.dataColumn9.DataType = typeof(bool);
            // 
            // colKey
            // 
            this.colKey.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.colKey.DataPropertyName = "Key";
            resources.ApplyResources(this.colKey, "colKey");
            this.colKey.Name = "colKey";
            // 
            // colStrVal
            // 
            this.colStrVal.DataPropertyName = "strval";
            resources.ApplyResources(this.colStrVal, "colStrVal");
            this.colStrVal.Name = "colStrVal";
            // 
            // colIntVal
            // 
            this.colIntVal.DataPropertyName = "intval";
            resources.ApplyResources(this.colIntVal, "colIntVal");
            this.colIntVal.Name = "colIntVal";
            // 
            // colBoolVal
            // 
            this.colBoolVal.DataPropertyName = "boolval";
            resources.ApplyResources(this.colBoolVal, "colBoolVal");
            this.colBoolVal.Name = "colBoolVal";
            this.colBoolVal.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.colBoolVal.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // colDateVal
            // 
            this.colDateVal.DataPropertyName = "dateval";
            resources.ApplyResources(this.colDateVal, "colDateVal");
            this.colDateVal.Name = "colDateVal";
            // 
            // colDecVal
            // 
            this.colDecVal.DataPropertyName = "decval";
            resources.ApplyResources(this.colDecVal, "colDecVal");
            this.colDecVal.Name = "colDecVal";
            // 
            // colModifiedUser
            // 
            this.colModifiedUser.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
            this.colModifiedUser.DataPropertyName = "modifiedUser";
            resources.ApplyResources(this.colModifiedUser, "colModifiedUser");
            this.colModifiedUser.Name = "colModifiedUser";
            // 
            // colModifiedDate
            // 
            this.colModifiedDate.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
            this.colModifiedDate.DataPropertyName = "modifiedDate";
            resources.ApplyResources(this.colModifiedDate, "colModifiedDate");
            this.colModifiedDate.Name = "colModifiedDate";
            // 
            // colSystemKey
            // 
            this.colSystemKey.DataPropertyName = "systemKey";
            resources.ApplyResources(this.colSystemKey, "colSystemKey");
            this.colSystemKey.Name = "colSystemKey";
            this.colSystemKey.ReadOnly = true;
            this.colSystemKey.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.colSystemKey.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // frmSettings
            // 
            this.AcceptButton = this.btnClose;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tabSettings);
            this.Controls.Add(this.btnClose);
            this.Name = "frmSettings";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.frmSettings_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dgSettings)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.settingsBindingSource)).EndInit();
            this.tabSettings.ResumeLayout(false);
            this.tabApplication.ResumeLayout(false);
            this.tabDB.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgSettingsDB)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsUserSettings)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tblUserSettings)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.DataGridView dgSettings;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.BindingSource settingsBindingSource;
        private System.Windows.Forms.Button btnClearSettings;
        private System.Windows.Forms.TabControl tabSettings;
        private System.Windows.Forms.TabPage tabApplication;
        private System.Windows.Forms.TabPage tabDB;
        private System.Data.DataSet dsUserSettings;
        private System.Data.DataTable tblUserSettings;
        private System.Data.DataColumn dataColumn1;
        private System.Data.DataColumn dataColumn2;
        private System.Data.DataColumn dataColumn3;
        private System.Data.DataColumn dataColumn4;
        private System.Data.DataColumn dataColumn5;
        private System.Data.DataColumn dataColumn6;
        private System.Data.DataColumn dataColumn7;
        private System.Data.DataColumn dataColumn8;
        private System.Data.DataColumn dataColumn9;
        private System.Windows.Forms.DataGridView dgSettingsDB;
        private System.Windows.Forms.DataGridViewTextBoxColumn colName;
        private System.Windows.Forms.DataGridViewTextBoxColumn colDefaultValue;
        private System.Windows.Forms.DataGridViewCheckBoxColumn colIsReadOnly;
        private System.Windows.Forms.DataGridViewTextBoxColumn colPropertyType;
        private System.Windows.Forms.DataGridViewTextBoxColumn colSerializeAs;
        private System.Windows.Forms.DataGridViewTextBoxColumn colKey;
        private System.Windows.Forms.DataGridViewTextBoxColumn colStrVal;
        private System.Windows.Forms.DataGridViewTextBoxColumn colIntVal;
        private System.Windows.Forms.DataGridViewCheckBoxColumn colBoolVal;
        private System.Windows.Forms.DataGridViewTextBoxColumn colDateVal;
        private System.Windows.Forms.DataGridViewTextBoxColumn colDecVal;
        private System.Windows.Forms.DataGridViewTextBoxColumn colModifiedUser;
        private System.Windows.Forms.DataGridViewTextBoxColumn colModifiedDate;
        private System.Windows.Forms.DataGridViewCheckBoxColumn colSystemKey;
    }
}
