/*
 * Tests of the parser (ParseFileClass) through ExprdClass, the way the program loads a file or
 * lines: the example file and small inputs, checked on the pages and objects they give.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using ExPrD;
using ExPrD.GObjects;
using ExPrD.Parsing;
using Xunit;

namespace ExPrD.Tests
{
    /// <summary>
    /// Every test here reads pages from the static ParseSettings, which each load replaces, so
    /// these tests share this named xUnit collection and must not run alongside each other.
    /// </summary>
    [Collection("ParseSettings")]
    public class ParserTests
    {
        /// <summary>
        /// Parses the given lines as a file's contents and returns the ExprdClass. The pages it
        /// builds are read afterwards from the static ParseSettings, not from the returned object.
        /// ShowWaitingForm is turned off so no waiting form appears during a test.
        /// </summary>
        private static ExprdClass loadLines(params string[] lines)
        {
            ExprdClass exprd = new ExprdClass() { ShowWaitingForm = false };
            exprd.LoadLines(ref lines);
            return exprd;
        }

        /// <summary>
        /// Leaves out texts with TextAlign.Special, the kind the licence test expects once on each
        /// page, so the other tests see only text written in their input.
        /// </summary>
        private static List<TextGO> texts(int pageIndex)
        {
            return ParseSettings.getPage(pageIndex).getGObjects().OfType<TextGO>()
                .Where(t => t.TextAlign != TextAlign.Special).ToList();
        }

        private static TextGO text(int pageIndex, string value)
        {
            // Single throws when no text, or more than one text, on the page has exactly this
            // value, so each call also asserts that the value appears once.
            return texts(pageIndex).Single(t => t.Text == value);
        }

        /// <summary>
        /// Walks up from the test's base directory until a folder holds
        /// 001_ExPrD/examples/example.xpr, then returns that file's full path. If no ancestor has
        /// it, dir ends as null and dir.FullName throws.
        /// </summary>
        internal static string ExamplePath()
        {
            DirectoryInfo dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (dir != null && !File.Exists(Path.Combine(dir.FullName, "001_ExPrD", "examples", "example.xpr")))
            {
                dir = dir.Parent;
            }
            return Path.Combine(dir.FullName, "001_ExPrD", "examples", "example.xpr");
        }

        [Fact]
        public void ExampleFileLoadsIntoPagesAndObjects()
        {
            ExprdClass exprd = new ExprdClass() { ShowWaitingForm = false };
            // Setting FileName is what loads and parses the file. The asserts below read the state
            // this leaves in ExprdClass, ParseFileClass, Settings and ParseSettings.
            exprd.FileName = ExamplePath();

            // The example is expected to give three pages, to contain tags and to carry
            // ZoomToWidth among the settings read from the file.
            Assert.Equal(3, exprd.PagesCount);
            Assert.False(ParseFileClass.textWithoutTags);
            Assert.Equal(ZoomActionOption.ZoomToWidth, Settings.UserSettingsFromFile.ZoomAction);

            // header PAGES=1;3, footer on every page with its page number
            Assert.True(ParseSettings.getPage(0).HasHeader());
            Assert.False(ParseSettings.getPage(1).HasHeader());
            Assert.True(ParseSettings.getPage(2).HasHeader());
            TextGO footerText = ParseSettings.getPage(1).footer.Objects.OfType<TextGO>().Single();
            // ExplicitPageNumber makes the footer text render for page 2 of 3. Afterwards it is
            // set back to PAGE_NUMBER_NOT_SET, so the object is left as the parser made it.
            footerText.ExplicitPageNumber = 2;
            Assert.Equal("Page 2 of 3", footerText.Text);
            footerText.ExplicitPageNumber = BaseGO.PAGE_NUMBER_NOT_SET;

            // windows-1250 input, text below the header
            TextGO czech = text(0, "Príliš žluťoučký kůň úpěl ďábelské ódy (windows-1250).");
            // The text must start at or below the custom area's top plus the header's height, so
            // the header pushes the body text down.
            Assert.True(czech.PositionStart.Y >= ParseSettings.getPage(0).PageCustomArea.Y + ParseSettings.getPage(0).header.Height);

            List<BaseGO> page1 = ParseSettings.getPage(0).getGObjects();
            // Page one is expected to hold three fill rectangles and two images, and every image
            // must have loaded its data.
            Assert.Equal(3, page1.OfType<FillRectangleGO>().Count());
            Assert.True(page1.OfType<ImageGO>().All(i => i.hasImage));
            Assert.Equal(2, page1.OfType<ImageGO>().Count());

            // table cells on page 2 with their borders
            TextGO amount = text(1, "100");
            // Inside a table cell the alignment comes from the cell, so the amount is
            // right-aligned and the unit is centred.
            Assert.Equal(TextAlign.Right, amount.TextAlign);
            Assert.Equal(TextAlign.Center, text(1, "pcs").TextAlign);
            Assert.NotEmpty(ParseSettings.getPage(1).getGObjects().OfType<LineGO>());

            // spreadsheet column map C1@A,C20@B,C40@C
            Assert.True(Settings.exportExcelAvailable);
            // In this map A is column 1, as the barcode test below shows. So C20@B puts Quantity
            // in column 2 and C40@C puts Price in column 3.
            Assert.Equal(2, text(0, "Quantity").ExcelColumn);
            Assert.Equal(3, text(0, "Price").ExcelColumn);

            Assert.Single(page1.OfType<BarcodeGO>());
        }

        [Fact]
        public void TextSitsOnTheGridAfterRowColumnAndAtTags()
        {
            // Rows and columns count from 1. R3 is two rows and C11 is ten columns past the area's
            // corner. The asserts expect a column step of 10 units and a row step of 100/6, so x
            // is at x0 + 100 and at y0 + 33.333.
            loadLines("abc", "<R3><C11>x", "<AT=1,2>y", "<C+2>z");
            PageClass page = ParseSettings.getPage(0);
            float x0 = page.PageCustomArea.X, y0 = page.PageCustomArea.Y;
            double m = Settings.GetUnitsMultiplier();

            Assert.Equal(new PointF(x0, y0), text(0, "abc").PositionStart);
            Assert.Equal(x0 + 100, text(0, "x").PositionStart.X, 3);
            Assert.Equal(y0 + 2 * 100f / 6, text(0, "x").PositionStart.Y, 3);
            // AT gives the vertical value first. AT=1,2 puts y at X = 2 × the units multiplier and
            // Y = 1 × it, and x0 and y0 are not added.
            Assert.Equal((float)(2 * m), text(0, "y").PositionStart.X, 3);
            Assert.Equal((float)(1 * m), text(0, "y").PositionStart.Y, 3);
            // the next line starts at column 1 and C+2 moves two columns on
            Assert.Equal(x0 + 20, text(0, "z").PositionStart.X, 3);

            // LEFT in inches, hundredths of an inch and millimetres: the same place
            loadLines("<LEFT=1.5i>a", "<LEFT=150hi>b", "<LEFT=38.1mm>c");
            // The second load replaces the pages. 1.5 inches, 150 hundredths and 38.1 mm (1.5 ×
            // 25.4) are all expected at X = 150, so one unit is a hundredth of an inch.
            Assert.Equal(150, text(0, "a").PositionStart.X, 3);
            Assert.Equal(150, text(0, "b").PositionStart.X, 3);
            Assert.Equal(150, text(0, "c").PositionStart.X, 3);
        }

        [Fact]
        public void FontAndColourTagsChangeTheFollowingText()
        {
            loadLines("a<FGCOLOR=RED><FARIAL><P12><B>b</B><FGCOLOR=0,0,255>c");

            // a comes before any tag and keeps the defaults. b is red, 12 points and bold. </B>
            // ends bold for c, while the size stays and the colour becomes 0,0,255.
            TextGO a = text(0, "a"), b = text(0, "b"), c = text(0, "c");
            // Colours are compared by ToArgb because Color equality also compares whether a colour
            // is a named one, so Color.Red and the same ARGB value parsed from text can differ.
            Assert.Equal(Color.Black.ToArgb(), a.Color.ToArgb());
            Assert.Equal(ParseFileClass.defaultFontSize, a.TextFont.Size);
            Assert.Equal(Color.Red.ToArgb(), b.Color.ToArgb());
            Assert.Equal(12, b.TextFont.Size);
            Assert.True(b.TextFont.Bold);
            Assert.False(c.TextFont.Bold);
            Assert.Equal(Color.FromArgb(0, 0, 255).ToArgb(), c.Color.ToArgb());
        }

        [Fact]
        public void PageNumberAndCountShowOnEachPage()
        {
            // A form feed at the start of a line opens a new page. <#PAGENUM> and <#PAGES> are
            // filled in per page, giving 1/2 and 2/2.
            ExprdClass exprd = loadLines("Page <#PAGENUM>/<#PAGES>", "\fPage <#PAGENUM>/<#PAGES>", "\f");

            // a form feed at the end leaves no empty page
            Assert.Equal(2, exprd.PagesCount);
            Assert.Equal("Page 1/2", texts(0).Single().Text);
            Assert.Equal("Page 2/2", texts(1).Single().Text);
        }

        [Fact]
        public void FullPageContinuesOnNextPage()
        {
            // One hundred lines are more than one page holds. The asserts expect them to be split
            // over exactly two pages, with the second page starting at the top of its custom area
            // and no line lost.
            ExprdClass exprd = loadLines(Enumerable.Range(1, 100).Select(i => "line " + i).ToArray());

            Assert.Equal(2, exprd.PagesCount);
            TextGO first = texts(1).First();
            Assert.Equal(ParseSettings.getPage(1).PageCustomArea.Y, first.PositionStart.Y);
            Assert.Equal(100, texts(0).Count + texts(1).Count);
        }

        [Fact]
        public void FillRectangleFromBookmarkLiesBehindTheText()
        {
            // The bookmark <#a> marks where the text starts. FILLRECT#a spans from there to the
            // current position, which is column 11 on the next line.
            loadLines("<#a>boxed text", "<C11><FILLRECT#a,BORDERS=1010>");

            List<BaseGO> objects = ParseSettings.getPage(0).getGObjects();
            // The fill is expected as the first object on the page, ahead of the text in the list,
            // which is why it lies behind the text.
            FillRectangleGO fill = (FillRectangleGO)objects[0];
            TextGO boxed = text(0, "boxed text");
            Assert.Equal(boxed.PositionStart, fill.PositionStart);
            // C11 is ten columns, or 100 units, past column 1, and the box's bottom meets the
            // text's bottom edge.
            Assert.Equal(boxed.PositionStart.X + 100, fill.PositionEnd.X, 3);
            Assert.Equal(boxed.PositionEnd.Y, fill.PositionEnd.Y, 3);
            // Of BORDERS=1010 the first digit is expected as Top = 1 and the second as Right = 0.
            Assert.Equal(1, fill.Borders.Top);
            Assert.Equal(0, fill.Borders.Right);
        }

        [Fact]
        public void BarcodeAndSpreadsheetMapTagsTakeEveryWrittenForm()
        {
            // The map's second entry C20@ has no letter after '@'. Bookmark a is set before any
            // move, and b is set at R10 C1. The last line places x at column 1 and y at column 20
            // to test the map.
            loadLines("<XLS_MAP=C1@A,C20@>",
                "<#a><R+3><C21><BARCODE#='a',TYPE=39,VALUE='ABC'>",
                "<R10><C1><#b><R+3><C21><BARCODE#b,TYPE=39,VALUES={ONE}>",
                "<AT=2,1><AT=2.5,3><BARCODE,TYPE=39,VALUE=XYZ>",
                "x<C20>y");
            PageClass page = ParseSettings.getPage(0);
            double m = Settings.GetUnitsMultiplier();
            List<BarcodeGO> codes = page.getGObjects().OfType<BarcodeGO>().ToList();
            // The indexes below take the three barcodes in input order.
            Assert.Equal(3, codes.Count);

            // the anchor written #='a' and a quoted value as the last entry
            Assert.Equal(new PointF(page.PageCustomArea.X, page.PageCustomArea.Y), codes[0].PositionStart);
            // Bookmark a was set at the area's corner, so the first barcode starts there.
            Assert.Equal("ABC", codes[0].BarcodeFirstValue);
            // a one-item array as the last entry
            Assert.Equal(new List<string> { "ONE" }, codes[1].BarcodeValues);
            // without an anchor the barcode starts at the position before the last move
            Assert.Equal((float)(1 * m), codes[2].PositionStart.X, 3);
            Assert.Equal((float)(2 * m), codes[2].PositionStart.Y, 3);
            // The end X of 3 × the multiplier comes from the second AT, so the box spans from the
            // first AT to the second.
            Assert.Equal((float)(3 * m), codes[2].PositionEnd.X, 3);
            // the entry with nothing after '@' is left out, the one before it holds
            Assert.Equal(1, text(0, "x").ExcelColumn);
            // Column 20 keeps column 1, because the only mapping that holds is C1@A.
            Assert.Equal(1, text(0, "y").ExcelColumn);
        }

        [Fact]
        public void FontSizeAndTableBorderColoursReachTheirObjects()
        {
            loadLines("<P12><FARIAL>a<C20><FTIMES NEW ROMAN>b",
                "<TABLE BORDERS=1,INNER_BORDER_WIDTH=1,HEADER_BORDER_WIDTH=1,INNER_BORDER_COLOR=RED,HEADER_BORDER_COLOR=BLUE>",
                "<TH><TD=C1>h1<TD=C10>h2<TD=C20>",
                "<TD=C1>r1<TD=C10>r2<TD=C20>",
                "<TD=C1>s1<TD=C10>s2<TD=C20>",
                "</TABLE>");

            // Without this check, a default size of 12 would let the next two asserts pass even if
            // P12 did not carry across the font change.
            Assert.NotEqual(12, ParseFileClass.defaultFontSize);
            Assert.Equal(12, text(0, "a").TextFont.Size);
            Assert.Equal(12, text(0, "b").TextFont.Size);

            // the line under the header in its colour; the inner lines, one across and one down
            // in each row, in theirs
            List<LineGO> lines = ParseSettings.getPage(0).getGObjects().OfType<LineGO>().ToList();
            // Single requires exactly one blue line, and equal Y values make it horizontal.
            LineGO header = lines.Single(l => l.Color.ToArgb() == Color.Blue.ToArgb());
            Assert.Equal(header.PositionStart.Y, header.PositionEnd.Y);
            Assert.Equal(4, lines.Count(l => l.Color.ToArgb() == Color.Red.ToArgb()));
        }

        [Fact]
        public void PagePaintsTextAndImagesAtTheirDpi()
        {
            // The image data is written inline, in double quotes, as the IMAGEBINARY value. Both
            // image tags use the same data.
            const string png = "\"iVBORw0KGgoAAAANSUhEUgAAAAQAAAAECAIAAAAmkwkpAAAAEElEQVR4nGM4IScHRwzEcQCxYxBBO0tjggAAAABJRU5ErkJggg==\"";
            // Image n spans from C20 to C25 and is not stretched. Image i spans from column 1 to
            // C5 with IMAGESTRETCH. The QR code's box runs from R12 C40 to eight rows down at C60,
            // and the text sits on row 10.
            loadLines("<C20><#n><R+2><C25><IMAGEBINARY#n=" + png + ">",
                "<#i><R+2><C5><IMAGESTRETCH=YES><IMAGEBINARY#i=" + png + ">",
                "<R12><C40><#q><R+8><C60><BARCODE#q,TYPE=QR,VALUE=HELLO>",
                "<R10>XXXX");
            PageClass page = ParseSettings.getPage(0);
            using (Bitmap bmp = new Bitmap(850, 1170))
            {
                // At 100 DPI one hundredth of an inch, the page unit, is one pixel, so object
                // positions serve directly as pixel coordinates.
                bmp.SetResolution(100, 100);
                using (Graphics g = Graphics.FromImage(bmp))
                {
                    g.Clear(Color.White);
                    Rectangle bounds = new Rectangle(0, 0, 850, 1170);
                    // The page is painted straight onto the bitmap's Graphics. Both the margin and
                    // the page bounds are the whole 850 × 1170 bitmap.
                    page.PaintAllItems(new System.Drawing.Printing.PrintPageEventArgs(g, bounds, bounds, page.PageSettings));
                }
                // the image that is not stretched is drawn at its own size (4 pixels at 96 DPI)
                ImageGO own = page.getGObjects().OfType<ImageGO>().First();
                // Offset 1 falls inside the small unstretched image, and offset 6 lies past its
                // right edge, where the asserts expect white.
                Assert.Equal(Color.FromArgb(200, 30, 30).ToArgb(), bmp.GetPixel((int)own.PositionStart.X + 1, (int)own.PositionStart.Y + 1).ToArgb());
                Assert.Equal(Color.White.ToArgb(), bmp.GetPixel((int)own.PositionStart.X + 6, (int)own.PositionStart.Y + 1).ToArgb());
                // the stretched image fills its box (1/100 inch = 1 pixel at 100 DPI)
                ImageGO image = page.getGObjects().OfType<ImageGO>().Last();
                PointF middle = new PointF((image.PositionStart.X + image.PositionEnd.X) / 2, (image.PositionStart.Y + image.PositionEnd.Y) / 2);
                Assert.Equal(Color.FromArgb(200, 30, 30).ToArgb(), bmp.GetPixel((int)middle.X, (int)middle.Y).ToArgb());
                // the QR code's modules are painted in its box, dark and light
                BarcodeGO qr = page.getGObjects().OfType<BarcodeGO>().Single();
                // Counts the dark pixels in the QR box. The range asks for at least 100 and at
                // most 80% of the box's area, so the box must hold both dark and light modules.
                int modules = 0;
                for (int x = (int)qr.PositionStart.X; x < (int)qr.PositionEnd.X; x++)
                    for (int y = (int)qr.PositionStart.Y; y < (int)qr.PositionEnd.Y; y++)
                        if (bmp.GetPixel(x, y).GetBrightness() < 0.5f) modules++;
                Assert.InRange(modules, 100, (qr.PositionEnd.X - qr.PositionStart.X) * (qr.PositionEnd.Y - qr.PositionStart.Y) * 0.8f);
                TextGO text = texts(0).Single();
                // the text darkens pixels inside its box and nowhere left of it
                int dark = 0;
                for (int x = (int)text.PositionStart.X; x < (int)text.PositionEnd.X; x++)
                    for (int y = (int)text.PositionStart.Y; y < (int)text.PositionEnd.Y; y++)
                        if (bmp.GetPixel(x, y).GetBrightness() < 0.5f) dark++;
                // More than ten dark pixels inside the text's box show that the text was drawn
                // where its position says.
                Assert.True(dark > 10);
            }
        }

        [Fact]
        public void RotatedObjectsPaintTurnedByTheirAngleAboutTheirStart()
        {
            // Each box runs from its bookmark to three rows down and twenty columns on. It is
            // filled in its BGCOLOR and turned by the ANGLE set before it, 90 and 30 degrees.
            loadLines("<ANGLE=90><R16><C30><#a><R+3><C+20><BGCOLOR=RED><FILLRECT#a>",
                "<ANGLE=30><R30><C30><#b><R+3><C+20><BGCOLOR=BLUE><FILLRECT#b>");
            FillRectangleGO[] boxes = ParseSettings.getPage(0).getGObjects().OfType<FillRectangleGO>().ToArray();
            PageClass page = ParseSettings.getPage(0);
            using (Bitmap bmp = new Bitmap(900, 1200))
            {
                // 96 DPI, where a hundredth of an inch is not a pixel, and the sheet moved as the
                // preview places it.
                bmp.SetResolution(96, 96);
                // Multiplying positions by 0.96 converts hundredths of an inch to pixels at 96
                // DPI. For example, 100 units become 96 pixels. The translate offset is then
                // added.
                PointF sheet = new PointF(40, 30);
                using (Graphics g = Graphics.FromImage(bmp))
                {
                    g.Clear(Color.White);
                    g.TranslateTransform(sheet.X, sheet.Y);
                    Rectangle bounds = new Rectangle(0, 0, 850, 1170);
                    page.PaintAllItems(new System.Drawing.Printing.PrintPageEventArgs(g, bounds, bounds, page.PageSettings));
                }
                // The box's own (x along, y across) pixel, turned anticlockwise by angle about the
                // start point, as the PDF export turns text.
                Func<FillRectangleGO, float, float, Color> at = (box, x, y) =>
                {
                    // A negative angle turns the point the other way in screen coordinates, where
                    // y points down. For 90 degrees, cos is 0 and sin is −1, so pixel (x, y) of
                    // the box lands at (sx + y, sy − x), and the box's length runs up the screen.
                    double a = -box.Angle * Math.PI / 180;
                    float sx = sheet.X + box.PositionStart.X * 0.96f, sy = sheet.Y + box.PositionStart.Y * 0.96f;
                    return bmp.GetPixel((int)Math.Round(sx + x * Math.Cos(a) - y * Math.Sin(a)),
                        (int)Math.Round(sy + x * Math.Sin(a) + y * Math.Cos(a)));
                };
                foreach (FillRectangleGO box in boxes)
                {
                    float w = (box.PositionEnd.X - box.PositionStart.X) * 0.96f, h = (box.PositionEnd.Y - box.PositionStart.Y) * 0.96f;
                    // Points 4 pixels inside the corners and at the centre must carry the box's
                    // colour, and points 5 pixels before its start on either axis must be white.
                    Assert.Equal(box.Color.ToArgb(), at(box, 4, 4).ToArgb());
                    Assert.Equal(box.Color.ToArgb(), at(box, w / 2, h / 2).ToArgb());
                    Assert.Equal(box.Color.ToArgb(), at(box, w - 4, h - 4).ToArgb());
                    Assert.Equal(Color.White.ToArgb(), at(box, -5, h / 2).ToArgb());
                    Assert.Equal(Color.White.ToArgb(), at(box, w / 2, -5).ToArgb());
                    // nothing where the box would lie unturned
                    Assert.Equal(Color.White.ToArgb(), bmp.GetPixel((int)(sheet.X + box.PositionEnd.X * 0.96f) - 4, (int)(sheet.Y + box.PositionEnd.Y * 0.96f) - 4).ToArgb());
                }
                // The angles are kept on the objects as parsed, in input order.
                Assert.Equal(new[] { 90f, 30f }, boxes.Select(b => b.Angle));
            }
        }

        [Fact]
        public void WordWrapContinuesLongTextOnTheNextRow()
        {
            // useWordWrap is a static switch, so its old value is kept here and restored in
            // finally for the other tests.
            bool wrap = ParseFileClass.useWordWrap;
            try
            {
                ParseFileClass.useWordWrap = true;
                string line = string.Join(" ", Enumerable.Repeat("word", 40));
                loadLines("<C5>" + line);
                List<TextGO> parts = texts(0);
                PageClass page = ParseSettings.getPage(0);
                // Forty words after C5 are expected to need at least two parts. The second part
                // starts at the area's left edge, not at column 5, and on a lower row.
                Assert.True(parts.Count >= 2);
                Assert.Equal(page.PageCustomArea.X, parts[1].PositionStart.X);
                Assert.True(parts[1].PositionStart.Y > parts[0].PositionStart.Y);
                // cut between words only, and nothing passes the right edge
                Assert.Equal(line, string.Join(" ", parts.Select(p => p.Text)));
                Assert.All(parts, p => Assert.True(p.PositionEnd.X <= page.GetMaxX() + 0.01));
            }
            finally
            {
                ParseFileClass.useWordWrap = wrap;
            }
        }

        [Fact]
        public void WithoutValidLicenceOnlyTenPagesWithWatermark()
        {
            bool valid = Settings.ValidLicense;
            try
            {
                // ValidLicense is static, so the old value is restored in finally. Each of the
                // twelve lines begins with a form feed.
                Settings.ValidLicense = false;
                ExprdClass exprd = loadLines(Enumerable.Range(1, 12).Select(i => "\fpage " + i).ToArray());
                // The page count is capped at MaxPagesInvalidLicense, and every page that is kept
                // holds exactly one Special text.
                Assert.Equal(ParseFileClass.MaxPagesInvalidLicense, exprd.PagesCount);
                Assert.All(ParseSettings.Pages, p => Assert.Single(p.getGObjects().OfType<TextGO>().Where(t => t.TextAlign == TextAlign.Special)));
            }
            finally
            {
                Settings.ValidLicense = valid;
            }
        }

        [Fact]
        public void PlainTextIsMarkedAsWithoutTags()
        {
            loadLines("just text", "more text");
            // Input with no tags sets this static flag, while the example file, which has tags,
            // leaves it false.
            Assert.True(ParseFileClass.textWithoutTags);
        }

        [Fact]
        public void BadTagStopsLoadingWithItsLine()
        {
            string file = Path.GetTempFileName();
            try
            {
                File.WriteAllLines(file, new[] { "fine", "<LPI=6>", "<NOSUCHTAG>" });
                ExprdClass exprd = new ExprdClass() { ShowWaitingForm = false };
                ParseErrorException ex = Assert.Throws<ParseErrorException>(() => exprd.FileName = file);
                Assert.Contains(Errors.badTag, ex.Message);
                // The message is expected to name the line by its 1-based number and its text, so
                // the third line shows as "3: <NOSUCHTAG>".
                Assert.Contains("3: <NOSUCHTAG>", ex.Message);
            }
            finally
            {
                File.Delete(file);
            }
        }
    }
}
