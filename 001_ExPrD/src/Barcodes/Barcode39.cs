using System.Collections.Generic;
using System.Text;

namespace ExPrD.Barcodes
{
    /// <summary>
    /// Code 39 symbol characters as module strings, '1' for a bar module and '0' for a space
    /// module. A character is five bars and four spaces, three of the nine elements wide; with a
    /// wide element two modules and a narrow one a single module every character takes 12
    /// modules. Full ASCII (extended) Code 39 writes the characters outside the basic set as pairs
    /// of basic characters.
    /// </summary>
    internal static class Barcode39
    {
        /// <summary>
        /// Width of a wide element in modules (a narrow element is one module).
        /// </summary>
        private const int WIDE = 2;

        /// <summary>
        /// Narrow space between two neighbouring characters.
        /// </summary>
        private const string GAP = "0";

        /// <summary>
        /// Elements of each basic character, bar first and alternating bar and space, '1' for a
        /// wide element and '0' for a narrow one.
        /// </summary>
        private static readonly Dictionary<char, string> elements = new Dictionary<char, string>
        {
            { '0', "000110100" }, { '1', "100100001" }, { '2', "001100001" }, { '3', "101100000" },
            { '4', "000110001" }, { '5', "100110000" }, { '6', "001110000" }, { '7', "000100101" },
            { '8', "100100100" }, { '9', "001100100" },
            { 'A', "100001001" }, { 'B', "001001001" }, { 'C', "101001000" }, { 'D', "000011001" },
            { 'E', "100011000" }, { 'F', "001011000" }, { 'G', "000001101" }, { 'H', "100001100" },
            { 'I', "001001100" }, { 'J', "000011100" },
            { 'K', "100000011" }, { 'L', "001000011" }, { 'M', "101000010" }, { 'N', "000010011" },
            { 'O', "100010010" }, { 'P', "001010010" }, { 'Q', "000000111" }, { 'R', "100000110" },
            { 'S', "001000110" }, { 'T', "000010110" },
            { 'U', "110000001" }, { 'V', "011000001" }, { 'W', "111000000" }, { 'X', "010010001" },
            { 'Y', "110010000" }, { 'Z', "011010000" }, { '-', "010000101" }, { '.', "110000100" },
            { ' ', "011000100" }, { '*', "010010100" },
            { '$', "010101000" }, { '/', "010100010" }, { '+', "010001010" }, { '%', "000101010" },
        };

        /// <summary>
        /// Start and stop character, 12 modules with no gap.
        /// </summary>
        internal static readonly string asterisk = toModules(elements['*']);

        /// <summary>
        /// Checks that every character of the value can be encoded: the 43 basic characters
        /// (digits, capital letters, space and - . $ / + %) for plain Code 39, any ASCII character
        /// (0 to 127) for extended Code 39. An empty value is not valid.
        /// </summary>
        internal static bool validate(string value, bool extended)
        {
            if (string.IsNullOrEmpty(value))
            {
                return false;
            }
            foreach (char c in value)
            {
                if (extended ? c > 127 : (c == '*' || !elements.ContainsKey(c)))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Encoding of a basic character followed by the gap to the next character.
        /// </summary>
        /// <returns>12 modules and a '0' gap; null for a character outside the basic set</returns>
        internal static string getEncoding(char c)
        {
            string pattern;
            if (!elements.TryGetValue(c, out pattern))
            {
                return null;
            }
            return toModules(pattern) + GAP;
        }

        /// <summary>
        /// Encoding of an ASCII character in extended Code 39: one basic character, or a shift
        /// character ($, %, / or +) and a basic character.
        /// </summary>
        /// <returns>One or two encodings as getEncoding gives them; null for a character above 127</returns>
        internal static string[] getExtendedEncoding(char c)
        {
            string pair = extendedPair(c);
            if (pair == null)
            {
                return null;
            }
            string[] ret = new string[pair.Length];
            for (int i = 0; i < pair.Length; i++)
            {
                ret[i] = getEncoding(pair[i]);
            }
            return ret;
        }

        /// <summary>
        /// Basic characters that stand for an ASCII character in extended Code 39.
        /// </summary>
        private static string extendedPair(char c)
        {
            if (c > 127)
            {
                return null;
            }
            if (c == 0)
            {
                return "%U";
            }
            if (c <= 26)                                // SOH .. SUB
            {
                return "$" + (char)('A' + c - 1);
            }
            if (c <= 31)                                // ESC .. US
            {
                return "%" + (char)('A' + c - 27);
            }
            if (c == ' ' || c == '-' || c == '.' || (c >= '0' && c <= '9') || (c >= 'A' && c <= 'Z'))
            {
                return c.ToString();
            }
            if (c <= ',')                               // ! .. ,
            {
                return "/" + (char)('A' + c - '!');
            }
            if (c == '/')
            {
                return "/O";
            }
            if (c == ':')
            {
                return "/Z";
            }
            if (c <= '?')                               // ; .. ?
            {
                return "%" + (char)('F' + c - ';');
            }
            if (c == '@')
            {
                return "%V";
            }
            if (c <= '_')                               // [ .. _
            {
                return "%" + (char)('K' + c - '[');
            }
            if (c == '`')
            {
                return "%W";
            }
            if (c <= 'z')                               // a .. z
            {
                return "+" + (char)('A' + c - 'a');
            }
            return "%" + (char)('P' + c - '{');         // { .. DEL
        }

        /// <summary>
        /// Turns the nine elements of a character into modules, bars '1' and spaces '0'.
        /// </summary>
        private static string toModules(string pattern)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < pattern.Length; i++)
            {
                char module = (i % 2 == 0) ? '1' : '0';
                sb.Append(module, pattern[i] == '1' ? WIDE : 1);
            }
            return sb.ToString();
        }
    }
}
