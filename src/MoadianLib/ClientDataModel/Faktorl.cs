/*
 * Represents one invoice line item, with quantity, discount and VAT settable so that return
 * processing can recompute them on a copy. The constructor runs Validate, which throws
 * ExceptionMoadian when SSTID is missing, so every constructed instance carries a non-empty SSTID.
 */
using System;
using TstJWS.MoadianLib.ClientDataModel;
using TstJWS.MoadianLib.DBBuySell;
using TstJWS.MoadianLib.Utils;

namespace TstJWS.MoadianLib.ClientDataModel
{
    public class Faktorl
    {
        public int Fakcode { get; }
        public decimal Faknum { get; }
        public string Kind { get; }
        public string Kala { get; }
        /// <summary>
        /// Settable so that return processing can reduce it on a cloned row.
        /// </summary>
        public decimal Tedad { get; set; }
        public decimal Ghymat { get; }
        public decimal Ghymat_2 { get; }
        public string Tarikh { get; }
        public decimal Joz { get; }
        public string Vahed { get; }
        public string Anbarnum { get; }
        public int Kalacode { get; }
        public string Esm { get; }
        public string Gooroh { get; }
        public int MRowId { get; }
        public decimal RowDiscount { get; set; }
        public string RowDesc { get; }
        public decimal RowWage { get; }
        public decimal RowWagePercent { get; }
        public decimal VATPercentL { get; }
        public int VATIncludedL { get; }
        public decimal VATVal { get; set; }
        public string SSTID { get; }

        public Faktorl(int fakcode, decimal faknum, string kind, string kala, decimal tedad, decimal ghymat,
            decimal ghymat_2, string tarikh, decimal joz, string vahed, string anbarnum, int kalacode, string esm,
            string gooroh, int mRowId, decimal rowDiscount, string rowDesc, decimal rowWage, decimal rowWagePercent,
            decimal vATPercentL, int vATIncludedL, decimal vATVal, string sSTID)
        {
            Fakcode = fakcode;
            Faknum = faknum;
            Kind = kind;
            Kala = kala;
            Tedad = tedad;
            Ghymat = ghymat;
            Ghymat_2 = ghymat_2;
            Tarikh = tarikh;
            Joz = joz;
            Vahed = vahed;
            Anbarnum = anbarnum;
            Kalacode = kalacode;
            Esm = esm;
            Gooroh = gooroh;
            MRowId = mRowId;
            RowDiscount = rowDiscount;
            RowDesc = rowDesc;
            RowWage = rowWage;
            RowWagePercent = rowWagePercent;
            VATPercentL = vATPercentL;
            VATIncludedL = vATIncludedL;
            VATVal = vATVal;
            SSTID = sSTID;

            Validate();
        }

        public Faktorl Clone()
        {
            // MemberwiseClone copies every field and does not run the constructor. Because all
            // fields are value types or strings, changing Tedad, RowDiscount or VATVal on the copy
            // leaves the original untouched.
            return (Faktorl)MemberwiseClone();
        }

        private void Validate()
        {
            // Rejects null and empty values; a value made only of whitespace passes.
            if(SSTID == null || SSTID.Equals(""))
                throw new ExceptionMoadian("کد کالا برای سامانه مودیان ثبت نشده است.\n" + this.Kala + 
                    "\nدر قسمت انبار کد سامانه مودیان را ثبت کنید.");
        }
    }
}
