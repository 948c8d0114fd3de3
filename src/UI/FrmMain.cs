/*
 * Lists the accounting program's invoices in a grid, filtered by the sale and return chips, and
 * runs tax-portal actions on the chosen rows: send, cancel, manual cancel, inquiry, linking
 * returns and setting the bill type. The send and both cancel paths give Upload a function that
 * turns one row into a BuySellAdap. That function first calls LoadWithTaxRecord to give the
 * invoice a new tax record. Upload then sends all encrypted packets in one request and matches the
 * replies back to SendReport lines by invoice UID. Inquiry follows the same shape with reference
 * numbers, and RefreshSubsInfo checks the subscription off the UI thread.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text.Json.Nodes;
using System.Threading.Tasks;
using System.Windows.Forms;
using SQLite32;
using TstJWS.MoadianLib;
using TstJWS.MoadianLib.API;
using TstJWS.MoadianLib.ClientDataModel;
using TstJWS.MoadianLib.DataModel;
using TstJWS.MoadianLib.DB;
using TstJWS.MoadianLib.DBBuySell;
using TstJWS.MoadianLib.SrvDataModel;
using TstJWS.MoadianLib.SrvResponse;
using TstJWS.MoadianLib.Utils;
using TstJWS.SolnorenSrv;

namespace TstJWS.UI
{
    /// <summary>
    /// The invoice list of the accounting program's database and the actions on its selected rows.
    /// Each action checks its gates, then runs its path, then reads the list again.
    /// </summary>
    public partial class FrmMain : Form
    {
        public FrmMain()
        {
            InitializeComponent();
            this.CmbBillType.Items.AddRange(Invoice.BILL_TYPE_DESC);
            // Selecting the first entry means MnuBillType_Click passes index 0, not -1, until the
            // user picks another type.
            this.CmbBillType.SelectedIndex = 0;
        }

        private void FrmMain_Load(object sender, EventArgs e)
        {
            // LoadList binds the grid before the saved column layout is applied; RefreshSubsInfo
            // only starts its portal query and returns at once.
            LoadList();
            GridViewColumnManager.LoadFromFile(this.DgvInvoices);
            RefreshSubsInfo();
        }

        private void FrmMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Stores the column layout that FrmMain_Load restores with LoadFromFile.
            GridViewColumnManager.SaveToFile(this.DgvInvoices);
        }

        /// <summary>
        /// Both chips or neither show both kinds.
        /// </summary>
        internal void LoadList()
        {
            try
            {
                // With only one chip pressed the query filters on the kind column; for example,
                // only ChipReturn pressed gives "kind = " plus the quoted KIND_RETURN.
                if (ChipSell.Pressed == ChipReturn.Pressed)
                    this.DgvInvoices.DataSource = new Faktor01DB().SelectAll();
                else
                    this.DgvInvoices.DataSource = new Faktor01DB().SelectAll("kind = " +
                        DBUtils.Quote(ChipSell.Pressed ? Faktor01DB.KIND_SELL : Faktor01DB.KIND_RETURN), "");
            }
            catch (Exception ex)
            {
                // On failure the grid keeps the DataSource it had before.
                new FrmDialog(MoadianErrHandler.AnalyseError(ex)).ShowDialog();
            }
        }

        private void Chip_Click(object sender, EventArgs e)
        {
            LoadList();
        }

        private void DgvInvoices_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            DataGridViewRow row = this.DgvInvoices.Rows[e.RowIndex];
            // The colour comes from the row's uploadStatus cell, so every cell of the row is
            // painted whatever column is being formatted. A value that is not an int, or is past
            // the end of STATUS_COLORS, leaves the default colour.
            if (row.Cells["uploadStatus"].Value is int upload && upload < TaxTableDB.STATUS_COLORS.Length)
                e.CellStyle.BackColor = TaxTableDB.STATUS_COLORS[upload];

            string column = this.DgvInvoices.Columns[e.ColumnIndex].DataPropertyName;
            // Only the taxStatus and uploadStatus columns turn their numbers into text, matched by
            // DataPropertyName while ignoring case; for example, an uploadStatus of 1 shows
            // UPLOAD_STATUS[1]. Other cells return before FormattingApplied, so the grid formats
            // them itself.
            if (e.Value is int status && column.Equals("taxStatus", StringComparison.OrdinalIgnoreCase) && status < Faktor01DB.STATUS.Length)
                e.Value = Faktor01DB.STATUS[status];
            else if (e.Value is int uStatus && column.Equals("uploadStatus", StringComparison.OrdinalIgnoreCase) && uStatus < TaxTableDB.UPLOAD_STATUS.Length)
                e.Value = TaxTableDB.UPLOAD_STATUS[uStatus];
            else
                return;
            e.FormattingApplied = true;
        }

        private List<DataGridViewRow> SelectedRows()
        {
            // The grid's SelectedRows collection is not in row order. Sorting by Index puts report
            // lines in grid order and makes [0] the topmost chosen row.
            return this.DgvInvoices.SelectedRows.Cast<DataGridViewRow>().OrderBy(r => r.Index).ToList();
        }

        private bool SendGates()
        {
            // The && order means compatibility and currency are checked only after the
            // subscription passes. IsSubsValid is handed RefreshSubsInfo as a delegate.
            return SubsInfo.IsSubsValid(RefreshSubsInfo) && Tools.IsCompatibleWithMain() && Pref.CheckCurrency();
        }

        private void ShowReport(List<SendReport> reports)
        {
            // Builds a modal window with a read-only grid bound to the report list; the using
            // block disposes it when the user closes it.
            using (Form frm = new Form { Text = "گزارش", Size = new Size(1000, 400), StartPosition = FormStartPosition.CenterParent,
                RightToLeft = RightToLeft.Yes, Font = this.Font })
            {
                frm.Controls.Add(new DataGridView { Dock = DockStyle.Fill, DataSource = reports, ReadOnly = true,
                    AllowUserToAddRows = false, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells });
                frm.ShowDialog(this);
            }
        }

        // __________________________________ S E N D ________________________________

        private void MnuSend_Click(object sender, EventArgs e)
        {
            if (SendGates())
                ShowReport(SendRows(SelectedRows()));
            // The list is reloaded whether or not the gates passed.
            LoadList();
        }

        internal List<SendReport> SendRows(List<DataGridViewRow> rows)
        {
            return Upload(rows, row =>
            {
                // The result of IsUploadable is discarded, so it can stop a row only by throwing,
                // which Upload records as that row's error. IsCancelable and CanBeInquiried are
                // used the same way.
                new Faktor01DBStateMng().IsUploadable(row);
                Faktor01 faktor01 = LoadWithTaxRecord(row);
                // The bill type is fixed on the invoice before the adapter is built from it; the
                // cancel paths skip this step.
                faktor01.SetBillType();
                return new BuySellAdap(faktor01);
            });
        }

        private void MnuCancel_Click(object sender, EventArgs e)
        {
            if (Tools.OnlyOneRowChosen(this.DgvInvoices) && SendGates())
                ShowReport(CancelRow(SelectedRows()[0]));
            LoadList();
        }

        internal List<SendReport> CancelRow(DataGridViewRow row)
        {
            return Upload(new List<DataGridViewRow> { row }, r =>
            {
                new Faktor01DBStateMng().IsCancelable(r);
                return new BuySellAdap(LoadWithTaxRecord(r));
            });
        }

        /// <summary>
        /// Cancels the tax record of the chosen row, whatever the invoice's state.
        /// </summary>
        private void MnuManualCancel_Click(object sender, EventArgs e)
        {
            if (Tools.OnlyOneRowChosen(this.DgvInvoices) && SendGates())
                ShowReport(ManualCancelRow(SelectedRows()[0]));
            LoadList();
        }

        internal List<SendReport> ManualCancelRow(DataGridViewRow row)
        {
            // No state check runs on this path. The invoice's date and serial come from the row's
            // invDateTime and sn cells, and a DBNull sn makes Convert.ToInt64 throw, which fails
            // only this row.
            return Upload(new List<DataGridViewRow> { row }, r => new BuySellAdapManualCan(LoadWithTaxRecord(r),
                Convert.ToString(r.Cells["invDateTime"].Value), Convert.ToInt64(r.Cells["sn"].Value)));
        }

        /// <summary>
        /// The invoice gets a tax record to send under (an idle or failed one is used again), and
        /// is loaded with it as its last.
        /// </summary>
        private static Faktor01 LoadWithTaxRecord(DataGridViewRow row)
        {
            // Each call builds a new GUID and stamps the current Persian date and time. The (int)
            // cast throws for an invIden cell that is not a boxed int, and Upload turns that into
            // this row's error.
            new TaxTable(TaxTableDB.SERIALNO_NOT_DEF, (int)row.Cells["invIden"].Value, new PersianDate().ToPersianDateTime(),
                Guid.NewGuid().ToString(), "", TaxTableDB.IDLE, "", "", "").Insert();
            return Faktor01DBFactory.CreateFaktor01(row);
        }

        /// <summary>
        /// Each row's error goes into its report line and the other rows go on. The packets go in
        /// one request, and each reference number is recorded.
        /// </summary>
        private static List<SendReport> Upload(List<DataGridViewRow> rows, Func<DataGridViewRow, BuySellAdap> adapter)
        {
            List<SendReport> reports = new List<SendReport>();
            List<InvoicePacket> packets = new List<InvoicePacket>();
            JsonNode srvKey = null;
            foreach (DataGridViewRow row in rows)
            {
                // The report is added before the try, so a row that fails at any step still gets a
                // line in the result.
                SendReport report = new SendReport(row);
                reports.Add(report);
                try
                {
                    BuySellAdap adap = adapter(row);
                    report.UID = adap.InvoiceGUID();
                    // The server key is fetched once per call, by the first row that gets this
                    // far. If that request throws, srvKey stays null and the next row tries again:
                    // with three rows and a failed first fetch, row 1 is an error line and row 2
                    // fetches the key.
                    srvKey = srvKey ?? new ServerInfoAPI().MakeRequest()["publicKeys"][0];
                    string encrypted = new Invoice(adap).EncryptInvoice(srvKey["key"].ToString(), srvKey["id"].ToString());
                    packets.Add(new InvoicePacket(encrypted, adap.InvoiceGUID()));
                }
                catch (Exception ex)
                {
                    report.SetStatus(SendReport.STATUS_ERROR, MoadianErrHandler.AnalyseError(ex), "");
                }
            }
            // When every row failed before packing, no upload request is made.
            if (packets.Count == 0)
                return reports;

            try
            {
                ResInvoiceAPI res = ResFactory<ResInvoiceAPI>.CreateObject(new UploadInvoicesAPI(packets).MakeRequest());
                foreach (Result result in res.Result)
                {
                    try
                    {
                        // An answer without a reference number becomes an error line carrying
                        // result.Data. An answer with one is stored through AddRefNO before its
                        // line is marked as sent.
                        if (result.ReferenceNumber == null)
                            throw new ExceptionMoadian(result.Data);
                        new Faktor01DB().AddRefNO(result.Uid, result.ReferenceNumber);
                        SendReport.UpdateListStatus(reports, result.Uid, SendReport.STATUS_OK, TaxTableDB.UPLOAD_STATUS[TaxTableDB.SENT], result.ReferenceNumber);
                    }
                    catch (Exception ex)
                    {
                        SendReport.UpdateListStatus(reports, result.Uid, SendReport.STATUS_ERROR, MoadianErrHandler.AnalyseError(ex), "");
                    }
                }
            }
            catch (Exception ex)
            {
                // When the request itself fails, each packed row's line gets the error, found by
                // its packet's requestTraceId. Rows that failed while packing keep their own
                // message.
                packets.ForEach(p => SendReport.UpdateListStatus(reports, p.header.requestTraceId, SendReport.STATUS_ERROR, MoadianErrHandler.AnalyseError(ex), ""));
            }
            return reports;
        }

        // ________________________________ I N Q U I R Y ______________________________

        private void MnuInquiry_Click(object sender, EventArgs e)
        {
            // Inquiry needs only a valid subscription and OK from the range dialog, not the
            // compatibility or currency gates.
            if (SubsInfo.IsSubsValid(RefreshSubsInfo) && new FrmInquiryRange().ShowDialog(this) == DialogResult.OK)
                ShowReport(InquireRows(SelectedRows()));
            LoadList();
        }

        internal List<SendReport> InquireRows(List<DataGridViewRow> rows)
        {
            List<SendReport> reports = new List<SendReport>();
            InquiryByRefAPI api = new InquiryByRefAPI();
            foreach (DataGridViewRow row in rows)
            {
                SendReport report = new SendReport(row);
                reports.Add(report);
                try
                {
                    // A row that fails CanBeInquiried gets an error line, and its reference number
                    // is never added to the request.
                    new Faktor01DBStateMng().CanBeInquiried(row);
                    api.AddRefId(report.RefID);
                }
                catch (Exception ex)
                {
                    report.SetStatus(SendReport.STATUS_ERROR, MoadianErrHandler.AnalyseError(ex), "");
                }
            }
            // An empty RefIds means no row passed the check, so no request is sent.
            if (api.RefIds == "")
                return reports;

            try
            {
                foreach (ResInquiryAPI res in ResFactory<List<ResInquiryAPI>>.CreateObject(api.MakeRequest()))
                {
                    try
                    {
                        new Faktor01DB().AfterInquiryStatus(res);
                        // A line is marked OK only when Status equals SUCCESS. The status goes
                        // through UPLOAD_STATUS_INT to an index into UPLOAD_STATUS, and the
                        // server's Data becomes the detail.
                        SendReport.UpdateListStatus(reports, res.Uid, res.Status == ResInquiryAPI.SUCCESS ? SendReport.STATUS_OK : SendReport.STATUS_ERROR,
                            TaxTableDB.UPLOAD_STATUS[TaxTableDB.UPLOAD_STATUS_INT[res.Status]], res.Data?.ToString());
                    }
                    catch (Exception ex)
                    {
                        SendReport.UpdateListStatus(reports, res.Uid, SendReport.STATUS_ERROR, MoadianErrHandler.AnalyseError(ex), "");
                    }
                }
            }
            catch (Exception ex)
            {
                // A failed request overwrites every line, including rows already rejected by
                // CanBeInquiried. Each line's current DetailMessage is passed back as the third
                // argument.
                reports.ForEach(r => r.SetStatus(SendReport.STATUS_ERROR, MoadianErrHandler.AnalyseError(ex), r.DetailMessage));
            }
            return reports;
        }

        // ______________________________ R E T U R N S _______________________________

        private void MnuLinkReturn_Click(object sender, EventArgs e)
        {
            LinkReturn(true);
        }

        private void MnuUnlinkReturn_Click(object sender, EventArgs e)
        {
            LinkReturn(false);
        }

        /// <summary>
        /// The two chosen rows are a return and the sale invoice it refers to.
        /// </summary>
        internal void LinkReturn(bool link)
        {
            List<DataGridViewRow> rows = SelectedRows();
            // Find takes the first row of each kind, so with exactly two rows, both being found
            // means one of each. For example, two sale rows leave ret null and show the message.
            DataGridViewRow ret = rows.Find(r => (string)r.Cells["kind"].Value == Faktor01DB.KIND_RETURN);
            DataGridViewRow sell = rows.Find(r => (string)r.Cells["kind"].Value == Faktor01DB.KIND_SELL);
            if (rows.Count != 2 || ret == null || sell == null)
            {
                MessageBox.Show("لطفا یک فاکتور مرجوعی و فاکتور فروش مرجع آنرا انتخاب نمایید");
                return;
            }
            TaxReturnInvoice taxReturnInvoice = new TaxReturnInvoice
            {
                InvoiceIdenReturn = (int)ret.Cells["invIden"].Value,
                InvoiceIdenSell = (int)sell.Cells["invIden"].Value
            };
            try
            {
                // Unlinking passes the same pair of invoice idens that linking inserts.
                if (link)
                    new TaxReturnInvoiceDB().Insert(taxReturnInvoice);
                else
                    new TaxReturnInvoiceDB().UnlinkReferenceSell(taxReturnInvoice);
            }
            catch (Exception ex)
            {
                new FrmDialog(MoadianErrHandler.AnalyseError(ex)).ShowDialog();
            }
            // The reload runs after a database error too, but not after a wrong selection, which
            // returns earlier.
            LoadList();
        }

        // ____________________________ B I L L   T Y P E _____________________________

        private void MnuBillType_Click(object sender, EventArgs e)
        {
            // No send gates are checked for this action.
            if (!Tools.OnlyOneRowChosen(this.DgvInvoices))
                return;
            try
            {
                SetBillType(SelectedRows()[0], this.CmbBillType.SelectedIndex);
            }
            catch (Exception ex)
            {
                new FrmDialog(MoadianErrHandler.AnalyseError(ex)).ShowDialog();
            }
            LoadList();
        }

        internal void SetBillType(DataGridViewRow row, int billType)
        {
            // The index chosen in CmbBillType is passed as is to SetBillType(int), whereas
            // SendRows calls the parameterless SetBillType().
            Faktor01DBFactory.CreateFaktor01(row).SetBillType(billType);
        }

        // _______________________________ O T H E R S ________________________________

        private void MnuActivation_Click(object sender, EventArgs e)
        {
            new FrmActivation().ShowDialog(this);
            // Subscription info is fetched again once the activation dialog closes.
            RefreshSubsInfo();
        }

        private void MnuSettings_Click(object sender, EventArgs e)
        {
            new FrmSettings().ShowDialog(this);
            LoadList();
        }

        private void MnuDebug_Click(object sender, EventArgs e)
        {
            // The debug preference follows the menu item's checked state at the time of the click.
            Pref.SetDoDebug(this.MnuDebug.Checked);
        }

        /// <summary>
        /// Asks the portal off the UI thread; a newer version than this one and than the last
        /// downloaded is downloaded.
        /// </summary>
        internal void RefreshSubsInfo()
        {
            // Preferences are read here on the UI thread and the lambda uses these copies, while
            // LockMng.GetLockDevID runs on the pool thread.
            string mobile = Pref.GetUserMobileNO();
            string l = Pref.GetL();
            // The continuation runs on the UI context, so MessageBox and frmDownloader are shown
            // on the UI thread, and a fault is unwrapped to its InnerException first. For example,
            // with app version 5 and last download 6, a lastVer of 6 opens nothing and 7 opens the
            // downloader.
            Task.Run(() => SubsInfo.GetInfo(mobile, l, LockMng.GetLockDevID(), true)).ContinueWith(t =>
            {
                if (t.IsFaulted)
                    MessageBox.Show(MoadianErrHandler.AnalyseError(t.Exception.InnerException));
                else if (t.Result != null && t.Result.lastVer > Pref.AppVersion() && t.Result.lastVer > Pref.GetLastDownloadedVer())
                    new frmDownloader(t.Result.lastVerFile, t.Result.lastVer).Show(this);
            }, TaskScheduler.FromCurrentSynchronizationContext());
        }
    }
}
