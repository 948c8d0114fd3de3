/*
 * Pairs a return invoice with the sell invoice it reverses and computes what remains of that sale.
 * The constructor passes every field of the return invoice to the base and rejects pairs whose
 * EsmCode values differ. MoadianFaktorls subtracts each returned row from cloned sell rows,
 * matched by Kalacode and price. Along the way it checks the unit factor, the per-unit discount
 * and the VAT settings. PenultimateTaxTable falls back to the latest tax record of the sell
 * invoice when the return has only one record.
 */
using System;
using System.Collections.Generic;
using TstJWS.MoadianLib.DB;
using TstJWS.MoadianLib.ClientDataModel;
using TstJWS.MoadianLib.DataModel;
using TstJWS.MoadianLib.Utils;

namespace TstJWS.MoadianLib.ClientDataModel
{
    class Faktor01Return : Faktor01
    {
        /// <summary>
        /// The base constructor reloads MAshkhas for EsmCode and checks again that the return has
        /// at least one tax record.
        /// </summary>
        public Faktor01Return(Faktor01 returnInvoice, Faktor01 sellInvoice) :
            base(returnInvoice.FakCode, returnInvoice.Kind, returnInvoice.Faknum, returnInvoice.EsmCode,
                returnInvoice.Tarikh, returnInvoice.Ghymatkolyfkh,
                returnInvoice.Naghd, returnInvoice.Mondehfkh, returnInvoice.Tozihat, returnInvoice.Gn,
                returnInvoice.InvIden, returnInvoice.TaxStatus, returnInvoice.BillType, returnInvoice.TaxTables,
                returnInvoice.OnlyInvoiceFaktorls, returnInvoice.Payments)
        {
            SellInvoice = sellInvoice;

            // Runs after SellInvoice is set, and throws a plain Exception rather than
            // ExceptionMoadian when the names differ.
            if (ValidateInvoicesRelation(EsmCode, sellInvoice.EsmCode) == false)
                throw new Exception("نام شخص در فاکتور فروش و مرجوعی بایستی یکسان باشند." +
                    $"فاکتور مرجوعی شماره: {Faknum}\nفاکتور فروش شماره: {sellInvoice.Faknum}");
        }

        /// <summary>
        /// Ordinal string equality, under which two null codes count as equal.
        /// </summary>
        public static bool ValidateInvoicesRelation(string esmCode_Return, string esmCode_Sell)
        {
            return esmCode_Return == esmCode_Sell;
        }

        public Faktor01 SellInvoice { get; }

        public override List<Faktorl> MoadianFaktorls
        {
            get
            {
                // ماندن در مقدار مجموع اجناس
                List<Faktorl> subtract = SellInvoice.OnlyInvoiceFaktorls.ConvertAll(mainRow => mainRow.Clone());
                OnlyInvoiceFaktorls.ForEach(delegate (Faktorl returnItem)
                {
                    Faktorl mainFoundFaktorl = subtract.Find(delegate (Faktorl mainRow)
                    {
                        // The Ghymat of the return row is compared with the Ghymat_2 of the sell
                        // row. The first remaining match is always used, even when later sell rows
                        // share the same code and price.
                        return mainRow.Kalacode == returnItem.Kalacode && mainRow.Ghymat_2 == returnItem.Ghymat;
                    });

                    if (mainFoundFaktorl == null)
                        throw new ExceptionMoadian("اقلام فاکتور فروش برای فاکتور برگشتی یافت نشدند\n" +
                            $"فاکتور مرجوعی شماره: {Faknum}\n" +
                            $"نام کالا: {returnItem.Kala}، قیمت: {returnItem.Ghymat}");

                    if (mainFoundFaktorl.Joz != returnItem.Joz)
                        throw new ExceptionMoadian("جزء یا ضریب واحد در فاکتور فروش و مرجوعی بایستی یکسان باشند.\n" +
                            $"فاکتور مرجوعی شماره: {Faknum}\n" + $"نام کالا: {returnItem.Kala}");

                    // Checked before the divisions below, which would otherwise throw
                    // DivideByZeroException.
                    if (mainFoundFaktorl.Tedad == 0M || returnItem.Tedad == 0M)
                        throw new ExceptionMoadian("تعداد نمی تواند صفر باشد.\n" +
                            $"فاکتور مرجوعی شماره: {Faknum}\n" +
                            $"فاکتور فروش شماره: {SellInvoice.Faknum}");

                    // The per-unit discount must match exactly: 10 units sold with a discount of
                    // 50 give 5 per unit, so returning 2 units needs a discount of 10.
                    var discountPerQty = mainFoundFaktorl.RowDiscount / mainFoundFaktorl.Tedad;
                    if (discountPerQty != (returnItem.RowDiscount / returnItem.Tedad))
                        throw new ExceptionMoadian("تخفیف برای هر کالا بایستی یکسان باشد.\n" +
                            $"فاکتور مرجوعی شماره: {Faknum}\n" +
                            $"فاکتور فروش شماره: {SellInvoice.Faknum}");

                    if (mainFoundFaktorl.VATPercentL != returnItem.VATPercentL||
                    mainFoundFaktorl.VATIncludedL != returnItem.VATIncludedL)
                        throw new ExceptionMoadian("درصد مالیات برای هر کالا بایستی یکسان باشد.\n" + 
                            $"فاکتور مرجوعی شماره: {Faknum}\n" +
                            $"فاکتور فروش شماره: {SellInvoice.Faknum}");

                    // A return larger than the quantity still remaining on the matched sell row
                    // drives it below zero and is rejected.
                    mainFoundFaktorl.Tedad -= returnItem.Tedad;
                    if (mainFoundFaktorl.Tedad < 0)
                        throw new ExceptionMoadian("تعداد کالاهای مرجوع شده بیشتر از کالاهای\n" +
                            $"فروخته شده در فاکتور فروش می باشد.");

                    // Discount and VAT are rebuilt for the quantity left. For example, 8 units
                    // left at 5 per unit give a discount of 40, and with Ghymat_2 100 at 9
                    // percent, VATVal is 8*100*9/100 = 72.
                    mainFoundFaktorl.RowDiscount = mainFoundFaktorl.Tedad * discountPerQty;
                    mainFoundFaktorl.VATVal = mainFoundFaktorl.Tedad * mainFoundFaktorl.Ghymat_2 * mainFoundFaktorl.VATPercentL / 100M;

                    // Fully returned rows are dropped from the result.
                    if (mainFoundFaktorl.Tedad == 0M)
                        subtract.Remove(mainFoundFaktorl);
                });

                // A return that covers every sold row leaves nothing and is rejected; the whole
                // sell invoice has to be cancelled instead.
                if (subtract.Count == 0)
                    throw new ExceptionMoadian("در سامانه مودیان امکان برگشت تمامی کالاهای فاکتور فروش وجود ندارد." +
                        "\nبایستی فاکتور فروش را باطل نمایید. زمانی که فاکتور\nفروش به طور کامل مرجوع شده است، بایستی آنرا در سامانه مودیان ابطال نمایید.");

                return subtract;
            }
        }

        public override TaxTable PenultimateTaxTable
        {
            get
            {
                // The return's own previous record takes priority. Otherwise the latest record of
                // the sell invoice is used, but only if its upload status is SUCCESS; any other
                // status throws.
                if (this.TaxTables.Count >= 2)
                    return this.TaxTables[1];

                else if (SellInvoice.LastTaxTable.UploadStatus == TaxTableDB.SUCCESS)
                    return SellInvoice.LastTaxTable;

                else
                    throw new ExceptionMoadian("قبلا برای این فاکتور مرجوعی، سندی در\nسامانه مودیان به صورت موفق ثبت نشده است.\n"+
                        $"شماره فاکتور مرجوعی: {Faknum}\n شماره فاکتور فروش: {SellInvoice.Faknum}");
            }
        }
    }
}
