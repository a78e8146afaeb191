/*
 * Each test builds a dialog, sets its private controls by field name through control<T>, and runs
 * the OK handler through clickOK, with the form as sender. It then checks the dialog's result and
 * the static Settings values it changed. Because Settings is static and shared by every test, the
 * license tests restore what they change in finally blocks, and Dispose resets the border, printer
 * and encoding values. The dialogs that read the real database and the parsed pages depend on that
 * state too.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using ExPrD;
using ExPrD.Forms;
using ExPrD.GObjects;
using ExPrD.License;
using Xunit;

namespace ExPrD.Tests
{
    /// <summary>
    /// The dialogs are driven without ShowDialog: their controls are set and the handler their OK
    /// button calls is invoked, as the click would. The settings they change are put back
    /// afterwards, so that no border, printer or encoding leaks into other tests.
    /// </summary>
    public class DialogTests : IDisposable
    {
        public DialogTests()
        {
            // xUnit builds a new instance for every test, so the program's folder is pointed at
            // the test output folder before each dialog reads it.
            Constants.applicationDir = AppDomain.CurrentDomain.BaseDirectory;
        }

        public void Dispose()
        {
            // These are the baseline values every test ends on; the first borders test sets the
            // same border values up front, so it does not depend on test order.
            Settings.ObjectsWithBorders = new List<string>();
            Settings.ObjectBorderColor = Color.Red;
            Settings.ObjectBorderWidth = 1;
            Settings.PreviewPrinterNameFromSettings = String.Empty;
            Settings.PrintPrinterNameFromSettings = String.Empty;
            Settings.DefaultEncoding = Constants.EncodingWindows1250;
        }

        internal static T control<T>(Control form, string name)
        {
            // GetField with NonPublic and Instance looks only at fields of the form's concrete
            // type. A wrong name makes GetField return null and GetValue throw, and a wrong T
            // makes the cast throw InvalidCastException.
            return (T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        private static void clickOK(Form form)
        {
            // Reflection wraps any exception the handler throws in a TargetInvocationException, so
            // a failing handler shows up under that type in the test output.
            form.GetType().GetMethod("btnOK_Click", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(form, new object[] { form, EventArgs.Empty });
        }

        [Fact]
        public void OptionsDialogKeepsAStoredEncodingItDoesNotOffer()
        {
            // The dialog does not list this encoding, yet EncodingType must still return it
            // unchanged, so opening the options does not replace a stored encoding.
            Settings.DefaultEncoding = "iso-8859-2";
            using (dlgOptions dlg = new dlgOptions())
            {
                Assert.Equal("iso-8859-2", dlg.EncodingType);
            }
        }

        [Fact]
        public void ShowBordersDialogChangesTheObjectTypesDrawnWithBorders()
        {
            Settings.ObjectsWithBorders = new List<string>();
            Settings.ObjectBorderColor = Color.Red;
            Settings.ObjectBorderWidth = 1;

            using (frmShowBorders dlg = new frmShowBorders())
            {
                CheckedListBox objects = control<CheckedListBox>(dlg, "lstObjects");
                // This finds the Image row by its position in ObjectsWithApplicableBorders, which
                // assumes the list box shows its items in that array's order.
                objects.SetItemChecked(Array.IndexOf(Settings.ObjectsWithApplicableBorders, GObjectType.Image.ToString()), true);
                // The width goes from 1 to 3 and the colour stays red, so the pen built afterwards
                // must be 3 wide and red.
                control<NumericUpDown>(dlg, "numBorderWidth").Value = 3;
                clickOK(dlg);

                Assert.Equal(DialogResult.OK, dlg.DialogResult);
                Assert.True(dlg.SettingsChanged);
            }
            // These are checked after the dialog is disposed, which shows that OK wrote them into
            // Settings rather than keeping them on the form.
            Assert.True(Settings.DrawBorders(GObjectType.Image));
            Assert.False(Settings.DrawBorders(GObjectType.Text));
            Assert.Equal(3f, Settings.DrawBordersPen.Width);
            Assert.Equal(Color.Red.ToArgb(), Settings.DrawBordersPen.Color.ToArgb());
        }

        [Fact]
        public void ShowBordersDialogReportsNoChangeWhenOKLeavesTheValues()
        {
            // Text has a border and the width is 2; pressing OK without touching a control must
            // report no change and keep both values.
            Settings.ObjectsWithBorders = new List<string> { GObjectType.Text.ToString() };
            Settings.ObjectBorderWidth = 2;

            using (frmShowBorders dlg = new frmShowBorders())
            {
                clickOK(dlg);
                Assert.False(dlg.SettingsChanged);
            }
            Assert.True(Settings.DrawBorders(GObjectType.Text));
            Assert.Equal(2, Settings.ObjectBorderWidth);
        }

        [Fact]
        public void DefaultPrinterDialogSetsTheProgramsPrinters()
        {
            // This prepares the default printer settings that the dialog's OK updates, which the
            // last assertion reads back.
            Settings.InitPreviewDefaultPrinter();
            Settings.PreviewPrinterNameFromSettings = String.Empty;
            Settings.PrintPrinterNameFromSettings = "Removed printer";
            string installed = null;
            // The loop keeps the last installed printer; with none installed, installed stays null
            // and the test fails at the next assertion.
            foreach (string printer in PrinterSettings.InstalledPrinters)
            {
                installed = printer;
            }
            Assert.NotNull(installed);

            using (frmDefaultPrinter dlg = new frmDefaultPrinter())
            {
                ComboBox preview = control<ComboBox>(dlg, "cmbPreviewPrinter");
                ComboBox print = control<ComboBox>(dlg, "cmbPrintPrinter");
                // An empty stored preview name is shown as the default printer entry.
                Assert.Equal(Constants.DefaultPrinterName, preview.SelectedItem);
                // A stored printer that is not installed is offered so that it is kept.
                Assert.Equal("Removed printer", print.SelectedItem);

                preview.SelectedItem = installed;
                // Index 0 is the default entry, and choosing it stores an empty name, as the
                // assertion on PrintPrinterNameFromSettings below shows.
                print.SelectedIndex = 0;
                clickOK(dlg);
            }
            Assert.Equal(installed, Settings.PreviewPrinterNameFromSettings);
            Assert.Equal(String.Empty, Settings.PrintPrinterNameFromSettings);
            // The chosen preview printer is also applied to the live DefaultPrinterSettings, not
            // only to the stored name.
            Assert.Equal(installed, Settings.DefaultPrinterSettings.PrinterName);
        }

        [Fact]
        public void DebugWindowHoldsDebugClassMessagesUntilCleared()
        {
            // GetTempFileName creates an empty file; the finally block deletes it even when an
            // assertion fails.
            string log = Path.GetTempFileName();
            try
            {
                // The message list is static, so it is cleared first to make the count exactly 2.
                DebugClass.ClearDebugMessages();
                DebugClass.debugMessage("first message");
                DebugClass.debugError("broken thing");
                DebugClass.saveLogPlain(log);
                string[] lines = File.ReadAllLines(log);
                // The plain log starts with a count line, then lists the messages in the order
                // they were logged, with errors prefixed by "ERROR: ".
                Assert.Equal("Messages count: 2", lines[0]);
                Assert.Equal("first message", lines[1]);
                Assert.Equal("ERROR: broken thing", lines[2]);

                DebugClass.ClearDebugMessages();
                DebugClass.saveLogPlain(log);
                Assert.Equal("Messages count: 0", File.ReadAllLines(log)[0]);
            }
            finally
            {
                File.Delete(log);
            }
        }

        [Fact]
        public void SelectCandidateDialogReturnsTheChosenObject()
        {
            // Two overlapping rectangles that differ in position and fill colour, so each list row
            // stands for a different object.
            List<BaseGO> candidates = new List<BaseGO> {
                new FillRectangleGO(new PointF(0, 0), new PointF(100, 100), Color.Black, Color.White, new BordersClass(), 0),
                new FillRectangleGO(new PointF(50, 50), new PointF(150, 150), Color.Black, Color.Blue, new BordersClass(), 0)
            };

            using (dlgSelectCandidate dlg = new dlgSelectCandidate(candidates))
            {
                control<ListBox>(dlg, "lstCandidates").SelectedIndex = 1;
                clickOK(dlg);

                Assert.Equal(DialogResult.OK, dlg.DialogResult);
                // Assert.Same checks identity: the dialog returns the very object from the list it
                // was given.
                Assert.Same(candidates[1], dlg.SelectedBaseGO);
            }
        }

        [Fact]
        public void UsersDialogCountsTheSeatsLeftAndMarksWhenNoneAre()
        {
            LicenseItem saved = Settings.LicenseItemFromDB;
            // The user count comes from the real database, so the license seats are set relative
            // to it. Users + 2 seats leaves 2 free and the OK colour; exactly users seats leaves 0
            // and the warning colour.
            int users = ExPrD.Database.DBConnection.Instance.GetUsersCount();
            try
            {
                Settings.LicenseItemFromDB = new LicenseItem { LicType = new LicenseType(ExPrintLicenseType.Basic, ExPrintLicenseTypeMachine.ServerLicense, users + 2) };
                using (dlgUsers dlg = new dlgUsers())
                {
                    Assert.Equal(users, control<NumericUpDown>(dlg, "numUsersCount").Value);
                    Assert.Equal(2, control<NumericUpDown>(dlg, "numRemainingLicenses").Value);
                    Assert.Equal(dlgUsers.OK_COLOR, control<NumericUpDown>(dlg, "numRemainingLicenses").BackColor);
                }
                Settings.LicenseItemFromDB = new LicenseItem { LicType = new LicenseType(ExPrintLicenseType.Basic, ExPrintLicenseTypeMachine.ServerLicense, users) };
                using (dlgUsers dlg = new dlgUsers())
                {
                    Assert.Equal(0, control<NumericUpDown>(dlg, "numRemainingLicenses").Value);
                    Assert.Equal(dlgUsers.WARN_COLOR, control<NumericUpDown>(dlg, "numRemainingLicenses").BackColor);
                }
            }
            finally
            {
                Settings.LicenseItemFromDB = saved;
            }
        }

        [Fact]
        public void LicenseFormRefusesAKeyThatDoesNotFitTheSerialNumber()
        {
            LicenseItem saved = Settings.LicenseItemFromDB;
            bool valid = Settings.ValidLicense;
            // A desktop license for one seat with a fixed serial, marked not yet valid, so the
            // form checks the key against "SN".
            Settings.LicenseItemFromDB = new LicenseItem { Company = "Firm", SerialNumber = "SN",
                LicType = new LicenseType(ExPrintLicenseType.Basic, ExPrintLicenseTypeMachine.DesktopLicense, 1) };
            Settings.ValidLicense = false;
            try
            {
                using (frmLicense form = new frmLicense())
                using (new DialogCloser())
                {
                    // Four five-letter groups that do not match the serial number.
                    control<TextBox>(form, "txtLicenseValue").Text = "ABCDE-FGHIJ-KLMNO-PQRST";
                    form.GetType().GetMethod("btnAccept_Click", BindingFlags.NonPublic | BindingFlags.Instance)
                        .Invoke(form, new object[] { form, EventArgs.Empty });
                    // Retry means the form stays open for another attempt instead of closing with
                    // OK.
                    Assert.Equal(DialogResult.Retry, form.DialogResult);
                }
                Assert.False(Settings.ValidLicense);
                // The refused key is not stored: the license value must be the empty string.
                Assert.Equal("", Settings.LicenseItemFromDB.LicenseValue);
            }
            finally
            {
                Settings.LicenseItemFromDB = saved;
                Settings.ValidLicense = valid;
            }
        }

        [Fact]
        public void SettingsFormsListTheUserAndDatabaseSettings()
        {
            // A known key and value are written to the database settings, so both forms must list
            // them.
            ExPrD.Database.DBConnection.Instance.SetSettingsValue("Tests.Dialogs", "listed");
            using (frmSettings settings = new frmSettings())
            using (frmSettingsDB settingsDB = new frmSettingsDB())
            {
                foreach (Form form in new Form[] { settings, settingsDB })
                {
                    // Both forms have a load handler with this name and a dgSettingsDB grid, so
                    // one reflection call covers each. A row matches when its first cell is the
                    // key and any of its cells holds the value.
                    form.GetType().GetMethod("frmSettings_Load", BindingFlags.NonPublic | BindingFlags.Instance)
                        .Invoke(form, new object[] { form, EventArgs.Empty });
                    Assert.Contains(control<DataGridView>(form, "dgSettingsDB").Rows.Cast<DataGridViewRow>(),
                        r => "Tests.Dialogs".Equals(r.Cells[0].Value) && r.Cells.Cast<DataGridViewCell>().Any(c => "listed".Equals(c.Value)));
                }
                DataGridView user = control<DataGridView>(settings, "dgSettings");
                // One row per application setting property, with no extra row.
                Assert.Equal(ExPrD.Properties.Settings.Default.Properties.Count, user.Rows.Count);
                Assert.Contains(user.Rows.Cast<DataGridViewRow>(), r => "FocusColor".Equals(r.Cells[0].Value));
            }
        }

        [Fact]
        public void JsonApiActionButtonWithoutAMessageTypeSendsNothing()
        {
            // A new form has no message type chosen, so clicking the action button must leave the
            // request empty.
            using (frmJsonApi form = new frmJsonApi())
            {
                Button action = control<Button>(form, "btnAction");
                form.GetType().GetMethod("btnAction_Click", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(form, new object[] { action, EventArgs.Empty });
                Assert.Equal("", control<RichTextBox>(form, "richRequest").Text);
            }
        }

        [Fact]
        public void StructureTreeShowsEachPageWithItsObjects()
        {
            // The form feed starts a second page, so the three lines parse into two pages.
            // ShowWaitingForm is false, so loading starts no waiting window.
            string[] lines = { "first", "<C20>second", "\fthird <#PAGENUM>" };
            new ExprdClass() { ShowWaitingForm = false }.LoadLines(ref lines);
            using (ExprdTreeControl tree = new ExprdTreeControl())
            {
                // The tree is built from the pages LoadLines stored in ParseSettings, which is why
                // the node counts are compared with getPage below.
                tree.ShowData("lines");
                TreeNode pages = control<TreeView>(tree, "treeViewPages").Nodes["root"].Nodes["Pages"];
                Assert.Equal(2, pages.Nodes.Count);
                Assert.Equal(ExPrD.Parsing.ParseSettings.getPage(0).GObjectsCount, pages.Nodes[0].Nodes.Count);
                Assert.Equal(ExPrD.Parsing.ParseSettings.getPage(1).GObjectsCount, pages.Nodes[1].Nodes.Count);

                // the filter looks in the texts, not in the check boxes' True and False (the page
                // number's text is the one that contains a page number)
                DataGridView objects = control<DataGridView>(tree, "dgObjects");
                int all = objects.Rows.Count;
                // "rue" appears in no text, only in check boxes' "True", so no rows remain.
                control<TextBox>(tree, "txtFilter").Text = "rue";
                Assert.Equal(0, objects.Rows.Count);
                // "econ" matches only "second".
                control<TextBox>(tree, "txtFilter").Text = "econ";
                Assert.Equal(1, objects.Rows.Count);
                // An empty filter shows all rows again.
                control<TextBox>(tree, "txtFilter").Text = "";
                Assert.Equal(all, objects.Rows.Count);
            }
        }

        [Fact]
        public void WaitingWindowRunsOnItsThreadAndClosesWhenStopped()
        {
            // The waiting window runs on its own thread. The loop polls the open forms every 50
            // ms, 100 times or about 5 seconds at most, until it finds a visible frmWaiting.
            Procedures.StartWaitingThread(true);
            frmWaiting waiting = null;
            for (int i = 0; i < 100 && waiting == null; i++)
            {
                Thread.Sleep(50);
                foreach (Form form in Application.OpenForms)
                {
                    if (form is frmWaiting && form.Visible)
                        waiting = (frmWaiting)form;
                }
            }
            Assert.NotNull(waiting);

            // Stopping disposes the window; the loop waits up to about 5 seconds, after which the
            // thread's form field must be null.
            Procedures.StopWaitingThread();
            for (int i = 0; i < 100 && !waiting.IsDisposed; i++)
            {
                Thread.Sleep(50);
            }
            Assert.True(waiting.IsDisposed);
            Assert.Null(Procedures.tWaitingForm);
        }
    }
}
