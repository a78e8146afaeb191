/*
 * Tests of the exports (PDF, HTML, spreadsheet, objects XML), the mail paths and the PDF form fill,
 * each run through the code frmMain and the command line call, on a small print file written to a
 * temporary folder and opened the way the program opens a file. Mail goes to the MAPI stand-in's
 * outbox (EXPRD_MAIL_OUTBOX), the spreadsheet to the Excel stand-in, which prints the path of the
 * sheet it writes when the export shows it.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using ExPrD;
using ExPrD.Export;
using ExPrD.Parsing;
using ExPrD.PdfForms;
using ExPrint;
using iTextSharp.text.pdf;
using Xunit;

namespace ExPrD.Tests
{
    [Collection("ParseSettings")]
    public class ExportTests : IDisposable
    {
        private readonly string _dir;
        private readonly string _file;

        public ExportTests()
        {
            _dir = Path.Combine(Path.GetTempPath(), "exprd-export-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(_dir);
            _file = Path.Combine(_dir, "report.xpr");
            // Two pages split by a form feed; the first maps grid columns 1 and 20 to the
            // spreadsheet's columns A and B and holds an image and a filled rectangle. The texts
            // start at column 3, clear of the watermark an unlicensed run puts at each page's
            // top left corner.
            StringBuilder sb = new StringBuilder();
            sb.Append("<XLS_MAP=C1@A,C20@B>\r\n");
            sb.Append("<C3>Item<C20>Quantity\r\n");
            sb.Append("<C3>Apple<C20>3\r\n");
            sb.Append("<#box>Boxed text\r\n<C40><FILLRECT#box,BORDERS=1111>\r\n");
            sb.Append("<#img><R+2><C5><IMAGEBINARY#img=\"iVBORw0KGgoAAAANSUhEUgAAAAQAAAAECAIAAAAmkwkpAAAAEElEQVR4nGM4IScHRwzEcQCxYxBBO0tjggAAAABJRU5ErkJggg==\">\r\n");
            sb.Append("\f<C3>Second page Zebra\r\n");
            File.WriteAllText(_file, sb.ToString(), Encoding.ASCII);
            Settings.mailMessage = null;
            // The program sets its folder (where its database lives) and picks its printer at the
            // start, before any export reads the settings or sets the paper size.
            Constants.applicationDir = AppDomain.CurrentDomain.BaseDirectory;
            Settings.InitPreviewDefaultPrinter();
        }

        public void Dispose()
        {
            ExportSettings.PdfUserPassword = ExportSettings.PdfOwnerPassword = string.Empty;
            ExportExcel.UseHeuristics = false;
            Settings.mailMessage = null;
            try { Directory.Delete(_dir, true); } catch (IOException) { }
        }

        private void open()
        {
            ExprdClass exprd = new ExprdClass() { ShowWaitingForm = false };
            exprd.FileName = _file;
            Assert.Equal(2, ParseSettings.PagesCount);
        }

        /// <summary>
        /// The text shown on a page of the PDF, taken from the literal strings of its content.
        /// </summary>
        private static string pdfPageText(PdfReader reader, int page)
        {
            string content = Encoding.GetEncoding(1250).GetString(reader.GetPageContent(page));
            return string.Concat(System.Text.RegularExpressions.Regex.Matches(content, @"\(((?:\\.|[^\\)])*)\)\s*Tj")
                .Cast<System.Text.RegularExpressions.Match>().Select(m => m.Groups[1].Value + "\n"));
        }

        [Fact]
        public void PdfExportWritesEveryPageWithItsText()
        {
            open();
            string pdf = Path.Combine(_dir, "report.pdf");
            string error;

            Assert.True(ExportResult.RESULT_OK == Procedures.savePdfFile(pdf, out error), error);

            PdfReader reader = new PdfReader(pdf);
            Assert.Equal(2, reader.NumberOfPages);
            Assert.False(reader.IsEncrypted());
            Assert.Contains("Boxed text", pdfPageText(reader, 1));
            // the image is drawn inline
            Assert.Matches(@"\bBI\b[\s\S]*\bID\b[\s\S]*\bEI\b", Encoding.ASCII.GetString(reader.GetPageContent(1)));
            Assert.Contains("Second page Zebra", pdfPageText(reader, 2));
            reader.Close();
        }

        [Fact]
        public void PdfBarcodeGapsAreNotBlack()
        {
            File.WriteAllText(_file, "<C3><#code><R+3><C30><BARCODE#code,TYPE=EAN13,VALUE=5901234123457>\r\n", Encoding.ASCII);
            new ExprdClass() { ShowWaitingForm = false }.FileName = _file;
            string pdf = Path.Combine(_dir, "barcode.pdf");
            string error;
            Assert.True(ExportResult.RESULT_OK == Procedures.savePdfFile(pdf, out error), error);

            // the barcode is an inline image: its pixels lie between ID and EI, deflated
            PdfReader reader = new PdfReader(pdf);
            byte[] content = reader.GetPageContent(1);
            reader.Close();
            string text = Encoding.GetEncoding(28591).GetString(content);
            int data = text.IndexOf("ID", text.IndexOf("BI")) + 3;
            byte[] pixels = content.Skip(data).Take(text.LastIndexOf("EI") - data).ToArray();
            if (text.Substring(0, data).Contains("/Fl"))
            {
                pixels = PdfReader.FlateDecode(pixels);
            }
            Assert.True(pixels.Count(b => b == 255) > pixels.Length / 4);
        }

        [Fact]
        public void PdfJustifiedTextWiderThanItsBoxGoesOnLinesBelowEachOther()
        {
            string words = "Justified text that is much wider than its box from column three to column thirty";
            File.WriteAllText(_file, "<C3><JUSTIFY=C30>" + words + "\r\n", Encoding.ASCII);
            new ExprdClass() { ShowWaitingForm = false }.FileName = _file;
            string pdf = Path.Combine(_dir, "justify.pdf");
            string error;
            Assert.True(ExportResult.RESULT_OK == Procedures.savePdfFile(pdf, out error), error);

            PdfReader reader = new PdfReader(pdf);
            string content = Encoding.GetEncoding(1250).GetString(reader.GetPageContent(1));
            reader.Close();
            // each shown string of the text with the baseline of the text matrix set before it
            var lines = System.Text.RegularExpressions.Regex.Matches(content, @"([-\d.]+) Tm(?:(?!Tm)[^(])*\(((?:\\.|[^\\)])*)\)\s*Tj")
                .Cast<System.Text.RegularExpressions.Match>().Where(m => m.Groups[2].Value.Length > 0 && words.Contains(m.Groups[2].Value)).ToList();
            Assert.Equal(words, string.Join(" ", lines.Select(m => m.Groups[2].Value)));
            Assert.True(lines.Count > 1);
            Assert.Equal(lines.Count, lines.Select(m => m.Groups[1].Value).Distinct().Count());
        }

        [Fact]
        public void PdfWithAPasswordIsEncrypted()
        {
            open();
            ExportSettings.PdfOwnerPassword = "owner";
            string pdf = Path.Combine(_dir, "secret.pdf");
            string error;

            Assert.Equal(ExportResult.RESULT_OK, Procedures.savePdfFile(pdf, out error));

            PdfReader reader = new PdfReader(pdf, Encoding.ASCII.GetBytes("owner"));
            Assert.True(reader.IsEncrypted());
            Assert.Equal(2, reader.NumberOfPages);
            reader.Close();
            Assert.Matches(@"trailer\s*<<[^>]*/Encrypt\s+\d+ 0 R", Encoding.ASCII.GetString(File.ReadAllBytes(pdf)));
        }

        [Fact]
        public void HtmlExportWritesIndexAndAPageFilePerPageAndLeavesTheUsersFolders()
        {
            open();
            string folder = Path.Combine(_dir, "html");
            // a folder of the user's in the target folder
            Directory.CreateDirectory(Path.Combine(folder, "notes"));
            File.WriteAllText(Path.Combine(folder, "notes", "keep.txt"), "mine");
            string error;

            Assert.Equal(ExportResult.RESULT_OK, Procedures.saveHtmlFile(folder, out error));

            Assert.Contains("page1.html", File.ReadAllText(Path.Combine(folder, "index.html")));
            Assert.Contains("Boxed&nbsp;text", File.ReadAllText(Path.Combine(folder, "page1.html")));
            Assert.Contains("Second&nbsp;page&nbsp;Zebra", File.ReadAllText(Path.Combine(folder, "page2.html")));
            Assert.Equal("mine", File.ReadAllText(Path.Combine(folder, "notes", "keep.txt")));
        }

        [Fact]
        public void HtmlExportToAFolderThatCannotBeWrittenFails()
        {
            open();
            // A folder below a plain file can be neither created nor written.
            string folder = Path.Combine(_file, "html");
            string error;

            Assert.Equal(ExportResult.RESULT_FAILED, Procedures.saveHtmlFile(folder, out error));
            Assert.StartsWith(Errors.htmlExportFailedError.Substring(0, Errors.htmlExportFailedError.IndexOf("{0}")), error);
        }

        /// <summary>
        /// Runs the spreadsheet export and returns the cells of the sheet it shows.
        /// </summary>
        private static string[][] exportExcel()
        {
            TextWriter console = Console.Out;
            StringWriter output = new StringWriter();
            string error;
            Console.SetOut(output);
            try
            {
                Assert.Equal(ExportResult.RESULT_OK, Procedures.ExportExcel(string.Empty, out error));
            }
            finally
            {
                Console.SetOut(console);
                ExportExcel.ExportExcelClass.CloseExcel();
            }
            string sheet = output.ToString().Split('\n').Select(l => l.Trim()).Last(l => l.EndsWith(".tsv"));
            return File.ReadAllLines(sheet).Select(l => l.Split('\t')).ToArray();
        }

        [Fact]
        public void SpreadsheetExportPutsMappedTextInItsCells()
        {
            open();

            string[][] cells = exportExcel();

            // the whole sheet: the file's mapped rows and columns and nothing more
            Assert.Equal(new[] { new[] { "Item", "Quantity" }, new[] { "Apple", "3" }, new[] { "Boxed text", "" },
                new[] { "Second page Zebra", "" } }, cells);
        }

        [Fact]
        public void HeuristicSpreadsheetExportMakesColumnsFromPositions()
        {
            open();
            ExportExcel.UseHeuristics = true;

            string[][] cells = exportExcel();

            // Texts at one height share a row, texts at one grid column of a page share a column,
            // and the rows of the second page follow those of the first.
            int row = Array.FindIndex(cells, r => r.Contains("Item"));
            int column = Array.IndexOf(cells[row], "Item");
            Assert.Equal("Quantity", cells[row][column + 1]);
            Assert.Equal(new[] { "Apple", "3" }, cells[row + 1].Skip(column).Take(2));
            Assert.True(Array.FindIndex(cells, r => r.Contains("Second page Zebra")) > row + 1);
        }

        [Fact]
        public void SpreadsheetFlushesKeepEarlierCellsAndApplyTheirStyles()
        {
            // The library as the export calls it: left and top by default, each text with its font
            // and alignment; here flushed twice.
            global::Excel.Export export = new global::Excel.Export(4, 3)
            {
                DefaultHAlignment = global::Excel.Export.HAlignment.Left,
                DefaultVAlignment = global::Excel.Export.VAlignment.Top
            };
            System.Drawing.Font bold = new System.Drawing.Font("Arial", 12, System.Drawing.FontStyle.Bold);
            System.Drawing.Font plain = new System.Drawing.Font("Arial", 10);
            string file = Path.Combine(_dir, "sheet.tsv");
            Microsoft.Office.Interop.Excel.Worksheet sheet = (Microsoft.Office.Interop.Excel.Worksheet)typeof(global::Excel.Export)
                .GetField("_workSheet", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(export);
            try
            {
                export.AddText(1, 1, "Item", ref bold, global::Excel.Export.HAlignment.Left, global::Excel.Export.VAlignment.Top);
                export.AddText(1, 2, "Quantity", ref plain, global::Excel.Export.HAlignment.Right, global::Excel.Export.VAlignment.Top);
                export.FlushToExcel();
                export.AddText(2, 1, "Apple", ref plain, global::Excel.Export.HAlignment.Left, global::Excel.Export.VAlignment.Top);
                export.AddText(2, 2, "3", ref bold, global::Excel.Export.HAlignment.Center, global::Excel.Export.VAlignment.Bottom);
                export.FlushToExcel();
                Assert.True(export.SaveAs(file));
            }
            finally
            {
                export.CloseExcel();
            }

            // the second flush adds its cells to those of the first
            Assert.Equal(new[] { new[] { "Item", "Quantity" }, new[] { "Apple", "3" } },
                File.ReadAllLines(file).Select(l => l.Split('\t')).ToArray());
            // each cell has its font, and the alignments other than the defaults
            Func<string, Microsoft.Office.Interop.Excel.Range> cell = a => sheet.Range[a, Type.Missing];
            Assert.Equal(new object[] { true, false, false, true }, new[] { "A1", "B1", "A2", "B2" }.Select(a => cell(a).Font.Bold));
            Assert.Equal(new object[] { 12f, 10f, bold.Name }, new[] { cell("A1").Font.Size, cell("B1").Font.Size, cell("B2").Font.Name });
            Assert.Equal(new object[] { null, Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignRight, Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignCenter },
                new[] { cell("A1").HorizontalAlignment, cell("B1").HorizontalAlignment, cell("B2").HorizontalAlignment });
            Assert.Equal(Microsoft.Office.Interop.Excel.XlVAlign.xlVAlignBottom, cell("B2").VerticalAlignment);
        }

        [Fact]
        public void ObjectsExportWritesPagesAndTheirObjects()
        {
            open();
            string xml = Path.Combine(_dir, "objects.xml");

            Assert.Equal(ExportResult.RESULT_OK, ParseSettings.ExportObjects(xml));

            XmlDocument doc = new XmlDocument();
            doc.Load(xml);
            Assert.Equal("2", doc.SelectSingleNode("/data/settings/PagesCount").InnerText);
            Assert.Equal(2, doc.SelectSingleNode("/data/pages").ChildNodes.Count);
            Assert.Contains("Second page Zebra", doc.SelectSingleNode("/data/pages").LastChild.InnerXml);
        }

        /// <summary>
        /// The messages the stand-in dropped in a fresh outbox while body ran.
        /// </summary>
        private string[] mailsSent(Action body)
        {
            string outbox = Path.Combine(_dir, "outbox");
            Environment.SetEnvironmentVariable("EXPRD_MAIL_OUTBOX", outbox);
            try
            {
                body();
            }
            finally
            {
                Environment.SetEnvironmentVariable("EXPRD_MAIL_OUTBOX", null);
            }
            return Directory.GetFiles(outbox, "*.eml").Select(f => File.ReadAllText(f)).ToArray();
        }

        [Fact]
        public void MailsFromTheMenuEachAttachTheirFile()
        {
            open();
            string other = Path.Combine(_dir, "other.xpr");
            File.Copy(_file, other);

            string[] mails;
            using (new DialogCloser())
                mails = mailsSent(() =>
                {
                    Procedures.sendMail(Path.GetFileName(_file), IntPtr.Zero, AttachmentType.attachmentXPR, false);
                    new ExprdClass() { ShowWaitingForm = false }.FileName = other;
                    Procedures.sendMail(Path.GetFileName(other), IntPtr.Zero, AttachmentType.attachmentXPR, false);
                });

            Assert.Equal(2, mails.Length);
            Assert.Single(mails, m => m.Contains("filename=report.xpr") && !m.Contains("filename=other.xpr"));
            Assert.Single(mails, m => m.Contains("filename=other.xpr") && !m.Contains("filename=report.xpr"));
        }

        [Fact]
        public void CommandLineMailAttachesThePdfAndRemovesIt()
        {
            ParseSettings.ClearSettings();
            ExPrintArguments ea = new ExPrintArguments { InputFilename = _file, MailAttachmentType = AttachmentType.attachmentPDF, ProgramMode = ProgramMode.SendMail };

            string mail = mailsSent(() => Procedures.SendMailOnly(ea, IntPtr.Zero, false)).Single();

            Assert.Contains("filename=" + Path.GetFileName(ea.OutputFilename), mail);
            Assert.Contains("application/pdf", mail);
            Assert.False(File.Exists(ea.OutputFilename));
        }

        [Fact]
        public void PdfFormFieldsAreFilledFromTheDataXml()
        {
            string template = Path.Combine(_dir, "form.pdf");
            using (FileStream fs = new FileStream(template, FileMode.Create))
            {
                iTextSharp.text.Document doc = new iTextSharp.text.Document();
                PdfWriter writer = PdfWriter.GetInstance(doc, fs);
                doc.Open();
                foreach (string name in new[] { "name", "city" })
                {
                    TextField field = new TextField(writer, new iTextSharp.text.Rectangle(50, 700, 250, 720), name);
                    writer.AddAnnotation(field.GetTextField());
                }
                doc.Add(new iTextSharp.text.Paragraph("Form"));
                doc.Close();
            }
            string data = Path.Combine(_dir, "data.xml");
            File.WriteAllText(data, "<data><person><name>Ján Novák</name></person><city>Bratislava</city><unknown>x</unknown></data>");
            string output = Path.Combine(_dir, "filled.pdf");

            new PdfFieldsImporter(template).ImportData(data, PdfDataType.XML, output);

            PdfReader reader = new PdfReader(output);
            Assert.Equal("Ján Novák", reader.AcroFields.GetField("name"));
            Assert.Equal("Bratislava", reader.AcroFields.GetField("city"));
            reader.Close();
        }
    }
}
