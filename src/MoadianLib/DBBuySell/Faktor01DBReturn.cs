/*
 * Loads a return invoice together with the sale it returns. The base loader reads the return
 * invoice, GetSellInvoice finds the TaxReturnInvoice link row by the return's id and loads the
 * sale through the base loader, and the two are wrapped in one Faktor01Return.
 */
using System;
using System.Data;
using System.Windows.Forms;
using TstJWS.MoadianLib.ClientDataModel;
using TstJWS.MoadianLib.DB;

namespace TstJWS.MoadianLib.DBBuySell
{
    internal class Faktor01DBReturn : Faktor01DB
    {
        public override object LoadObject(DataGridViewRow row)
        {
            Faktor01 returnInvoice= (Faktor01)base.LoadObject(row);
            Faktor01 sellInvoice= GetSellInvoice(row.Cells["invIden"].Value.ToString(), returnInvoice);
            return new Faktor01Return(returnInvoice, sellInvoice);
        }
        public override object LoadObject(String invoiceIden)
        {
            Faktor01 returnInvoice = (Faktor01)base.LoadObject(invoiceIden);
            Faktor01 sellInvoice= GetSellInvoice(invoiceIden, returnInvoice);
            return new Faktor01Return(returnInvoice, sellInvoice);
        }
        /// <summary>
        /// Throws when no link row exists, naming the return's Faknum; if several rows match, only
        /// the first is used. base.LoadObject keeps the sale from being loaded as another return.
        /// </summary>
        private Faktor01 GetSellInvoice(String invoiceIden, Faktor01 returnInvoice)
        {
            DataTable table = DBUtils.Select("select * from TaxReturnInvoice where invoiceIdenReturn = " +
                Convert.ToInt64(invoiceIden), "TaxReturnInvoice").Tables["TaxReturnInvoice"];
            if (table.Rows.Count == 0)
            {
                throw new ExceptionMoadian("فاکتور فروش برای این فاکتور مرجوعی تعیین نشده است\n" +
                    string.Format("شماره فاکتور: مرجوعی {0}", returnInvoice.Faknum));
            }
            return (Faktor01)base.LoadObject(table.Rows[0]["invoiceIdenSell"].ToString());
        }
    }
}
