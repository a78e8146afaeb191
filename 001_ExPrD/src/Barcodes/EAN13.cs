namespace ExPrD.Barcodes
{
    /// <summary>
    /// EAN-13 symbol characters as module strings, '1' for a bar module and '0' for a space
    /// module. Every digit takes seven modules; the first digit of the number has no bars of its
    /// own and is carried by the parity pattern of digits 2 to 7.
    /// </summary>
    internal static class EAN13
    {
        /// <summary>
        /// Normal guard pattern (bar, space, bar) at both ends of the symbol.
        /// </summary>
        internal const string leftGuard = "101";

        /// <summary>
        /// Centre guard pattern (space, bar, space, bar, space) between the two halves.
        /// </summary>
        internal const string centerGuard = "01010";

        /// <summary>
        /// Same pattern as the left guard.
        /// </summary>
        internal const string rightGuard = "101";

        /// <summary>
        /// Number set A (odd parity), indexed by digit.
        /// </summary>
        private static readonly string[] setA = new string[]
        {
            "0001101", "0011001", "0010011", "0111101", "0100011",
            "0110001", "0101111", "0111011", "0110111", "0001011"
        };

        /// <summary>
        /// Number set B (even parity), indexed by digit: set C read backwards.
        /// </summary>
        private static readonly string[] setB = new string[]
        {
            "0100111", "0110011", "0011011", "0100001", "0011101",
            "0111001", "0000101", "0010001", "0001001", "0010111"
        };

        /// <summary>
        /// Number set C, indexed by digit: set A with bars and spaces swapped.
        /// </summary>
        private static readonly string[] setC = new string[]
        {
            "1110010", "1100110", "1101100", "1000010", "1011100",
            "1001110", "1010000", "1000100", "1001000", "1110100"
        };

        /// <summary>
        /// Number sets of the six left-half digits chosen by the first digit, 'A' or 'B' per
        /// position.
        /// </summary>
        private static readonly string[] parity = new string[]
        {
            "AAAAAA", "AABABB", "AABBAB", "AABBBA", "ABAABB",
            "ABBAAB", "ABBBAA", "ABABAB", "ABABBA", "ABBABA"
        };

        /// <summary>
        /// Encoding of a left-half digit.
        /// </summary>
        /// <param name="first">First digit of the number (0-9), which selects the parity pattern</param>
        /// <param name="digit">Digit to encode (0-9)</param>
        /// <param name="pos">Position in the left half, 0 for the second digit of the number to 5 for the seventh</param>
        /// <returns>Seven modules</returns>
        internal static string getLeftEncoding(int first, int digit, int pos)
        {
            if (parity[first][pos] == 'A')
            {
                return setA[digit];
            }
            return setB[digit];
        }

        /// <summary>
        /// Encoding of a right-half digit (number set C).
        /// </summary>
        /// <param name="digit">Digit to encode (0-9)</param>
        /// <returns>Seven modules</returns>
        internal static string getRightEncoding(int digit)
        {
            return setC[digit];
        }
    }
}
