/*
 * Turns a loaded Faktor01 invoice into the values the tax submission side reads: line items,
 * totals, dates, serials, buyer codes and the payment split. The constructor runs Init once. Init
 * walks the invoice lines and builds one InvoiceBody per line, adds sum, discount and VAT into
 * running totals in raw units, then scales those totals by Pref.CurrencyMulti(). The getters
 * afterwards only combine the cached totals or read faktor01. RefInvoiceDate, RefSerial and
 * GetContext are virtual so a subclass can supply the reference data and context itself, and many
 * getters throw ExceptionMoadian when required data is missing.
 */
using System.Collections.Generic;
using TstJWS.MoadianLib.ClientDataModel;
using TstJWS.MoadianLib.SrvDataModel;
using TstJWS.MoadianLib.Utils;

namespace TstJWS.MoadianLib.DB
{
    class BuySellAdap : ISrvAdap
    {
        /// <summary>
        /// Set in Init and read by every getter afterwards, so Init has to have run before any
        /// other member is used.
        /// </summary>
        protected Faktor01 faktor01;
        /// <summary>
        /// The three totals hold raw sums during the Init loop and are multiplied by
        /// Pref.CurrencyMulti() once after it, so they all end up in the same scaled unit as the
        /// InvoiceBody amounts.
        /// </summary>
        protected decimal totalSum;
        protected decimal totalDiscount;
        protected decimal totalVAT;

        /// <summary>
        /// Holds one entry per invoice line, in the order of MoadianFaktorls; Body() hands out this
        /// same list, so changes a caller makes to it change the adapter.
        /// </summary>
        protected readonly List<InvoiceBody> body = new List<InvoiceBody>();

        public BuySellAdap(Faktor01 f)
        {
            // Init is virtual and called from the base constructor, so an override runs before the
            // subclass constructor body has assigned its own fields.
            Init(f);
        }
        protected virtual void Init(Faktor01 f)
        {
            this.faktor01 = f;
            foreach (Faktorl it in faktor01.MoadianFaktorls)
            {
                // The line gross is quantity times unit price, unscaled: Tedad 3 and Ghymat_2 1000
                // give 3000, and with RowDiscount 200 and VATVal 280 the row is passed 2800 after
                // discount and 3080 in total, each multiplied by CurrencyMulti.
                decimal sum = it.Tedad * it.Ghymat_2;
                // Every money argument is scaled here; quantity, SSTID and the VAT percentage are
                // passed as they are.
                body.Add(new InvoiceBody(it.SSTID, it.Tedad, it.Ghymat_2 * Pref.CurrencyMulti(), sum * Pref.CurrencyMulti(),
                    it.RowDiscount * Pref.CurrencyMulti(), (sum - it.RowDiscount) * Pref.CurrencyMulti(),
                    it.VATPercentL, it.VATVal * Pref.CurrencyMulti(), (sum - it.RowDiscount + it.VATVal) * Pref.CurrencyMulti()));

                // Summed unscaled so the factor is applied once below: rows of 3000 and 1000 with
                // CurrencyMulti 10 leave totalSum at 40000.
                this.totalSum += sum;
                this.totalDiscount += it.RowDiscount;
                this.totalVAT += it.VATVal;
            }
            // With no invoice lines, all three totals stay 0 and Body() is empty.
            this.totalSum *= Pref.CurrencyMulti();
            this.totalDiscount *= Pref.CurrencyMulti();
            this.totalVAT *= Pref.CurrencyMulti();
        }
        public List<InvoiceBody> Body()
        {
            return this.body;
        }
        public decimal FinalTotal()
        {
            // Same formula as each row's total, so with one shared factor it equals the sum of the
            // row totals; OtherAdditions is not added in.
            return this.totalSum - this.totalDiscount + this.totalVAT;
        }
        public System.DateTime InvoiceDate()
        {
            return PersianDate.persianToDateTime(faktor01.LastTaxTable.InvDateTime);
        }

        public string InvoiceGUID()
        {
            return faktor01.LastTaxTable.UUqId;
        }

        public decimal OtherAdditions()
        { 
            return 0;
        }

        public List<InvoicePayment> Payments()
        {
            return new List<InvoicePayment>();
        }

        public long Serial()
        {
            return faktor01.LastTaxTable.Serial;
        }

        public decimal TotalAfterDiscount()
        {
            return this.totalSum - this.totalDiscount;
        }

        public decimal TotalBeforeDiscount()
        {
            return this.totalSum;
        }

        public decimal VATTotal()
        {
            return this.totalVAT;
        }

        /// <summary>
        /// Reads the reference from the invoice's penultimate tax record; with only one tax record
        /// it throws an ExceptionMoadian that carries Faknum instead of returning a default.
        /// </summary>
        public virtual System.DateTime RefInvoiceDate()
        {
            if (faktor01.PenultimateTaxTable != null)
            {
                return PersianDate.persianToDateTime(faktor01.PenultimateTaxTable.InvDateTime);
            }
            throw new ExceptionMoadian("این فاکتور فقط دارای یک سند مالیاتی می باشد\nامکان پردازش آن وجود ندارد\n" +
                                       string.Format("شماره فاکتور {0}", faktor01.Faknum));
        }

        public virtual long RefSerial()
        {
            if (faktor01.PenultimateTaxTable != null)
            {
                return faktor01.PenultimateTaxTable.Serial;
            }
            throw new ExceptionMoadian("این فاکتور فقط دارای یک سند مالیاتی می باشد\nامکان پردازش آن وجود ندارد\n" +
                                       string.Format("شماره فاکتور {0}", faktor01.Faknum));
        }
        /// <summary>
        /// Status to context: CREATED gives return context when Kind equals KIND_RETURN, else new;
        /// EDITED gives edit; UPLOADED or RE_UPLOADED give cancel; any other status throws.
        /// </summary>
        public virtual int GetContext()
        {
            switch (faktor01.TaxStatus)
            {
                case Faktor01DB.CREATED: return faktor01.Kind.Equals(Faktor01DB.KIND_RETURN) ? Invoice.CONTEXT_RETURN : Invoice.CONTEXT_NEW;
                case Faktor01DB.EDITED: return Invoice.CONTEXT_EDIT;
                case Faktor01DB.UPLOADED: case Faktor01DB.RE_UPLOADED: return Invoice.CONTEXT_CANCEL;
                default: throw new ExceptionMoadian("موضوع صورتحساب قابل تشخیص نیست");
            }
        }

        /// <summary>
        /// Only the three BILL_TYPE constants pass; any other stored value, unset included, throws
        /// with the invoice kind and number.
        /// </summary>
        public int BillType()
        {
            if(faktor01.BillType != Invoice.BILL_TYPE_1 && faktor01.BillType != Invoice.BILL_TYPE_2 &&
                 faktor01.BillType != Invoice.BILL_TYPE_3)
            {
                throw new ExceptionMoadian(".نوع صورتحساب تعیین نشده است\n" +
                    string.Format("فاکتور {0} {1}", faktor01.Kind, faktor01.Faknum));
            }
            return faktor01.BillType;
        }

        public int BuyerType()
        {
            // The stored PersonKind is shifted by one to give the buyer type, so a stored 0 is
            // reported as 1.
            return faktor01.MAshkhas.ExtraInfo.PersonKind + 1;
        }

        public string BuyerNationalCode()
        {
           // An empty code throws rather than being sent as an empty value; BuyerEconomicCode
           // below follows the same rule.
           if(faktor01.MAshkhas.ExtraInfo.NationalCode.Length > 0)
            {
                return faktor01.MAshkhas.ExtraInfo.NationalCode;
            }
            throw new ExceptionMoadian("کد/شناسه ملی وارد نشده است.");
        }

        public string BuyerEconomicCode()
        {
            if (faktor01.MAshkhas.ExtraInfo.EconomicCode.Length > 0)
            {
                return faktor01.MAshkhas.ExtraInfo.EconomicCode;
            }
            throw new ExceptionMoadian("کد اقتصادی وارد نشده است.");
        }

        public int PaymentType()
        {
            // Compares unscaled amounts; the order of the tests matters: when Ghymatkolyfkh is 0
            // and nothing remains, the first test wins and the result is all-debit, not all-cash.
            decimal remained = faktor01.CalcRemain();
            if (remained == faktor01.Ghymatkolyfkh)
                return Invoice.PAY_ALL_DEBIT; // نسیه
            if (remained == 0)
                return Invoice.PAY_ALL_CASH; // نقد
            return Invoice.PAY_CASH_DEBIT; // ترکیبی
        }

        public decimal CashAmount()
        {
            // Scaled by CurrencyMulti like the line amounts, while PaymentType above compares the
            // unscaled values.
            return faktor01.CalcMoneyRecieved() * Pref.CurrencyMulti();
        }

        public decimal DebitAmout()
        {
            return faktor01.CalcRemain() * Pref.CurrencyMulti();
        }
    }
}
