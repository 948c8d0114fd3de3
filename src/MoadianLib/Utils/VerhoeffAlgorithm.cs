/*
 * Computes and checks Verhoeff check digits using the dihedral multiplication table, a position
 * permutation table that repeats every eight positions, and an inverse table. Both public methods
 * fold the digits right to left through Checksum and differ only in the position offset.
 */
namespace TstJWS.MoadianLib.Utils
{
    /// <summary>
    /// The Verhoeff check digit over a string of decimal digits.
    /// </summary>
    class VerhoeffAlgorithm : IErrorDetectionAlgorithm
    {
        private static readonly int[,] multiplication = {
            {0, 1, 2, 3, 4, 5, 6, 7, 8, 9}, {1, 2, 3, 4, 0, 6, 7, 8, 9, 5},
            {2, 3, 4, 0, 1, 7, 8, 9, 5, 6}, {3, 4, 0, 1, 2, 8, 9, 5, 6, 7},
            {4, 0, 1, 2, 3, 9, 5, 6, 7, 8}, {5, 9, 8, 7, 6, 0, 4, 3, 2, 1},
            {6, 5, 9, 8, 7, 1, 0, 4, 3, 2}, {7, 6, 5, 9, 8, 2, 1, 0, 4, 3},
            {8, 7, 6, 5, 9, 3, 2, 1, 0, 4}, {9, 8, 7, 6, 5, 4, 3, 2, 1, 0}
        };

        private static readonly int[,] permutation = {
            {0, 1, 2, 3, 4, 5, 6, 7, 8, 9}, {1, 5, 7, 6, 2, 8, 3, 0, 9, 4},
            {5, 8, 0, 3, 7, 9, 6, 1, 4, 2}, {8, 9, 1, 6, 0, 4, 3, 5, 2, 7},
            {9, 4, 5, 3, 1, 2, 6, 8, 7, 0}, {4, 2, 8, 6, 5, 7, 3, 9, 0, 1},
            {2, 7, 9, 3, 8, 0, 6, 4, 1, 5}, {7, 0, 4, 6, 9, 1, 3, 2, 5, 8}
        };

        private static readonly int[] inverse = { 0, 4, 3, 2, 1, 5, 6, 7, 8, 9 };

        public string GenerateCheckDigit(string num)
        {
            // With offset 1, each digit sits where it will be once the check digit is appended at
            // position 0, and the inverse brings the full checksum to 0; e.g. "236" gives "3", and
            // "2363" then validates.
            return inverse[Checksum(num, 1)].ToString();
        }

        public bool ValidateCheckDigit(string num)
        {
            return Checksum(num, 0) == 0;
        }

        // Digits are taken from the right; offset 1 leaves room for the check digit to come.
        private static int Checksum(string num, int offset)
        {
            // An empty string yields 0, so Generate returns "0" and Validate returns true.
            int c = 0;
            for (int i = 0; i < num.Length; i++)
            {
                // A non-digit character gives an index outside 0..9 and throws
                // IndexOutOfRangeException.
                int digit = num[num.Length - 1 - i] - '0';
                c = multiplication[c, permutation[(i + offset) % 8, digit]];
            }
            return c;
        }
    }
}
