/*
 * Graphic object built from a parsed tag's start and end positions, with the foreground and
 * background colours turned into solid brushes taken from the shared AppCache. Painting wraps its
 * work in BeforePaint and AfterPaint, so any rotation is undone afterwards. The page rectangle is
 * derived from the two positions at the screen's DPI.
 */
using System.Drawing;

namespace ExPrD.GObjects
{
    class GraphGO : BaseGO
    {
        private Color _bgColor;
        private Brush _brushFilled, _brushEmpty;

        /// <summary>
        /// Code that clones arbitrary objects must expect NotSupportedException from this type.
        /// </summary>
        internal override BaseGO Clone()
        {
            throw new System.NotSupportedException();
        }

        internal GraphGO(Parsing.Tags.TagProperties tagProps, Color color, Color bgColor, float angle, Font font) : 
            base(GObjectType.Graph, color, angle)
        {
            // The positions are assigned after the base constructor runs, so they are kept exactly
            // as the tag gives them, without the min/max ordering of the other BaseGO constructor.
            PositionStart = tagProps.StartPosition;
            PositionEnd = tagProps.EndPosition;

            _bgColor = bgColor;
            _brushEmpty = AppCache.Instance.GetSolidBrush(_bgColor);
            _brushFilled = AppCache.Instance.GetSolidBrush(color);
        }

        internal override void Paint(Graphics screen, PageClass oPage)
        {
            base.Paint(screen, oPage);
            BeforePaint(screen);

            RectangleF rect = oPage.getRectangleFromPoints(PositionStart, PositionEnd, screen.DpiX, screen.DpiY);

            AfterPaint(screen);
        }

        private void paintBarcode(Graphics screen, RectangleF barcodeRect, ref float realBarcodeWidth)
        {
            PointF topLeftPoint = barcodeRect.Location;
            PointF bottomRightPoint = new PointF(barcodeRect.Left, barcodeRect.Bottom);
        }

        private void paintBarcodeText(Graphics screen, RectangleF barcodeRect, float realBarcodeWidth)
        {
            RectangleF rawRect;
            rawRect = new RectangleF();

            // A border is drawn only when the settings ask for borders on BarcodeText objects.
            if (Settings.DrawBorders(GObjectType.BarcodeText))
            {
                screen.DrawRectangle(Settings.DrawBordersPen, rawRect.Location.X, rawRect.Location.Y, rawRect.Width, rawRect.Height);
            }
        }
    }
}
