using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using ExPrD.GObjects;
using ExPrD.Parsing.Tags;
using Xunit;

namespace ExPrD.Tests
{
    /// <summary>
    /// Barcodes as BarcodeGO encodes them from a BARCODE tag: the module strings ('1' bar,
    /// '0' space) of the linear symbologies and the image of a QR code.
    /// </summary>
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
        public void InvalidValue_LeavesNoBarsToPaint(string properties)
        {
            BarcodeGO go = Build(properties);

            Assert.Null(Bitmap(go));
            Assert.Equal(0F, go.getBarWidth(96F));
        }
    }
}
