using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using ExPrD.GObjects;
using ExPrD.Parsing;
using ExPrD.Parsing.Tags;
using Xunit;

namespace ExPrD.Tests
{
    /// <summary>
    /// Barcodes as BarcodeGO encodes them from a BARCODE tag: the module strings ('1' bar,
    /// '0' space) of the linear symbologies and the image of a QR code; and barcodes of a print
    /// file as its page paints them.
    /// </summary>
    [Collection("ParseSettings")]
    public class BarcodeTests
    {
        /// <summary>
        /// Builds the tag and the graphic object the way the parser does for
        /// "&lt;BARCODE #=A,...&gt;", the box running from bookmark A to the current position.
        /// </summary>
        private static BarcodeGO Build(string properties)
        {
            Hashtable bookmarks = new Hashtable { { "A", new PointF(100, 100) } };
            BarcodeTag tag = new BarcodeTag("<BARCODE #=A," + properties + ">", bookmarks,
                new PointF(400, 200), new PointF(0, 0));
            return new BarcodeGO(tag, Color.Black, Color.White, 0F, new Font(FontFamily.GenericSansSerif, 8F));
        }

        /// <summary>
        /// Loads the print-file line and gives the barcode of its first page.
        /// </summary>
        private static BarcodeGO Load(string line)
        {
            string[] lines = { line };
            new ExprdClass() { ShowWaitingForm = false }.LoadLines(ref lines);
            return ParseSettings.getPage(0).getGObjects().OfType<BarcodeGO>().Single();
        }

        /// <summary>
        /// Paints the barcode alone on the first page's surface at 100 DPI, where a hundredth of an
        /// inch is a pixel.
        /// </summary>
        private static Bitmap Paint(BarcodeGO go)
        {
            Bitmap bmp = new Bitmap(600, 400);
            bmp.SetResolution(100, 100);
            using (Graphics g = Graphics.FromImage(bmp))
            {
                g.Clear(Color.White);
                g.PageUnit = GraphicsUnit.Pixel;
                go.Paint(g, ParseSettings.getPage(0));
            }
            return bmp;
        }

        /// <summary>
        /// The first and last column holding a dark pixel in the rows from top to bottom.
        /// </summary>
        private static Tuple<int, int> DarkColumns(Bitmap bmp, int top, int bottom)
        {
            int first = -1, last = -1;
            for (int x = 0; x < bmp.Width; x++)
                for (int y = top; y < bottom; y++)
                    if (bmp.GetPixel(x, y).GetBrightness() < 0.5f)
                    {
                        if (first == -1) first = x;
                        last = x;
                        break;
                    }
            return Tuple.Create(first, last);
        }

        private static List<string> Bitmap(BarcodeGO go)
        {
            return (List<string>)typeof(BarcodeGO)
                .GetField("numberBitmap", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(go);
        }

        [Fact]
        public void Ean13_ModulesFollowTheStandardPatternOfTheNumber()
        {
            // 4 006381 333931: the first digit 4 sets the parity A B A A B B of the left half.
            string expected = "101"
                + "0001101" + "0100111" + "0101111" + "0111101" + "0001001" + "0110011"   // 0A 0B 6A 3A 8B 1B
                + "01010"
                + "1000010" + "1000010" + "1000010" + "1110100" + "1000010" + "1100110"   // 3 3 3 9 3 1
                + "101";

            BarcodeGO go = Build("TYPE=EAN13,VALUE=4006381333931");

            Assert.Equal(expected, string.Concat(Bitmap(go)));
            Assert.Equal(3F * 96F / 95F, go.getBarWidth(96F), 3);
        }

        [Fact]
        public void Code39_EncodesValueAndExtendedCharacter()
        {
            string star = "100101101101";
            BarcodeGO plain = Build("TYPE=39,VALUE=A1");
            // Lower case 'a' is written as the pair "+A" in full ASCII Code 39.
            BarcodeGO extended = Build("TYPE=39EXTENDED,VALUE=a");

            Assert.Equal(star + "0" + "110101001011" + "0" + "110100101011" + "0" + star,
                string.Concat(Bitmap(plain)));
            Assert.Equal(star + "0" + "100101001001" + "0" + "110101001011" + "0" + star,
                string.Concat(Bitmap(extended)));
        }

        [Fact]
        public void Interleaved2of5_DrawsFirstDigitInBarsAndSecondInSpaces()
        {
            // 1 = W N N N W (bars), 2 = N W N N W (spaces), wide = three modules.
            BarcodeGO go = Build("TYPE=INTERLEAVED_2_OF_5,VALUE=12");

            Assert.Equal("1010" + "111" + "0" + "1" + "000" + "1" + "0" + "1" + "0" + "111" + "000" + "11101",
                string.Concat(Bitmap(go)));
        }

        [Fact]
        public void Gs1_128_EndsWithModulo103CheckSymbolAndShowsAIInBrackets()
        {
            BarcodeGO go = Build("TYPE=GS1_128,SHOWMODE=CODETEXT,VALUE=0109501101530003");
            List<string> bitmap = Bitmap(go);

            // Start C, FNC1, 01 09 50 11 01 53 00 03: (105 + 102 + 2 + 27 + 200 + 55 + 6 + 371 + 27) % 103 = 71.
            Assert.Equal("11010011100", bitmap[0]);
            Assert.Equal("11110101110", bitmap[1]);
            Assert.Equal("10011010000", bitmap[bitmap.Count - 2]);
            Assert.Equal("1100011101011", bitmap[bitmap.Count - 1]);
            Assert.Equal(12, bitmap.Count);
            Assert.Equal("(01)09501101530003", go.BarcodeText);
        }

        [Fact]
        public void Gs1_128_SwitchesCodeSetsAndSeparatesVariableLengthElements()
        {
            BarcodeGO go = Build("TYPE=GS1_128,VALUES={10AB,17250101}");
            List<string> bitmap = Bitmap(go);

            // Start B, FNC1, 1 0 A B, FNC1, Code C, 17 25 01 01, check, stop.
            Assert.Equal(14, bitmap.Count);
            Assert.Equal("11010010000", bitmap[0]);
            Assert.Equal("11110101110", bitmap[6]);
            Assert.Equal("10111011110", bitmap[7]);
        }

        [Theory]
        [InlineData("TYPE=EAN13,VALUE=400638133393A")]
        [InlineData("TYPE=39,VALUE=abc")]
        [InlineData("TYPE=GS1_128C,VALUE=10AB")]
        [InlineData("TYPE=INTERLEAVED_2_OF_5,VALUE=1\uFF12")]
        public void InvalidValue_LeavesNoBarsToPaint(string properties)
        {
            BarcodeGO go = Build(properties);

            Assert.Null(Bitmap(go));
            Assert.Equal(0F, go.getBarWidth(96F));
        }

        [Fact]
        public void CaptionWiderThanTheBarsIsShrunkOrSpreadOverItsWidth()
        {
            // Code 39 of "A" takes 38 modules: 2 pixels each in the 80 pixel box, 76 for the bars.
            // Each caption joins all the values; the first is a little wider than the bars in the
            // 8 point font, the second far wider even when shrunk.
            foreach (string values in new[] { "A,12345678901", "A,BCDEFGHIJKLMNOPQRSTUVWXYZ,ABCDEFGHIJKLMNOPQRSTUVWXYZ" })
            {
                BarcodeGO go = Load("<R3><C3><#a><R+3><C+8><BARCODE#a,TYPE=39,VALUES={" + values + "},SHOWMODE=CODETEXT>");
                using (Bitmap bmp = Paint(go))
                {
                    int top = (int)go.PositionStart.Y, bottom = (int)go.PositionEnd.Y;
                    Tuple<int, int> bars = DarkColumns(bmp, top + 2, bottom - 2);
                    Tuple<int, int> caption = DarkColumns(bmp, bottom + 1, bottom + 40);
                    Assert.Equal(75, bars.Item2 - bars.Item1);
                    if (go.BarcodeText.Length == 12)
                    {
                        // shrunk to the bars and spread over them
                        Assert.InRange(caption.Item1, bars.Item1 - 1, bars.Item1 + 4);
                        Assert.InRange(caption.Item2, bars.Item2 - 12, bars.Item2 + 2);
                    }
                    else
                    {
                        // each character at its own place, from the bars' left on
                        Assert.InRange(caption.Item1, bars.Item1 - 1, bars.Item1 + 4);
                        Assert.True(caption.Item2 - caption.Item1 > 90, "caption spans " + caption);
                    }
                }
            }
        }

        [Fact]
        public void CloneShowsTheCaptionWhereTheOriginalDoes()
        {
            BarcodeGO go = Load("<R3><C3><#a><R+3><C+30><BARCODE#a,TYPE=39,VALUE=AB12,SHOWMODE=CODETEXT,TEXTOFFSET=20>");
            BarcodeGO clone = (BarcodeGO)go.Clone();

            Assert.Equal(BarcodeShowMode.BarcodeWithText, clone.ShowMode);
            Assert.Equal(20, clone.TextOffset);
            using (Bitmap original = Paint(go))
            using (Bitmap copy = Paint(clone))
            {
                int bottom = (int)go.PositionEnd.Y;
                // the caption 20 pixels below the bars, in both
                Assert.Equal(-1, DarkColumns(copy, bottom + 1, bottom + 20).Item1);
                Assert.NotEqual(-1, DarkColumns(copy, bottom + 20, bottom + 40).Item1);
                Assert.Equal(DarkColumns(original, bottom + 20, bottom + 40), DarkColumns(copy, bottom + 20, bottom + 40));
            }
        }
    }
}
