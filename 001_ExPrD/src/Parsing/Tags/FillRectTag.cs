/*
 * Parses a fill-rectangle tag into a start point, an end point and border settings. The end is
 * always the current position. The start is the given fromPosition when the parameters begin with
 * '>'; otherwise it is a named bookmark looked up in the bookmark table. An optional ')' before
 * the bookmark turns on round corners. An optional BORDERS= suffix of four 0/1 flags sets the top,
 * right, bottom and left borders to either zero or the line width.
 */
using System.Collections;
using System.Drawing;
using ExPrD.Constant;

namespace ExPrD.Parsing.Tags
{
    internal class FillRectTag : BaseTag
    {
        private PointF _startPosition;
        private PointF _endPosition;
        private BordersClass _borders = new BordersClass();

        internal FillRectTag(string text, Hashtable bookmarks, PointF currentPosition, PointF fromPosition, int lineWidth) : base(TagType.FillRectTag)
        {
            // The parameters start after the first nine characters of the tag text.
            string parameterString = text.Substring(9);

            _endPosition = currentPosition;
            bool roundCorners = false;
            int offset = 0;

            if (parameterString[offset] == '>')
            {
                _startPosition = fromPosition;
            }
            else
            {
                if (parameterString[offset] == ')') // round corners symbol
                {
                    offset++;
                    roundCorners = true;
                }

                if (parameterString[offset] == '#')
                {
                    offset++;
                    int commaIndex = parameterString.IndexOf(',');

                    // Without a comma, the end index becomes the last character, so the closing
                    // '>' is left out of the bookmark name. Example: the parameters #B1> give the
                    // bookmark B1.
                    if (commaIndex == -1) commaIndex = parameterString.Length - 1; // adjust to add more parameters
                    _startPosition = Procedures.getBookmark(bookmarks, parameterString.Substring(offset, commaIndex - offset));

                    if (parameterString[commaIndex] == ',') // add other parameters after comma 
                    {
                        offset = commaIndex + 1;
                        parameterString = parameterString.Substring(offset);

                        if (parameterString.ToUpper().StartsWith("BORDERS="))
                        {
                            string bordersText = parameterString.Substring(8);
                            commaIndex = bordersText.IndexOf(',');
                            if (commaIndex == -1) commaIndex = bordersText.Length - 1; // other parameters (if needed)

                            // Exactly four flag characters are required. With BORDERS=1010>, the
                            // top and bottom get lineWidth and the right and left get 0; any
                            // character other than 0 or 1 leaves that side at its default.
                            if (commaIndex == 4)
                            {
                                if (bordersText[0] == '0') _borders.Top = 0;
                                else if (bordersText[0] == '1') _borders.Top = lineWidth;

                                if (bordersText[1] == '0') _borders.Right = 0;
                                else if (bordersText[1] == '1') _borders.Right = lineWidth;

                                if (bordersText[2] == '0') _borders.Bottom = 0;
                                else if (bordersText[2] == '1') _borders.Bottom = lineWidth;

                                if (bordersText[3] == '0') _borders.Left = 0;
                                else if (bordersText[3] == '1') _borders.Left = lineWidth;
                            }
                        }
                    }

                }
            }

            _borders.RoundCorners = roundCorners;
        }

        internal BordersClass Borders => _borders;

        internal PointF getEndPosition() => _endPosition;
        internal PointF getStartPosition() => _startPosition;

    }
}
