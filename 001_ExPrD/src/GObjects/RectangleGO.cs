/*
 * Draws an unfilled rectangle object, copies it with its offsets and page state, and adds its
 * border width to the object's XML node.
 */
using System.Drawing;
using System.Xml;

namespace ExPrD.GObjects
{
    /// <summary>
    /// An unfilled rectangle. BaseGO stores its corners as top-left and bottom-right; BorderWidth
    /// is in pixels at the page's DPI, as the exports read it against ParseFileClass.currentDPI.
    /// </summary>
    class RectangleGO : BaseGO
    {
        internal float BorderWidth { get; private set; }

        internal RectangleGO(PointF positionStart, PointF positionEnd, Color color, float borderWidth, float angle)
            : base(GObjectType.Rectangle, positionStart, positionEnd, color, angle)
        {
            BorderWidth = borderWidth;
        }

        /// <summary>
        /// The constructor takes only the corners, colour, width and angle, so the initializer
        /// copies the offsets, explicit page number and Hidden; without them the copy would lose
        /// them.
        /// </summary>
        internal override BaseGO Clone()
        {
            return new RectangleGO(new PointF(PositionStart.X, PositionStart.Y), new PointF(PositionEnd.X, PositionEnd.Y), Color, BorderWidth, Angle)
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

            // The box is worked out again from the stored corners at this surface's DPI on every
            // paint.
            RectangleF box = oPage.getRectangleFromPoints(PositionStart, PositionEnd, screen.DpiX, screen.DpiY);
            // The pen comes from AppCache rather than being created here, so it is not disposed
            // here.
            screen.DrawRectangle(AppCache.Instance.GetPen(Color, BorderWidth), box.X, box.Y, box.Width, box.Height);

            AfterPaint(screen);
        }

        protected override void UpdateBaseXmlNode(XmlDocument xml, ref XmlNode node)
        {
            // Only the border width is added here; the colour and corners are not written by this
            // method.
            XmlNode widthNode = xml.CreateElement("BorderWidth");
            widthNode.InnerText = BorderWidth.ToString();
            node.AppendChild(widthNode);
        }
    }
}
