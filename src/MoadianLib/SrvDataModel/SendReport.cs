/*
 * Holds one row of a per-invoice result report. A report is built from a grid row or from id,
 * number, kind and UID. It starts with an undefined status and a default message until SetStatus
 * records the outcome. UpdateListStatus matches a server result to its entry by UID, and adds a
 * new error entry when no entry has that UID.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using TstJWS.MoadianLib.ClientDataModel;
using TstJWS.MoadianLib.DBBuySell;

namespace TstJWS.MoadianLib.SrvDataModel
{
    public class SendReport
    {
        public static readonly String STATUS_UNDEFINED = "نامشخص";
        public static readonly String STATUS_OK = "موفق";
        public static readonly String STATUS_ERROR = "خطا";

        /// <summary>
        /// InvoiceIden and InvoiceSerial start at -1 and the text fields at empty or a default
        /// text, so a report built with the empty constructor shows which fields were never filled.
        /// </summary>
        public string UID { get; set; } = String.Empty;
        public string RefID { get; set; } = String.Empty;
        public int InvoiceIden { get; set; } = -1;
        public long InvoiceSerial { get; set; } = -1;
        public string InvoiceNO { get; set; } = String.Empty;
        public string PersonName { get; set; } = "نامشخص";
        public string InvoiceDate { get; set; } = String.Empty;
        public string InvoiceKind { get; set; } = "نامشخص";
        public string Status { get; set; } = STATUS_UNDEFINED;
        public string StatusMessage { get; set; } = "فاکتور را بررسی سپس مجددا ارسال، استعلام یا ابطال نمایید";
        public string DetailMessage { get; set; } = String.Empty;

        public SendReport()
        {
        }

        public SendReport(DataGridViewRow row)
        {
            // invIden is unboxed and esmcode and kind are cast directly, so those cells must hold
            // an int and strings; Convert.ToString turns a DBNull cell into an empty string.
            this.InvoiceIden = (int)row.Cells["invIden"].Value;
            this.InvoiceSerial = Convert.ToInt64(row.Cells["sn"].Value);
            this.InvoiceNO = Convert.ToString(row.Cells["faknum"].Value);
            this.PersonName = (String)row.Cells["esmcode"].Value;
            this.InvoiceDate = Convert.ToString(row.Cells["tarikh"].Value);
            this.InvoiceKind = (String)row.Cells["kind"].Value;
            this.UID = Convert.ToString(row.Cells["uuqid"].Value);
            this.RefID = Convert.ToString(row.Cells["referenceNO"].Value);
        }

        public SendReport(int invIden, decimal invNO, string invKind, string uId)
        {
            this.InvoiceIden = invIden;
            this.InvoiceNO = Convert.ToString(invNO);
            this.InvoiceKind = invKind;
            this.UID = uId;
        }

        internal void SetStatus(String status, String statusMess, string detailMess)
        {
            this.Status = status;
            this.StatusMessage = statusMess;
            this.DetailMessage = detailMess;
        }

        public static void UpdateListStatus(List<SendReport> sendReportArr, String UID, String status, string statusMess, string detailMess)
        {
            // Exact string match on UID; with duplicate UIDs, Find returns only the first entry,
            // and only that one is updated.
            SendReport sr = sendReportArr.Find(x => x.UID == UID);
            
            if (sr != null)
            {
                sr.SetStatus(status, statusMess, detailMess);
            }
            else
            {
                // The new entry keeps all other defaults and joins both messages into
                // DetailMessage: "x" and "y" become "x - y".
                sendReportArr.Add(new SendReport() {UID = UID, Status = STATUS_ERROR
                    , StatusMessage = "این شناسه در لیست ارسالی یافت نشد." , DetailMessage = statusMess + " - " + detailMess});
            }
        }
    }
}
