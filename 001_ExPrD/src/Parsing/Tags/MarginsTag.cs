/*
 * Reads up to four margin values in inches after a leading '=', in the order top, right, bottom,
 * left. Values that are not given stay -1, and values past the fourth are ignored.
 */
using System;
using System.Collections.Generic;

namespace ExPrD.Parsing.Tags
{
    internal class MarginsTag : BaseTag
    {
        internal double GetMarginTop() { return getMarginValue(1); }
        internal double GetMarginRight() { return getMarginValue(2); }
        internal double GetMarginBottom() { return getMarginValue(3); }
        internal double GetMarginLeft() { return getMarginValue(4); }

        private double getMarginValue(int idx) { return marginValues[idx - 1]; }

        internal int GetMarginTopInt() { return getMarginValueInt(1); }
        internal int GetMarginRightInt() { return getMarginValueInt(2); }
        internal int GetMarginBottomInt() { return getMarginValueInt(3); }
        internal int GetMarginLeftInt() { return getMarginValueInt(4); }

        /// <summary>
        /// Converts inches to hundredths and rounds, so 1.234 gives 123 and a missing -1 gives
        /// -100.
        /// </summary>
        private int getMarginValueInt(int idx) { return Convert.ToInt32(Math.Round((marginValues[idx - 1] * 100), 0)); }

        private List<double> marginValues = new List<double>(4);

        internal MarginsTag(string text)
            : base(TagType.MarginsTag)
        {
            marginValues = new List<double>(4) { -1, -1, -1, -1 };

            // Text that does not start with '=' is logged and rejected; an empty string makes
            // text[0] throw IndexOutOfRangeException.
            if (text[0] != '=') {
                DebugClass.debugError("MarginsTag is not typed correctly: \"" + text + "\"");
                throw new BadTagException();
            }

            var parts = text.Substring(1).TrimEnd('>').Split(',');
            if (parts == null) {
                DebugClass.debugError("MarginsTag is not typed correctly: \"" + text + "\"");
                throw new BadTagException();
            }


            for (int i = 0; i < Math.Min(4, parts.Length); i++) {
                // Parts are trimmed, so "=1, 0.5" sets top to 1 and right to 0.5 and leaves bottom
                // and left at -1.
                marginValues[i] = Procedures.GetDoubleValueInInches(parts[i].Trim(), "LeftTopTag is not typed correctly: \"" + text + "\"");
            }

        }
    }
}
