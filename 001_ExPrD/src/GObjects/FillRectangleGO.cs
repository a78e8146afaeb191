/*
 * Paints a filled rectangle between the object's two positions in its Color, then draws each side
 * whose BordersClass width is above zero as a separate line in the border colour. One pen from
 * AppCache serves all four sides, so Paint sets its Width before each line. Clone builds a new
 * object from copied points, both colours, a cloned BordersClass, the angle and the offsets. The
 * XML form adds the border colour and the borders node.
 */
using System.Drawing;
using System.Xml;

namespace ExPrD.GObjects
{
    class FillRectangleGO : BaseGO
    {
        /// <summary>
        /// Per-side line widths; a side at 0 or below is not drawn.
        /// </summary>
        BordersClass _borders;

        /// <summary>
        /// Carries the border colour. Its Width changes with every side that Paint draws.
        /// </summary>
        Pen _linePen;

        /// <summary>
        /// Both colours are copied whole, alpha included.
        /// </summary>
        internal override BaseGO Clone()
        {
            return new FillRectangleGO(new PointF(this.PositionStart.X, this.PositionStart.Y),
                                                                                             new PointF(this.PositionEnd.X, this.PositionEnd.Y),
            _linePen.Color,
            this.Color,
            _borders.Clone(),
            Angle)
            { OffsetX = OffsetX, OffsetY = OffsetY };
        }

        internal FillRectangleGO(PointF positionStart, PointF positionEnd,
            Color lineColor, Color bgColor, BordersClass borders, float angle)
            :base(GObjectType.FillRectangle, positionStart, positionEnd, bgColor, angle)
        {
            _linePen = AppCache.Instance.GetPen(lineColor);
            _borders = borders;
        }

        #region Properties

        internal BordersClass Borders
        {
            get
            {
                return _borders;
            }
        }

        internal Color BorderColor
        {
            get
            {
                return _linePen.Color;
            }
        }

        #endregion Properties

        internal override void Paint(Graphics screen, PageClass oPage)
        {
            base.Paint(screen, oPage);
            BeforePaint(screen);

            RectangleF boundingBox = oPage.getRectangleFromPoints(PositionStart, PositionEnd, screen.DpiX, screen.DpiY);

            // The fill comes first so that the border lines are drawn over its edges.
            screen.FillRectangle(AppCache.Instance.GetSolidBrush(Color), boundingBox);

            if (Settings.DrawBorders(ObjectType))
            {
                screen.DrawRectangle(Settings.DrawBordersPen,
                    boundingBox.Location.X, boundingBox.Location.Y, boundingBox.Width, boundingBox.Height);
            }

            // Each side runs corner to corner along the box edge. For example, Left 2 draws a
            // 2-wide vertical line centred on the box's left edge.
            if (_borders.Left > 0)
            {
                _linePen.Width = _borders.Left;
                screen.DrawLine(_linePen, boundingBox.Location, new PointF(boundingBox.Left, boundingBox.Bottom));
            }
            if (_borders.Top > 0)
            {
                _linePen.Width = _borders.Top;
                screen.DrawLine(_linePen, boundingBox.Location, new PointF(boundingBox.Right, boundingBox.Top));
            }
            if (_borders.Right > 0)
            {
                _linePen.Width = _borders.Right;
                screen.DrawLine(_linePen, new PointF(boundingBox.Right, boundingBox.Top), new PointF(boundingBox.Right, boundingBox.Bottom));
            }
            if (_borders.Bottom > 0)
            {
                _linePen.Width = _borders.Bottom;
                screen.DrawLine(_linePen, new PointF(boundingBox.Left, boundingBox.Bottom), new PointF(boundingBox.Right, boundingBox.Bottom));
            }

            AfterPaint(screen);
        }

        #region Xml

        protected override void UpdateBaseXmlNode(XmlDocument xml, ref XmlNode node)
        {
            XmlNode borderColorNode = xml.CreateElement("BorderColor");
            // Written with Color.ToString; for example, "Color [Red]" for a named colour.
            borderColorNode.InnerText = BorderColor.ToString(); 
            node.AppendChild(borderColorNode);

            var borderNode = Borders.GetXmlNode(xml);
            node.AppendChild(borderNode);
        }

        #endregion Xml

        internal override string GetMoreInfoString()
        {
            return "Pen: " + _linePen.ToString() + ", Color: " + Color.ToString() + ", Borders: " + Borders.GetDetailedInfo();
        }
    }
}
