/*
 * Parses an '='-prefixed distance in inches and returns it in hundredths of an inch.
 */
using ExPrD.Constant;

namespace ExPrD.Parsing.Tags
{
    class LeftTopTag : BaseTag
    {
        private double _value;

        internal LeftTopTag(string text) : base(TagType.LeftTopTag)
        {
            if (text[0] != '=')
            {
                DebugClass.debugError("LeftTopTag is not typed correctly: \"" + text + "\"");
                throw new BadTagException();
            }

            string value = text.Substring(1).TrimEnd(new char[] { '>' });
            _value = Procedures.GetDoubleValueInInches(value, "LeftTopTag is not typed correctly: \"" + text + "\"");
        }

        /// <summary>
        /// The result is rounded to a whole number: 1.234 inches gives 123.
        /// </summary>
        internal int getValue() => System.Convert.ToInt32(System.Math.Round(_value * 100, 0));
    }
}
