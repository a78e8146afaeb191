/*
 * Takes a bookmark name from the tag text by dropping its first two characters and any trailing
 * tag bound characters.
 */
namespace ExPrD.Parsing.Tags
{
    internal class BookmarkTag : BaseTag
    {
        private string _name = string.Empty;

        internal BookmarkTag(string text)
            : base(TagType.BookmarkTag)
        {
            _name = text.Substring(2).TrimEnd(Constants.tagBounds);
        }

        internal string getBookmarkName()
        {
            return _name;
        }

    }
}
