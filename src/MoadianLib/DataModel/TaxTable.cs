/*
 * Holds one read-only tax submission record for an invoice: its uid, reference number, upload
 * status code, timestamps, and error and info text. Insert delegates to TaxTableDB.Insert, which
 * returns either this record's uid or the uid of an existing pending or failed record for the same
 * invoice.
 */
using TstJWS.MoadianLib.DB;

namespace TstJWS.MoadianLib.DataModel
{
    class TaxTable
    {
        public long Serial { get; }
        public int InvoiceIden { get; }
        public string InvDateTime { get; }
        public string UUqId { get; }
        public string ReferenceNO { get; }
        public int UploadStatus { get; }
        public string UploadDateTime { get; }
        public string ErrStr { get; }
        public string InfoStr { get; }

        public TaxTable(long serial, int invoiceIden, string invDateTime, string uUqId, string referenceNO, int uploadStatus, string uploadDateTime, string errStr, string infoStr)
        {
            Serial = serial;
            InvoiceIden = invoiceIden;
            InvDateTime = invDateTime;
            UUqId = uUqId;
            ReferenceNO = referenceNO;
            UploadStatus = uploadStatus;
            UploadDateTime = uploadDateTime;
            ErrStr = errStr;
            InfoStr = infoStr;
        }

        public string Insert()
        {
            return new TaxTableDB().Insert(this);
        }
    }
}
