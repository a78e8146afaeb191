/*
 * Holds the program's shared constants and static settings: format strings, encoding names, tag
 * delimiters, integer codes for borders, pages, units and checksums, file-dialog filters, parallel
 * colour tables and fonts. It also has one helper that groups serial or license numbers. The
 * static fields are set in the order written when the class is first used, so the font fields call
 * AppCache at that moment. A failure there surfaces as a TypeInitializationException on any later
 * member access.
 */
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;

namespace ExPrD
{
    internal static class Constants
    {
        /// <summary>
        /// Thousands grouping with no decimals, with separators taken from the current culture; for
        /// example 1234567 becomes 1,234,567 under an English culture.
        /// </summary>
        internal const string numberFormat = "{0:N0}";
        internal const string EncodingWindows1250 = "windows-1250";
        internal const string EncodingUTF8 = "utf-8";
        // the names of the foreground and background colour tags
        internal const string strFGCOLOR = "FGCOLOR";
        internal const string strBGCOLOR = "BGCOLOR";
        /// <summary>
        /// Centimetres in one inch.
        /// </summary>
        internal const double inch = 2.54;
        internal const int fileBufferSize = 4096;
        internal const int maxBookmarks = 1000;
        internal const char endTagChar = '>';
        internal const char openTagChar = '<';
        internal const char TagValueDelimiter = ',';
        internal const int ScreenMargin = 5;
        internal const int borderTypeSolid = 1;
        internal const int borderTypeDashed = 2;
        internal const int borderTypeDotted = 3;
        internal const int pagePortrait = 1;
        internal const int pageLandscape = 2;
        internal const double defaultZoom = 1.0;
        internal const int unitsInches = 1;
        internal const int unitsMM = 2;
        internal const int checksumFalse = 0;
        internal const int checksumTrue = 1;
        internal const int checksumNone = 2;
        internal const int checksumMod10 = 3;
        /// <summary>
        /// {0} appears twice, as the path inside the file URI and as the visible link text, while
        /// {1} fills the target attribute.
        /// </summary>
        internal const string fileHrefTarget = "<a href=\"file:///{0}\" target=\"{1}\">{0}</a>";
        internal const float DefaultCPI = 10f;
        internal const string DefaultPrinterName = "{Default Printer}";
        internal const int USER_ID_NOT_SET = -1;

        /// <summary>
        /// Splits the value into groups of eight characters separated by dashes.
        /// </summary>
        internal static string getFormatedSerialOrLicenseNumber(string value)
        {
            StringBuilder formatted = new StringBuilder();
            // Position is 1-based so that position % 8 is zero right after every eighth character.
            // The second test blocks a trailing dash, so 16 characters give ABCDEFGH-IJKLMNOP and
            // 20 characters add a third group of four. An empty value returns an empty string.
            for (int position = 1; position <= value.Length; position++)
            {
                formatted.Append(value[position - 1]);
                if (position % 8 == 0 && position < value.Length)
                    formatted.Append("-");
            }
            return formatted.ToString();
        }

        internal static string LOG_FILE = Path.GetTempPath() + "\\\\exprint.log";

        /// <summary>
        /// Parallel to supportedColorValues: the name at index i maps to the colour at index i, so
        /// both arrays must keep the same order and length (17 each). MARRON and MAROON both map to
        /// Color.Maroon.
        /// </summary>
        internal static string[] supportedColorNames = new string[]
        {
            "WHITE", "BLUE", "BLACK", "YELLOW", "GREEN", "NAVY", "PURPLE", "FUCHSIA", "MARRON",
            "OLIVE", "GRAY", "LTGRAY", "DKGRAY", "AQUA", "RED", "SILVER", "MAROON"
        };

        internal static Color[] supportedColorValues = new Color[]
        {
            Color.White, Color.Blue, Color.Black, Color.Yellow, Color.Green, Color.Navy, Color.Purple, Color.Fuchsia, Color.Maroon,
            Color.Olive, Color.Gray, Color.LightGray, Color.DarkGray, Color.Aqua, Color.Red, Color.Silver, Color.Maroon
        };

        /// <summary>
        /// The same two characters as openTagChar and endTagChar, kept as an array for methods that
        /// take a char set.
        /// </summary>
        internal static char[] tagBounds = new char[] { '<', '>' };
        /// <summary>
        /// Space, line feed, carriage return, form feed, tab and vertical tab.
        /// </summary>
        internal static char[] whiteSpaceArray = new char[] { ' ', '\n', '\r', '\f', '\t', '\v' };
        /// <summary>
        /// Null until some code assigns it.
        /// </summary>
        internal static List<string> inputFileText = null;
        /// <summary>
        /// One shared instance, so every reader gets the same object.
        /// </summary>
        internal static BordersClass emptyBorders = new BordersClass(0, 0, 0, 0, false);
        /// <summary>
        /// Built during type initialisation through AppCache, at the default size defined in
        /// ParseFileClass.
        /// </summary>
        internal static Font fontArial = AppCache.Instance.GetFont("Arial", Parsing.ParseFileClass.defaultFontSize);
        internal static Font fontTimesNewRoman = AppCache.Instance.GetFont("Times New Roman", Parsing.ParseFileClass.defaultFontSize);
        internal static Font fontTimesNewRoman25 = AppCache.Instance.GetFont("Times New Roman", 25f);
        internal static string CurrentFileDir = string.Empty;
        internal static string applicationDir = string.Empty;
        /// <summary>
        /// Each filter is description|pattern pairs, in the form file dialogs expect.
        /// </summary>
        internal static string saveFileFilter = "ExPrint files (*.xpr)|*.xpr|All files (*.*)|*.*";
        internal static string saveLogFilter = "ExPrint log (*.log)|*.log|All files (*.*)|*.*";
        internal static string savePdfFileFilter = "PDF document (*.pdf)|*.pdf";
        internal static string saveXmlFileFilter = "XML document (*.xml)|*.xml";
        internal static string saveHtmlFileFilter = "HTML document (*.html)|*.html";
        internal static string CSV_SEPARATOR = ",";
    }
}
