/*
 * Shows settings in two grids that the user cannot edit directly. The first lists every property
 * on Properties.Settings.Default with its current value, read-only flag, type and serialization
 * mode. The second is bound to a UserSettings table filled through the database connection.
 * loadSettings rebuilds both grids from empty on form load and again after a clear or a registry
 * update. The clear button's Enabled state doubles as the admin flag, which the constructor sets
 * once.
 */
namespace ExPrD.Forms
{
    using System;
    using System.ComponentModel;
    using System.Configuration;
    using System.Linq;
    using System.Windows.Forms;
    using System.Resources;

    /// <summary>
    /// Form used to view and edit application settings.<br />
    /// Settings values are retrieved/modified directly from <see cref="ExPrD.Properties.Settings"/>.
    /// </summary>
    public partial class frmSettings : Form
    {
        /// <summary>
        /// Flag to control enabling/disabling admin controls.
        /// </summary>
        private bool allowAdminTools {
            // The property stores nothing of its own; the button's Enabled state is the flag, so
            // it only works after InitializeComponent has created the button.
            get { return btnClearSettings.Enabled; }
            set { btnClearSettings.Enabled = value; }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public frmSettings() {
            this.InitializeComponent();
            // This must follow InitializeComponent, because the setter writes to btnClearSettings.
            this.allowAdminTools = Settings.IsAuthorizedToChangeSettings;
        }

        /// <summary>
        /// Closes the form
        /// </summary>
        private void btnClose_Click(object sender, EventArgs e) {
            Close();
        }

        /// <summary>
        /// Loads the current settings
        /// </summary>
        private void frmSettings_Load(object sender, EventArgs e) {
            this.loadSettings();
        }

        /* ********************************************************************** */
        private void loadSettings() {
            // Rows are added by hand rather than bound, so without this clear a reload would list
            // every setting twice.
            dgSettings.Rows.Clear();

            int rowNo = 0;
            DataGridViewRow row = null;
            foreach (SettingsProperty setting in Properties.Settings.Default.Properties) {
                rowNo = this.dgSettings.Rows.Add();
                row = this.dgSettings.Rows[rowNo];

                row.Cells[0].Value = Properties.Settings.Default.Properties[setting.Name].Name;
                // A property with no entry in PropertyValues leaves its value cell empty instead
                // of throwing on the null.
                if (Properties.Settings.Default.PropertyValues[setting.Name] != null) {
                    row.Cells[1].Value = Properties.Settings.Default.PropertyValues[setting.Name].PropertyValue;
                }
                row.Cells[2].Value = Properties.Settings.Default.Properties[setting.Name].IsReadOnly;
                row.Cells[3].Value = Properties.Settings.Default.Properties[setting.Name].PropertyType;
                row.Cells[4].Value = Properties.Settings.Default.Properties[setting.Name].SerializeAs;
            }
            this.dgSettings.Sort(this.colName, ListSortDirection.Ascending);

            // Clearing first stops rows from an earlier load from piling up when the fill adds
            // rows again.
            this.dsUserSettings.Clear();
            // The fill puts its rows into the table named here, which is the same table the grid
            // is bound to on the next line.
            Database.DBConnection.Instance.FillSettingsDataset(ref this.dsUserSettings, this.tblUserSettings.TableName);
            this.dgSettingsDB.DataSource = this.dsUserSettings.Tables[this.tblUserSettings.TableName];
            this.dgSettingsDB.Sort(this.dgSettingsDB.Columns[0], ListSortDirection.Ascending);
        }

        /* ********************************************************************** */
        private void btnClearSettings_Click(object sender, EventArgs e) {
            // Only for trustees!
            if (Settings.IsAuthorizedToChangeSettings) {
                // Only a Yes answer goes ahead; No and Cancel both leave the settings as they are.
                if (Procedures.ShowWarning(Questions.DeleteUserSettings, MessageBoxButtons.YesNoCancel) == DialogResult.Yes) {
                    Settings.clearSettings();
                    loadSettings();
                }
            }
        }

        /* ********************************************************************** */
        private void btnUpdateSettingsFromRegistry_Click(object sender, EventArgs e) {
            Settings.UpdateSettingsFromRegistry(true, false);
            // The grids are rebuilt so that they show the values written by the update.
            this.loadSettings();
        }
    }
}
