/*
 * Splits the inside of a tag into named properties, held in a Hashtable keyed by upper-case name.
 * The constructor consumes _content from the left, one entry per loop pass; each helper cuts off
 * the part it has read, so the loop ends once the text is used up. An entry may be a bare #NAME
 * anchor, a double- or single-quoted string, a braced array stored as a List<string>, a plain
 * value up to the next comma, or a name with no '=', which is stored with a null value. A repeated
 * name keeps its last value.
 */
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace ExPrD.Parsing.Tags
{
    internal class TagProperties
    {
        private const string STRING_START1 = "=\"";
        private const string STRING_END1 = "\"";
        private const string STRING_START2 = "='";
        private const string STRING_END2 = "'";
        private const string ARRAY_START = "={";
        private const string ARRAY_END = "}";
        private const string ANCHOR_PROPERTY_NAME = "#";

        private string _content;
        internal PointF StartPosition, EndPosition;
        private Hashtable _properties = new Hashtable();

        /// <summary>
        /// Upper-case names whose plain values keep their surrounding spaces; the constructor
        /// receives them as a comma-separated list.
        /// </summary>
        internal List<string> listSkipTrimProperty = new List<string>();

        internal TagProperties(string tagContent, PointF startPos = new PointF(), PointF endPos = new PointF(), string skipTrimProperties = "")
        {
            StartPosition = startPos;
            EndPosition = endPos;
            listSkipTrimProperty = skipTrimProperties.ToUpper().Split(',').ToList<string>();

            _content = tagContent.Trim(Constants.tagBounds);

            string propertyName = string.Empty;
            object value = null;
            int iEqualPos;
            int iCommaPos = 0;

            while (_content.Length > 0) {


                iCommaPos = _content.IndexOf(',');

                // Leading commas are dropped one at a time, so an empty entry, as in A=1,,B=2, is
                // skipped.
                if (iCommaPos == 0) {
                    _content = _content.Substring(1);
                    continue;
                }

                // The plain form #NAME is read here; the #='NAME' form (X='A',Y='B',#='NAME') and
                // #=NAME are read below as a property named '#'.
                if (_content[0] == '#' && !_content.StartsWith(ANCHOR_PROPERTY_NAME + "=")) {
                    _content = _content.Substring(1);
                    value = getNextValue(ANCHOR_PROPERTY_NAME);
                    setProperty(ANCHOR_PROPERTY_NAME, value);
                    continue;
                }

                int iStartStringPos = _content.IndexOf(STRING_START1);
                // The position must be above 0. A quote that opens at the very start has no name
                // before it and is left to the plain '=' branch. For TEXT="a,b",X=1, '="' is at 4
                // and the first comma at 7, so TEXT gets a,b.
                iEqualPos = iStartStringPos;
                // The quoted form is chosen when its opening appears before the next comma, or in
                // the last entry, which has no comma after it. A quoted value may therefore contain
                // commas. Double quotes are tried first, then single quotes, then arrays.
                if (iStartStringPos > 0 && (iCommaPos == -1 || iCommaPos > iEqualPos)) // in "=\"" case
                {
                    parseNextProperty(STRING_START1, STRING_END1, iEqualPos);
                    continue;
                }

                iStartStringPos = _content.IndexOf(STRING_START2);
                iEqualPos = iStartStringPos;
                if (iStartStringPos > 0 && (iCommaPos == -1 || iCommaPos > iEqualPos))
                {
                    parseNextProperty(STRING_START2, STRING_END2, iEqualPos);
                    continue;
                }

                iStartStringPos = _content.IndexOf(ARRAY_START);
                iEqualPos = iStartStringPos;
                if (iStartStringPos > 0 && (iCommaPos == -1 || iCommaPos > iEqualPos))
                {
                    parseNextArray(iEqualPos);
                    continue;
                }


                iEqualPos = _content.IndexOf('=');
                // With no '=' before the next comma, the entry is a bare flag: its name is stored
                // with a null value, so GetProperty returns null for it just as for an absent
                // name.
                if (iEqualPos == -1 || (iCommaPos > 0 && iEqualPos > iCommaPos))
                {
                    propertyName = getNextValue(); // (no property name)
                    value = null;
                }
                else
                {
                    // The name is trimmed and upper-cased; the value loses its leading spaces
                    // unless the name is in listSkipTrimProperty.
                    propertyName = _content.Substring(0, iEqualPos).Trim().ToUpper();
                    _content = _content.Substring(iEqualPos + 1);
                    if (!listSkipTrimProperty.Contains(propertyName)) {
                        _content = _content.TrimStart();
                    }
                    value = getNextValue(propertyName);
                }

                setProperty(propertyName, value);
            }

        }

        private string getNextValue(string propName = null)
        {
            string ret = string.Empty;
            int ixComma = _content.IndexOf(',');

            // The last entry is returned as it stands, without the Trim applied to entries that
            // end at a comma.
            if (ixComma == -1) {
                ret = _content;
                _content = string.Empty;
            }
            else
            {
                ret = _content.Substring(0, ixComma);

                // A null name, used for bare flags, is always trimmed.
                if (propName == null || (propName != null && !listSkipTrimProperty.Contains(propName))) {
                    ret = ret.Trim();
                }

                _content = _content.Substring(ixComma + 1);
                _content = _content.TrimStart();
            }
            
            return ret;
        }

        private void parseNextProperty(string startString, string endString, int posStartString)
        {
            string propertyName = _content.Substring(0, posStartString).Trim();
            _content = _content.Substring(posStartString + startString.Length);
            // The value ends at the first matching quote, so it cannot contain that quote
            // character. A missing closing quote throws BadTagException.
            int endQuotePos = _content.IndexOf(endString);

            if (endQuotePos == -1) {
                throw new BadTagException();
            }

            string value = _content.Substring(0, endQuotePos);
            setProperty(propertyName, value);

            // This leaves the comma that follows the closing quote; the main loop drops it on its
            // next pass.
            _content = _content.Substring(endQuotePos + 1);
            _content = _content.TrimStart();
        }

        private void parseNextArray(int posStartString)
        {
            string propertyName = _content.Substring(0, posStartString).Trim();
            _content = _content.Substring(posStartString + ARRAY_START.Length);
            int endBracketPos = _content.IndexOf(ARRAY_END);

            if (endBracketPos == -1) {
                throw new BadTagException();
            }

            // Items are split at commas without trimming and without nesting, so {A, B} gives "A"
            // and " B", and the first '}' closes the array.
            string[] implodedProps = _content.Substring(0, endBracketPos).Split(',');
            var props = new List<string>(implodedProps);
            setProperty(propertyName, props);

            _content = _content.Substring(endBracketPos + 1);
            _content = _content.TrimStart();
        }

        internal object GetProperty(string propertyName)
        {
            // Names are upper-cased here and in setProperty, so lookups ignore letter case.
            propertyName = propertyName.ToUpper();
            if (_properties.ContainsKey(propertyName)) {
                return _properties[propertyName];
            }
            return null;
        }

        internal string GetAnchor()
        {
            if (_properties.ContainsKey(ANCHOR_PROPERTY_NAME)) {
                // Returns the anchor from either the #NAME or the #=NAME form, or empty when there
                // is none.
                return _properties[ANCHOR_PROPERTY_NAME].ToString();
            }
            else {
                return string.Empty;
            }
        }

        private void setProperty(string propertyName, object value)
        {
            propertyName = propertyName.ToUpper();

            // A repeated name overwrites the earlier value instead of making Hashtable.Add throw.
            if (_properties.ContainsKey(propertyName)) {
                _properties[propertyName] = value;
            }
            else {
                _properties.Add(propertyName, value);
            }
        }
    }

}
