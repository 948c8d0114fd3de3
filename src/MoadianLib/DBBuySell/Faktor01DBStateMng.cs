/*
 * Checks and state changes for an invoice's tax workflow, combining the invoice's taxStatus with
 * its tax record's uploadStatus. The grid-row checks return quietly when an action is allowed and
 * otherwise throw ExceptionMoadian with the document serial and invoice number. AfterAddRefNOState
 * gives the processing status to store once a reference number is obtained. AfterAddInquiryState
 * gives the status after an inquiry result: success moves to the uploaded or canceled state,
 * failure goes back to the status before submission, and any other result keeps the processing
 * state. Statuses are read with unboxing casts, so the cells and columns must hold ints.
 */
using System.Data;
using System.Windows.Forms;
using TstJWS.MoadianLib.ClientDataModel;
using TstJWS.MoadianLib.DB;

namespace TstJWS.MoadianLib.DBBuySell
{
    internal class Faktor01DBStateMng
    {
        /// <summary>
        /// Only CREATED or EDITED invoices may be uploaded.
        /// </summary>
        public void IsUploadable(DataGridViewRow row)
        {
            int currTaxStatus = (int)row.Cells["taxStatus"].Value;
            if (currTaxStatus == Faktor01DB.CREATED || currTaxStatus == Faktor01DB.EDITED) 
            {
                return;
            }
            throw new ExceptionMoadian("امکان آپلود این فاکتور نیست\n" + "شماره سند: " + row.Cells["sn"].Value + 
                string.Format("\nفاکتور: {0}", row.Cells["faknum"].Value));
        }
        /// <summary>
        /// Allowed only while the upload status is IDLE or FAILED; every other upload status leaves
        /// the switch and reaches the final throw.
        /// </summary>
        public int AfterAddRefNOState(DataRow row)
        {

            int currUploadStatus = (int)(row["uploadStatus"]);
            switch (currUploadStatus)
            {
                case TaxTableDB.IDLE:
                case TaxTableDB.FAILED:
                    int taxStatus = (int)row["taxStatus"];
                    // CREATED becomes PROCESSING, EDITED becomes RE_PROCESSING, and UPLOADED,
                    // RE_UPLOADED or CANCELED all become CANCEL_PROCESSING.
                    if (taxStatus == Faktor01DB.CREATED)
                    {
                        return Faktor01DB.PROCESSING;
                    }
                    else if(taxStatus == Faktor01DB.EDITED)
                    {
                        return Faktor01DB.RE_PROCESSING;
                    }
                    else if (taxStatus == Faktor01DB.UPLOADED || taxStatus == Faktor01DB.RE_UPLOADED)
                    {
                        return Faktor01DB.CANCEL_PROCESSING;
                    }
                    else if (taxStatus == Faktor01DB.CANCELED)
                    {
                        return Faktor01DB.CANCEL_PROCESSING;
                    }
                    throw new ExceptionMoadian("امکان ثبت شماره مرجع وجود ندارد\n" + "وضعیت فعلی: " +
                        Faktor01DB.STATUS[taxStatus] + "\nشماره سند: " + row["sn"] + 
                        string.Format( "\nفاکتور: {0}", row["faknum"]));                  
            }
            throw new ExceptionMoadian("امکان ثبت شماره مرجع وجود ندارد (قبلا ثبت شده)\n" + "شماره سند: " + row["sn"] + 
                string.Format("\nفاکتور: {0}", row["faknum"]));
        }
        /// <summary>
        /// Accepts only rows whose upload status is SENT, IN_PROGRESS or NOT_FOUND, the same set
        /// CanBeInquiried allows; newUploadStatusStr is turned into its int through
        /// UPLOAD_STATUS_INT.
        /// </summary>
        internal int AfterAddInquiryState(DataRow row, string newUploadStatusStr)
        {
            int currUploadStatus = (int)(row["uploadStatus"]);
            if (currUploadStatus != TaxTableDB.SENT && currUploadStatus != TaxTableDB.IN_PROGRESS && currUploadStatus != TaxTableDB.NOT_FOUND)
            {
                throw new ExceptionMoadian("امکان بروزآوری استعلام فاکتور نیست\n" + "شماره سند: " + row["sn"] +
                    string.Format("\nفاکتور: {0}", row["faknum"]));
            }
            int taxStatus = (int)(row["taxStatus"]);
            int newUploadStatus = TaxTableDB.UPLOAD_STATUS_INT[newUploadStatusStr];
            switch (taxStatus)
            {
                // For example, PROCESSING with SUCCESS becomes UPLOADED, with FAILED goes back to
                // CREATED so it can be uploaded again, and with any other result stays PROCESSING.
                case Faktor01DB.PROCESSING: return (newUploadStatus == TaxTableDB.SUCCESS) ? Faktor01DB.UPLOADED : (newUploadStatus == TaxTableDB.FAILED ? Faktor01DB.CREATED : Faktor01DB.PROCESSING);
                case Faktor01DB.RE_PROCESSING: return (newUploadStatus == TaxTableDB.SUCCESS) ? Faktor01DB.RE_UPLOADED : (newUploadStatus == TaxTableDB.FAILED ? Faktor01DB.EDITED : Faktor01DB.RE_PROCESSING);
                // A failed cancel always returns RE_UPLOADED, even for an invoice that was
                // UPLOADED before the cancel started.
                case Faktor01DB.CANCEL_PROCESSING: return (newUploadStatus == TaxTableDB.SUCCESS) ? Faktor01DB.CANCELED : (newUploadStatus == TaxTableDB.FAILED ? Faktor01DB.RE_UPLOADED : Faktor01DB.CANCEL_PROCESSING);
                default: throw new ExceptionMoadian("امکان بروزآوری استعلام فاکتور نیست\n" + "وضعیت فعلی: " +
                Faktor01DB.STATUS[taxStatus] + "\nشماره سند: " + row["sn"] +
                    string.Format("\nفاکتور: {0}", row["faknum"]));
            }
        }

        /// <summary>
        /// Accepts the same upload statuses that AfterAddInquiryState requires, so a row that
        /// passes here will not be rejected by it.
        /// </summary>
        internal void CanBeInquiried(DataGridViewRow row)
        {
            int currUploadStatus = (int)(row.Cells["uploadStatus"].Value);
            if (currUploadStatus == TaxTableDB.SENT || currUploadStatus == TaxTableDB.IN_PROGRESS || currUploadStatus == TaxTableDB.NOT_FOUND)
            {
                return;
            }
            throw new ExceptionMoadian("امکان استعلام این فاکتور نیست\n" + "شماره سند: " + row.Cells["sn"].Value +
                string.Format("\nفاکتور: {0}", row.Cells["faknum"].Value));
        }

        /// <summary>
        /// Only UPLOADED or RE_UPLOADED invoices can be canceled.
        /// </summary>
        public void IsCancelable(DataGridViewRow row)
        {
            int currTaxStatus = (int)(row.Cells["taxStatus"].Value);
            if (currTaxStatus == Faktor01DB.UPLOADED || currTaxStatus == Faktor01DB.RE_UPLOADED)
            {
                return;
            }
            throw new ExceptionMoadian("امکان ابطال این فاکتور وجود ندارد\n" +
                string.Format("شماره سند: {0}\nفاکتور: {1}", row.Cells["sn"].Value, row.Cells["faknum"].Value));
        }
    }
}
