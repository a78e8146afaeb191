/*
 * Parses a row or column value from the text after the first two characters of the tag, and marks
 * a value that starts with '+' or '-' as a relative move.
 */
using System;

namespace ExPrD.Parsing.Tags
{
    class RowColTag : BaseTag
    {
        private bool _sign;
        private double _value;
        private string _bookmarkName = string.Empty;

        internal RowColTag(string text) : base(TagType.RowColTag)
        {
            string value = text.Substring(2).TrimEnd(new char[] { '>' });
            if (value[0] == '#')
            {
                _bookmarkName = value.Substring(1);
                // The bookmark form records the name and then always throws, so no instance is
                // built from a bookmark.
                throw new Exception("RowColTag from bookmark is not implemented");
            }
            else
            {
                if (value[0] == '+' || value[0] == '-')
                {
                    _sign = true;
                }
                // A value that fails to parse is ignored and leaves _value at 0, so the tag is
                // still built.
                try
                {
                    _value = Procedures.getDoubleFromString(value, "RowColTag - bad number");
                }
                catch (Exception)
                {
                    //not a number
                }
            }
        }

        internal double getValue() => _value;
        internal bool isBookmark() => !_bookmarkName.Equals(string.Empty);
        internal string getBookmarkName() => _bookmarkName;

        internal bool relativeMove => _sign;
    }
}
