/*
 * Describes one payment against an invoice: its kind, amount and status, with the PayType codes 1
 * to 7 held as constants.
 */
namespace TstJWS.MoadianLib.ClientDataModel
{
    class Faktor01Payment
    {
        public int PayType { get; set; }
        public decimal Amount { get; set; }

        public string Status { get; set; }

        public const int PAY_CASH = 1;

        public const int PAY_CARD = 2;

        public const int PAY_CHECK = 3;

        public const int PAY_DISCOUNT = 4;

        public const int PAY_BON = 5;

        public const int PAY_BEHESAB = 6;

        public const int PAY_GHEIRE_NAGHD = 7;
    }
}
