/*
 * Drives the main window's invoice grid and its send, inquire, cancel, return-link and bill-type
 * actions through the window's public row methods, then checks the database rows they leave. Each
 * test resets the database and opens a fresh main window, which Dispose releases. Send and Inquire
 * map invoice idens to grid rows and return one SendReport per row, in the order the idens were
 * given. AllOk fails with each report's own messages, so a failure shows what the window reported.
 * Most tests chain the calls in the order the tax flow needs: send, inquire to success, then
 * resend, cancel or link a return.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using TstJWS.Components;
using TstJWS.MoadianLib;
using TstJWS.MoadianLib.ClientDataModel;
using TstJWS.MoadianLib.DB;
using TstJWS.MoadianLib.DBBuySell;
using TstJWS.MoadianLib.SrvDataModel;
using TstJWS.MoadianLib.Utils;
using TstJWS.UI;
using Xunit;

namespace TstJWS.Tests
{
    /// <summary>
    /// The main window's list and actions, behind their subscription gate (the licence stays in
    /// force), against the database and tax service stand-ins.
    /// </summary>
    public class MainWindowTests : IDisposable
    {
        private readonly FrmMain main;

        public MainWindowTests()
        {
            TestEnv.ResetDb();
            main = TestEnv.ShowMain();
        }

        public void Dispose()
        {
            main.Dispose();
        }

        private List<SendReport> Send(params int[] invIdens)
        {
            return main.SendRows(TestEnv.Rows(main, invIdens));
        }

        private List<SendReport> Inquire(params int[] invIdens)
        {
            return main.InquireRows(TestEnv.Rows(main, invIdens));
        }

        private static void AllOk(List<SendReport> reports)
        {
            // Passing the status and detail messages as the assertion message shows the window's
            // own explanation when a row is not OK.
            Assert.All(reports, r => Assert.True(r.Status == SendReport.STATUS_OK, r.StatusMessage + " " + r.DetailMessage));
        }

        [Fact]
        public void ListShowsTheViewWithStatusTextsAndFiltersByKind()
        {
            DataGridView grid = TestEnv.Grid(main);
            // The grid lists invoices by descending sn. The top row (invoice 4) shows the texts of
            // STATUS[1] and UPLOAD_STATUS[0] rather than raw numbers.
            Assert.Equal(new[] { 4, 3, 2, 1 }, grid.Rows.Cast<DataGridViewRow>().Select(r => Convert.ToInt32(r.Cells["sn"].Value)));
            DataGridViewRow row = grid.Rows[0];
            Assert.Equal(Faktor01DB.STATUS[1], row.Cells["taxStatus"].FormattedValue);
            Assert.Equal(TaxTableDB.UPLOAD_STATUS[0], row.Cells["uploadStatus"].FormattedValue);

            // The chips toggle independently, and with neither pressed all rows show. Pressing
            // Return leaves only the one return row; then pressing Sell shows all 4 rows; then
            // releasing Return leaves the 3 sales.
            TestEnv.Control<ChipButton>(main, "ChipReturn").PerformClick();
            Assert.Equal(Faktor01DB.KIND_RETURN, Assert.Single(grid.Rows.Cast<DataGridViewRow>()).Cells["kind"].Value);
            TestEnv.Control<ChipButton>(main, "ChipSell").PerformClick();
            Assert.Equal(4, grid.Rows.Count);
            TestEnv.Control<ChipButton>(main, "ChipReturn").PerformClick();
            Assert.Equal(3, grid.Rows.Count);

            // The column width is saved when the window closes and applied to the next window
            // opened.
            grid.Columns["faknum"].Width = 222;
            main.Close();
            FrmMain again = TestEnv.ShowMain();
            Assert.Equal(222, TestEnv.Grid(again).Columns["faknum"].Width);
            again.Dispose();
        }

        [Fact]
        public void SendsBothBillTypesThenInquiresThemToSuccess()
        {
            // Under BILL_DETECTION_NAT_CODE, invoice 1 goes as type 1 and invoice 2, which has no
            // national code, as type 2. The report's detail message carries the reference number
            // stored for the row.
            PrefMngTbl.Write(PrefMngTbl.BILL_TYPE_DETECTION, PrefMngTbl.BILL_DETECTION_NAT_CODE);
            List<SendReport> sent = Send(1, 2);
            AllOk(sent);
            Assert.Equal(TaxTableDB.SENT, (int)TestEnv.TaxRow(1)["uploadStatus"]);
            Assert.Equal(sent[0].DetailMessage, TestEnv.TaxRow(1)["referenceNO"]);
            Assert.Equal(Faktor01DB.PROCESSING, (int)TestEnv.TaxRow(2)["taxStatus"]);
            Assert.Equal(2, (int)TestEnv.TaxRow(2)["billType"]);

            // The invoice JSON is logged: type 1 names its buyer, type 2 does not.
            string log = File.ReadAllText(DirectoryMng.GetAppPath() + "log.txt");
            Assert.Contains("\"tob\":1", log);
            Assert.Contains("\"inty\":2", log);

            AllOk(Inquire(1, 2));
            Assert.Equal(TaxTableDB.SUCCESS, (int)TestEnv.TaxRow(1)["uploadStatus"]);
            Assert.Equal(Faktor01DB.UPLOADED, (int)TestEnv.TaxRow(2)["taxStatus"]);
            // After success, both a further inquiry and a further upload are refused through the
            // report's status message rather than an exception.
            Assert.Contains("امکان استعلام این فاکتور نیست", Inquire(1)[0].StatusMessage);
            Assert.Contains("امکان آپلود این فاکتور نیست", Send(1)[0].StatusMessage);
        }

        [Fact]
        public void OneRowsErrorStaysInItsReportLine()
        {
            // Under the default detection setting, invoice 2 is refused with the identity-code
            // message while invoice 3 in the same batch is still sent. The refused invoice stays
            // CREATED.
            List<SendReport> sent = Send(2, 3);
            Assert.Contains("کد ملی، کد اقتصادی", sent[0].StatusMessage);
            Assert.Equal(SendReport.STATUS_OK, sent[1].Status);
            Assert.Equal(Faktor01DB.CREATED, (int)TestEnv.TaxRow(2)["taxStatus"]);
        }

        [Fact]
        public void EditedInvoiceIsSentAsSubjectTwoAgainstItsAcceptedRecord()
        {
            AllOk(Send(1));
            AllOk(Inquire(1));
            // With taxStatus set to 4, the resend adds a second TaxTable row for invoice 1 and
            // moves it to RE_PROCESSING, and inquiry brings it to RE_UPLOADED.
            DBConn.GetInstance().GetCommand("update faktor01 set taxStatus = 4 where invIden = 1").ExecuteNonQuery();
            AllOk(Send(1));
            Assert.Equal(2, DBUtils.Select("select * from TaxTable where invoiceIden = 1", "t").Tables["t"].Rows.Count);
            Assert.Equal(Faktor01DB.RE_PROCESSING, (int)TestEnv.TaxRow(1)["taxStatus"]);
            AllOk(Inquire(1));
            Assert.Equal(Faktor01DB.RE_UPLOADED, (int)TestEnv.TaxRow(1)["taxStatus"]);
        }

        [Fact]
        public void CancelSendsTheHeaderOnlyAndManualCancelNamesTheChosenRecord()
        {
            // Cancelling before any upload is refused. After upload and success, cancel moves the
            // invoice to CANCEL_PROCESSING, and inquiry then moves it to CANCELED.
            Assert.Contains("امکان ابطال این فاکتور وجود ندارد", main.CancelRow(TestEnv.Row(main, 1))[0].StatusMessage);
            AllOk(Send(1));
            AllOk(Inquire(1));
            AllOk(main.CancelRow(TestEnv.Row(main, 1)));
            Assert.Equal(Faktor01DB.CANCEL_PROCESSING, (int)TestEnv.TaxRow(1)["taxStatus"]);
            AllOk(Inquire(1));
            Assert.Equal(Faktor01DB.CANCELED, (int)TestEnv.TaxRow(1)["taxStatus"]);

            // Manual cancel is given the grid row with sn 1. It adds a third TaxTable row for
            // invoice 1, and the invoice stays CANCELED after inquiry.
            DataGridViewRow first = TestEnv.Grid(main).Rows.Cast<DataGridViewRow>().First(r => Convert.ToInt64(r.Cells["sn"].Value) == 1);
            AllOk(main.ManualCancelRow(first));
            AllOk(Inquire(1));
            Assert.Equal(Faktor01DB.CANCELED, (int)TestEnv.TaxRow(1)["taxStatus"]);
            Assert.Equal(3, DBUtils.Select("select * from TaxTable where invoiceIden = 1", "t").Tables["t"].Rows.Count);
        }

        [Fact]
        public void LinkedReturnIsSentAsSubjectFourAfterItsSale()
        {
            AllOk(Send(3));
            AllOk(Inquire(3));
            // LinkReturn acts on the selected rows, here sale 3 and return 4, so they are selected
            // again before each call. Linking marks the sale HAS_RETURN, and a second link is
            // refused with a dialog.
            TestEnv.Select(main, 3, 4);
            main.LinkReturn(true);
            Assert.Equal(Faktor01DB.HAS_RETURN, (int)TestEnv.TaxRow(3)["taxStatus"]);

            TestEnv.Select(main, 3, 4);
            Assert.Contains("قبلا برای این فاکتور مرجوعی", Assert.Single(TestEnv.Dialogs(() => main.LinkReturn(true))));

            AllOk(Send(4));
            AllOk(Inquire(4));
            Assert.Equal(Faktor01DB.UPLOADED, (int)TestEnv.TaxRow(4)["taxStatus"]);

            TestEnv.Select(main, 3, 4);
            // Unlinking after the return has been uploaded sets the sale to RE_UPLOADED and
            // empties TaxReturnInvoice.
            main.LinkReturn(false);
            Assert.Equal(Faktor01DB.RE_UPLOADED, (int)TestEnv.TaxRow(3)["taxStatus"]);
            Assert.Equal(0, DBUtils.Select("select * from TaxReturnInvoice", "t").Tables["t"].Rows.Count);
        }

        [Fact]
        public void RefusedInvoiceLandsFailedWithTheServiceErrors()
        {
            // A record that the service never accepted stands as the one to cancel.
            DBConn.GetInstance().GetCommand("update TaxTable set uploadStatus = 1, referenceNO = 'old' where invoiceIden = 3; " +
                "update faktor01 set taxStatus = 3 where invIden = 3").ExecuteNonQuery();
            // The cancel is sent, but inquiry reports an error. The service's IRTAXID_UNKNOWN
            // lands in errStr, the record becomes FAILED and the invoice returns to RE_UPLOADED.
            AllOk(main.CancelRow(TestEnv.Row(main, 3)));
            List<SendReport> inquiry = Inquire(3);
            Assert.Equal(SendReport.STATUS_ERROR, inquiry[0].Status);
            Assert.Contains("IRTAXID_UNKNOWN", (string)TestEnv.TaxRow(3)["errStr"]);
            Assert.Equal(TaxTableDB.FAILED, (int)TestEnv.TaxRow(3)["uploadStatus"]);
            Assert.Equal(Faktor01DB.RE_UPLOADED, (int)TestEnv.TaxRow(3)["taxStatus"]);
        }

        [Fact]
        public void UnsetTaxSettingsStopTheSendWithTheirMessages()
        {
            // The blanked settings are not restored between passes, so each pass leaves one more
            // key empty. Every send is refused with the settings message, and invoice 1's record
            // stays IDLE.
            foreach (string key in new[] { PrefMngTbl.CERTIFICATE, PrefMngTbl.PRIVATE_KEY, PrefMngTbl.ECONOMIC_KEY, PrefMngTbl.CLIENT_ID_KEY })
            {
                PrefMngTbl.Write(key, "");
                Assert.Contains("در قسمت تنظیمات آنرا تعیین نمایید", Send(1)[0].StatusMessage);
            }
            Assert.Equal(TaxTableDB.IDLE, (int)TestEnv.TaxRow(1)["uploadStatus"]);
        }

        [Fact]
        public void AnErrorReplyOfTheServiceIsShownAndReported()
        {
            // A certificate of another key: the service refuses the token's signature.
            string other = TestEnv.Run + "/other.crt";
            // Needs openssl on the PATH; WaitForExit makes sure the certificate exists before it
            // is saved. The service's refusal appears both in one dialog and in the row's report.
            System.Diagnostics.Process.Start("openssl", "req -x509 -newkey rsa:2048 -nodes -keyout " + TestEnv.Run + "/other.pem -out " + other + " -days 1 -subj /CN=other").WaitForExit();
            PrefMngTbl.Write(PrefMngTbl.CERTIFICATE, other);
            List<SendReport> sent = null;
            Assert.Contains("TOKEN_INVALID", Assert.Single(TestEnv.Dialogs(() => sent = Send(1))));
            Assert.Contains("TOKEN_INVALID", sent[0].StatusMessage);
        }

        [Fact]
        public void BillTypeIsChosenForTheSelectedInvoice()
        {
            // Invoice 2 accepts type 2 but refuses type 1.
            main.SetBillType(TestEnv.Row(main, 2), Invoice.BILL_TYPE_2);
            Assert.Equal(2, (int)TestEnv.TaxRow(2)["billType"]);
            Assert.Throws<ExceptionMoadian>(() => main.SetBillType(TestEnv.Row(main, 2), Invoice.BILL_TYPE_1));
        }

        [Fact]
        public void InquiryRangeIsKeptForTheRequestWithoutAPlus()
        {
            using (FrmInquiryRange range = new FrmInquiryRange())
            {
                range.Show();
                // An impossible month is refused with a dialog. Then the range from the first of
                // the current Persian month to today is accepted, and the dialog closes with OK.
                TestEnv.Control<HintTextBox>(range, "TxtStart").RealText = "1403/13/01";
                Assert.Contains("تاریخ وارد شده صحیح نمی باشد", Assert.Single(TestEnv.Dialogs(() => TestEnv.Control<Button>(range, "BtnOk").PerformClick())));
                System.Globalization.PersianCalendar pc = new System.Globalization.PersianCalendar();
                DateTime today = DateTime.Today;
                TestEnv.Control<HintTextBox>(range, "TxtStart").RealText = new PersianDate(pc.GetYear(today), pc.GetMonth(today), 1).ToString();
                TestEnv.Control<HintTextBox>(range, "TxtEnd").RealText = new PersianDate(pc.GetYear(today), pc.GetMonth(today), pc.GetDayOfMonth(today)).ToString();
                TestEnv.Control<Button>(range, "BtnOk").PerformClick();
                Assert.Equal(DialogResult.OK, range.DialogResult);
            }
            // GetStartEnd gives local midnight of the month's first day and of tomorrow, converted
            // to UTC and written with a literal 'Z', so neither string carries a '+' offset.
            FrmInquiryRange.GetStartEnd(out string start, out string end);
            Assert.Equal(DateTime.Today.AddDays(1 - new System.Globalization.PersianCalendar().GetDayOfMonth(DateTime.Today)).ToUniversalTime().ToString("yyyy-MM-dd'T'HH:mm:ss'Z'"), start);
            Assert.Equal(DateTime.Today.AddDays(1).ToUniversalTime().ToString("yyyy-MM-dd'T'HH:mm:ss'Z'"), end);
            Assert.DoesNotContain("+", start + end);
        }

        [Fact]
        public void SettingsAreSavedThenReadBack()
        {
            using (FrmSettings settings = new FrmSettings())
            {
                settings.Show();
                // The form loads the saved key path and the first currency entry.
                Assert.Equal(TestEnv.Run + "/keys/private.pem", TestEnv.Control<TextBox>(settings, "TxtPrivateKey").Text);
                Assert.Equal(0, TestEnv.Control<ComboBox>(settings, "CmbCurrency").SelectedIndex);
                TestEnv.Control<TextBox>(settings, "TxtClientId").Text = "B12345 ";
                TestEnv.Control<ComboBox>(settings, "CmbCurrency").SelectedIndex = 1;
                TestEnv.Control<ComboBox>(settings, "CmbBillType").SelectedIndex = 2;
                // On save the client id is trimmed, currency index 1 is stored as multiplier 10,
                // and bill-type index 2 as BILL_DETECTION_NAT_CODE.
                settings.SaveSettings();
            }
            Assert.Equal("B12345", Pref.GetUniquClientId());
            Assert.Equal(10, Pref.CurrencyMulti());
            Assert.Equal(PrefMngTbl.BILL_DETECTION_NAT_CODE, PrefMngTbl.Read(PrefMngTbl.BILL_TYPE_DETECTION, 0));

            // Currency type 0 matches no entry, so the combo box shows no selection (-1) and
            // saving throws.
            PrefMngTbl.Write(PrefMngTbl.CURRENCY_TYPE, 0);
            using (FrmSettings again = new FrmSettings())
            {
                again.Show();
                Assert.Equal("B12345", TestEnv.Control<TextBox>(again, "TxtClientId").Text);
                Assert.Equal(2, TestEnv.Control<ComboBox>(again, "CmbBillType").SelectedIndex);
                Assert.Equal(-1, TestEnv.Control<ComboBox>(again, "CmbCurrency").SelectedIndex);
                Assert.Throws<ExceptionMoadian>(() => again.SaveSettings());
            }
        }
    }
}
