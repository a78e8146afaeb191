/*
 * Turns a position tag into an absolute point. The text after the first four characters is split
 * at commas: the first part gives Y and the second gives X, and an empty or missing part keeps the
 * current coordinate. Each part is a bookmark reference, a signed offset from the current
 * position, or an absolute value, and only numbers are scaled by the unit multiplier.
 */
using System.Collections;
using System.Drawing;

namespace ExPrD.Parsing.Tags
{
    internal class ATTag : BaseTag
    {
        /// <summary>
        /// Current position, kept so that evaluateExpression can add offsets to it; it is set
        /// before either part is evaluated.
        /// </summary>
        private double _x, _y;
        private PointF _position;
        private double _multiplier = 1;

        internal ATTag(string text, Hashtable bookmarks, PointF currentPosition)
            : base(TagType.ATTag)
        {

            string[] parts = text.Substring(4).TrimEnd(Constants.tagBounds).Split(',');

            double
                x = _x = currentPosition.X,
                y = _y = currentPosition.Y;


            _multiplier = Settings.GetUnitsMultiplier();

            if (parts != null && parts.Length > 0)
            {
                if (!parts[0].Equals(string.Empty))
                {
                    // Example with multiplier 1 and current Y 2: "+0.5" gives 2.5, "3" gives 3,
                    // and "#B" gives bookmark B's Y without scaling.
                    y = evaluateExpression(parts[0], bookmarks, false);
                }
                
                if (parts.Length > 1 && !parts[1].Equals(string.Empty))
                {
                    x = evaluateExpression(parts[1], bookmarks, true);
                }
                
                _position = new PointF((float)x, (float)y);
            }
        }

        private double evaluateExpression(string expr, Hashtable bookmarks, bool evaluatingX)
        {
            bool isOffset = (expr.StartsWith("+") || expr.StartsWith("-"));
            double value = 0;

            if (expr.StartsWith("#")) {
                PointF pbookm = Procedures.getBookmark(bookmarks, expr.Substring(1));

                if (evaluatingX) {
                    value = pbookm.X;
                } else {
                    value = pbookm.Y;
                }
            } else {
                value = Procedures.getDoubleFromString(expr, "ATTag is not typed correctly");

                if (isOffset) {
                    if (evaluatingX) {
                        value = _x + value * _multiplier;
                    } else {
                        value = _y + value * _multiplier;
                    }
                } else {
                    value *= _multiplier;
                }
            }

            return value;
        }

        internal PointF getPosition()
        {
            return _position;
        }

    }
}
