using System;
using System.Drawing;
using ExPrD.Constant;

namespace ExPrD.Parsing.Tags
{
    class FontTag : BaseTag
    {
        private Font _font;

        internal FontTag(string text, float fontHeight, FontStyle fontStyle) : base(TagType.FontTag)
        {
            string value = text.Substring(2).TrimEnd(new char[] { '>' });

            // Regular Arial and Times New Roman of the shared fonts' size reuse the shared font
            // objects; every other name, style or size creates a new Font.
            if (fontStyle == FontStyle.Regular && value.Equals("ARIAL") && fontHeight == Constants.fontArial.Size)
            {
                _font = Constants.fontArial;
            }
            else if (fontStyle == FontStyle.Regular && value.Equals("TIMES NEW ROMAN") && fontHeight == Constants.fontTimesNewRoman.Size)
            {
                _font = Constants.fontTimesNewRoman;
            }
            else
            {
                _font = new Font(value, fontHeight, fontStyle);
            }
        }

        internal Font getFont() => _font;
    }
}
