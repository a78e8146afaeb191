/*
 * Holds a rectangle's four side widths, a round-corner flag and a border width, and can copy them,
 * write them into an XML element or format them as a one-line string. Also declares the exception
 * thrown for parse failures.
 */
using System;
using System.Xml;
using ExPrD;

namespace ExPrD
{
    /// <summary>
    /// Note the constructor argument order (top, right, bottom, left) differs from the property and
    /// XML order (Left, Right, Top, Bottom).
    /// </summary>
    internal class BordersClass
    {
        internal int Left { get; set; }
        internal int Right { get; set; }
        internal int Top { get; set; }
        internal int Bottom { get; set; }
        internal bool RoundCorners { get; set; }
        internal int BorderWidth { get; set; }

        /// <summary>
        /// BorderWidth is not a constructor parameter, so it is copied through the object
        /// initializer; without it the clone would have BorderWidth 0.
        /// </summary>
        internal BordersClass Clone()
        {
            return new BordersClass(Top, Right, Bottom, Left, RoundCorners) { BorderWidth = this.BorderWidth };
        }

        /// <summary>
        /// Sides default to 1, while BorderWidth stays 0 and RoundCorners stays false.
        /// </summary>
        internal BordersClass()
        {
            Top = Bottom = Right = Left = 1;
        }

        internal void SetBorders(int iVal)
        {
            Top = Bottom = Right = Left = iVal;
        }

        /// <summary>
        /// BorderWidth is left at 0 here; callers set it separately, as Clone does.
        /// </summary>
        internal BordersClass(int top, int right, int bottom, int left, bool roundCorners)
        {
            Left = left;
            Right = right;
            Top = top;
            Bottom = bottom;
            RoundCorners = roundCorners;
        }

        /// <summary>
        /// Builds a detached "borders" element with six child elements; the caller must append it
        /// to the document. RoundCorners is written as "True" or "False".
        /// </summary>
        internal XmlNode GetXmlNode(XmlDocument xml)
        {
            XmlNode xmlNode = xml.CreateElement("borders");
            XmlNode nodeLeft = xml.CreateElement("Left");
            nodeLeft.InnerText = Left.ToString();
            xmlNode.AppendChild(nodeLeft);
            XmlNode nodeRight = xml.CreateElement("Right");
            nodeRight.InnerText = Right.ToString();
            xmlNode.AppendChild(nodeRight);
            XmlNode nodeTop = xml.CreateElement("Top");
            nodeTop.InnerText = Top.ToString();
            xmlNode.AppendChild(nodeTop);
            XmlNode nodeBottom = xml.CreateElement("Bottom");
            nodeBottom.InnerText = Bottom.ToString();
            xmlNode.AppendChild(nodeBottom);
            XmlNode nodeRoundCorners = xml.CreateElement("RoundCorners");
            nodeRoundCorners.InnerText = RoundCorners.ToString();
            xmlNode.AppendChild(nodeRoundCorners);
            XmlNode nodeBorderWidth = xml.CreateElement("BorderWidth");
            nodeBorderWidth.InnerText = BorderWidth.ToString();
            xmlNode.AppendChild(nodeBorderWidth);

            return xmlNode;

        }

        internal string GetDetailedInfo()
        {
            return "(Left: " + Left.ToString() + ", Right: " + Right.ToString() + ", Top: " + Top.ToString() + ", Bottom: " + Bottom.ToString() + ", RoundCorners: " + RoundCorners.ToString() + ", BorderWidth: " + BorderWidth.ToString() + ")";
        }

    }

    class ParseErrorException : Exception
    {

        /// <summary>
        /// The message comes from Errors.parseError.
        /// </summary>
        internal ParseErrorException() : base(Errors.parseError) { }

        internal ParseErrorException(String message) : base(message) { }

    };
   

}
