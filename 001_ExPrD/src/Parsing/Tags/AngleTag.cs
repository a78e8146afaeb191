/*
 * Reads an angle in degrees from the tag text and folds it into 0 to 360, so 370 becomes 10 and
 * -400 becomes 320, while 360 itself is kept. If parsing throws, the error is logged and the angle
 * stays 0.
 */
using System;

namespace ExPrD.Parsing.Tags
{
    class AngleTag : BaseTag
    {

        private float _value;

        internal AngleTag(string text)
            : base(TagType.AngleTag)
        {

            string value = text.TrimEnd(Constants.tagBounds);

            try {
                _value = (float)Procedures.getDoubleFromString(value, "AngleTag - bad number");

                if (_value > 360) {
                    _value %= 360;
                }
                while (_value < 0) {
                    _value += 360;
                }

            } catch (Exception ex) {
                DebugClass.debugError("[AngleTag] Processing '" + text + "' failed with an exception:", ex);
            }


        }

        internal float getAngle()
        {
            return _value;
        }
    }
}
