/*
 * Draws one line of an XML tree view: a comment, a declaration, an opening tag, a one-line element
 * or a closing tag, indented by its depth. The text is built when the object is created and
 * rebuilt whenever NodeStyle changes to a different style. Painting only draws the stored text,
 * with the font scaled for the screen DPI.
 */
using System;
using System.Drawing;
using System.Xml;
using ExPrD.Constant;

namespace ExPrD.GObjects
{
    class XmlNodeGO : BaseGO
    {
        private XmlNode _node;
        private int _depth;
        private string _text;
        private Font _textFont;
        private int _rows = 1;

        private XmlNodeStyle _nodeStyle = XmlNodeStyle.OpenTag;

        internal override BaseGO Clone()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Both points are the given start, and the base constructor leaves them as they are for
        /// XmlNode. The node is analysed while _nodeStyle still has its default of OpenTag.
        /// </summary>
        internal XmlNodeGO(ref XmlNode node, PointF positionStart, Font font, int depth, float angle = 0) : 
            base(GObjectType.XmlNode, positionStart, positionStart, XmlSettings.colorInnerText, angle)
        {
            _node = node;
            analyzeNode();
            _textFont = font;
            _depth = depth;
        }
        /// <summary>
        /// The other constructor runs first, so the text is first built as an open tag and then
        /// rebuilt only if nodeStyle differs from OpenTag.
        /// </summary>
        internal XmlNodeGO(ref XmlNode node, PointF positionStart, Font font, int depth, XmlNodeStyle nodeStyle, float angle = 0) : 
            this(ref node, positionStart, font, depth, angle)
        {
            NodeStyle = nodeStyle;
        }

        internal string Text => _text;
        internal Font TextFont => _textFont;

        internal XmlNodeStyle NodeStyle
        {
            get
            {
                return _nodeStyle;
            }
            set
            {
                // Because restyling happens only on a real change, setting the current style again
                // keeps the existing text.
                if (_nodeStyle != value)
                {
                    _nodeStyle = value;
                    nodeRestyle();
                }
            }
        }

        internal int GetRowsNeeded()
        {
            return _rows;
        }

        internal override void Paint(Graphics screen, PageClass oPage)
        {
            base.Paint(screen, oPage);
            BeforePaint(screen);

            Font font = Procedures.getFontForDPI(_textFont, screen.DpiY, 0);
            using (StringFormat format = new StringFormat(StringFormatFlags.NoFontFallback))
            {
                format.Alignment = StringAlignment.Near;
                format.Trimming = StringTrimming.Character;

                // Coordinates are made relative to the page's custom area and indented 10 units
                // per depth level before they are scaled to pixels. Example: X=120, area X=20 and
                // depth 2 give 120 units, which is 115.2 pixels at 96 DPI.
                float xNew = ((PositionStart.X - oPage.PageCustomArea.X) + (_depth * 10));
                float yNew = (PositionStart.Y - oPage.PageCustomArea.Y);
                screen.DrawString(_text, font, AppCache.Instance.GetSolidBrush(Color),
                    new PointF(xNew * screen.DpiX / 100, yNew * screen.DpiY / 100), format);
            }

            AfterPaint(screen);
        }

        private void analyzeNode()
        {
            // A null node leaves the text unset.
            if (_node == null) return;

            switch (_node.NodeType)
            {
                case XmlNodeType.Comment:
                    Color = XmlSettings.colorComment;
                    _text = "<!-- " + _node.Value + "-->";
                    break;

                case XmlNodeType.XmlDeclaration:
                    Color = XmlSettings.colorXmlDeclaration;
                    _text = "<?xml " + _node.Value + " ?>";
                    break;

                // Every other node type, elements included, gets its text from the current style.
                default:
                    nodeRestyle();
                    break;
            }
        }

        private void nodeRestyle()
        {
            string openTag = "<" + _node.Name;

            // Attributes are listed only for tags that open an element; a closing tag shows just
            // the name.
            if (_nodeStyle == XmlNodeStyle.OpenCloseTag || _nodeStyle == XmlNodeStyle.OpenTag)
            {
                if (_node.Attributes != null)
                {
                    foreach (XmlAttribute attribute in _node.Attributes)
                    {
                        openTag += " " + attribute.Name + "=\"" + attribute.Value + "\"";
                    }
                }
            }

            switch (_nodeStyle)
            {
                case XmlNodeStyle.OpenTag:
                    _text = openTag + ">";
                    break;

                case XmlNodeStyle.OpenCloseTag:
                    // The one-line form needs exactly one text child; otherwise this style leaves
                    // the previous text in place. Example: element item with id="3" and the text
                    // abc gives <item id="3">abc</item>.
                    if (_node.HasChildNodes && (_node.ChildNodes.Count == 1) && (_node.ChildNodes[0].NodeType == XmlNodeType.Text))
                    {
                        _text = openTag + ">" + _node.Value +
                                _node.ChildNodes[0].Value + "</" + _node.Name + ">";
                    }
                    break;

                case XmlNodeStyle.CloseTag:
                    _text = "</" + _node.Name + ">";
                    break;
            }
        }

    }
}
