/*
 * Stores the tag text and then always throws BadTagException, so construction never succeeds.
 */
namespace ExPrD.Parsing.Tags
{
    class NoneTag : BaseTag
    {
        private string _text;

        internal NoneTag(string value) : base(TagType.NoneTag)
        {
            _text = value;
            throw new BadTagException();
        }

        internal string getText() => _text;
    }
}
