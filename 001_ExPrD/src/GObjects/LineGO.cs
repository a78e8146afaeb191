using System.Drawing;
using System.Xml;

namespace ExPrD.GObjects
{
    /// <summary>
    /// A straight line between its two points (the parser draws table borders with it). The
    /// points keep their direction; Width is in pixels at the page's DPI, as the exports read it
    /// against ParseFileClass.currentDPI.
    /// </summary>
    class LineGO : BaseGO
    {
        internal float Width { get; private set; }

        internal LineGO(PointF positionStart, PointF positionEnd, Color color, float width, float angle)
            : base(GObjectType.Line, positionStart, positionEnd, color, angle)
        {
            Width = width;
        }

        internal override BaseGO Clone()
        {
            return new LineGO(new PointF(PositionStart.X, PositionStart.Y), new PointF(PositionEnd.X, PositionEnd.Y), Color, Width, Angle)
            {
                OffsetX = OffsetX,
                OffsetY = OffsetY,
                ExplicitPageNumber = ExplicitPageNumber,
                Hidden = Hidden
            };
        }

        internal override void Paint(Graphics screen, PageClass oPage)
        {
            base.Paint(screen, oPage);
            BeforePaint(screen);

            screen.DrawLine(AppCache.Instance.GetPen(Color, Width), getPositionStart(screen, oPage), getPositionEnd(screen, oPage));

            AfterPaint(screen);
        }

        protected override void UpdateBaseXmlNode(XmlDocument xml, ref XmlNode node)
        {
            XmlNode widthNode = xml.CreateElement("Width");
            widthNode.InnerText = Width.ToString();
            node.AppendChild(widthNode);
        }
    }
}
