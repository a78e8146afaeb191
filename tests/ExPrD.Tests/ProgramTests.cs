/*
 * Runs the program's non-public static Main by reflection with command-line arguments, checking
 * its exit code and what it leaves behind. The effects checked are usage errors on standard error,
 * the editor's read-only mode, a PDF's page size, a mail file in an outbox folder and a users-log
 * CSV. Most tests first call registered. It deletes the program's registry keys under
 * LocalMachine, runs --register and --generate-registry, and returns a fresh temporary path for
 * output. Static state that a run changes is reset afterwards.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Xunit;

namespace ExPrD.Tests
{
    /// <summary>
    /// The program's start, run through its own Main as a command line runs it.
    /// </summary>
    public class ProgramTests
    {
        /// <summary>
        /// Main is found by name as non-public and static, and it is invoked with the arguments
        /// array as its one parameter. Its result is cast to int as the exit code. Reflection wraps
        /// any exception from Main in a TargetInvocationException. DialogCloser is disposed when
        /// the call returns.
        /// </summary>
        private static int run(params string[] args)
        {
            MethodInfo main = typeof(ExPrD.Program).GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static);
            using (new DialogCloser())
                return (int)main.Invoke(null, new object[] { args });
        }

        private static string example()
        {
            return ParserTests.ExamplePath();
        }

        /// <summary>
        /// A fresh install, registered by the program's own options: it runs as the demo that the
        /// licence check grants.
        /// </summary>
        private static string registered()
        {
            // The false argument makes a missing key no error. Both the 64-bit and 32-bit key
            // names are cleared.
            Microsoft.Win32.Registry.LocalMachine.DeleteSubKeyTree(Settings.programSubkeyName64, false);
            Microsoft.Win32.Registry.LocalMachine.DeleteSubKeyTree(Settings.programSubkeyName32, false);
            Assert.Equal(0, run("--register"));
            Assert.Equal(0, run("--generate-registry"));
            // Nothing is created at this path. The GUID in "N" form, 32 hex digits, keeps each
            // test's output apart, and callers add an extension or use the path as a folder.
            return Path.Combine(Path.GetTempPath(), "exprd-program-" + Guid.NewGuid().ToString("N"));
        }

        [Fact]
        public void BadOptionIsReportedWithTheUsage()
        {
            TextWriter saved = Console.Error;
            StringWriter err = new StringWriter();
            Console.SetError(err);
            try
            {
                // Each bad option must end with exit code 2. The messages collected in the
                // StringWriter are checked only after the real error writer is back.
                Assert.Equal(2, run("--export=doc"));
                Assert.Equal(2, run("--papersize=A4"));
                Assert.Equal(2, run("--bogus"));
                Assert.Equal(2, run("--export-users-log"));
            }
            finally { Console.SetError(saved); }
            Assert.Contains("--export does not take 'doc'", err.ToString());
            Assert.Contains("--papersize takes NAME,WIDTH,HEIGHT", err.ToString());
            Assert.Contains("unknown option --bogus", err.ToString());
            Assert.Contains("--export-users-log takes =FILE", err.ToString());
            Assert.Contains("usage:", err.ToString());
        }

        [Fact]
        public void ReadOnlyEditorOptionHoldsForTheOpenedFile()
        {
            registered();
            bool? readOnly = null;
            string text = null, edited = null;
            // The handler runs whenever the message loop goes idle, but it acts only once. That
            // happens when the main form is visible and its editor has lines, and the unset
            // readOnly guards any later call. It records ReadOnly, cuts all the text, copies the
            // first line, pastes it at the end and closes the form.
            EventHandler idle = (s, e) =>
            {
                frmMain form = System.Windows.Forms.Application.OpenForms.OfType<frmMain>().FirstOrDefault();
                ExprdEditor editor = form == null ? null : DialogTests.control<ExprdEditor>(form, "exprdEditor");
                if (editor != null && form.Visible && editor.GetLines().Length > 0 && readOnly == null)
                {
                    readOnly = editor.ReadOnly;
                    // the toolbar's Cut of the whole text, then Copy of a line and Paste at the end
                    System.Windows.Forms.RichTextBox box = DialogTests.control<System.Windows.Forms.RichTextBox>(editor, "rtbEditor");
                    text = box.Text;
                    box.SelectAll();
                    DialogTests.control<System.Windows.Forms.ToolStripButton>(form, "tsEditorCut").PerformClick();
                    box.Select(0, box.Lines[0].Length);
                    DialogTests.control<System.Windows.Forms.ToolStripButton>(form, "tsEditorCopy").PerformClick();
                    box.Select(box.TextLength, 0);
                    DialogTests.control<System.Windows.Forms.ToolStripButton>(form, "tsEditorPaste").PerformClick();
                    edited = box.Text;
                    form.Close();
                }
            };
            System.Windows.Forms.Application.Idle += idle;
            try
            {
                Assert.Equal(0, run(example(), "--show=editor", "--editor=ro"));
            }
            finally
            {
                System.Windows.Forms.Application.Idle -= idle;
                // the closed window is no owner for the next tests' message boxes
                Settings.FormMain = null;
            }
            // A null value here would also fail, which proves that the idle handler ran.
            Assert.True(readOnly);
            // In read-only mode the cut and paste must leave the text unchanged.
            Assert.Equal(text, edited);
        }

        [Fact]
        public void NoWindowExportWritesThePdfOnTheChosenPaper()
        {
            string output = registered() + ".pdf";
            // as in a new process: the export parses the file only when no pages are loaded
            ExPrD.Parsing.ParseSettings.ClearSettings();
            try
            {
                // --papertype=A5 chooses the paper, and --wordwrap sets the static flag checked
                // next.
                Assert.Equal(0, run(example(), "--nowindow", "--nowait", "--export=pdf", "--output=" + output, "--papertype=A5", "--wordwrap"));
                // the options hold over the stored settings, which the start loads first
                Assert.True(ExPrD.Parsing.ParseFileClass.useWordWrap);
            }
            finally
            {
                ExPrD.Parsing.ParseFileClass.useWordWrap = false;
                // The default paper is set to A4 afterwards, whatever it was before.
                Settings.DefaultPaperSizeSettings = ExPrD.Common.PaperSizeSettings.PaperA4;
            }
            iTextSharp.text.pdf.PdfReader reader = new iTextSharp.text.pdf.PdfReader(output);
            // The PDF measures in points, 72 to the inch. A5's 148 × 210 mm gives 148 / 25.4 × 72
            // ≈ 419.5 and 210 / 25.4 × 72 ≈ 595.3, which round to 420 and 595.
            Assert.Equal(420, reader.GetPageSize(1).Width, 0);
            Assert.Equal(595, reader.GetPageSize(1).Height, 0);
            reader.Close();
            File.Delete(output);

            // a paper named A5 a little off A5's size is exported as A5 too
            ExPrD.Parsing.ParseSettings.ClearSettings();
            try
            {
                Assert.Equal(0, run(example(), "--nowindow", "--nowait", "--export=pdf", "--output=" + output, "--papersize=A5,582,826"));
            }
            finally
            {
                Settings.DefaultPaperSizeSettings = ExPrD.Common.PaperSizeSettings.PaperA4;
            }
            reader = new iTextSharp.text.pdf.PdfReader(output);
            Assert.Equal(420, reader.GetPageSize(1).Width, 0);
            reader.Close();
            File.Delete(output);
        }

        [Fact]
        public void NoWindowMailDropsTheMessageWithItsAttachment()
        {
            string outbox = registered();
            // The outbox variable is set to the fresh path from registered. After the run, exactly
            // one .eml file must be there, naming the attached example.xpr.
            Environment.SetEnvironmentVariable("EXPRD_MAIL_OUTBOX", outbox);
            try
            {
                Assert.Equal(0, run(example(), "--nowindow", "--nowait", "--mail=dialog", "--attach=xpr"));
            }
            finally { Environment.SetEnvironmentVariable("EXPRD_MAIL_OUTBOX", null); }
            string mail = File.ReadAllText(Assert.Single(Directory.GetFiles(outbox, "*.eml")));
            Assert.Contains("example.xpr", mail);
            Directory.Delete(outbox, true);
        }

        [Fact]
        public void MaintenanceOptionExportsTheUsersLog()
        {
            string output = registered() + ".csv";
            Assert.Equal(0, run("--export-users-log=" + output));
            string[] lines = File.ReadAllLines(output);
            // The registration stored the demo's licence type, which heads the log.
            Assert.StartsWith("LicenseType,Basic,LicenseMode,", lines[0]);
            Assert.StartsWith("UserId,Username,Hostname,", lines[1]);
            File.Delete(output);
        }
    }
}
