using System.Text;

namespace ExPrD.Barcodes
{
    /// <summary>
    /// Interleaved 2 of 5 symbol characters as module strings, '1' for a bar module and '0' for a
    /// space module. Digits are encoded in pairs: the first digit of a pair in the five bars, the
    /// second in the five spaces between them. Two of every five elements are wide; a wide
    /// element takes three modules and a narrow one a single module, so a pair takes 18 modules.
    /// </summary>
    internal static class Interleaved2of5
    {
        /// <summary>
        /// Width of a wide element in modules (a narrow element is one module).
        /// </summary>
        private const int WIDE = 3;

        /// <summary>
        /// Start pattern: narrow bar, narrow space, narrow bar, narrow space.
        /// </summary>
        internal const string START_CODE = "1010";

        /// <summary>
        /// Stop pattern for wide elements of three modules: wide bar, narrow space, narrow bar.
        /// </summary>
        internal const string STOP_CODE3 = "11101";

        /// <summary>
        /// Five elements of each digit, '1' for a wide element and '0' for a narrow one.
        /// </summary>
        private static readonly string[] digits = new string[]
        {
            "00110", "10001", "01001", "11000", "00101",
            "10100", "01100", "00011", "10010", "01010"
        };

        /// <summary>
        /// Encoding of a digit pair.
        /// </summary>
        /// <param name="first">Digit (0-9) drawn by the bars</param>
        /// <param name="second">Digit (0-9) drawn by the spaces</param>
        /// <returns>18 modules, bar first</returns>
        internal static string GetEncoding(int first, int second)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < 5; i++)
            {
                sb.Append('1', digits[first][i] == '1' ? WIDE : 1);
                sb.Append('0', digits[second][i] == '1' ? WIDE : 1);
            }
            return sb.ToString();
        }
    }
}
