/*
 * Reads an inline image tag. The bookmark named between the first '#' and the first '=' gives the
 * start point, the current position gives the end point, and the rest of the text holds the base64
 * image.
 */
using System.Collections;
using System.Drawing;

namespace ExPrD.Parsing.Tags
{
    internal class ImageBinaryTag : BaseTag
    {
        private PointF
            _startPosition,
            _endPosition;

        internal ImageBinaryTag(string text, Hashtable bookmarks, PointF currentPosition)
            : base(TagType.ImageTag)
        {
            // Without a '#', nothing is set: both points keep their defaults and Base64stringImage
            // stays null.
            int iHashPos = text.IndexOf('#');
            if (iHashPos != -1) {
                int iEqualPos = text.IndexOf('=');
                if (iEqualPos != -1) {
                    iHashPos++;
                    string fromBookmark = text.Substring(iHashPos, iEqualPos - iHashPos);
                    _endPosition = currentPosition;
                    _startPosition = Procedures.getBookmark(bookmarks, fromBookmark);
                    // The base64 text runs from two characters past '=' to two characters before
                    // the end. For a length of 12 with '=' at index 4, that is indexes 6 to 9.
                    Base64stringImage = text.Substring(iEqualPos + 2, text.Length - 2 - 2 - iEqualPos);
                }
                else {
                    DebugClass.debugError("ImageBinaryTag is not typed correctly: \"" + text + "\"");
                    throw new BadTagException();
                }
            }
        }

        internal PointF getStartPosition()
        {
            return _startPosition;
        }

        internal PointF getEndPosition()
        {
            return _endPosition;
        }

        public string Base64stringImage { get; private set; }
    }
}
