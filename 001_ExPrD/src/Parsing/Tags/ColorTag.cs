/*
 * Turns a foreground or background color tag into a Color. The value after the prefix is parsed by
 * Procedures.getColorFromParams, and the color is black until then.
 */
using System.Drawing;

namespace ExPrD.Parsing.Tags
{
    internal class ColorTag : BaseTag
    {
        private Color _color = Color.Black;

        internal ColorTag(string text)
            : base(TagType.ColorTag)
        {

            string fgColor = "<" + Constants.strFGCOLOR + "=";
            string bgColor = "<" + Constants.strBGCOLOR + "=";

            // Text that has neither prefix is logged and rejected with BadTagException, so no
            // ColorTag is created.
            if (text.StartsWith(fgColor) || text.StartsWith(bgColor))
            {
                string value = text.Substring(fgColor.Length).TrimEnd(Constants.tagBounds);

                _color = Procedures.getColorFromParams(value);
            }
            else {
                DebugClass.debugError("ColorTag is not typed correctly: \"" + text + "\"");
                throw new BadTagException();
            }

        }

        internal Color getColor()
        {
            return _color;
        }

    }
}
