/*
 * Holds one invoice header loaded from the database, together with its line items, payments and
 * tax records, and decides its bill type. The constructor refuses an invoice that has no tax
 * record, and it loads the party record through MAshkhasDB by EsmCode. TaxTables is read in the
 * descending sn order that TaxTableDB.LoadObject returns. LastTaxTable is therefore index 0 and
 * PenultimateTaxTable is index 1. Both SetBillType methods write the chosen type through
 * Faktor01DB before they update the in-memory BillType.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TstJWS.MoadianLib.DataModel;
using TstJWS.MoadianLib.DB;
using TstJWS.MoadianLib.DBBuySell;
using TstJWS.MoadianLib.Utils;

namespace TstJWS.MoadianLib.ClientDataModel
{
    class Faktor01
    {
        public int FakCode { get; }
        public string Kind { get; }
        public decimal Faknum { get; }
        public string EsmCode { get; }
        public MAshkhas MAshkhas { get; }
        public string Tarikh { get; }
        public decimal Ghymatkolyfkh { get; }
        public decimal Naghd { get; }
        public decimal Mondehfkh { get; }
        public string Tozihat { get; }
        public decimal Gn { get; }
        public int InvIden { get; }
        public int TaxStatus { get; }
        public int BillType { get; set; }
        public List<Faktor01Payment> Payments { get; }
        public List<TaxTable> TaxTables { get; }
        /// <summary>
        /// The list is never empty here, because the constructor throws when no tax record exists.
        /// </summary>
        public TaxTable LastTaxTable { get => TaxTables[0]; }
        public virtual TaxTable PenultimateTaxTable
        {
            get
            {
                // Returns null rather than throwing when there is only one tax record;
                // Faktor01Return overrides this to fall back to the sell invoice.
                return this.TaxTables.Count < 2? null: this.TaxTables[1];
            }
        }
        public List<Faktorl> OnlyInvoiceFaktorls { get; set; }
        /// <summary>
        /// Virtual so that a return invoice can substitute the sell items that remain after the
        /// return.
        /// </summary>
        public virtual List<Faktorl> MoadianFaktorls { get => OnlyInvoiceFaktorls; }

        public Faktor01(int fakCode, string kind, decimal faknum, string esmCode, string tarikh,
            decimal ghymatkolyfkh, decimal naghd, decimal mondehfkh, string tozihat, decimal gn,
            int invIden, int taxStatus, int billType, List<TaxTable> taxTables, List<Faktorl> invoiceFaktorls, List<Faktor01Payment> payments)
        {
            FakCode = fakCode;
            Kind = kind;
            Faknum = faknum;
            EsmCode = esmCode;
            Tarikh = tarikh;
            Ghymatkolyfkh = ghymatkolyfkh;
            Naghd = naghd;
            Mondehfkh = mondehfkh;
            Tozihat = tozihat;
            Gn = gn;
            InvIden = invIden;
            TaxStatus = taxStatus;
            BillType = billType;

            // تست فاکتورهای قدیمی
            if (taxTables.Count == 0)
                throw new ExceptionMoadian("هیچ سند مالیاتی برای این فاکتور ثبت نشده است\n" +
                    "امکان پردازش این فاکتور نیست\n" +
                    $"شماره فاکتور: {faknum}");

            // Reached only after the empty-list check has passed.
            TaxTables = taxTables;
            OnlyInvoiceFaktorls = invoiceFaktorls;
            Payments = payments;

            // Each construction that passes the tax check performs this database read.
            MAshkhas = new MAshkhasDB().LoadObject(esmCode) as MAshkhas;
        }

        /// <summary>
        /// Manual override that is allowed only while TaxStatus is CREATED. Type 1 also requires
        /// national and economic codes on the buyer. The database row is updated before the
        /// property, so a failed update leaves BillType unchanged.
        /// </summary>
        public void SetBillType(int billType)
        {
            if (TaxStatus != Faktor01DB.CREATED)
                throw new ExceptionMoadian("این فاکتور به سامانه مودیان ارسال شده است. امکان تغییر دادن نوع آن نیست. در صورت نیاز آنرا ابطال نمایید.");

            if (billType == Invoice.BILL_TYPE_1 && !MAshkhas.IsBuyerInfoExists())
                throw new ExceptionMoadian("کد ملی، کد اقتصادی و نوع شخص خریدار تعیین نشده است.\n" +
                    "در قسمت تغییر شخص، اطلاعات تکمیلی شخص را وارد نمایید.");

            new Faktor01DB().UpdateBillType(FakCode, billType);
            BillType = billType;
        }

        public void SetBillType()
        {
            // Runs only when the bill type is undefined; the preference defaults to ALL_1. Under
            // ALL_1 a buyer without codes throws, while under NAT_CODE the same buyer gets type 2.
            // Any other preference value leaves BillType undefined.
            if (BillType == Invoice.BILL_TYPE_UNDEF)
            {
                int detection = PrefMngTbl.Read(PrefMngTbl.BILL_TYPE_DETECTION, PrefMngTbl.BILL_DETECTION_ALL_1);
                if (detection == PrefMngTbl.BILL_DETECTION_ALL_1)
                {
                    if (!MAshkhas.IsBuyerInfoExists())
                        throw new ExceptionMoadian("کد ملی، کد اقتصادی و نوع شخص خریدار تعیین نشده است.\n" +
                            "در قسمت تغییر شخص، اطلاعات تکمیلی شخص را وارد نمایید.\n" + $"نام شخص: {EsmCode}، فاکتور: {Kind} {Faknum}");

                    else
                    {
                        new Faktor01DB().UpdateBillType(FakCode, Invoice.BILL_TYPE_1);
                        BillType = Invoice.BILL_TYPE_1;
                    }
                }
                else if (detection == PrefMngTbl.BILL_DETECTION_ALL_2)
                {
                    new Faktor01DB().UpdateBillType(FakCode, Invoice.BILL_TYPE_2);
                    BillType = Invoice.BILL_TYPE_2;
                }
                else if (detection == PrefMngTbl.BILL_DETECTION_NAT_CODE)
                {
                    if (MAshkhas.IsBuyerInfoExists())
                    {
                        new Faktor01DB().UpdateBillType(FakCode, Invoice.BILL_TYPE_1);
                        BillType = Invoice.BILL_TYPE_1;
                    }
                    else
                    {
                        new Faktor01DB().UpdateBillType(FakCode, Invoice.BILL_TYPE_2);
                        BillType = Invoice.BILL_TYPE_2;
                    }
                }
            }
        }

        public decimal CalcRemain()
        {
            // An empty payment list sums to 0, so the remainder is then the whole of Mondehfkh.
            var recieved = Payments.Sum(x => x.Amount);

            var remain = Mondehfkh - recieved;
            // Clamped at zero: Mondehfkh 100 with payments of 150 gives 0, not -50.
            return remain > 0M ? remain : 0M;
        }

        public decimal CalcMoneyRecieved()
        {
            // Example: Ghymatkolyfkh 1000, Mondehfkh 400 and payments of 100 give a remainder of
            // 300 and 700 received.
            return Ghymatkolyfkh - CalcRemain();
        }
    }
}
