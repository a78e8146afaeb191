/*
 * Parses an image tag of the form bookmark=filename after a '#'. The start point comes from the
 * bookmark table, the end point is the current position, and the rest gives the image file name.
 */
using System.Collections;
using System.Drawing;
using ExPrD.Constant;

namespace ExPrD.Parsing.Tags
{
    internal class ImageTag : BaseTag
    {
        private PointF _startPosition;
        private PointF _endPosition;
        private string _filename;

        internal ImageTag(string text, Hashtable bookmarks, PointF currentPosition) : base(TagType.ImageTag)
        {
            //<IMAGE#bookmark=image.jpg>

            int indexBookmarkChar = text.IndexOf('#');
            // Text without a '#' is accepted but leaves both points at (0,0) and the file name
            // null; a '#' without an '=' throws BadTagException.
            if (indexBookmarkChar != -1)
            {
                int indexEqual = text.IndexOf('=');
                if (indexEqual != -1)
                {
                    indexBookmarkChar++;
                    string bookmark = text.Substring(indexBookmarkChar, indexEqual - indexBookmarkChar);
                    _endPosition = currentPosition;
                    _startPosition = Procedures.getBookmark(bookmarks, bookmark);
                    // The length leaves out the final character. Example: <IMAGE#logo=pic.jpg> has
                    // 20 characters with '=' at index 11, so it gives the bookmark logo and a
                    // length of 7, which is pic.jpg.
                    _filename = text.Substring(indexEqual + 1, text.Length - 2 - indexEqual);
                }
                else
                {
                    DebugClass.debugError("ImageTag is not typed correctly: \"" + text + "\"");
                    throw new BadTagException();
                }
            }

        }
        internal PointF getEndPosition() => _endPosition;
        internal string getFilename() => _filename;

        internal PointF getStartPosition() => _startPosition;

    }
}
