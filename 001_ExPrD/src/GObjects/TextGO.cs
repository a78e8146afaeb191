using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml;
using ExPrD.Parsing;

namespace ExPrD.GObjects
{
    /// <summary>
    /// A piece of text. PositionStart is the top-left corner of its first character cell and
    /// PositionEnd the bottom-right corner of its box; Right and Center text is aligned inside that
    /// box. The placeholders &lt;#PAGENUM&gt; and &lt;#PAGES&gt; stay in the stored text and are
    /// filled in when Text is read: the page number comes from ExplicitPageNumber (headers and
    /// footers while they are painted) or from ReplacePageNumber (PageClass.addObject), the page
    /// count from ParseSettings once parsing is done. TextAlign.Special marks the demo watermark.
    /// </summary>
    class TextGO : BaseGO
    {
        private string _text;
        private Font _textFont;
        private TextAlign _textAlign;
        private int _pageNumber = PAGE_NUMBER_NOT_SET;
        /// <summary>
        /// Where the searched text was found in Text, and its length; Paint highlights each hit.
        /// </summary>
        private List<int> _foundAt = new List<int>();
        private int _foundLength;

        private const int WATERMARK_COUNT = 5;

        internal TextGO(string text, Font textFont, Color color, PointF positionStart, PointF positionEnd, TextAlign textAlign, float angle)
            : base(GObjectType.Text, positionStart, positionEnd, color, angle)
        {
            _text = text;
            _textFont = textFont;
            _textAlign = textAlign;
        }

        #region Properties

        internal string Text
        {
            get
            {
                string text = _text;
                int pageNumber = (ExplicitPageNumber != PAGE_NUMBER_NOT_SET) ? ExplicitPageNumber : _pageNumber;
                if (pageNumber != PAGE_NUMBER_NOT_SET)
                {
                    text = text.Replace(PAGE_NUMBER_TAG, pageNumber.ToString());
                }
                if (ParseSettings.PagesCount > 0)
                {
                    text = text.Replace(PAGE_COUNT_TAG, ParseSettings.PagesCount.ToString());
                }
                return text;
            }
        }

        internal Font TextFont => _textFont;

        internal TextAlign TextAlign => _textAlign;

        /// <summary>
        /// Text that is a web or mail address; the HTML export writes it as a link.
        /// </summary>
        internal bool IsLink
        {
            get
            {
                string text = _text.Trim();
                return text.StartsWith("http://", StringComparison.OrdinalIgnoreCase)
                    || text.StartsWith("https://", StringComparison.OrdinalIgnoreCase)
                    || text.StartsWith("www.", StringComparison.OrdinalIgnoreCase)
                    || text.StartsWith("mailto:", StringComparison.OrdinalIgnoreCase);
            }
        }

        /// <summary>
        /// Spreadsheet cell of the text; a row of 0 means the text is not exported by the column
        /// map. ExcelColumnLast is the last column a text spanning several mapped columns covers.
        /// </summary>
        internal int ExcelRow { get; set; }
        internal int ExcelColumn { get; set; }
        internal int ExcelColumnLast { get; set; }

        #endregion Properties

        internal override BaseGO Clone()
        {
            return new TextGO(_text, _textFont, Color, new PointF(PositionStart.X, PositionStart.Y), new PointF(PositionEnd.X, PositionEnd.Y), _textAlign, Angle)
            {
                _pageNumber = _pageNumber,
                ExcelRow = ExcelRow,
                ExcelColumn = ExcelColumn,
                ExcelColumnLast = ExcelColumnLast,
                OffsetX = OffsetX,
                OffsetY = OffsetY,
                ExplicitPageNumber = ExplicitPageNumber,
                Hidden = Hidden
            };
        }

        #region Page numbers

        internal override bool ContainsPageNumber()
        {
            return _text.Contains(PAGE_NUMBER_TAG) || _text.Contains(PAGE_COUNT_TAG);
        }

        internal override void ReplacePageNumber(int pageNumber)
        {
            _pageNumber = pageNumber;
        }

        #endregion Page numbers

        #region Search

        /// <summary>
        /// Marks every occurrence of text for Paint to highlight and returns how many there are.
        /// The match ignores case when Settings.searchMatchUpcase is set.
        /// </summary>
        internal int findText(string text)
        {
            clearFocusedItems();
            if (string.IsNullOrEmpty(text))
            {
                return 0;
            }

            string content = Text;
            StringComparison comparison = Settings.searchMatchUpcase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal;
            _foundLength = text.Length;
            for (int index = content.IndexOf(text, comparison); index != -1; index = content.IndexOf(text, index + text.Length, comparison))
            {
                _foundAt.Add(index);
            }
            return _foundAt.Count;
        }

        internal void clearFocusedItems()
        {
            _foundAt.Clear();
        }

        #endregion Search

        #region Paint

        internal override void Paint(Graphics screen, PageClass oPage)
        {
            base.Paint(screen, oPage);

            if (_textAlign == TextAlign.Special)
            {
                paintWatermark(screen);
                return;
            }

            Font font = Procedures.getFontForDPI(_textFont, screen.DpiY);
            PointF start = getPositionStart(screen, oPage);
            PointF end = getPositionEnd(screen, oPage);
            string text = Text;
            using (StringFormat format = textFormat())
            {
                SortedList<int, float> parts = layout(screen, font, format, text, start.X, end.X);

                // Highlights first, so the text stays readable on top of them. Each hit is
                // measured where this surface paints it (libgdiplus rounds font sizes to whole
                // pixels, so widths differ between resolutions) and turned back into hundredths
                // of an inch. The highlight measures its text with GDI+'s padding, so it is
                // centred on the hit.
                foreach (int index in _foundAt)
                {
                    PointF from = new PointF(xOf(screen, font, format, text, parts, index) * 100 / screen.DpiX, PositionStart.Y);
                    PointF to = new PointF(xOf(screen, font, format, text, parts, index + _foundLength) * 100 / screen.DpiX, PositionEnd.Y);
                    new FocusedRectangleGO(from, to, text.Substring(index, _foundLength), _textFont, TextAlign.Center, Angle).Paint(screen, oPage);
                }

                BeforePaint(screen);
                Brush brush = AppCache.Instance.GetSolidBrush(Color);
                for (int i = 0; i < parts.Count; i++)
                {
                    int next = i + 1 < parts.Count ? parts.Keys[i + 1] : text.Length;
                    screen.DrawString(text.Substring(parts.Keys[i], next - parts.Keys[i]), font, brush, parts.Values[i], start.Y, format);
                }
            }

            if (Settings.DrawBorders(ObjectType))
            {
                screen.DrawRectangle(Settings.DrawBordersPen, start.X, start.Y, end.X - start.X, end.Y - start.Y);
            }

            AfterPaint(screen);
        }

        private static StringFormat textFormat()
        {
            StringFormat format = new StringFormat(StringFormat.GenericTypographic);
            format.FormatFlags |= StringFormatFlags.NoWrap | StringFormatFlags.MeasureTrailingSpaces;
            return format;
        }

        private static float measure(Graphics g, string text, Font font, StringFormat format)
        {
            return g.MeasureString(text, font, PointF.Empty, format).Width;
        }

        /// <summary>
        /// Where the text is painted between startX and endX, in the units of g: the index of the
        /// first character of each part and the part's left edge; a part reaches to the next one.
        /// Left, Right and Center text is one part placed in the box by its alignment. Justify
        /// text has a part per word, and the width that the text leaves free is shared between
        /// the words, as the PDF export justifies it.
        /// </summary>
        private SortedList<int, float> layout(Graphics g, Font font, StringFormat format, string text, float startX, float endX)
        {
            List<int> starts = new List<int> { 0 };
            if (_textAlign == TextAlign.Justify)
            {
                starts.AddRange(Regex.Matches(text, @"(?<=\s)\S").Cast<Match>().Select(m => m.Index));
            }
            // Left text needs no measuring: it starts at startX.
            bool placed = _textAlign == TextAlign.Right || _textAlign == TextAlign.Center || _textAlign == TextAlign.Justify;
            float spare = placed ? endX - startX - measure(g, text, font, format) : 0;
            float x = startX + (_textAlign == TextAlign.Right ? spare : _textAlign == TextAlign.Center ? spare / 2 : 0);
            float gap = starts.Count > 1 ? Math.Max(spare, 0) / (starts.Count - 1) : 0;
            SortedList<int, float> parts = new SortedList<int, float>();
            for (int i = 0; i < starts.Count; i++)
            {
                parts.Add(starts[i], x);
                if (i + 1 < starts.Count)
                {
                    x += measure(g, text.Substring(starts[i], starts[i + 1] - starts[i]), font, format) + gap;
                }
            }
            return parts;
        }

        /// <summary>
        /// Left edge of the character at index (or the text's end) as layout placed it.
        /// </summary>
        private static float xOf(Graphics g, Font font, StringFormat format, string text, SortedList<int, float> parts, int index)
        {
            int part = parts.Keys.Last(k => k <= index);
            return parts[part] + measure(g, text.Substring(part, index - part), font, format);
        }

        /// <summary>
        /// The demo watermark: the text five times, turned by 45 degrees, across the upper part of
        /// the page, where the PDF export puts it too.
        /// </summary>
        private void paintWatermark(Graphics screen)
        {
            GraphicsState state = screen.Save();
            try
            {
                Font font = Procedures.getFontForDPI(Constants.fontTimesNewRoman25, screen.DpiY);
                Brush brush = AppCache.Instance.GetSolidBrush(Color.FromArgb(64, Color.Gray));
                for (int i = 0; i < WATERMARK_COUNT; i++)
                {
                    // 100 pt from the left in steps of 80 pt, 200 pt below the top edge.
                    float x = (100 + 80 * i) * screen.DpiX / 72f;
                    float y = 200 * screen.DpiY / 72f;
                    GraphicsState inner = screen.Save();
                    screen.TranslateTransform(x, y);
                    screen.RotateTransform(-45);
                    screen.DrawString(_text, font, brush, 0, 0);
                    screen.Restore(inner);
                }
            }
            finally
            {
                screen.Restore(state);
            }
        }

        #endregion Paint

        internal override void ToExcel(ref Excel.Export exportClass)
        {
            Excel.Export.HAlignment hAlignment;
            switch (_textAlign)
            {
                case TextAlign.Right:
                    hAlignment = Excel.Export.HAlignment.Right;
                    break;
                case TextAlign.Center:
                    hAlignment = Excel.Export.HAlignment.Center;
                    break;
                case TextAlign.Justify:
                    hAlignment = Excel.Export.HAlignment.Justify;
                    break;
                default:
                    hAlignment = Excel.Export.HAlignment.Left;
                    break;
            }
            Font font = _textFont;
            exportClass.AddText(ExcelRow, ExcelColumn, Text.Trim(), ref font, hAlignment, Excel.Export.VAlignment.Top);
        }

        protected override void UpdateBaseXmlNode(XmlDocument xml, ref XmlNode node)
        {
            XmlNode textNode = xml.CreateElement("Text");
            textNode.InnerText = Text;
            node.AppendChild(textNode);

            XmlNode fontNode = xml.CreateElement("Font");
            fontNode.InnerText = _textFont.ToString();
            node.AppendChild(fontNode);

            XmlNode alignNode = xml.CreateElement("TextAlign");
            alignNode.InnerText = _textAlign.ToString();
            node.AppendChild(alignNode);
        }

        internal override string GetMoreInfoString()
        {
            return "Text: \"" + Text + "\", Font: " + _textFont.ToString() + ", Color: " + Color.ToString() + ", Align: " + _textAlign.ToString();
        }
    }
}
