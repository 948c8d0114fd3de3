/*
 * Reads invoice headers and records the upload results of their tax records. LoadObject fetches
 * one faktor01 row by invIden and assembles a Faktor01 from the tax records, line items and
 * payments supplied by the other DB classes. SelectAll feeds grids from the vFaktor01Tax view,
 * limited by default to the sell and return kinds. AddRefNO and AfterInquiryStatus locate a view
 * row by uuqid and ask Faktor01DBStateMng for the next invoice status. They then update TaxTable
 * and Faktor01 in one transaction.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using TstJWS.MoadianLib.ClientDataModel;
using TstJWS.MoadianLib.DataModel;
using TstJWS.MoadianLib.DBBuySell;

namespace TstJWS.MoadianLib.DB
{
    class Faktor01DB : IDBAdap, IUpdateTaxStatus
    {
        public const string KIND_RETURN = "مرجوعی از";
        public const string KIND_SELL = "فروش";

        /// <summary>
        /// These codes index STATUS, whose slot 0 is empty so that the codes start at 1.
        /// </summary>
        public const int CREATED = 1;
        public const int PROCESSING = 2;
        public const int UPLOADED = 3;
        public const int EDITED = 4;
        public const int RE_PROCESSING = 5;
        public const int RE_UPLOADED = 6;
        public const int HAS_RETURN = 7;
        public const int CANCELED = 8;
        public const int CANCEL_PROCESSING = 9;

        public static readonly string[] STATUS = { "",
            "جدید",
            "در حال پردازش",
            "آپلود شده",
            "ویرایش شده",
            "در حال پردازش مجدد",
            "آپلود شده مجدد",
            "دارای برگشت فروش",
            "باطل شده",
            "پردازش ابطال"
        };

        public virtual object LoadObject(DataGridViewRow row)
        {
            // Reads the invIden cell of the grid row; SelectOnlyOne throws when no header matches
            // or when several do.
            DataRow dr = DBUtils.SelectOnlyOne("select * from faktor01 where invIden = " + Convert.ToInt32(row.Cells["invIden"].Value));
            return NewFaktor01(dr);
        }

        public virtual object LoadObject(string invoiceIden)
        {
            DataRow dr = DBUtils.SelectOnlyOne("select * from faktor01 where invIden = " + int.Parse(invoiceIden));
            return NewFaktor01(dr);
        }

        private object NewFaktor01(System.Data.DataRow dataRow)
        {
            int invIden = (Int32)dataRow["invIden"];
            // Tax records arrive newest first, which Faktor01.LastTaxTable relies on.
            var taxTables = (List<TaxTable>)new TaxTableDB().LoadObject(invIden.ToString());

            // Line items and payments are keyed by fakcode, while tax records are keyed by
            // invIden.
            var faktorls = (List<Faktorl>)new FaktorlDB().LoadObject((dataRow["fakcode"]).ToString());
            var payments = (List<Faktor01Payment>)new Faktor01PaymentDB().LoadObject((dataRow["fakcode"]).ToString());

            // Only billType goes through ConvertToInt, which maps DBNull to 0; the direct casts
            // and Convert.ToDecimal calls throw on DBNull.
            return new Faktor01((int)dataRow["fakcode"],
                (string)dataRow["kind"],
                Convert.ToDecimal(dataRow["faknum"]),
                (string)dataRow["esmcode"],
                (string)dataRow["tarikh"],
                Convert.ToDecimal(dataRow["ghymatkolyfkh"]),
                Convert.ToDecimal(dataRow["naghd"]),
                Convert.ToDecimal(dataRow["mondehfkh"]),
                (string)dataRow["tozihat"],
                Convert.ToDecimal(dataRow["gn"]),
                invIden,
                (Int32)dataRow["taxStatus"],
                DBUtils.ConvertToInt(dataRow["billType"]),
                taxTables, faktorls, payments
                );
        }

        public BindingSource SelectAll()
        {
            var ds = DBUtils.Select("select * from vFaktor01Tax where kind in (" +
                DBUtils.Quote(KIND_SELL) + ", " +
                DBUtils.Quote(KIND_RETURN) + ") order by sn desc", "faktor01");
            return new BindingSource(ds, "faktor01");
        }

        public BindingSource SelectAll(string whereKind, string where)
        {
            // An empty whereKind defaults to the sell and return kinds, and a non-empty where is
            // appended with "and".
            if (whereKind.Length == 0)
                whereKind = "kind in (" + DBUtils.Quote(KIND_SELL) + ", " + DBUtils.Quote(KIND_RETURN) + ")";

            if (where.Length > 0)
                where = " and " + where;

            var ds = DBUtils.Select("select * from vFaktor01Tax where " + whereKind + " " + where + " order by sn desc", "faktor01");
            return new BindingSource(ds, "faktor01");
        }

        public void AddRefNO(string uid, string refNo)
        {
            try
            {
                // Exactly one view row must match the uid; otherwise SelectOnlyOne throws and the
                // outer catch wraps the error.
                DataRow dr = DBUtils.SelectOnlyOne("select * from vFaktor01Tax where uuqid = " + DBUtils.UIDFormat(uid));

                Faktor01DBStateMng dbState = new Faktor01DBStateMng();
                // The new status is computed from the row as read, before the transaction opens.
                int newStat = dbState.AfterAddRefNOState(dr);

                System.Data.Common.DbConnection conn = DBConn.GetInstance().Conn;
                System.Data.Common.DbCommand updateCmd = DBConn.GetInstance().GetCommand();
                System.Data.Common.DbTransaction tran = conn.BeginTransaction();
                try
                {
                    updateCmd.Transaction = tran;

                    // Marks the tax record as SENT, stores the reference number, and stamps it
                    // with PersianDate().ToPersianDateTime().
                    updateCmd.CommandText = "update TaxTable set referenceNO = " + DBUtils.UIDFormat(refNo) +
                        string.Format(", uploadStatus = {0}", TaxTableDB.SENT) +
                        ", uploadDateTime = '" + new Utils.PersianDate().ToPersianDateTime() + "'" +
                        string.Format("where sn = {0}", dr["sn"]);
                    updateCmd.ExecuteNonQuery();

                    // Both updates share the transaction, so the tax record and the invoice status
                    // change together or not at all.
                    updateCmd.CommandText = string.Format("update Faktor01 set taxStatus = {0} where fakcode = {1}", newStat, dr["fakcode"]);
                    updateCmd.ExecuteNonQuery();
                    tran.Commit();
                }
                catch
                {
                    // Rolls back and rethrows; the outer catch then wraps the error in an
                    // ExceptionMoadian that carries the uid.
                    tran.Rollback();
                    throw;
                }
            }
            catch (Exception ex)
            {
                throw new ExceptionMoadian("خطا در ثبت شماره مرجع:\n" + uid + "\n\n" + ex.Message);
            }
        }

        public void AfterInquiryStatus(SrvResponse.ResInquiryAPI resInquiry)
        {
            try
            {
                if (resInquiry.Uid == null) throw new ExceptionMoadian("یافت نشد: UID NULL");

                var queryWhere = "uuqid = " + DBUtils.UIDFormat(resInquiry.Uid);
                DataRow dr = DBUtils.SelectOnlyOne("select * from vFaktor01Tax where " + queryWhere);

                Faktor01DBStateMng dbState = new Faktor01DBStateMng();
                int newStat = dbState.AfterAddInquiryState(dr, resInquiry.Status);

                System.Data.Common.DbConnection conn = DBConn.GetInstance().Conn;
                System.Data.Common.DbCommand updateCmd = DBConn.GetInstance().GetCommand();

                // The dictionary indexer throws KeyNotFoundException for any status string outside
                // its six keys, and the outer catch wraps that exception.
                int uStat = TaxTableDB.UPLOAD_STATUS_INT[resInquiry.Status];

                string error = "";
                // Error text is stored only when the mapped status is FAILED; a null Data becomes
                // an empty string literal.
                if (uStat == TaxTableDB.FAILED)
                    error = ", errStr = " + DBUtils.Quote(resInquiry.Data?.ToString());

                System.Data.Common.DbTransaction tran = conn.BeginTransaction();
                try
                {
                    updateCmd.Transaction = tran;

                    // Unlike AddRefNO, this leaves referenceNO and uploadDateTime as they were.
                    updateCmd.CommandText = "update TaxTable set " + string.Format(" uploadStatus = {0}", uStat) + error +
                        string.Format(" where sn = {0}", dr["sn"]);
                    updateCmd.ExecuteNonQuery();

                    updateCmd.CommandText = string.Format("update Faktor01 set taxStatus = {0} where fakcode = {1}", newStat, dr["fakcode"]);
                    updateCmd.ExecuteNonQuery();
                    tran.Commit();
                }
                catch
                {
                    tran.Rollback();
                    throw;
                }
            }
            catch (Exception ex)
            {
                throw new ExceptionMoadian("خطا در بروز آوری وضعیت استعلام، شناسه:\n" + resInquiry.Uid + "\n\n" + ex.Message);
            }
        }

        public string Insert(object obj)
        {
            // Invoices are not inserted through this adapter.
            throw new NotSupportedException();
        }

        internal void UpdateBillType(int fakcode, int billType)
        {
            string script = string.Format("update faktor01 set billType = {0} ", billType) +
                string.Format("where fakcode = {0}", fakcode);

            // Runs outside any transaction; Faktor01.SetBillType calls it before setting its own
            // property.
            DBConn.GetInstance().GetCommand(script).ExecuteNonQuery();
        }
    }
}
