/*
 * Tests of the preview control (ExprdViewControl) driven the way frmMain drives it, and of the
 * no-window print (PrintOnlyClass), on the repository's three-page example file (A4). The print
 * tests need the CUPS scheduler with the cups-pdf queue as the default printer
 * (.ci/cups-setup.sh); a job counts as printed when cups-pdf writes its PDF with the expected page
 * count into the folder named by "Out" in /etc/cups/cups-pdf.conf; a raw job's data is read back
 * from the spool folder, where CUPS keeps it.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using ExPrD;
using ExPrD.GObjects;
using ExPrD.Parsing;
using ExPrD.Printing;
using ExPrD.RecentFiles;
using Xunit;

namespace ExPrD.Tests
{
    public class ViewControlTests
    {
        private readonly string _file = examplePath();

        /// <summary>
        /// The three-page example print file of the repository.
        /// </summary>
        private static string examplePath()
        {
            DirectoryInfo dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (dir != null && !File.Exists(Path.Combine(dir.FullName, "001_ExPrD", "examples", "example.xpr")))
            {
                dir = dir.Parent;
            }
            return Path.Combine(dir.FullName, "001_ExPrD", "examples", "example.xpr");
        }

        /// <summary>
        /// Runs the body on its own STA thread, the way a WinForms UI thread runs, and rethrows
        /// what it throws.
        /// </summary>
        private static void RunUi(Action body)
        {
            Exception error = null;
            Thread t = new Thread(() =>
            {
                try
                {
                    Settings.InitPreviewDefaultPrinter();
                    body();
                }
                catch (Exception ex) { error = ex; }
            });
            t.SetApartmentState(ApartmentState.STA);
            t.Start();
            t.Join();
            if (error != null)
            {
                throw new Exception("UI thread failed: " + error.Message, error);
            }
        }

        /// <summary>
        /// A control sized like the preview tab, with its handle created.
        /// </summary>
        private static ExprdViewControl NewControl()
        {
            ExprdViewControl view = new ExprdViewControl();
            view.Size = new Size(800, 600);
            view.CreateControl();
            return view;
        }

        /// <summary>
        /// Closes the message boxes the code under test opens, after they have been shown.
        /// </summary>
        private static System.Windows.Forms.Timer CloseMessageBoxes()
        {
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
            timer.Interval = 300;
            timer.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                {
                    if (f.Modal)
                    {
                        f.Close();
                    }
                }
            };
            timer.Start();
            return timer;
        }

        private static string CupsPdfFolder()
        {
            string folder = "${HOME}/PDF";
            foreach (string line in File.ReadAllLines("/etc/cups/cups-pdf.conf"))
            {
                if (line.StartsWith("Out "))
                {
                    folder = line.Substring(4).Trim();
                }
            }
            return folder.Replace("${HOME}", Environment.GetEnvironmentVariable("HOME"));
        }

        /// <summary>
        /// Waits for a PDF written after <paramref name="since"/> and returns its page count.
        /// </summary>
        private static int WaitForPrintedPdf(DateTime since)
        {
            string folder = CupsPdfFolder();
            for (int i = 0; i < 120; i++)
            {
                if (Directory.Exists(folder))
                {
                    foreach (string pdf in Directory.GetFiles(folder, "*.pdf"))
                    {
                        if (File.GetLastWriteTimeUtc(pdf) >= since)
                        {
                            Thread.Sleep(500);
                            string text = Encoding.ASCII.GetString(File.ReadAllBytes(pdf));
                            System.Text.RegularExpressions.Match m = System.Text.RegularExpressions.Regex.Match(text, @"/Type\s*/Pages\b[^>]*?/Count\s+(\d+)|/Count\s+(\d+)[^>]*?/Type\s*/Pages\b");
                            if (m.Success)
                            {
                                File.Delete(pdf);
                                return int.Parse(m.Groups[1].Success ? m.Groups[1].Value : m.Groups[2].Value);
                            }
                        }
                    }
                }
                Thread.Sleep(250);
            }
            return 0;
        }

        [Fact]
        public void OpenedFileShowsItsPagesAndTurnsThem()
        {
            RunUi(() =>
            {
                ExprdViewControl view = NewControl();
                int changes = 0;
                view.CurrentPageChanged += (s, e) => changes++;

                view.FileName = _file;
                view.ScreenVisible = true;

                Assert.Equal(3, view.PagesCount);
                Assert.Equal(1, view.CurrentPage);
                view.nextPage();
                Assert.Equal(2, view.CurrentPage);
                view.lastPage();
                Assert.Equal(3, view.CurrentPage);
                view.nextPage();
                Assert.Equal(3, view.CurrentPage);
                view.previousPage();
                Assert.Equal(2, view.CurrentPage);
                view.firstPage();
                view.previousPage();
                Assert.Equal(1, view.CurrentPage);
                view.goToPage(3);
                Assert.Equal(3, view.CurrentPage);
                Assert.Equal(6, changes);

                // The sheet is painted: the shown page holds dark text pixels.
                using (Bitmap bmp = new Bitmap(view.Width, view.Height))
                {
                    view.DrawToBitmap(bmp, new Rectangle(0, 0, view.Width, view.Height));
                    bool dark = false;
                    for (int x = 0; x < bmp.Width && !dark; x += 2)
                        for (int y = 0; y < bmp.Height && !dark; y += 2)
                            dark = bmp.GetPixel(x, y).GetBrightness() < 0.2f && x > 20 && y > 20;
                    Assert.True(dark);
                }

                view.FileName = string.Empty;
                Assert.Equal(0, view.CurrentPage);
                Assert.Equal(_file, RecentFilesClass.GetInstance().GetRecentFilesList()[0]);
            });
        }

        [Fact]
        public void ZoomStringRoundTripsWithTheTypedZoom()
        {
            RunUi(() =>
            {
                ExprdViewControl view = NewControl();
                int changes = 0;
                view.ZoomChanged += (s, e) => changes++;
                Assert.Equal("100%", view.getZoomString());

                view.zoomIn();
                Assert.Equal("110%", view.getZoomString());
                view.zoomOut();
                view.zoomOut();
                Assert.Equal("90%", view.getZoomString());

                // frmMain's parse of the zoom box
                view.setZoomManually(Convert.ToDouble("150%".Replace("%", "")) / 100);
                Assert.Equal("150%", view.getZoomString());
                Assert.Equal(4, changes);
            });
        }

        [Fact]
        public void FitWidthAndHeightFollowTheSheet()
        {
            RunUi(() =>
            {
                ExprdViewControl view = NewControl();
                view.FileName = _file;
                view.ScreenVisible = true;

                view.zoomFitWidth(false);
                double width = view.Zoom;
                view.zoomFitHeight(false);
                double height = view.Zoom;
                // An A4 portrait sheet is taller than wide, so in an 800x600 control the height
                // fit is the smaller zoom, and the sheet then fits without a vertical scroll bar.
                Assert.True(width > height, width + " / " + height);
                Assert.False(view.VerticalScroll.Visible);

                // A kept fit follows a resize; a one-shot fit does not.
                view.zoomFitWidth(true);
                view.Width = 400;
                Assert.True(view.Zoom < width);
                double kept = view.Zoom;
                view.zoomFitWidth(false);
                view.Width = 800;
                Assert.Equal(kept, view.Zoom);
            });
        }

        [Fact]
        public void FindTextGoesToThePageHoldingTheWord()
        {
            RunUi(() =>
            {
                ExprdViewControl view = NewControl();
                view.FileName = _file;
                view.ScreenVisible = true;

                view.zoomFitHeight(false);
                view.FocusColor = Color.Lime;
                Assert.True(view.FindText("Third page"));
                Assert.Equal(3, view.CurrentPage);

                // The highlight is painted where the text starts: sheet inset, centring and the
                // text's position at the zoom.
                TextGO text = ParseSettings.getPage(2).getGObjects().OfType<TextGO>().First(t => t.Text.StartsWith("Third page"));
                using (Bitmap bmp = new Bitmap(view.Width, view.Height))
                {
                    view.DrawToBitmap(bmp, new Rectangle(0, 0, view.Width, view.Height));
                    int left = -1;
                    for (int x = 0; x < bmp.Width && left < 0; x++)
                        for (int y = 0; y < bmp.Height && left < 0; y++)
                            if (bmp.GetPixel(x, y).ToArgb() == Color.Lime.ToArgb()) left = x;
                    float dpi;
                    using (Graphics g = view.CreateGraphics()) dpi = g.DpiX;
                    float sheetWidth = 827 * dpi / 100 * (float)view.Zoom;
                    float expected = (view.Width - sheetWidth - 2 * 9 - 4) / 2 + 9 + text.PositionStart.X * dpi / 100 * (float)view.Zoom;
                    Assert.InRange(left, expected - 3, expected + 3);
                }

                view.firstPage();
                System.Windows.Forms.Timer timer = CloseMessageBoxes();
                try
                {
                    Assert.False(view.FindText("Giraffe"));
                }
                finally
                {
                    timer.Stop();
                }
                Assert.Equal(1, view.CurrentPage);

                // After a search, F5's reload, a close and the next open still work.
                Assert.True(view.FindText("Third page"));
                Settings.DisableQuestionReloadFile = true;
                view.FileName = _file;
                Assert.True(view.FileReloaded);
                Assert.True(view.FindText("Third page"));
                view.FileName = string.Empty;
                view.FileName = _file;
                Assert.Equal(3, view.PagesCount);

                // A search before any page is chosen (page 0) starts on the first page.
                ExprdClass exprd = new ExprdClass() { ShowWaitingForm = false };
                exprd.FileName = _file;
                Assert.Equal(0, exprd.CurrentPage);
                Assert.True(exprd.findText("Third page"));
                Assert.Equal(3, exprd.getTextFoundNextPage());
            });
        }

        [Fact]
        public void RotateTurnsEveryPageOfAnEvenCount()
        {
            RunUi(() =>
            {
                ExprdViewControl view = NewControl();
                string[] lines = { "one", "\ftwo", "\fthree", "\ffour" };
                view.LoadLines(ref lines);
                Assert.Equal(4, view.PagesCount);
                bool landscape = ParseSettings.getPage(0).PageSettings.Landscape;

                view.rotate();
                Assert.All(Enumerable.Range(0, 4), i => Assert.NotEqual(landscape, ParseSettings.getPage(i).PageSettings.Landscape));
                view.rotate();
                Assert.Equal(landscape, ParseSettings.getPage(3).PageSettings.Landscape);
            });
        }

        [Fact]
        public void PrintsAllPagesAndTheCurrentPage()
        {
            RunUi(() =>
            {
                ExprdViewControl view = NewControl();
                view.FileName = _file;

                DateTime since = DateTime.UtcNow.AddSeconds(-1);
                PrintDocument all = view.getPrintDocumentAllPages();
                all.PrintController = new StandardPrintController();
                all.Print();
                Assert.Equal(3, WaitForPrintedPdf(since));

                view.goToPage(2);
                since = DateTime.UtcNow.AddSeconds(-1);
                PrintDocument current = view.getPrintDocumentCurrentPage();
                current.PrintController = new StandardPrintController();
                current.Print();
                Assert.Equal(1, WaitForPrintedPdf(since));
            });
        }

        /// <summary>
        /// The data of the newest print job, as CUPS keeps it in its spool folder (for a day, by
        /// default).
        /// </summary>
        private static string LastJobData()
        {
            FileInfo job = new DirectoryInfo("/var/spool/cups").GetFiles("d*-001").OrderBy(f => f.Name).Last();
            return File.ReadAllText(job.FullName, Encoding.UTF8);
        }

        [Fact]
        public void RawPrintSendsTheWholeInputTextAndPlainLettersOnRequest()
        {
            RunUi(() =>
            {
                ExprdViewControl view = NewControl();
                view.FileName = _file;
                DateTime since = DateTime.UtcNow.AddSeconds(-1);
                Assert.True(view.PrintRawInput(new PrinterSettings()));
                Assert.True(WaitForPrintedPdf(since) > 0);
                string text = LastJobData();
                Assert.Contains("Príliš žluťoučký kůň úpěl ďábelské ódy", text);
                Assert.Contains("Third page", text);

                Settings.ReplaceDiacritic = true;
                try
                {
                    since = DateTime.UtcNow.AddSeconds(-1);
                    Assert.True(view.PrintRawInput(new PrinterSettings()));
                    Assert.True(WaitForPrintedPdf(since) > 0);
                }
                finally { Settings.ReplaceDiacritic = false; }
                Assert.Contains("Prilis zlutoucky kun upel dabelske ody", LastJobData());
            });
        }

        [Fact]
        public void PrintOnlyPrintsTheFileToTheDefaultPrinter()
        {
            RunUi(() =>
            {
                Settings.InitPrintDefaultPrinter();
                DateTime since = DateTime.UtcNow.AddSeconds(-1);
                Assert.Equal(3, new PrintOnlyClass(_file).PrintDocument());
                Assert.Equal(3, WaitForPrintedPdf(since));
            });
        }
    }
}
