/*
 * Base for every tag class; it holds the TagType that each subclass passes in.
 */
namespace ExPrD.Parsing.Tags
{
    internal abstract class BaseTag
    {
        private TagType _tagType;
        internal BaseTag(TagType tagType)
        {
            _tagType = tagType;
        }

        private TagType getTagType()
        {
            return _tagType;
        }
    }
}
