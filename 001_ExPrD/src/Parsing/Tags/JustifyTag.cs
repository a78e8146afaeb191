/*
 * Works out a horizontal justify position from a tag value that starts with '='. A C followed by a
 * column number asks the page for the point in that column at the current Y and characters per
 * inch. XEND or XSTART pick the given end or start point. Any other form leaves the position at
 * (0,0).
 */
using System.Collections;
using System.Drawing;

namespace ExPrD.Parsing.Tags
{
    internal class JustifyTag : BaseTag
    {
        private PointF _position;

        internal JustifyTag(string value, Hashtable bookmarks, PointF currentPosition, PageClass currentPage, double CPI, PointF endX, PointF startX) : base(TagType.JustifyTag)
        {
            int offset = 1;
            if (value.StartsWith("="))
            {
                // The letter is compared upper-cased, so =c12> and =C12> both mean column 12.
                switch (char.ToUpper(value[offset]))
                {
                    case '#':
                        return;
                    case 'C':
                        offset++;
                        if (value[offset] == '+') 
                        { 
                            return; 
                        }
                        else
                        {
                            value = value.Substring(offset).TrimEnd(new char[] { '>' });
                            double column = Procedures.getDoubleFromString(value, "JustifyTag is not typed correctly");
                            _position = currentPage.getPositionFromColumn(currentPosition.Y, column, CPI);
                        }
                        break;
                    case 'X':
                        if (value.ToUpper().Equals("=XEND>"))
                        {
                            _position = endX;
                        }
                        else if (value.ToUpper().Equals("=XSTART>"))
                        {
                            _position = startX;
                        }
                        break;
                }
            }
        }

        internal PointF getPosition() => _position;
    }
}
