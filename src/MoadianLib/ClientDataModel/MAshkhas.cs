/*
 * Holds a party's code and name plus optional tax identity details, which are used to decide
 * whether the buyer information is complete.
 */
namespace TstJWS.MoadianLib.ClientDataModel
{
    public class MAshkhas
    {
        public int Code { get; set; }
        public string Esm { get; set; }
        public ExtraPersonInfo ExtraInfo { get; set; }

        public MAshkhas(int code, string esm, ExtraPersonInfo extraInfo)
        {
            Code = code;
            Esm = esm;
            ExtraInfo = extraInfo;
        }

        /// <summary>
        /// True only when ExtraInfo exists and both the national and economic codes are non-empty;
        /// the postal code and person kind are not checked. A null NationalCode or EconomicCode
        /// throws NullReferenceException rather than returning false.
        /// </summary>
        internal bool IsBuyerInfoExists()
        {
            return this.ExtraInfo != null && this.ExtraInfo.NationalCode.Length > 0 &&
                this.ExtraInfo.EconomicCode.Length > 0;
        }

        public class ExtraPersonInfo
        {
            public string NationalCode { get; set; }
            public int PersonKind { get; set; }
            public string EconomicCode { get; set; }
            public string PostalCode { get; set; }

            public ExtraPersonInfo(string nationalCode, int personKind, string economicCode, string postalCode)
            {
                NationalCode = nationalCode;
                PersonKind = personKind;
                EconomicCode = economicCode;
                PostalCode = postalCode;
            }
        }
    }
}
