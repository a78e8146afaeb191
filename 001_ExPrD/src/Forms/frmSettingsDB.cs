/*
 * Shows user settings in a grid: on Load, loadSettings has DBConnection fill dsUserSettings and
 * binds the grid to the UserSettings table. The registry button runs
 * Settings.UpdateSettingsFromRegistry and then reloads the grid.
 */
using System;
using System.Windows.Forms;
using ExPrD.Database;

namespace ExPrD.Forms
{
    public partial class frmSettingsDB : Form
    {
        public frmSettingsDB()
        {
            InitializeComponent();
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void frmSettings_Load(object sender, EventArgs e)
        {
            loadSettings();
        }

        private void loadSettings()
        {
            // The designer table's name selects both the table to fill and the one bound below, so
            // the two stay the same table.
            DBConnection.Instance.FillSettingsDataset(ref this.dsUserSettings, this.tblUserSettings.TableName);
            dgSettingsDB.DataSource = this.dsUserSettings.Tables[this.tblUserSettings.TableName];
        }

        private void btnUpdateSettingsFromRegistry_Click(object sender, EventArgs e)
        {
            Settings.UpdateSettingsFromRegistry(true, false);
            loadSettings();
        }

    }
}
