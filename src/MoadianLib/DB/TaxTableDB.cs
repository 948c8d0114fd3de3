/*
 * Maps TaxTable rows to TaxTable objects and inserts new upload attempts. The upload status codes
 * 0 to 5 index both the UPLOAD_STATUS labels and STATUS_COLORS. UPLOAD_STATUS_INT maps the status
 * names found in inquiry responses to those codes. LoadObject by invoice id returns every record
 * for that invoice, newest sn first. Insert reuses a pending or failed record instead of adding
 * another.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using TstJWS.MoadianLib.DataModel;
using TstJWS.MoadianLib.Utils;

namespace TstJWS.MoadianLib.DB
{
    class TaxTableDB : IDBAdap
    {
        /// <summary>
        /// The entries must stay in the order of the IDLE to SENT constants, because the status
        /// codes index this array and STATUS_COLORS.
        /// </summary>
        public static readonly string[] UPLOAD_STATUS = new string[]
        {
            "آماده آپلود",
            "موفق",
            "خطا",
            "در حال بررسی",
            "یافت نشد",
            "ارسال شده و منتظر استعلام",
        };

        public static readonly Color[] STATUS_COLORS = {
            Color.White,
            Color.LightGreen,
            Color.IndianRed,
            Color.LightGoldenrodYellow,
            Color.LightGoldenrodYellow,
            Color.LightGoldenrodYellow,
        };

        public const int SERIALNO_NOT_DEF = -1;

        public const int IDLE = 0;
        public const int SUCCESS = 1;
        public const int FAILED = 2;
        public const int IN_PROGRESS = 3;
        public const int NOT_FOUND = 4;
        public const int SENT = 5;

        /// <summary>
        /// Keys are matched case-sensitively, so a status name in any other casing is not found.
        /// </summary>
        public static readonly System.Collections.Generic.Dictionary<string, int> UPLOAD_STATUS_INT = new Dictionary<string, int>()
        {
            {"IDLE", IDLE},
            {"SUCCESS", SUCCESS},
            {"FAILED", FAILED},
            {"IN_PROGRESS", IN_PROGRESS},
            {"NOT_FOUND", NOT_FOUND },
            {"SENT", SENT },
        };

        public object LoadObject(DataGridViewRow row)
        {
            // Requires the grid row to be bound to a DataRowView, and makes no database query.
            var dataRowView = (DataRowView)row.DataBoundItem;
            var dataRow = dataRowView.Row;
            return NewTaxTable(dataRow);
        }

        public object LoadObject(string invoiceIden)
        {
            var taxTables = new List<TaxTable>();
            // Ordered by sn descending so that index 0 is the newest record; an invoice with no
            // records yields an empty list.
            var ds = DBUtils.Select("select * from TaxTable where invoiceIden = " + int.Parse(invoiceIden) + " order by sn desc", "TaxTable");
            foreach (DataRow row in ds.Tables["TaxTable"].Rows)
            {
                taxTables.Add(NewTaxTable(row));
            }
            return taxTables;
        }

        public BindingSource SelectAll()
        {
            throw new NotSupportedException();
        }

        private TaxTable NewTaxTable(System.Data.DataRow dataRow)
        {
            // Convert.ToString turns DBNull into an empty string, so missing text columns read as
            // empty, whereas the integer conversions throw on DBNull.
            return new TaxTable(Convert.ToInt64(dataRow["sn"]),
                (int)dataRow["invoiceIden"], Convert.ToString(dataRow["invDateTime"]),
                Convert.ToString(dataRow["uuqid"]), Convert.ToString(dataRow["referenceNO"]),
                Convert.ToInt32(dataRow["uploadStatus"]), Convert.ToString(dataRow["uploadDateTime"]),
                Convert.ToString(dataRow["errStr"]), Convert.ToString(dataRow["infoStr"]));
        }

        public string Insert(object obj)
        {
            TaxTable taxTable = (TaxTable)obj;
            // Looks for an existing record of this invoice in the IDLE or FAILED state before
            // inserting anything.
            var s = DBUtils.Select("select * from TaxTable where invoiceIden = " + taxTable.InvoiceIden + " and " +
                string.Format("uploadStatus in ({0}, {1})", TaxTableDB.IDLE, TaxTableDB.FAILED),
                "TaxTable").Tables["TaxTable"];

            // A row is inserted only when no such record exists; sn, referenceNO and
            // uploadDateTime are left to the database.
            if (s.Rows.Count == 0)
            {
                DbCommand cmd = DBConn.GetInstance().GetCommand("insert into TaxTable (invoiceIden, invDateTime, uuqid, uploadStatus, errStr, infoStr) " +
                    string.Format("values ({0}, '{1}', {2}, {3}, {4}, {5})",
                                                taxTable.InvoiceIden, taxTable.InvDateTime, DBUtils.UIDFormat(taxTable.UUqId),
                                                taxTable.UploadStatus, DBUtils.Quote(taxTable.ErrStr), DBUtils.Quote(taxTable.InfoStr)
                                                ));
                cmd.ExecuteNonQuery();
                return taxTable.UUqId;
            }

            // Otherwise the uid of the first matching row is returned, and the uid of this
            // taxTable is not stored.
            return s.Rows[0]["uuqid"].ToString();
        }

        public BindingSource SelectAll(string whereKind, string where)
        {
            throw new NotSupportedException();
        }
    }
}
