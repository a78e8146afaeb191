/*
 * Paints a solid rectangle in Settings.colorFocus whose size is the measured size of _textToFocus
 * in its font. The rectangle is placed according to the text alignment within the object's
 * positions. Positions are scaled by DPI / 100 into device pixels before placing, and cloning
 * throws NotSupportedException.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

namespace ExPrD.GObjects
{
    class FocusedRectangleGO : BaseGO
    {
        TextAlign _textAlign;
        string _textBefore;
        Font _textFont;
        string _textToFocus;

        internal override BaseGO Clone()
        {
            throw new System.NotSupportedException();
        }

        /// <summary>
        /// Sets only the start position, so _textAlign keeps its default value.
        /// </summary>
        FocusedRectangleGO(PointF position, string textBefore, Font font, string textToFocus, float angle)
            :base(GObjectType.FocusedRectangle, Settings.colorFocus, angle)
        {
            _textBefore = textBefore;
            _textToFocus = textToFocus;
            _textFont = font;
            PositionStart = position;
        }

        internal FocusedRectangleGO(PointF positionStart, PointF positionEnd,
                string text, Font textFont, TextAlign textAlign, float angle)
            :base(GObjectType.FocusedRectangle, positionStart, positionEnd, Settings.colorFocus, angle)
        {
            _textToFocus = text;
            _textFont = textFont;
            _textAlign = textAlign;
        }

        internal override void Paint(Graphics screen, PageClass oPage)
        {
            base.Paint(screen, oPage);
            BeforePaint(screen);

            screen.PixelOffsetMode = PixelOffsetMode.None;

            PointF drawPoint = new PointF();
            // The rectangle takes the text's measured size at the screen's vertical DPI, not the
            // size of the box between the positions.
            SizeF size = screen.MeasureString(_textToFocus, Procedures.getFontForDPI(_textFont, screen.DpiY));

            
            switch (_textAlign)
            {
                case TextAlign.Left:
                    // Positions are on the page like the text's, so hundredths of an inch become
                    // device pixels.
                    drawPoint = new PointF(PositionStart.X* screen.DpiX / 100, PositionStart.Y * screen.DpiY / 100);
                    break;
                // The rectangle's right edge sits at PositionEnd.X, and its top at PositionEnd.Y.
                case TextAlign.Right:
                    drawPoint = new PointF(-size.Width +PositionEnd.X* screen.DpiX / 100, PositionEnd.Y * screen.DpiY / 100);
                    break;
                case TextAlign.Center:
                    drawPoint = new PointF(PositionStart.X* screen.DpiX / 100, PositionStart.Y * screen.DpiY / 100);
                    var endPoint = new PointF(PositionEnd.X * screen.DpiX / 100, PositionEnd.Y * screen.DpiY / 100);
                    // Centres the rectangle between the two X positions. For example, 100 and 300
                    // pixels with a text width of 80 give X = 100 + (300 - 100 - 80) / 2 = 160.
                    drawPoint.X += (endPoint.X - drawPoint.X - size.Width)/2;
                    break;
                default:
                    // An unknown alignment is logged and leaves drawPoint at (0, 0), so the
                    // rectangle is drawn at the origin.
                    DebugClass.debugError("FocusedRectangleGO: Type of text align is invalid - '" + _textAlign.ToString()+ "'");
                    break;
            }

            var position = new RectangleF(drawPoint, size);
            screen.FillRectangle(AppCache.Instance.GetSolidBrush(Settings.colorFocus), position);
            
            AfterPaint(screen);
        }

    }
}
