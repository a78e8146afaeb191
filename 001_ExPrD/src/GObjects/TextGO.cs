using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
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
        /// <summary>
        /// Width of one character cell (100 / CPI) when the text was placed; search highlights are
        /// placed with it.
        /// </summary>
        private float _charWidth;
        private int _pageNumber = PAGE_NUMBER_NOT_SET;
        private List<FocusedRectangleGO> _focusedItems = new List<FocusedRectangleGO>();

        private const int WATERMARK_COUNT = 5;

        internal TextGO(string text, Font textFont, Color color, PointF positionStart, PointF positionEnd, TextAlign textAlign, float angle, float charWidth)
            : base(GObjectType.Text, positionStart, positionEnd, color, angle)
        {
            _text = text;
            _textFont = textFont;
            _textAlign = textAlign;
            _charWidth = charWidth;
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
            return new TextGO(_text, _textFont, Color, new PointF(PositionStart.X, PositionStart.Y), new PointF(PositionEnd.X, PositionEnd.Y), _textAlign, Angle, _charWidth)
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
        /// Marks every occurrence of text with a focus rectangle and returns how many there are.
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
            int index = content.IndexOf(text, comparison);
            while (index != -1)
            {
                PointF start = new PointF(PositionStart.X + index * _charWidth, PositionStart.Y);
                PointF end = new PointF(start.X + text.Length * _charWidth, PositionEnd.Y);
                _focusedItems.Add(new FocusedRectangleGO(start, end, content.Substring(index, text.Length), _textFont, TextAlign.Left, Angle));
                index = content.IndexOf(text, index + text.Length, comparison);
            }
            return _focusedItems.Count;
        }

        internal void clearFocusedItems()
        {
            _focusedItems.Clear();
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

            // Highlights first, so the text stays readable on top of them.
            foreach (FocusedRectangleGO focused in _focusedItems)
            {
                focused.Paint(screen, oPage);
            }

            BeforePaint(screen);

            Font font = Procedures.getFontForDPI(_textFont, screen.DpiY);
            PointF start = getPositionStart(screen, oPage);
            PointF end = getPositionEnd(screen, oPage);

            StringFormat format = new StringFormat(StringFormat.GenericTypographic);
            format.FormatFlags |= StringFormatFlags.NoWrap | StringFormatFlags.MeasureTrailingSpaces;
            switch (_textAlign)
            {
                case TextAlign.Right:
                    format.Alignment = StringAlignment.Far;
                    break;
                case TextAlign.Center:
                    format.Alignment = StringAlignment.Center;
                    break;
                default:
                    format.Alignment = StringAlignment.Near;
                    break;
            }

            Brush brush = AppCache.Instance.GetSolidBrush(Color);
            if (_textAlign == TextAlign.Right || _textAlign == TextAlign.Center)
            {
                RectangleF box = new RectangleF(start.X, start.Y, Math.Max(end.X - start.X, 1f), Math.Max(end.Y - start.Y, font.Height));
                screen.DrawString(Text, font, brush, box, format);
            }
            else
            {
                screen.DrawString(Text, font, brush, start, format);
            }

            if (Settings.DrawBorders(ObjectType))
            {
                screen.DrawRectangle(Settings.DrawBordersPen, start.X, start.Y, end.X - start.X, end.Y - start.Y);
            }

            AfterPaint(screen);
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
