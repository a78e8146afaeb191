/*
 * Reads a print file and builds its pages. Every line of the input is a row of the character
 * grid (100 / LPI high, columns 100 / CPI wide, in hundredths of an inch); plain text lands on the
 * grid, tags (<...>) change the state or place objects, a form feed or a full page starts a new
 * page. The pages go to ParseSettings, from where the preview, the tree, the print and the exports
 * read them. The tag language is described in README.md ("Tag language").
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using ExPrD.GObjects;
using ExPrD.Parsing.Tags;

namespace ExPrD.Parsing
{
    /// <summary>
    /// Parses the lines of one input into ParseSettings.Pages. The static fields are the parse
    /// options the menus and the command line set; they apply to every file parsed afterwards.
    /// </summary>
    internal class ParseFileClass
    {
        #region Static settings

        internal static string defaultFontFamily = "Courier New";
        /// <summary>
        /// Read by the Constants static initialiser, so it must have its value before Constants is
        /// first touched.
        /// </summary>
        internal static float defaultFontSize = 8;
        internal static bool orientationLandscape = false;
        internal static bool useWordWrap = false;
        internal static bool EnableTimeAnalysis = false;
        /// <summary>
        /// True after a parse that met no tag; the font and paper menus are then offered.
        /// </summary>
        internal static bool textWithoutTags = true;
        /// <summary>
        /// Seconds an open may take before the user is offered to report it as slow.
        /// </summary>
        internal static int MaxNormalParsingTime = 10;
        internal static double LastParseFileTimeMS = 0;
        /// <summary>
        /// DPI of the device painted last; line widths are in its pixels. The exports divide by
        /// it, so it never is 0.
        /// </summary>
        internal static float currentDPI = 96;
        /// <summary>
        /// Margins of the parsed document in hundredths of an inch (the print document uses them);
        /// every parse starts from the defaults and a MARGINS tag changes them.
        /// </summary>
        internal static Margins Margins = new Margins(25, 25, 25, 25);
        private static Margins _defaultMargins = new Margins(25, 25, 25, 25);

        /// <summary>
        /// Pages shown when the licence is not valid (Errors.notAllPagesShown names the number).
        /// </summary>
        internal const int MaxPagesInvalidLicense = 10;

        internal const int DefaultLPI = 6;

        internal static void SetDefaultMargins()
        {
            _defaultMargins = new Margins(25, 25, 25, 25);
            Margins = (Margins)_defaultMargins.Clone();
        }

        /// <summary>
        /// LEFT, RIGHT, CENTER or JUSTIFY in any case; anything else is a ParseErrorException.
        /// </summary>
        internal static TextAlign GetTextAlign(object value)
        {
            string text = (value == null) ? string.Empty : value.ToString().Trim().ToUpper();
            switch (text)
            {
                case "LEFT":
                    return TextAlign.Left;
                case "RIGHT":
                    return TextAlign.Right;
                case "CENTER":
                    return TextAlign.Center;
                case "JUSTIFY":
                    return TextAlign.Justify;
                default:
                    DebugClass.debugError("Text align is not typed correctly: \"" + text + "\"");
                    throw new ParseErrorException(Errors.badAlignType);
            }
        }

        #endregion Static settings

        #region Tag names

        private const string TAG_AT = "<AT=";
        private const string TAG_ANGLE = "<ANGLE=";
        private const string TAG_BARCODE = "<BARCODE";
        private const string TAG_FILLRECT = "<FILLRECT";
        private const string TAG_IMAGESTRETCH = "<IMAGESTRETCH=";
        private const string TAG_IMAGEBINARY = "<IMAGEBINARY#";
        private const string TAG_IMAGE = "<IMAGE#";
        private const string TAG_RIGHT = "<RIGHT";
        private const string TAG_CENTER = "<CENTER";
        private const string TAG_JUSTIFY = "<JUSTIFY";
        private const string TAG_LPI = "<LPI";
        private const string TAG_CPI = "<CPI";
        private const string TAG_LEFT = "<LEFT";
        private const string TAG_TOP = "<TOP";
        private const string TAG_MARGINS = "<MARGINS";
        private const string TAG_PREVIEW = "<PREVIEW";
        private const string TAG_XLSMAP = "<XLS_MAP=";
        private const string TAG_HEADER = "<HEADER";
        private const string TAG_HEADER_END = "</HEADER>";
        private const string TAG_FOOTER = "<FOOTER";
        private const string TAG_FOOTER_END = "</FOOTER>";
        private const string TAG_TABLE = "<TABLE";
        private const string TAG_TABLE_END = "</TABLE>";
        private const string TAG_TABLE_HEADER = "<TH>";
        private const string TAG_TABLE_CELL = "<TD";

        #endregion Tag names

        #region Fields

        private List<string> _lines;
        private string _baseDir = string.Empty;

        private PageClass _page;
        private bool _pendingNewPage;
        private bool _stopped;

        private PointF _position;
        private PointF _previousPosition;
        private Hashtable _bookmarks = new Hashtable(Constants.maxBookmarks);

        private Font _font;
        private FontStyle _fontStyle = FontStyle.Regular;
        private Color _fgColor = Color.Black;
        private Color _bgColor = Color.LightGray;
        private bool _bgColorSet;
        private float _angle;
        private double _LPI = DefaultLPI;
        private double _CPI = Constants.DefaultCPI;
        private bool _imageStretching;

        private TextAlign _align = TextAlign.Left;
        private PointF _alignEnd;

        private Hashtable _excelMapping = new Hashtable();
        private int _excelRow;

        // header / footer being read
        private HeaderFooterBaseClass _hfTarget;
        private PointF _hfSavedPosition;
        private Font _hfSavedFont;
        private FontStyle _hfSavedStyle;
        private Color _hfSavedFg, _hfSavedBg;

        // table being read
        private TableClass _table;
        private List<KeyValuePair<TableCellClass, string>> _rowCells = new List<KeyValuePair<TableCellClass, string>>();
        private bool _rowIsHeader;
        private bool _tableRowsOnPage;
        private float _tableLastRowBottom;
        private bool _previousRowHeader;

        private int _lineNumber;

        #endregion Fields

        #region Constructors

        internal ParseFileClass(string fileName)
        {
            if (!File.Exists(fileName))
            {
                DebugClass.debugError("Input file not found: " + fileName);
                throw new ParseErrorException(string.Format(Errors.cannotReadInputFile, fileName));
            }
            _baseDir = Path.GetDirectoryName(Path.GetFullPath(fileName));
            _lines = new List<string>(File.ReadAllLines(fileName, getInputEncoding()));
        }

        internal ParseFileClass(FileStream stream)
        {
            _baseDir = Path.GetDirectoryName(Path.GetFullPath(stream.Name));
            _lines = new List<string>();
            StreamReader reader = new StreamReader(stream, getInputEncoding());
            string line;
            while ((line = reader.ReadLine()) != null)
            {
                _lines.Add(line);
            }
        }

        internal ParseFileClass(ref string[] lines)
        {
            _lines = new List<string>(lines);
        }

        /// <summary>
        /// The encoding chosen for input files, windows-1250 when none is set.
        /// </summary>
        private static Encoding getInputEncoding()
        {
            string name = (Settings.UserSettingsFromFile != null) ? Settings.UserSettingsFromFile.Encoding : null;
            if (string.IsNullOrEmpty(name))
            {
                name = Constants.EncodingWindows1250;
            }
            if (name.Equals(Constants.EncodingWindows1250, StringComparison.OrdinalIgnoreCase))
            {
                return Encoding.GetEncoding(1250);
            }
            return Encoding.GetEncoding(name);
        }

        #endregion Constructors

        #region Parse

        /// <summary>
        /// Builds the pages from the lines. A tag that cannot be read stops the parse with a
        /// ParseErrorException naming the line and the tag.
        /// </summary>
        internal void parse()
        {
            DateTime tsStart = DateTime.Now;
            Constants.inputFileText = _lines;

            ParseSettings.ClearSettings();
            ParseSettings.excelRows = 0;
            ParseSettings.excelColumns = 0;
            ParseSettings.excelRowsHeuristics = 0;
            Settings.exportExcelAvailable = false;
            textWithoutTags = true;
            Margins = (Margins)_defaultMargins.Clone();
            if (EnableTimeAnalysis)
            {
                Procedures.clearStoredTimes();
            }

            _font = AppCache.Instance.GetFont(defaultFontFamily, defaultFontSize);
            _imageStretching = Settings.imageStretching;

            PageClass.SetPageSettings(createPageSettings());
            createPage();
            _position = getBodyStart();
            _previousPosition = _position;

            for (_lineNumber = 1; _lineNumber <= _lines.Count && !_stopped; _lineNumber++)
            {
                DateTime tsLine = DateTime.Now;
                parseLine(_lines[_lineNumber - 1]);
                if (EnableTimeAnalysis)
                {
                    Procedures.addTime((DateTime.Now - tsLine).TotalMilliseconds.ToString() + " ms");
                }
            }

            if (_table != null)
            {
                endTable();
            }
            // An empty input still shows one (empty) page.
            if (ParseSettings.PagesCount == 0)
            {
                createPage();
            }

            // The page count is final now: the LAST rules of headers and footers can be decided.
            foreach (PageClass page in ParseSettings.Pages)
            {
                page.UpdateHeader();
                page.UpdateFooter();
                if (!Settings.ValidLicense)
                {
                    addWatermark(page);
                }
            }

            Settings.exportExcelAvailable = _excelMapping.Count > 0;
            ParseSettings.excelRowsHeuristics = _excelRow;

            if (EnableTimeAnalysis)
            {
                DebugClass.debugMessage("Parse: " + (DateTime.Now - tsStart).TotalMilliseconds.ToString() + " ms, pages " + ParseSettings.PagesCount);
                Procedures.showTimes();
            }
        }

        private PageSettings createPageSettings()
        {
            PageSettings ps;
            if (Settings.DefaultPrinterSettings != null)
            {
                ps = (PageSettings)Settings.DefaultPrinterSettings.DefaultPageSettings.Clone();
            }
            else
            {
                ps = new PageSettings();
            }
            ps.PaperSize = Settings.DefaultPaperSizeSettings.GetOriginalPaperSize();
            ps.Landscape = orientationLandscape;
            ps.Margins = (Margins)Margins.Clone();
            return ps;
        }

        /// <summary>
        /// Splits a line into text and tags. A '&lt;' starts a tag when a letter, '#' or '/'
        /// follows and a '&gt;' closes it on the same line; the page placeholders stay text.
        /// </summary>
        private void parseLine(string line)
        {
            StringBuilder text = new StringBuilder();
            bool hadText = line.Length == 0;
            int i = 0;
            while (i < line.Length && !_stopped)
            {
                char c = line[i];
                if (c == '\f')
                {
                    flushText(text);
                    formFeed();
                    i++;
                    continue;
                }
                if (c == Constants.openTagChar && i + 1 < line.Length
                    && (char.IsLetter(line[i + 1]) || line[i + 1] == '#' || line[i + 1] == '/'))
                {
                    int end = line.IndexOf(Constants.endTagChar, i);
                    if (end != -1)
                    {
                        string tag = line.Substring(i, end - i + 1);
                        if (tag == BaseGO.PAGE_NUMBER_TAG || tag == BaseGO.PAGE_COUNT_TAG)
                        {
                            text.Append(tag);
                        }
                        else
                        {
                            flushText(text);
                            textWithoutTags = false;
                            processTagSafe(tag);
                        }
                        i = end + 1;
                        continue;
                    }
                }
                text.Append(c);
                hadText = true;
                i++;
            }
            flushText(text);
            endOfLine(hadText);
        }

        private void processTagSafe(string tag)
        {
            try
            {
                processTag(tag);
            }
            catch (ParseErrorException ex)
            {
                DebugClass.debugError("Line " + _lineNumber + ": " + tag, ex);
                throw new ParseErrorException(ex.Message + " (" + _lineNumber + ": " + tag + ")");
            }
            catch (Exception ex)
            {
                DebugClass.debugError("Line " + _lineNumber + ": " + tag, ex);
                throw new ParseErrorException(Errors.badTag + " (" + _lineNumber + ": " + tag + ")");
            }
        }

        /// <summary>
        /// A line with text, an empty line and a table row move to the next row; a line of tags
        /// only does not, so control lines take no room.
        /// </summary>
        private void endOfLine(bool hadText)
        {
            if (_hfTarget == null && _table != null && _rowCells.Count > 0)
            {
                flushTableRow();
                hadText = true;
            }
            if (!hadText)
            {
                return;
            }
            _position = new PointF(getLineStartX(), _position.Y + lineHeight);
            if (_hfTarget == null)
            {
                _excelRow++;
            }
        }

        #endregion Parse

        #region Pages

        private float lineHeight => (float)(100 / _LPI);
        private float charWidth => (float)(100 / _CPI);

        private float getLineStartX()
        {
            return _page.PageCustomArea.X;
        }

        /// <summary>
        /// Top-left corner of row 1: below the header when the page has one.
        /// </summary>
        private PointF getBodyStart()
        {
            float top = _page.PageCustomArea.Y;
            if (_hfTarget == null && _page.HasHeader())
            {
                top += (float)_page.header.Height;
            }
            return new PointF(_page.PageCustomArea.X, top);
        }

        private void createPage()
        {
            if (!Settings.ValidLicense && ParseSettings.PagesCount >= MaxPagesInvalidLicense)
            {
                _stopped = true;
                DebugClass.debugError(Errors.notAllPagesShown);
                if (Settings.FormMain != null)
                {
                    Procedures.ShowWarning(Errors.notAllPagesShown, MessageBoxButtons.OK);
                }
                return;
            }
            _page = new PageClass(ParseSettings.PagesCount + 1);
            ParseSettings.addPage(_page);
            _pendingNewPage = false;
        }

        /// <summary>
        /// A form feed ends the page; the next page is made when something is placed on it, so a
        /// form feed at the end of the input leaves no empty page.
        /// </summary>
        private void formFeed()
        {
            if (_hfTarget != null)
            {
                return;
            }
            if (_table != null)
            {
                closeTableOnPage();
            }
            _pendingNewPage = true;
            _position = getBodyStart();
            _previousPosition = _position;
        }

        /// <summary>
        /// Makes the page that a form feed asked for. Returns false when the page cap stopped the
        /// parse.
        /// </summary>
        private bool ensurePage()
        {
            if (_pendingNewPage && _hfTarget == null)
            {
                PointF position = _position;
                PointF oldStart = getBodyStart();
                createPage();
                if (_stopped)
                {
                    return false;
                }
                // A position that no tag moved since the form feed follows the new page's header.
                _position = (position == oldStart) ? getBodyStart() : position;
                if (_table != null)
                {
                    repeatTableHeader();
                }
            }
            return !_stopped;
        }

        /// <summary>
        /// Starts a new page when the row at the current position would pass the body's bottom.
        /// </summary>
        private bool checkPageOverflow()
        {
            if (_hfTarget == null && _position.Y + lineHeight > _page.GetMaxYCustomArea())
            {
                if (_table != null)
                {
                    closeTableOnPage();
                }
                createPage();
                if (_stopped)
                {
                    return false;
                }
                float x = _position.X;
                _position = getBodyStart();
                _position.X = x;
                if (_table != null)
                {
                    repeatTableHeader();
                }
            }
            return true;
        }

        private void addObject(BaseGO go)
        {
            go.SetNextId();
            if (_hfTarget != null)
            {
                _hfTarget.Objects.Add(go);
            }
            else
            {
                _page.addObject(go);
            }
        }

        private void addWatermark(PageClass page)
        {
            TextGO watermark = new TextGO(Settings.programNameDemo, Constants.fontTimesNewRoman25, Color.Gray,
                page.PageCustomArea.Location, page.PageCustomArea.Location, TextAlign.Special, 45);
            watermark.SetNextId();
            page.addObject(watermark);
        }

        #endregion Pages

        #region Text

        private void flushText(StringBuilder text)
        {
            if (text.Length == 0)
            {
                return;
            }
            string value = expandTabs(text.ToString());
            text.Clear();

            if (_table != null && _hfTarget == null && _rowCells.Count > 0)
            {
                // Text after a cell tag belongs to that cell.
                var last = _rowCells[_rowCells.Count - 1];
                _rowCells[_rowCells.Count - 1] = new KeyValuePair<TableCellClass, string>(last.Key, last.Value + value);
                return;
            }

            if (_align != TextAlign.Left)
            {
                placeAlignedText(value);
                return;
            }

            // Runs of two or more spaces separate fields; every field is its own object at its own
            // column, so columns stay on the grid whatever the font.
            int i = 0;
            while (i < value.Length)
            {
                if (value[i] == ' ')
                {
                    _position.X += charWidth;
                    i++;
                    continue;
                }
                int end = value.IndexOf("  ", i, StringComparison.Ordinal);
                if (end == -1)
                {
                    end = value.Length;
                }
                string field = value.Substring(i, end - i).TrimEnd();
                placeText(field);
                i += field.Length;
            }
        }

        private string expandTabs(string value)
        {
            if (value.IndexOf('\t') == -1)
            {
                return value;
            }
            StringBuilder sb = new StringBuilder();
            foreach (char c in value)
            {
                if (c == '\t')
                {
                    do { sb.Append(' '); } while (sb.Length % 8 != 0);
                }
                else
                {
                    sb.Append(c);
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Places a left-aligned field at the current position and moves past it; with word wrap
        /// a field passing the right edge continues on the next row.
        /// </summary>
        private void placeText(string field)
        {
            while (field.Length > 0)
            {
                if (!ensurePage() || !checkPageOverflow())
                {
                    return;
                }
                string part = field;
                if (useWordWrap && _hfTarget == null)
                {
                    int fits = (int)Math.Floor((_page.GetMaxX() - _position.X) / charWidth + 0.001);
                    if (fits < field.Length)
                    {
                        // Cut at the last space that fits; a word that does not fit goes whole to
                        // the next row, and only a word longer than a row is cut.
                        int cut = (fits > 0) ? field.LastIndexOf(' ', Math.Min(fits, field.Length - 1)) : -1;
                        if (cut <= 0)
                        {
                            if (_position.X > getLineStartX())
                            {
                                newRow();
                                continue;
                            }
                            cut = Math.Max(fits, 1);
                        }
                        part = field.Substring(0, cut).TrimEnd();
                        field = field.Substring(cut).TrimStart();
                        addTextObject(part, _position, new PointF(_position.X + part.Length * charWidth, _position.Y + lineHeight), TextAlign.Left);
                        newRow();
                        continue;
                    }
                }
                addTextObject(part, _position, new PointF(_position.X + part.Length * charWidth, _position.Y + lineHeight), TextAlign.Left);
                _position.X += part.Length * charWidth;
                field = string.Empty;
            }
        }

        private void newRow()
        {
            _position = new PointF(getLineStartX(), _position.Y + lineHeight);
            _excelRow++;
        }

        /// <summary>
        /// Text after RIGHT, CENTER or JUSTIFY: one object from the current position to the
        /// position the tag named; the alignment holds for this one piece of text.
        /// </summary>
        private void placeAlignedText(string value)
        {
            string text = value.Trim();
            if (text.Length > 0 && ensurePage() && checkPageOverflow())
            {
                PointF start = _position;
                PointF end = new PointF(_alignEnd.X, _position.Y + lineHeight);
                if (_align == TextAlign.Right)
                {
                    start.X = Math.Min(_position.X, _alignEnd.X - text.Length * charWidth);
                }
                addTextObject(text, start, end, _align);
                _position.X = Math.Max(_position.X, _alignEnd.X);
            }
            _align = TextAlign.Left;
        }

        private TextGO addTextObject(string text, PointF start, PointF end, TextAlign align)
        {
            TextGO go = new TextGO(text, _font, _fgColor, start, end, align, _angle);
            if (_hfTarget == null)
            {
                setExcelCell(go, start.X, end.X);
            }
            addObject(go);
            return go;
        }

        /// <summary>
        /// With a column map the text goes to the spreadsheet column mapped to the nearest mapped
        /// grid column at or before its start; text before the first mapped column is not
        /// exported.
        /// </summary>
        private void setExcelCell(TextGO go, float startX, float endX)
        {
            if (_excelMapping.Count == 0)
            {
                return;
            }
            double startColumn = Math.Round((startX - _page.PageCustomArea.X) / charWidth) + 1;
            double endColumn = Math.Round((endX - _page.PageCustomArea.X) / charWidth) + 1;
            double firstKey = -1, lastKey = -1;
            foreach (double key in _excelMapping.Keys)
            {
                if (key <= startColumn && key > firstKey) firstKey = key;
                if (key < endColumn && key > lastKey) lastKey = key;
            }
            if (firstKey < 0)
            {
                return;
            }
            go.ExcelRow = _excelRow + 1;
            go.ExcelColumn = (int)_excelMapping[firstKey];
            go.ExcelColumnLast = Math.Max(go.ExcelColumn, (int)_excelMapping[lastKey]);
            ParseSettings.excelRows = Math.Max(ParseSettings.excelRows, go.ExcelRow);
            ParseSettings.excelColumns = Math.Max(ParseSettings.excelColumns, go.ExcelColumnLast);
        }

        #endregion Text

        #region Tags

        private void moveTo(PointF position)
        {
            _previousPosition = _position;
            _position = position;
        }

        private void processTag(string tag)
        {
            if (tag == TAG_HEADER_END || tag == TAG_FOOTER_END)
            {
                endHeaderFooter(tag == TAG_FOOTER_END);
            }
            else if (tag.StartsWith(TAG_HEADER) || tag.StartsWith(TAG_FOOTER))
            {
                beginHeaderFooter(tag);
            }
            else if (tag == TAG_TABLE_END)
            {
                endTable();
            }
            else if (tag.StartsWith(TAG_TABLE) && (tag.Length == TAG_TABLE.Length + 1 || tag[TAG_TABLE.Length] == ' '))
            {
                beginTable(tag);
            }
            else if (tag == TAG_TABLE_HEADER)
            {
                _rowIsHeader = true;
            }
            else if (tag.StartsWith(TAG_TABLE_CELL) && (tag[TAG_TABLE_CELL.Length] == '=' || tag[TAG_TABLE_CELL.Length] == '>'))
            {
                addTableCell(tag);
            }
            else if (tag.StartsWith(TAG_AT))
            {
                moveTo(new ATTag(tag, _bookmarks, _position).getPosition());
            }
            else if (tag.StartsWith(TAG_ANGLE))
            {
                _angle = new AngleTag(tag.Substring(TAG_ANGLE.Length)).getAngle();
            }
            else if (tag.StartsWith(TAG_BARCODE))
            {
                if (!ensurePage()) return;
                BarcodeTag barcodeTag = new BarcodeTag(tag, _bookmarks, _position, _previousPosition);
                addObject(new BarcodeGO(barcodeTag, _fgColor, _bgColorSet ? _bgColor : Color.White, _angle, _font));
            }
            else if (tag.StartsWith("<" + Constants.strFGCOLOR + "="))
            {
                _fgColor = new ColorTag(tag).getColor();
            }
            else if (tag.StartsWith("<" + Constants.strBGCOLOR + "="))
            {
                _bgColor = new ColorTag(tag).getColor();
                _bgColorSet = true;
            }
            else if (tag.StartsWith(TAG_FILLRECT))
            {
                if (!ensurePage()) return;
                FillRectTag fillTag = new FillRectTag(tag, _bookmarks, _position, _previousPosition, 1);
                addFillRectangle(new FillRectangleGO(fillTag.getStartPosition(), fillTag.getEndPosition(), _fgColor, _bgColor, fillTag.Borders, _angle));
            }
            else if (tag.StartsWith(TAG_IMAGESTRETCH))
            {
                _imageStretching = new ImageStretchTag(tag.Substring(TAG_IMAGESTRETCH.Length)).getStretching();
            }
            else if (tag.StartsWith(TAG_IMAGEBINARY))
            {
                if (!ensurePage()) return;
                ImageBinaryTag imageTag = new ImageBinaryTag(tag, _bookmarks, _position);
                addObject(new ImageGO(imageTag.getStartPosition(), imageTag.getEndPosition(), imageTag.Base64stringImage, _angle, _imageStretching));
            }
            else if (tag.StartsWith(TAG_IMAGE))
            {
                if (!ensurePage()) return;
                ImageTag imageTag = new ImageTag(tag, _bookmarks, _position);
                addObject(new ImageGO(imageTag.getStartPosition(), imageTag.getEndPosition(), resolvePath(imageTag.getFilename()), _imageStretching, _angle));
            }
            else if (tag.StartsWith(TAG_RIGHT + "="))
            {
                setAlignment(tag.Substring(TAG_RIGHT.Length), TextAlign.Right);
            }
            else if (tag.StartsWith(TAG_CENTER + "="))
            {
                setAlignment(tag.Substring(TAG_CENTER.Length), TextAlign.Center);
            }
            else if (tag.StartsWith(TAG_JUSTIFY + "="))
            {
                setAlignment(tag.Substring(TAG_JUSTIFY.Length), TextAlign.Justify);
            }
            else if (tag.StartsWith(TAG_LPI))
            {
                _LPI = new LPICPITag(tag).getValue();
            }
            else if (tag.StartsWith(TAG_CPI))
            {
                _CPI = new LPICPITag(tag).getValue();
            }
            else if (tag.StartsWith(TAG_LEFT + "="))
            {
                moveTo(new PointF(new LeftTopTag(tag.Substring(TAG_LEFT.Length)).getValue(), _position.Y));
            }
            else if (tag.StartsWith(TAG_TOP + "="))
            {
                moveTo(new PointF(_position.X, new LeftTopTag(tag.Substring(TAG_TOP.Length)).getValue()));
            }
            else if (tag.StartsWith(TAG_MARGINS + "="))
            {
                setMargins(new MarginsTag(tag.Substring(TAG_MARGINS.Length)));
            }
            else if (tag.StartsWith(TAG_PREVIEW) && (tag.Length == TAG_PREVIEW.Length + 1 || tag[TAG_PREVIEW.Length] == '='))
            {
                new PreviewTag(tag);
            }
            else if (tag.StartsWith(TAG_XLSMAP))
            {
                new XlsMapTag(tag, ref _excelMapping);
            }
            else if (tag == "<B>" || tag == "</B>")
            {
                setStyle(FontStyle.Bold, tag[1] != '/');
            }
            else if (tag == "<I>" || tag == "</I>")
            {
                setStyle(FontStyle.Italic, tag[1] != '/');
            }
            else if (tag == "<U>" || tag == "</U>")
            {
                setStyle(FontStyle.Underline, tag[1] != '/');
            }
            else if (tag.StartsWith("<#"))
            {
                addBookmark(new BookmarkTag(tag).getBookmarkName());
            }
            else if (tag.Length > 3 && (tag[1] == 'R' || tag[1] == 'C') && "0123456789+-#".IndexOf(tag[2]) != -1)
            {
                moveRowColumn(new RowColTag(tag), tag[1] == 'R');
            }
            else if (tag.Length > 3 && tag[1] == 'P' && char.IsDigit(tag[2]))
            {
                int height = new PitchCharTag(tag).getHeight();
                _font = new Font(_font.FontFamily, height, _fontStyle);
            }
            else if (tag.Length > 3 && tag[1] == 'F' && char.IsLetter(tag[2]))
            {
                _font = new FontTag(tag, _font.Size, _fontStyle).getFont();
            }
            else
            {
                new NoneTag(tag);
            }
        }

        private string resolvePath(string fileName)
        {
            if (string.IsNullOrEmpty(fileName) || Path.IsPathRooted(fileName))
            {
                return fileName;
            }
            string dir = !string.IsNullOrEmpty(Constants.CurrentFileDir) ? Constants.CurrentFileDir : _baseDir;
            return string.IsNullOrEmpty(dir) ? fileName : Path.Combine(dir, fileName);
        }

        private void setAlignment(string value, TextAlign align)
        {
            if (!ensurePage()) return;
            JustifyTag justifyTag = new JustifyTag(value, _bookmarks, _position, _page, _CPI,
                _page.getPositionEndPageX(_position.Y), _page.getPositionStartPageX(_position.Y));
            PointF end = justifyTag.getPosition();
            // Forms the tag does not resolve leave the origin; the text then stays left-aligned.
            if (end.X > 0)
            {
                _align = align;
                _alignEnd = end;
            }
        }

        private void setStyle(FontStyle style, bool on)
        {
            _fontStyle = on ? (_fontStyle | style) : (_fontStyle & ~style);
            _font = new Font(_font.FontFamily, _font.Size, _fontStyle);
        }

        private void addBookmark(string name)
        {
            if (!_bookmarks.ContainsKey(name) && _bookmarks.Count >= Constants.maxBookmarks)
            {
                DebugClass.debugError("Too many bookmarks, \"" + name + "\" is ignored");
                return;
            }
            _bookmarks[name] = _position;
        }

        private void moveRowColumn(RowColTag tag, bool row)
        {
            if (!ensurePage()) return;
            if (row)
            {
                if (tag.relativeMove)
                    moveTo(new PointF(_position.X, _position.Y + (float)(tag.getValue() * lineHeight)));
                else
                    moveTo(_page.getPositionFromRow(_position.X, getBodyStart().Y, tag.getValue(), _LPI));
            }
            else
            {
                if (tag.relativeMove)
                    moveTo(new PointF(_position.X + (float)(tag.getValue() * charWidth), _position.Y));
                else
                    moveTo(_page.getPositionFromColumn(_position.Y, tag.getValue(), _CPI));
            }
        }

        /// <summary>
        /// Given margins (the others keep their value) change the page settings of this page and
        /// of the pages after it; on a page still empty the position moves to the new corner.
        /// </summary>
        private void setMargins(MarginsTag tag)
        {
            if (tag.GetMarginTop() >= 0) Margins.Top = tag.GetMarginTopInt();
            if (tag.GetMarginRight() >= 0) Margins.Right = tag.GetMarginRightInt();
            if (tag.GetMarginBottom() >= 0) Margins.Bottom = tag.GetMarginBottomInt();
            if (tag.GetMarginLeft() >= 0) Margins.Left = tag.GetMarginLeftInt();

            bool emptyPage = _page.GObjectsCount == 0 && _position == getBodyStart();
            _page.UpdateWidth(Margins, false);
            _page.UpdateHeight(Margins, true);
            if (emptyPage)
            {
                _position = getBodyStart();
                _previousPosition = _position;
            }
        }

        /// <summary>
        /// Fill rectangles lie behind the other objects of the page, in the order they come.
        /// </summary>
        private void addFillRectangle(FillRectangleGO go)
        {
            addObject(go);
            List<BaseGO> objects = (_hfTarget != null) ? _hfTarget.Objects : _page.getGObjects();
            objects.RemoveAt(objects.Count - 1);
            int index = 0;
            while (index < objects.Count && objects[index].ObjectType == GObjectType.FillRectangle)
            {
                index++;
            }
            objects.Insert(index, go);
        }

        #endregion Tags

        #region Headers and footers

        /// <summary>
        /// The lines up to the closing tag form the header or footer; they are laid out from the
        /// top of the page and a footer is moved down to end at the page's bottom. Without HEIGHT
        /// the area is as high as its rows.
        /// </summary>
        private void beginHeaderFooter(string tag)
        {
            if (_hfTarget != null)
            {
                throw new BadTagException();
            }
            bool isFooter = tag.StartsWith(TAG_FOOTER);
            HeaderFooterBaseClass hf = isFooter ? (HeaderFooterBaseClass)new FooterClass() : new HeaderClass();
            new HeaderFooterTag(tag.Substring(isFooter ? TAG_FOOTER.Length : TAG_HEADER.Length),
                isFooter ? TagType.FooterTag : TagType.HeaderTag, hf);

            _hfSavedPosition = _position;
            _hfSavedFont = _font;
            _hfSavedStyle = _fontStyle;
            _hfSavedFg = _fgColor;
            _hfSavedBg = _bgColor;
            _hfTarget = hf;
            _position = _page.PageCustomArea.Location;
            hf.SaveEntryPoint(_position.X, _position.Y);
        }

        private void endHeaderFooter(bool isFooter)
        {
            HeaderFooterBaseClass hf = _hfTarget;
            if (hf == null || (hf is FooterClass) != isFooter)
            {
                throw new BadTagException();
            }
            _hfTarget = null;

            float entryX = hf.EntryPoint.X;
            float entryY = hf.EntryPoint.Y;
            if (hf.Height <= 0)
            {
                hf.Height = _position.Y - entryY;
            }
            if (hf.Width <= 0)
            {
                hf.Width = _page.GetMaxX() - entryX;
            }
            if (isFooter)
            {
                float footerY = _page.GetMaxY() - (float)hf.Height;
                foreach (BaseGO go in hf.Objects)
                {
                    go.MovePositionsWithOffset(0, footerY - entryY);
                }
                entryY = footerY;
            }
            hf.SetRectangle(entryX, entryY, entryX + (float)hf.Width, entryY + (float)hf.Height, _bgColor);

            if (isFooter)
            {
                ParseSettings.AddFooter((FooterClass)hf);
            }
            else
            {
                ParseSettings.AddHeader((HeaderClass)hf);
            }

            _font = _hfSavedFont;
            _fontStyle = _hfSavedStyle;
            _fgColor = _hfSavedFg;
            _bgColor = _hfSavedBg;

            // The page being filled takes the new area at once; if nothing is on it yet, the text
            // starts below the header.
            PointF oldStart = getBodyStart();
            _page.UpdateHeader();
            _page.UpdateFooter();
            _position = (_hfSavedPosition == oldStart && _page.GObjectsCount == 0) ? getBodyStart() : _hfSavedPosition;
            _previousPosition = _position;
        }

        #endregion Headers and footers

        #region Tables

        private void beginTable(string tag)
        {
            if (_table != null)
            {
                endTable();
            }
            if (!ensurePage()) return;
            _table = new TableClass();
            new TableTag(tag.Substring(TAG_TABLE.Length), TagType.TableTag, _position, _table);
            ParseSettings.TableColumnsWidth = new List<int>();
            _rowCells.Clear();
            _rowIsHeader = false;
            _tableRowsOnPage = false;
            _previousRowHeader = false;
        }

        /// <summary>
        /// &lt;TD=Cn&gt; or &lt;TD=Cn,ALIGN&gt; starts a cell at grid column n; the next cell's
        /// column ends it, so a last &lt;TD=Cn&gt; without text marks the table's right edge.
        /// </summary>
        private void addTableCell(string tag)
        {
            if (_table == null)
            {
                throw new BadTagException();
            }
            string value = tag.Substring(TAG_TABLE_CELL.Length).TrimEnd(Constants.tagBounds);
            if (!value.StartsWith("=C"))
            {
                throw new BadTagException();
            }
            string[] parts = value.Substring(2).Split(',');
            TableCellClass cell = new TableCellClass();
            cell.StartColumnValue = Procedures.getDoubleFromString(parts[0], "TD column is not typed correctly");
            cell.StartColumnX = _page.getPositionFromColumn(_position.Y, cell.StartColumnValue, _CPI).X;
            if (parts.Length > 1)
            {
                cell.TextAlign = GetTextAlign(parts[1]);
            }
            _table.SaveDataItem(_rowCells.Count, cell);
            _rowCells.Add(new KeyValuePair<TableCellClass, string>(cell, string.Empty));
        }

        private void flushTableRow()
        {
            List<KeyValuePair<TableCellClass, string>> cells = new List<KeyValuePair<TableCellClass, string>>(_rowCells);
            bool isHeader = _rowIsHeader;
            _rowCells.Clear();
            _rowIsHeader = false;
            if (!ensurePage() || !checkPageOverflow())
            {
                return;
            }

            float top = _position.Y;
            float bottom = top + lineHeight;
            TableRowClass row = new TableRowClass(new PointF(cells[0].Key.StartColumnX, top));
            row.PositionOffsetTop = 0;
            row.PositionOffsetBottom = lineHeight;

            List<BaseGO> rowObjects = new List<BaseGO>();
            foreach (var cell in cells)
            {
                string text = cell.Value.Trim();
                ParseSettings.AddTableItemLength(text.Length);
                if (text.Length == 0)
                {
                    continue;
                }
                float startX = cell.Key.StartColumnX;
                float endX = (cell.Key.EndColumnX > startX) ? cell.Key.EndColumnX : startX + text.Length * charWidth;
                cell.Key.EndPositionAlign = new PointF(endX, bottom);
                // A quarter of a cell of padding keeps the text off the borders.
                PointF start = new PointF(startX + charWidth / 4, top);
                PointF end = new PointF(endX - charWidth / 4, bottom);
                if (cell.Key.TextAlign == TextAlign.Left)
                {
                    end.X = start.X + text.Length * charWidth;
                }
                rowObjects.Add(addTextObject(text, start, end, cell.Key.TextAlign));
            }
            row.Container.Objects.AddRange(rowObjects);

            addRowBorders(cells, top, bottom, isHeader);
            _table.ComputeTotalWidth(Math.Max(0, cells.Count - 2));
            _table.LastRightBottom = new PointF(cells[cells.Count - 1].Key.StartColumnX, bottom);

            if (isHeader)
            {
                TableHeaderClass header = new TableHeaderClass();
                header.OriginalStartPoint = new PointF(cells[0].Key.StartColumnX, top);
                header.SetLastLeftTop(cells[0].Key.StartColumnX, top);
                header.SetLastRightBottom(cells[cells.Count - 1].Key.StartColumnX, bottom);
                foreach (BaseGO go in rowObjects)
                {
                    header.Objects.Add(go.Clone());
                }
                _table.TableHeader = header;
            }
            _previousRowHeader = isHeader;
            _tableRowsOnPage = true;
            _tableLastRowBottom = bottom;
        }

        /// <summary>
        /// Lines of one row: its top (the table's top border on the first row of a page, the
        /// header's line below a header row, else the inner line) and the vertical lines at the
        /// cell edges (outer borders at both ends).
        /// </summary>
        private void addRowBorders(List<KeyValuePair<TableCellClass, string>> cells, float top, float bottom, bool isHeader)
        {
            float left = cells[0].Key.StartColumnX;
            float right = cells[cells.Count - 1].Key.StartColumnX;

            if (!_tableRowsOnPage)
                addBorderLine(new PointF(left, top), new PointF(right, top), _table.Borders.Top, _table.BorderColorTop);
            else if (_previousRowHeader)
                addBorderLine(new PointF(left, top), new PointF(right, top), _table.BorderWidthHeader, _table.BorderColorHeader);
            else
                addBorderLine(new PointF(left, top), new PointF(right, top), _table.BorderWidthInner, _table.BorderColorInner);

            for (int i = 0; i < cells.Count; i++)
            {
                float x = cells[i].Key.StartColumnX;
                if (i == 0)
                    addBorderLine(new PointF(x, top), new PointF(x, bottom), _table.Borders.Left, _table.BorderColorLeft);
                else if (i == cells.Count - 1)
                    addBorderLine(new PointF(x, top), new PointF(x, bottom), _table.Borders.Right, _table.BorderColorRight);
                else
                    addBorderLine(new PointF(x, top), new PointF(x, bottom), _table.BorderWidthInner, _table.BorderColorInner);
            }
        }

        private void addBorderLine(PointF start, PointF end, float width, Color color)
        {
            if (width > 0 && start != end)
            {
                addObject(new LineGO(start, end, color, width, 0));
            }
        }

        /// <summary>
        /// The table's bottom border under the last row on this page.
        /// </summary>
        private void closeTableOnPage()
        {
            if (_tableRowsOnPage && _table.CellSettings.Count > 0)
            {
                float left = _table.GetTableCellSettings(0).StartColumnX;
                float right = _table.GetTableCellSettings(_table.CellSettings.Count - 1).StartColumnX;
                addBorderLine(new PointF(left, _tableLastRowBottom), new PointF(right, _tableLastRowBottom), _table.Borders.Bottom, _table.BorderColorBottom);
            }
            _tableRowsOnPage = false;
            _previousRowHeader = false;
        }

        /// <summary>
        /// A table going on to a new page starts there with a copy of its header row.
        /// </summary>
        private void repeatTableHeader()
        {
            TableHeaderClass header = _table.TableHeader;
            if (header == null || _table.CellSettings.Count == 0)
            {
                return;
            }
            float top = _position.Y;
            float dy = top - header.LastLeftTop.Y;
            foreach (BaseGO go in header.Objects)
            {
                BaseGO copy = go.Clone();
                copy.MovePositionsWithOffset(0, dy);
                addObject(copy);
            }
            float right = header.LastRightBottom.X;
            header.SetLastLeftTop(header.LastLeftTop.X, top);
            header.SetLastRightBottom(right, top + lineHeight);

            List<KeyValuePair<TableCellClass, string>> cells = new List<KeyValuePair<TableCellClass, string>>();
            for (int i = 0; i < _table.CellSettings.Count; i++)
            {
                cells.Add(new KeyValuePair<TableCellClass, string>(_table.GetTableCellSettings(i), string.Empty));
            }
            addRowBorders(cells, top, top + lineHeight, true);
            _previousRowHeader = true;
            _tableRowsOnPage = true;
            _tableLastRowBottom = top + lineHeight;
            _position.Y += lineHeight;
        }

        private void endTable()
        {
            if (_table == null)
            {
                throw new BadTagException();
            }
            if (_rowCells.Count > 0)
            {
                flushTableRow();
            }
            closeTableOnPage();
            _table = null;
        }

        #endregion Tables
    }
}
