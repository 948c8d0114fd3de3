/*
 * Contract for a check-digit scheme that generates a check digit for a number string and validates
 * one.
 */
namespace TstJWS.MoadianLib.Utils
{
    interface IErrorDetectionAlgorithm
    {
        string GenerateCheckDigit(string num);

        bool ValidateCheckDigit(string num);
    }
}
