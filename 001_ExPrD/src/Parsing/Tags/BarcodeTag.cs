/*
 * Builds a barcode description from a tag's properties. The text after the first eight characters
 * is parsed by TagProperties, and each known property is then read and converted into a field or a
 * get-only property. The barcode spans from the anchor bookmark, or from the given previous
 * position when there is no anchor, to the current position. Absent properties leave the defaults.
 * Integer values go through Convert.ToInt32 without a catch, so a non-integer SCALE, TEXTOFFSET or
 * VERSION throws out of the constructor.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;

namespace ExPrD.Parsing.Tags
{
    internal class BarcodeTag : BaseTag
    {
        private PointF _startPosition, _endPosition;
        private List<string> _values;
        private BarcodeType _barcodeType;

        /// <summary>
        /// Version, Scale and TextOffset keep these values (-1, -1 and Int32.MinValue) when their
        /// properties are absent.
        /// </summary>
        internal int Version { get; } = -1;
        internal int Scale { get; } = -1;
        internal int TextOffset { get; } = Int32.MinValue;

        public string BarcodeText { get; } = string.Empty;

        internal string ErrorCorrection { get; } = string.Empty;
        internal string Encode { get; } = string.Empty;
        internal TextAlign TextAlign { get; } = TextAlign.Justify;
        internal Color TextColor { get; } = Color.Black;


        internal BarcodeTag(string text, Hashtable bookmarks, PointF currentPosition, PointF fromPosition)
            : base(TagType.BarcodeTag)
        {
            string strTail = text.Substring(8);

            // The end is always the current position; only the start can move to an anchor.
            _endPosition = currentPosition;
            _startPosition = fromPosition;
            object oValue = null;

            // Property names are upper-cased inside TagProperties, so "type=QR" and "TYPE=QR" are
            // read alike.
            TagProperties oTagProperties = new TagProperties(strTail);

            string anchor = oTagProperties.GetAnchor();
            // A tag without an anchor keeps fromPosition, the position before the last move.
            if (anchor != string.Empty) {
                _startPosition = Procedures.getBookmark(bookmarks, anchor);
            }

            oValue = oTagProperties.GetProperty("ANGLE");

            oValue = oTagProperties.GetProperty("CHECKSUM");

            oValue = oTagProperties.GetProperty("ENCODE");
            if (oValue != null) {
                Encode = oValue.ToString();
            }

            oValue = oTagProperties.GetProperty("ERRCORRECTION");
            if (oValue != null) {
                ErrorCorrection = oValue.ToString();
            }

            oValue = oTagProperties.GetProperty("SHOWMODE");
            if (oValue != null) {
                // Only CODETEXT, in any letter case, selects barcode with text, and any other
                // given value selects barcode only. Without SHOWMODE the property keeps its enum's
                // default value.
                switch (oValue.ToString().ToUpper())
                {
                    case "CODETEXT":
                        ShowMode = BarcodeShowMode.BarcodeWithText;
                        break;
                    default: // "CODE":
                        ShowMode = BarcodeShowMode.BarcodeOnly;
                        break;
                }
            }

            oValue = oTagProperties.GetProperty("SCALE");
            if (oValue != null) {
                Scale = Convert.ToInt32(oValue);
            }

            oValue = oTagProperties.GetProperty("TEXTALIGN");
            if (oValue != null) {
                TextAlign = ParseFileClass.GetTextAlign(oValue);
            }

            oValue = oTagProperties.GetProperty("TEXTOFFSET");
            if (oValue != null) {
                TextOffset = Convert.ToInt32(oValue);
            }

            oValue = oTagProperties.GetProperty("TEXTCOLOR");
            if (oValue != null) {
                TextColor = Procedures.getColorFromParams(oValue.ToString().ToUpper());
            }

            oValue = oTagProperties.GetProperty("TYPE");
            if (oValue != null) {
                // The value is upper-cased, so "ean13" matches EAN13. An unknown name gives
                // Unsupported, and a missing TYPE leaves the enum default.
                switch (oValue.ToString().ToUpper())
                {
                    case ("EAN13"):
                        {
                            _barcodeType = BarcodeType.EAN13;
                            break;
                        }
                    case ("GS1_128"):
                        {
                            _barcodeType =  BarcodeType.GS1_128;
                            break;
                        }
                    case ("GS1_128A"):
                        {
                            _barcodeType = BarcodeType.GS1_128A;
                            break;
                        }
                    case ("GS1_128B"):
                        {
                            _barcodeType = BarcodeType.GS1_128B;
                            break;
                        }
                    case ("GS1_128C"):
                        {
                            _barcodeType = BarcodeType.GS1_128C;
                            break;
                        }
                    case ("39EXTENDED"):
                        {
                            _barcodeType = BarcodeType.Code39Extended;
                            break;
                        }
                    case ("39"):
                        {
                            _barcodeType = BarcodeType.Code39;
                            break;
                        }
                    case ("2_5_INTERLEAVED"):
                    // Both spellings map to the same interleaved 2 of 5 type.
                    case ("INTERLEAVED_2_OF_5"):
                        {
                            _barcodeType = BarcodeType.Interleaved2of5;
                            break;
                        }
                    case ("QR"):
                    {
                        _barcodeType = BarcodeType.QR_Code;
                        break;
                    }
                    default:
                        {
                            _barcodeType = BarcodeType.Unsupported;
                            break;
                        }
                }
            }

            // VALUE makes a one-item list; VALUES is read afterwards and replaces it when both are
            // given.
            oValue = oTagProperties.GetProperty("VALUE");
            if (oValue != null) {
                _values = new List<string>();
                _values.Add(oValue.ToString());
            }

            oValue = oTagProperties.GetProperty("VALUES");
            if (oValue != null) {
                // The cast needs the array form, such as VALUES={A,B}, which TagProperties stores
                // as a List<string>. A plain VALUES=A is stored as a string, and the cast throws.
                _values = (List<string>)oValue;
            }

            oValue = oTagProperties.GetProperty("VERSION");
            if (oValue != null) {
                Version = Convert.ToInt32(oValue);
            }

        }

        internal BarcodeShowMode ShowMode { get; }

        /// <summary>
        /// Returns the stored list itself, or null when neither VALUE nor VALUES was given.
        /// </summary>
        internal List<string> GetValues()
        {
            return _values;
        }

        /// <summary>
        /// Gives the first value, or an empty string when there is no list or the list is empty.
        /// </summary>
        internal string GetFirstValue()
        {
            if (_values != null && _values.Count > 0) {
                return _values[0];
            }
            else {
                return string.Empty;
            }
        }

        internal BarcodeType GetBarcodeType()
        {
            return _barcodeType;
        }

        internal PointF GetStartPosition()
        {
            return _startPosition;
        }

        internal PointF GetEndPosition()
        {
            return _endPosition;
        }
    }
}
