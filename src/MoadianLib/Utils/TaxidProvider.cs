/*
 * Builds an invoice tax id by joining the memory id, the day count since the Unix epoch as five
 * hex digits, and the serial as ten hex digits. A check digit is added and the result is
 * upper-cased. The check digit comes from the injected algorithm, applied to an all-decimal
 * version of the same parts.
 */
using System;
using System.Text;

namespace TstJWS.MoadianLib.Utils
{
    class TaxIdProvider
    {
        private readonly IErrorDetectionAlgorithm _errorDetectionAlgorithm;

        public TaxIdProvider(IErrorDetectionAlgorithm errorDetectionAlgorithm)
        {
            _errorDetectionAlgorithm = errorDetectionAlgorithm;
        }

        public string GenerateTaxId(string memoryId, long serial, DateTime createDate)
        {
            // Local or unspecified times use the local offset, and integer division truncates to
            // whole days. For example, a day count of 19675 becomes hex "4cdb" and is padded to
            // "04cdb".
            var date = (int)(new DateTimeOffset(createDate).ToUnixTimeSeconds() / (60 * 60 * 24));

            var hexDate = Convert.ToString(date, 16);
            var hexSerial = Convert.ToString(serial, 16);

            // PadLeft never truncates, so values longer than the width lengthen the id.
            var tax = memoryId + hexDate.PadLeft(5, '0') + hexSerial.PadLeft(10, '0');

            // The same parts in decimal form: serial 255 is "00000000ff" in the id but
            // "000000000255" here.
            var fullTax = ToDecimal(memoryId) + date.ToString().PadLeft(6, '0') + serial.ToString().PadLeft(12, '0');

            return (tax + _errorDetectionAlgorithm.GenerateCheckDigit(fullTax))
                                .ToUpperInvariant();
        }

        /// <summary>
        /// Keeps digits and replaces every other character with its char code, so "A1" becomes
        /// "651".
        /// </summary>
        private static string ToDecimal(string memoryId)
        {
            var result = new StringBuilder();

            foreach (var c in memoryId)
            {
                if (char.IsDigit(c))
                {
                    result.Append(c);
                }
                else
                {
                    result.Append((int) c);
                }
            }

            return result.ToString();
        }
    }
}
