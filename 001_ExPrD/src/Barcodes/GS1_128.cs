using System.Collections.Generic;
using System.Text;

namespace ExPrD.Barcodes
{
    /// <summary>
    /// GS1-128: Code 128 that starts with FNC1 and holds GS1 element strings, each an
    /// Application Identifier (AI) followed by its data, one element per value. An element whose
    /// AI has no predefined length is ended by FNC1 unless it is the last one. The symbol is
    /// given as module strings, '1' for a bar module and '0' for a space module: eleven modules
    /// per symbol character, 13 for the stop pattern.
    /// GS1_128 chooses code sets A, B and C as the data needs; GS1_128A, GS1_128B and GS1_128C
    /// encode the whole symbol in that one code set.
    /// </summary>
    internal class GS1_128
    {
        #region Constants

        private const int CODE_C = 99;
        private const int CODE_B = 100;
        private const int CODE_A = 101;
        private const int FNC1 = 102;
        private const int START_A = 103;
        private const int START_B = 104;
        private const int START_C = 105;
        private const int STOP = 106;

        /// <summary>
        /// Marks FNC1 in the data stream; any code set can encode it.
        /// </summary>
        private const char FNC1_CHAR = '\uF001';

        /// <summary>
        /// Bar and space widths in modules, bar first, for symbol values 0 to 105 and the stop
        /// pattern (106).
        /// </summary>
        private static readonly string[] widths = new string[]
        {
            "212222", "222122", "222221", "121223", "121322", "131222", "122213", "122312", "132212", "221213",
            "221312", "231212", "112232", "122132", "122231", "113222", "123122", "123221", "223211", "221132",
            "221231", "213212", "223112", "312131", "311222", "321122", "321221", "312212", "322112", "322211",
            "212123", "212321", "232121", "111323", "131123", "131321", "112313", "132113", "132311", "211313",
            "231113", "231311", "112133", "112331", "132131", "113123", "113321", "133121", "313121", "211331",
            "231131", "213113", "213311", "213131", "311123", "311321", "331121", "312113", "312311", "332111",
            "314111", "221411", "431111", "111224", "111422", "121124", "121421", "141122", "141221", "112214",
            "112412", "122114", "122411", "142112", "142211", "241211", "221114", "413111", "241112", "134111",
            "111242", "121142", "121241", "114212", "124112", "124211", "411212", "421112", "421211", "212141",
            "214121", "412121", "111143", "111341", "131141", "114113", "114311", "411113", "411311", "113141",
            "114131", "311141", "411131", "211412", "211214", "211232", "2331112"
        };

        /// <summary>
        /// First two digits of the AIs that have a predefined length, which need no FNC1 after
        /// their data.
        /// </summary>
        private static readonly string[] predefinedLength = new string[]
        {
            "00", "01", "02", "03", "04", "11", "12", "13", "14", "15", "16", "17", "18", "19", "20",
            "31", "32", "33", "34", "35", "36", "41"
        };

        /// <summary>
        /// First two digits of the three- and four-digit AIs; all other AIs have two digits.
        /// </summary>
        private static readonly string[] threeDigitAI = new string[] { "23", "24", "25", "40", "41", "42", "71" };
        private static readonly string[] fourDigitAI = new string[]
        {
            "31", "32", "33", "34", "35", "36", "39", "43", "70", "72", "80", "81", "82"
        };

        #endregion Constants

        private List<string> _values;
        private BarcodeType _barcodeType;

        /// <summary>
        /// Module count of the symbol from the last GenerateBitmap; 0 when encoding failed.
        /// </summary>
        internal int NumberOfBarsNeeded { get; private set; }

        internal GS1_128(List<string> values, BarcodeType barcodeType)
        {
            _values = values;
            _barcodeType = barcodeType;
        }

        internal static bool IsGS1_128(BarcodeType barcodeType)
        {
            return barcodeType == BarcodeType.GS1_128 || barcodeType == BarcodeType.GS1_128A
                || barcodeType == BarcodeType.GS1_128B || barcodeType == BarcodeType.GS1_128C;
        }

        /// <summary>
        /// Human readable form of an element string, the AI in brackets: "0109501101530003"
        /// gives "(01)09501101530003".
        /// </summary>
        internal static string GetTextValue(string value)
        {
            int aiLength = getAILength(value);
            if (value.Length < aiLength)
            {
                return value;
            }
            return "(" + value.Substring(0, aiLength) + ")" + value.Substring(aiLength);
        }

        /// <summary>
        /// Builds the symbol: start character, FNC1, the elements, the modulo 103 check character
        /// and the stop pattern, one module string per symbol character.
        /// </summary>
        /// <returns>Module strings, or null (with NumberOfBarsNeeded 0) when a value cannot be
        /// encoded in the code set of the barcode type</returns>
        internal List<string> GenerateBitmap()
        {
            NumberOfBarsNeeded = 0;
            List<int> symbols = encode(getData());
            if (symbols == null)
            {
                return null;
            }

            // Check character: start value plus each following value times its position.
            int sum = symbols[0];
            for (int i = 1; i < symbols.Count; i++)
            {
                sum += symbols[i] * i;
            }
            symbols.Add(sum % 103);
            symbols.Add(STOP);

            List<string> bitmap = new List<string>();
            foreach (int symbol in symbols)
            {
                string modules = toModules(widths[symbol]);
                bitmap.Add(modules);
                NumberOfBarsNeeded += modules.Length;
            }
            return bitmap;
        }

        /// <summary>
        /// Data stream of the symbol: FNC1, then the elements, with FNC1 after every element of
        /// variable length except the last.
        /// </summary>
        private string getData()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(FNC1_CHAR);
            for (int i = 0; i < _values.Count; i++)
            {
                sb.Append(_values[i]);
                if (i < _values.Count - 1 && !hasPredefinedLength(_values[i]))
                {
                    sb.Append(FNC1_CHAR);
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Symbol values from the start character up to the last data character.
        /// </summary>
        private List<int> encode(string data)
        {
            List<int> symbols = new List<int>();
            int set;
            switch (_barcodeType)
            {
                case BarcodeType.GS1_128A: set = START_A; break;
                case BarcodeType.GS1_128B: set = START_B; break;
                case BarcodeType.GS1_128C: set = START_C; break;
                default: set = chooseSet(data); break;
            }
            symbols.Add(set);

            int pos = 0;
            while (pos < data.Length)
            {
                if (_barcodeType == BarcodeType.GS1_128)
                {
                    int next = nextSet(data, pos, set);
                    if (next != set)
                    {
                        symbols.Add(next == START_A ? CODE_A : next == START_B ? CODE_B : CODE_C);
                        set = next;
                    }
                }

                int value = valueIn(set, data, pos);
                if (value == -1)
                {
                    DebugClass.debugError("Barcode GS1-128 cannot encode \"" + data.Substring(pos).Replace(FNC1_CHAR, ' ')
                        + "\" in code set " + (char)('A' + set - START_A) + ".");
                    return null;
                }
                symbols.Add(value);
                pos += (set == START_C && data[pos] != FNC1_CHAR) ? 2 : 1;
            }
            return symbols;
        }

        /// <summary>
        /// Code set to start with: C when the data begins with four or more digits (FNC1 does not
        /// break the run) or is only two digits, else A when a control character comes before any
        /// lower case letter, else B.
        /// </summary>
        private static int chooseSet(string data)
        {
            int digits = 0;
            int i = 0;
            for (; i < data.Length && (isDigit(data[i]) || data[i] == FNC1_CHAR); i++)
            {
                if (data[i] != FNC1_CHAR)
                {
                    digits++;
                }
            }
            if (digits >= 4 || (digits == 2 && i == data.Length))
            {
                return START_C;
            }
            return letterSet(data, 0);
        }

        /// <summary>
        /// Code set for the character at pos, staying in the current set while it fits: C is left
        /// when fewer than two digits follow, and taken from A or B before an even run of four or
        /// more digits (an odd run gives its first digit to A or B).
        /// </summary>
        private static int nextSet(string data, int pos, int set)
        {
            if (data[pos] == FNC1_CHAR)
            {
                return set;
            }
            if (set == START_C)
            {
                if (digitCount(data, pos) >= 2)
                {
                    return set;
                }
                return letterSet(data, pos);
            }

            int run = digitCount(data, pos);
            if (run >= 4 && run % 2 == 0)
            {
                return START_C;
            }
            if (valueIn(set, data, pos) == -1)
            {
                return letterSet(data, pos);
            }
            return set;
        }

        /// <summary>
        /// A when a control character (below 32) comes before any lower case letter or DEL, else B.
        /// </summary>
        private static int letterSet(string data, int pos)
        {
            for (int i = pos; i < data.Length; i++)
            {
                if (data[i] < 32)
                {
                    return START_A;
                }
                if (data[i] >= 96 && data[i] <= 127)
                {
                    return START_B;
                }
            }
            return START_B;
        }

        /// <summary>
        /// Consecutive digits from pos.
        /// </summary>
        private static int digitCount(string data, int pos)
        {
            int i = pos;
            while (i < data.Length && isDigit(data[i]))
            {
                i++;
            }
            return i - pos;
        }

        private static bool isDigit(char c)
        {
            return c >= '0' && c <= '9';
        }

        /// <summary>
        /// Symbol value of the character at pos (of the digit pair in code set C), or -1 when the
        /// code set cannot encode it.
        /// </summary>
        private static int valueIn(int set, string data, int pos)
        {
            char c = data[pos];
            if (c == FNC1_CHAR)
            {
                return FNC1;
            }
            switch (set)
            {
                case START_A:
                    if (c < 32)
                    {
                        return c + 64;
                    }
                    if (c < 96)
                    {
                        return c - 32;
                    }
                    return -1;
                case START_B:
                    if (c >= 32 && c <= 127)
                    {
                        return c - 32;
                    }
                    return -1;
                default:
                    if (pos + 1 < data.Length && isDigit(c) && isDigit(data[pos + 1]))
                    {
                        return (c - '0') * 10 + (data[pos + 1] - '0');
                    }
                    return -1;
            }
        }

        private static bool hasPredefinedLength(string element)
        {
            return element.Length >= 2 && System.Array.IndexOf(predefinedLength, element.Substring(0, 2)) >= 0;
        }

        private static int getAILength(string element)
        {
            if (element.Length >= 2)
            {
                string prefix = element.Substring(0, 2);
                if (System.Array.IndexOf(fourDigitAI, prefix) >= 0)
                {
                    return 4;
                }
                if (System.Array.IndexOf(threeDigitAI, prefix) >= 0)
                {
                    return 3;
                }
            }
            return 2;
        }

        /// <summary>
        /// Turns element widths into modules, bars '1' and spaces '0'.
        /// </summary>
        private static string toModules(string elementWidths)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < elementWidths.Length; i++)
            {
                sb.Append(i % 2 == 0 ? '1' : '0', elementWidths[i] - '0');
            }
            return sb.ToString();
        }
    }
}
