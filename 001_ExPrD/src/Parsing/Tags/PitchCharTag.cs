/*
 * Reads an integer height from the text after its first two characters, without the trailing '>'.
 */
using System;
using ExPrD.Constant;

namespace ExPrD.Parsing.Tags
{
    class PitchCharTag : BaseTag
    {
        private int _height = -1;

        internal PitchCharTag(string text) : base(TagType.PitchCharTag)
        {
            string parameterString = text.Substring(2).TrimEnd(new char[] { '>' });

            // Only the first two characters are used, so 125 becomes 12; an empty or non-numeric
            // value is logged and turned into BadTagException.
            if (parameterString.Length > 2)
            {
                parameterString = parameterString.Substring(0, 2);
            }
            try
            {
                _height = System.Convert.ToInt32(parameterString);
            }
            catch (Exception )
            {
                DebugClass.debugError("TagCharPitch cannot convert number: \"" + parameterString + "\"");
                throw new BadTagException();
            }
        }
        internal int getHeight() => _height;
    }
}
