/*
 * Turns stretching on only when the text, with trailing tag bounds removed, reads YES in any
 * letter case.
 */
namespace ExPrD.Parsing.Tags
{
    internal class ImageStretchTag : BaseTag
    {

        private bool _value;

        internal ImageStretchTag(string text)
            : base(TagType.ImageStretchTag)
        {
            string value = text.TrimEnd(Constants.tagBounds);

            _value = (value.ToUpper() == "YES");

        }

        internal bool getStretching()
        {
            return _value;
        }

    }
}
