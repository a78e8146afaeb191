/*
 * Reads a numeric setting from the text after its first four characters, with an optional leading
 * '=' and without the trailing '>'.
 */
using System;
using ExPrD.Constant;

namespace ExPrD.Parsing.Tags
{
    class LPICPITag : BaseTag
    {
        private double _value = -1;

        internal LPICPITag(string text) : base(TagType.LPICPItag)
        {
            string parameterString = text.Substring(4).TrimEnd(new char[] { '>' });
            if (parameterString[0].Equals('='))
            {
                parameterString = parameterString.Substring(1);
            }
            _value = Procedures.getDoubleFromString(parameterString, "TagLPI cannot convert number");
            // Zero is stored as 1, so getValue never returns 0.
            if (_value == 0) _value = 1;
        }

        internal double getValue() => _value;
    }
}
