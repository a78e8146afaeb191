/*
 * Shows user and licensing figures from the database and lists the user log in a grid. The
 * constructor reads the user and run counts, derives the licensed and remaining seat figures from
 * the license in Settings, and colors the remaining figure. It then has the database layer fill
 * the form's own DataSet and binds the grid to that table. Export writes the grid as CSV to a path
 * picked in the file dialog.
 */
namespace ExPrD.Forms
{
    using ExPrD.Database;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Windows.Forms;

    public class dlgUsers : Form
    {
        private System.Windows.Forms.DataGridViewTextBoxColumn Hostname;
        private System.Windows.Forms.DataGridViewTextBoxColumn LoginFirst;
        private System.Windows.Forms.DataGridViewTextBoxColumn LoginLast;
        private IContainer components = null;
        private DataGridView dgUsers;
        private Button btnExport;
        private Label lblRuns;
        private Label lblUsers;
        private Button btnClose;
        private OpenFileDialog openFileDlg;
        private DataSet dsUserLogs;
        private DataTable tblUserLogs;
        private DataColumn dataColumn1;
        private DataColumn dataColumn2;
        private DataColumn dataColumn3;
        private DataColumn dataColumn4;
        private DataColumn dataColumn5;
        private DataColumn dataColumn6;
        private Label label1;
        private NumericUpDown numUsersCount;
        private NumericUpDown numRemainingLicenses;
        private NumericUpDown numRunsCount;
        private DataGridViewTextBoxColumn UserId;
        private DataGridViewTextBoxColumn Username;
        private DataGridViewTextBoxColumn RunsCount;
        private PictureBox picWarning;
        private PictureBox picError;
        private PictureBox picOK;
        private NumericUpDown numLicensedUsers;
        private Label lblAllLicensed;
        /// <summary>
        /// These are the background colors for the remaining-seats box: green when seats are left,
        /// yellow at zero, red below zero.
        /// </summary>
        internal static Color OK_COLOR = System.Drawing.Color.PaleGreen;
        internal static Color ERROR_COLOR = System.Drawing.Color.MistyRose;
        internal static Color WARN_COLOR = System.Drawing.Color.LemonChiffon;

        public dlgUsers()
        {
            this.InitializeComponent();
            this.openFileDlg.InitialDirectory = Constants.applicationDir;
            int usersCount = DBConnection.Instance.GetUsersCount();
            int totalRunsCount = DBConnection.Instance.GetTotalRunsCount();
            this.numRunsCount.Value = totalRunsCount;
            this.numUsersCount.Value = usersCount;
            if ((Settings.LicenseItemFromDB != null) && (Settings.LicenseItemFromDB.LicType != null))
            {
                // In ping mode no seat figure is computed, so both boxes are pinned at their
                // Maximum and no color or icon is applied.
                if (Settings.LicenseItemFromDB.LicType.LicenseMode == ExPrD.License.ExPrintLicenseTypeMachine.PingLicense)
                {
                    this.numLicensedUsers.Value = this.numLicensedUsers.Maximum;
                    this.numRemainingLicenses.Value = this.numRemainingLicenses.Maximum;
                }
                else
                {
                    this.numLicensedUsers.Value = Settings.LicenseItemFromDB.LicType.LicensedUsersCount;
                    // Remaining seats are licensed seats minus current users, clamped into the
                    // control's range so the Value assignment cannot throw. For example, 10
                    // licensed and 7 users gives 3, while 1200 licensed and 50 users gives 1150,
                    // which is clamped to 999.
                    this.numRemainingLicenses.Value = Math.Max(this.numRemainingLicenses.Minimum, Math.Min(this.numRemainingLicenses.Maximum, Settings.LicenseItemFromDB.LicType.LicensedUsersCount - usersCount));
                    // Exactly zero remaining shows the warning icon. The below-zero branch is
                    // reached only when Minimum is negative, because the clamp floors the value at
                    // Minimum.
                    if (this.numRemainingLicenses.Value == 0M)
                    {
                        this.picWarning.Visible = true;
                        this.numRemainingLicenses.BackColor = WARN_COLOR;
                    }
                    else if (this.numRemainingLicenses.Value > 0M)
                    {
                        this.numRemainingLicenses.BackColor = OK_COLOR;
                    }
                    else if (this.numRemainingLicenses.Value < 0M)
                    {
                        this.picError.Visible = true;
                        this.numRemainingLicenses.BackColor = ERROR_COLOR;
                    }
                }
            }
            else
            {
                // With no stored license or license type, both boxes fall to their Minimum and
                // keep the default background.
                this.numLicensedUsers.Value = this.numLicensedUsers.Minimum;
                this.numRemainingLicenses.Value = this.numRemainingLicenses.Minimum;
            }
            // The call takes dsUserLogs by ref and may replace it, so the grid is bound
            // afterwards, to the table looked up by name.
            DBConnection.Instance.FillUsersLogDataset(ref this.dsUserLogs, this.tblUserLogs.TableName);
            this.dgUsers.DataSource = this.dsUserLogs.Tables[this.tblUserLogs.TableName];
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            base.Close();
        }

        private void btnExport_Click(object sender, EventArgs e)
        {
            // The open dialog acts as a save picker: CheckFileExists is off and the default name
            // is licensed-users.csv, so a new file can be chosen.
            if (this.openFileDlg.ShowDialog(this) == DialogResult.OK)
            {
                Procedures.ExportDataGridToCSV(ref this.dgUsers, this.openFileDlg.FileName);
                Procedures.ShowInformation("Export ukončený!", MessageBoxButtons.OK);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// AutoGenerateColumns is off, so each grid column's DataPropertyName must match a
        /// ColumnName in tblUserLogs to show data.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager manager = new ComponentResourceManager(typeof(dlgUsers));
            DataGridViewCellStyle style = new DataGridViewCellStyle();
            this.dgUsers = new DataGridView();
            this.UserId = new DataGridViewTextBoxColumn();
            this.Username = new DataGridViewTextBoxColumn();
            this.Hostname = new DataGridViewTextBoxColumn();
            this.LoginFirst = new DataGridViewTextBoxColumn();
            this.LoginLast = new DataGridViewTextBoxColumn();
            this.RunsCount = new DataGridViewTextBoxColumn();
            this.dsUserLogs = new DataSet();
            this.tblUserLogs = new DataTable();
            this.dataColumn1 = new DataColumn();
            this.dataColumn2 = new DataColumn();
            this.dataColumn3 = new DataColumn();
            this.dataColumn4 = new DataColumn();
            this.dataColumn5 = new DataColumn();
            this.dataColumn6 = new DataColumn();
            this.btnExport = new Button();
            this.lblRuns = new Label();
            this.lblUsers = new Label();
            this.btnClose = new Button();
            this.openFileDlg = new OpenFileDialog();
            this.label1 = new Label();
            this.numUsersCount = new NumericUpDown();
            this.numRemainingLicenses = new NumericUpDown();
            this.numRunsCount = new NumericUpDown();
            this.picWarning = new PictureBox();
            this.picError = new PictureBox();
            this.picOK = new PictureBox();
            this.numLicensedUsers = new NumericUpDown();
            this.lblAllLicensed = new Label();
            ((ISupportInitialize) this.dgUsers).BeginInit();
            ((ISupportInitialize) this.dsUserLogs).BeginInit();
            ((ISupportInitialize) this.tblUserLogs).BeginInit();
            ((ISupportInitialize) this.numUsersCount).BeginInit();
            ((ISupportInitialize) this.numRemainingLicenses).BeginInit();
            ((ISupportInitialize) this.numRunsCount).BeginInit();
            ((ISupportInitialize) this.picWarning).BeginInit();
            ((ISupportInitialize) this.picError).BeginInit();
            ((ISupportInitialize) this.picOK).BeginInit();
            ((ISupportInitialize) this.numLicensedUsers).BeginInit();
            base.SuspendLayout();
            manager.ApplyResources(this.dgUsers, "dgUsers");
            this.dgUsers.AllowUserToAddRows = false;
            this.dgUsers.AllowUserToDeleteRows = false;
            this.dgUsers.AutoGenerateColumns = false;
            this.dgUsers.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgUsers.Columns.AddRange(new DataGridViewColumn[] { this.UserId, this.Username, this.Hostname, this.LoginFirst, this.LoginLast, this.RunsCount });
            this.dgUsers.DataSource = this.dsUserLogs;
            this.dgUsers.EditMode = DataGridViewEditMode.EditProgrammatically;
            this.dgUsers.Name = "dgUsers";
            this.dgUsers.ReadOnly = true;
            this.dgUsers.RowHeadersVisible = false;
            this.UserId.DataPropertyName = "UserId";
            manager.ApplyResources(this.UserId, "UserId");
            this.UserId.Name = "UserId";
            this.UserId.ReadOnly = true;
            this.Username.DataPropertyName = "Username";
            manager.ApplyResources(this.Username, "Username");
            this.Username.Name = "Username";
            this.Username.ReadOnly = true;
            this.Hostname.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.Hostname.DataPropertyName = "Hostname";
            manager.ApplyResources(this.Hostname, "Hostname");
            this.Hostname.Name = "Hostname";
            this.Hostname.ReadOnly = true;
            this.LoginFirst.DataPropertyName = "LoginFirst";
            manager.ApplyResources(this.LoginFirst, "LoginFirst");
            this.LoginFirst.Name = "LoginFirst";
            this.LoginFirst.ReadOnly = true;
            this.LoginLast.DataPropertyName = "LoginLast";
            manager.ApplyResources(this.LoginLast, "LoginLast");
            this.LoginLast.Name = "LoginLast";
            this.LoginLast.ReadOnly = true;
            this.RunsCount.DataPropertyName = "RunsCount";
            style.Alignment = DataGridViewContentAlignment.MiddleRight;
            this.RunsCount.DefaultCellStyle = style;
            manager.ApplyResources(this.RunsCount, "RunsCount");
            this.RunsCount.Name = "RunsCount";
            this.RunsCount.ReadOnly = true;
            this.dsUserLogs.DataSetName = "UserLogsDataset";
            this.dsUserLogs.Tables.AddRange(new DataTable[] { this.tblUserLogs });
            this.tblUserLogs.Columns.AddRange(new DataColumn[] { this.dataColumn1, this.dataColumn2, this.dataColumn3, this.dataColumn4, this.dataColumn5, this.dataColumn6 });
            this.tblUserLogs.TableName = "UserLogs";
            this.dataColumn1.Caption = "UserId";
            this.dataColumn1.ColumnName = "UserId";
            this.dataColumn1.DataType = typeof(int);
            this.dataColumn2.ColumnName = "Username";
            this.dataColumn3.ColumnName = "Hostname";
            this.dataColumn4.ColumnName = "LoginFirst";
            this.dataColumn4.DataType = typeof(DateTime);
            this.dataColumn5.ColumnName = "LoginLast";
            this.dataColumn5.DataType = typeof(DateTime);
            this.dataColumn6.Caption = "#";
            this.dataColumn6.ColumnName = "RunsCount";
            this.dataColumn6.DataType = typeof(int);
            manager.ApplyResources(this.btnExport, "btnExport");
            this.btnExport.Name = "btnExport";
            this.btnExport.UseVisualStyleBackColor = true;
            this.btnExport.Click += new EventHandler(this.btnExport_Click);
            manager.ApplyResources(this.lblRuns, "lblRuns");
            this.lblRuns.Name = "lblRuns";
            manager.ApplyResources(this.lblUsers, "lblUsers");
            this.lblUsers.Name = "lblUsers";
            manager.ApplyResources(this.btnClose, "btnClose");
            this.btnClose.DialogResult = DialogResult.Cancel;
            this.btnClose.Name = "btnClose";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new EventHandler(this.btnClose_Click);
            this.openFileDlg.CheckFileExists = false;
            this.openFileDlg.FileName = "licensed-users.csv";
            manager.ApplyResources(this.openFileDlg, "openFileDlg");
            manager.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            manager.ApplyResources(this.numUsersCount, "numUsersCount");
            this.numUsersCount.Maximum = new decimal(new int[] { 10000, 0, 0, 0 });
            this.numUsersCount.Minimum = new decimal(new int[] { 1, 0, 0, -2147483648 });
            this.numUsersCount.Name = "numUsersCount";
            this.numUsersCount.ReadOnly = true;
            manager.ApplyResources(this.numRemainingLicenses, "numRemainingLicenses");
            this.numRemainingLicenses.Maximum = new decimal(new int[] { 999, 0, 0, 0 });
            this.numRemainingLicenses.Minimum = new decimal(new int[] { 1, 0, 0, -2147483648 });
            this.numRemainingLicenses.Name = "numRemainingLicenses";
            this.numRemainingLicenses.ReadOnly = true;
            manager.ApplyResources(this.numRunsCount, "numRunsCount");
            this.numRunsCount.Maximum = new decimal(new int[] { -727379968, 232, 0, 0 });
            this.numRunsCount.Name = "numRunsCount";
            this.numRunsCount.ReadOnly = true;
            manager.ApplyResources(this.picWarning, "picWarning");
            this.picWarning.Image = ExPrD.Properties.Resources.warning;
            this.picWarning.Name = "picWarning";
            this.picWarning.TabStop = false;
            manager.ApplyResources(this.picError, "picError");
            this.picError.Image = ExPrD.Properties.Resources.error;
            this.picError.Name = "picError";
            this.picError.TabStop = false;
            manager.ApplyResources(this.picOK, "picOK");
            this.picOK.Image = ExPrD.Properties.Resources.plus;
            this.picOK.Name = "picOK";
            this.picOK.TabStop = false;
            manager.ApplyResources(this.numLicensedUsers, "numLicensedUsers");
            this.numLicensedUsers.Maximum = new decimal(new int[] { 999, 0, 0, 0 });
            this.numLicensedUsers.Minimum = new decimal(new int[] { 1, 0, 0, -2147483648 });
            this.numLicensedUsers.Name = "numLicensedUsers";
            this.numLicensedUsers.ReadOnly = true;
            manager.ApplyResources(this.lblAllLicensed, "lblAllLicensed");
            this.lblAllLicensed.Name = "lblAllLicensed";
            this.AcceptButton = this.btnClose;
            manager.ApplyResources(this, "$this");
            base.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btnClose;
            base.Controls.Add(this.numLicensedUsers);
            base.Controls.Add(this.lblAllLicensed);
            base.Controls.Add(this.picOK);
            base.Controls.Add(this.picError);
            base.Controls.Add(this.numRunsCount);
            base.Controls.Add(this.numRemainingLicenses);
            base.Controls.Add(this.numUsersCount);
            base.Controls.Add(this.label1);
            base.Controls.Add(this.btnClose);
            base.Controls.Add(this.lblUsers);
            base.Controls.Add(this.lblRuns);
            base.Controls.Add(this.btnExport);
            base.Controls.Add(this.dgUsers);
            base.Controls.Add(this.picWarning);
            base.Name = "dlgUsers";
            base.TopMost = true;
            ((ISupportInitialize) this.dgUsers).EndInit();
            ((ISupportInitialize) this.dsUserLogs).EndInit();
            ((ISupportInitialize) this.tblUserLogs).EndInit();
            ((ISupportInitialize) this.numUsersCount).EndInit();
            ((ISupportInitialize) this.numRemainingLicenses).EndInit();
            ((ISupportInitialize) this.numRunsCount).EndInit();
            ((ISupportInitialize) this.picWarning).EndInit();
            ((ISupportInitialize) this.picError).EndInit();
            ((ISupportInitialize) this.picOK).EndInit();
            ((ISupportInitialize) this.numLicensedUsers).EndInit();
            base.ResumeLayout(false);
            base.PerformLayout();
        }
    }
}
