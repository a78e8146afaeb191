using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using ExPrD.Database;
using ExPrD.Forms;
using ExPrD.License;
using Xunit;

namespace ExPrD.Tests
{
    /// <summary>
    /// The forms take their texts, layout and image lists from the embedded .resx resources, which
    /// InitializeComponent applies through ComponentResourceManager.
    /// </summary>
    public class FormResourcesTests
    {
        private static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true).Single();
        }

        [Fact]
        public void MainFormResourcesLabelMenusToolbarsAndTabs()
        {
            // frmMain itself needs the preview, editor and dialogs; its resources are read the way
            // its InitializeComponent reads them.
            ComponentResourceManager resources = new ComponentResourceManager(typeof(frmMain));
            ToolStripMenuItem menuFileOpen = new ToolStripMenuItem();
            resources.ApplyResources(menuFileOpen, "menuFileOpen");
            ToolStripLabel tsLblPage = new ToolStripLabel();
            resources.ApplyResources(tsLblPage, "tsLblPage");
            TabControl tabControlView = new TabControl();
            resources.ApplyResources(tabControlView, "tabControlView");
            TabPage tabEditor = new TabPage();
            resources.ApplyResources(tabEditor, "tabEditor");
            ImageList imgListTabPages = new ImageList();
            imgListTabPages.ImageStream = (ImageListStreamer)resources.GetObject("imgListTabPages.ImageStream");

            Assert.Equal("&Otvoriť...", menuFileOpen.Text);
            Assert.Equal("Strana:", tsLblPage.Text);
            Assert.Equal(DockStyle.Fill, tabControlView.Dock);
            Assert.Equal("Editor", tabEditor.Text);
            Assert.Equal(3, imgListTabPages.Images.Count);
            // F1 zooms the page to its width (commonShortcuts_KeyDown), so the help provider must not take it.
            Assert.False((bool)resources.GetObject("$this.ShowHelp"));
        }

        [Fact]
        public void TreeControlOpensWithItsTenNodeImages()
        {
            using (ExprdTreeControl tree = new ExprdTreeControl())
            {
                Assert.Equal(10, Find<TreeView>(tree, "treeViewPages").ImageList.Images.Count);
            }
        }

        [Fact]
        public void SettingsFormsOpenWithTheirTexts()
        {
            using (frmSettings settings = new frmSettings())
            using (frmSettingsDB settingsDB = new frmSettingsDB())
            {
                Assert.Equal("Nastavenia", settings.Text);
                Assert.Equal("Databáza", Find<TabControl>(settings, "tabSettings").TabPages[1].Text);
                Assert.Equal("Kľúč", Find<DataGridView>(settings, "dgSettingsDB").Columns["colKey"].HeaderText);
                Assert.Equal(AnchorStyles.Bottom | AnchorStyles.Right, Find<Button>(settings, "btnClose").Anchor);

                Assert.Equal("Nastavenia v databáze", settingsDB.Text);
                Assert.Equal("&Aktualizovať z registrov", Find<Button>(settingsDB, "btnUpdateSettingsFromRegistry").Text);
            }
        }

        [Fact]
        public void UsersDialogOpensWithItsTextsAndHiddenIcons()
        {
            Constants.applicationDir = AppDomain.CurrentDomain.BaseDirectory;
            LicenseItem saved = Settings.LicenseItemFromDB;
            Settings.LicenseItemFromDB = null;
            try
            {
                using (dlgUsers dlg = new dlgUsers())
                {
                    Assert.Equal("Licencovaní používatelia", dlg.Text);
                    Assert.Equal("Počítač", Find<DataGridView>(dlg, "dgUsers").Columns["Hostname"].HeaderText);
                    Assert.Equal("&Zavrieť", Find<Button>(dlg, "btnClose").Text);
                    // The warning and error icons show only when the constructor finds the seats used up.
                    Assert.False(Find<PictureBox>(dlg, "picWarning").Visible);
                    Assert.False(Find<PictureBox>(dlg, "picError").Visible);
                }
            }
            finally
            {
                Settings.LicenseItemFromDB = saved;
            }
        }

        [Fact]
        public void LicenseFormOpensWithItsTextsAndKeyBox()
        {
            LicenseItem saved = Settings.LicenseItemFromDB;
            Settings.LicenseItemFromDB = new LicenseItem { Company = "Firm",
                LicType = new LicenseType(ExPrintLicenseType.Basic, ExPrintLicenseTypeMachine.DesktopLicense, 1) };
            try
            {
                using (frmLicense form = new frmLicense())
                {
                    Assert.Equal("Licencia", form.Text);
                    Assert.Equal("Licenčný kľúč:", Find<Label>(form, "lblLicenseKey").Text);
                    Assert.Equal("Typ licencie:", Find<Label>(form, "lblLicenseType").Text);
                    TextBox key = Find<TextBox>(form, "txtLicenseKey");
                    Assert.Equal(Find<TextBox>(form, "txtSerialNumber").Left, key.Left);
                    Assert.True(key.Top > Find<TextBox>(form, "txtSerialNumber").Top);
                }
            }
            finally
            {
                Settings.LicenseItemFromDB = saved;
            }
        }
    }
}
