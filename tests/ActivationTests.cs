/*
 * Drives the activation form, the subscription query and the update downloader against a local
 * test portal, reaching the forms' private controls and click handlers through reflection. xUnit
 * builds a new instance for each test, so every test starts from a reset database and owns one
 * activation form, which Dispose releases. The licence's device id stays empty, so the form's own
 * code request is refused. Tests that need a code post the request themselves with their own
 * device id, then read the issued code back from the portal's test endpoint.
 */
using System;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Windows.Forms;
using SQLite32;
using TstJWS.MoadianLib.Utils;
using TstJWS.SolnorenSrv;
using TstJWS.UI;
using Xunit;

namespace TstJWS.Tests
{
    /// <summary>
    /// Activation, subscription, licence and update download against the portal, dongle and
    /// browser stand-ins. The licence stays in force, so the device id is empty; the steps behind
    /// it are taken with a device id of the test's own.
    /// </summary>
    public class ActivationTests : IDisposable
    {
        private const string Portal = "http://127.0.0.1:8765/";
        private const string DeviceId = "DEV-T";
        /// <summary>
        /// Random.Next excludes its upper bound, so this appends a seven-digit number from 1000000
        /// to 9999998 to "0912", for example "09124821937". Each test instance therefore gets its
        /// own eleven-digit mobile, and the portal state keyed by it (code, paid flag) is not
        /// shared between tests.
        /// </summary>
        private readonly string mobile = "0912" + new Random().Next(1000000, 9999999);
        /// <summary>
        /// Created with the instance rather than in each test, so Dispose can always release it,
        /// even when a test fails before showing it.
        /// </summary>
        private readonly FrmActivation activation = new FrmActivation();

        public ActivationTests()
        {
            TestEnv.ResetDb();
        }

        public void Dispose()
        {
            activation.Dispose();
        }

        private static T Field<T>(object form, string name)
        {
            // Reads a private instance field by name. A misspelt or renamed control makes GetField
            // return null, and the cast line then throws a NullReferenceException. A change to the
            // form's designer names therefore breaks these tests at run time, not at compile time.
            return (T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        private static void Click(object form, string handler)
        {
            // Calls a private event handler directly with a null sender and empty event args,
            // which bypasses the control itself. A handler that reads its sender would see null
            // here.
            form.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { null, EventArgs.Empty });
        }

        private void Load()
        {
            // Showing the form starts its loading; Pump waits until the LoaderInit picture is
            // hidden. Dialogs returns the texts of the message boxes raised meanwhile, and the
            // load must raise one containing the expected notice.
            Assert.Contains(TestEnv.Dialogs(() =>
            {
                activation.Show();
                TestEnv.Pump(() => !Field<PictureBox>(activation, "LoaderInit").Visible);
            }), t => t.Contains("نسخه اصلی نرم افزار حسابداری"));
        }

        /// <summary>
        /// The code request of the request step, which refuses the empty device id here.
        /// </summary>
        private string RequestCode()
        {
            using (WebClient wc = new WebClient())
            {
                // Mirrors the form's request by hand, with passCall "-" and a JSON userInfo built
                // from this test's mobile, name, device id and email. The code the portal issued
                // for that mobile is then fetched from its test endpoint, and the caller uses it
                // as the verification code.
                wc.UploadValues(IConst.PASS_REQ, new NameValueCollection { ["passCall"] = "-",
                    ["userInfo"] = "{\"userId\":\"" + mobile + "\",\"pname\":\"Test\",\"lockDevId\":\"" + DeviceId + "\",\"pemail\":\"t@t.ir\"}" });
                return wc.DownloadString(Portal + "test/code?mobile=" + mobile);
            }
        }

        [Fact]
        public void LoadShowsTheLoginStepWithTheEmptyDeviceIdOfTheLicence()
        {
            // The licence leaves the device id empty, and the form shows it unchanged, while the
            // saved mobile fills both the entry box and the status label.
            Assert.Equal("", LockMng.GetLockDevID());
            Pref.SaveUserMobileNO("09120000000");
            Load();
            Assert.Equal("", Field<TextBox>(activation, "TxtLockDevId").Text);
            Assert.Equal("09120000000", Field<HintTextBox>(activation, "TxtMobile").RealText);
            Assert.Equal("حساب کاربری فعال: 09120000000", Field<ToolStripStatusLabel>(activation, "lblCurentAccount").Text);
            Assert.True(Field<Panel>(activation, "PnlLogin").Visible);
            Assert.False(Field<Panel>(activation, "PnlBuy").Visible);
        }

        [Fact]
        public void RequestStepRefusesBadEntriesAndTheEmptyDeviceId()
        {
            Load();
            HintTextBox txtMobile = Field<HintTextBox>(activation, "TxtMobile");
            // Each click must raise exactly one dialog, whose text request returns. The checks
            // below walk the validations in the order the handler applies them: empty mobile,
            // non-digits, too short, missing name, malformed email, and finally the empty device
            // id.
            Func<string> request = () => Assert.Single(TestEnv.Dialogs(() => Click(activation, "BtnLoginRequest_Click")));
            Assert.Equal("لطفا شماره موبایل خود را وارد نمایید.", request());
            txtMobile.RealText = "0912abc";
            Assert.StartsWith("شماره موبایل صحیح نمی باشد", request());
            txtMobile.RealText = "0912";
            Assert.StartsWith("شماره موبایل صحیح نمی باشد", request());
            txtMobile.RealText = "9121234567";
            Assert.Equal("لطفا نام و نام خانوادگی را وارد نمایید.", request());
            // A ten-digit entry without its leading zero passes the mobile check and is rewritten
            // with the zero prepended.
            Assert.Equal("09121234567", txtMobile.RealText);
            Field<HintTextBox>(activation, "TxtPersonName").RealText = "Test";
            Field<HintTextBox>(activation, "TxtEmail").RealText = "t@t";
            Assert.StartsWith("ایمیل وارد شده صحیح نمی باشد", request());
            Field<HintTextBox>(activation, "TxtEmail").RealText = "t@t.ir";
            Assert.StartsWith("شناسه قفل سخت افزاری/کامپیوتر ثبت نشده است", request());
        }

        [Fact]
        public void SubscriptionIsValidOnlyWhenThePortalSaysPaid()
        {
            // With an empty device id GetInfo returns null instead of a status; a wrong code (the
            // issued code with "1" appended) gives STATUS_ERROR.
            Assert.Null(SubsInfo.GetInfo(mobile, "x", "", true));
            string code = RequestCode();
            Assert.Equal(SubsInfo.STATUS_ERROR, SubsInfo.GetInfo(mobile, code + "1", DeviceId, true).status);

            SubsInfo info = SubsInfo.GetInfo(mobile, code, DeviceId, true);
            Assert.Equal(SubsInfo.STATUS_SUCCESS, info.status);
            Assert.Equal(SubsInfo.HAS_SUBS_NO, info.hasSubs);
            Assert.Equal(mobile, info.info.pmob);
            bool valid = true;
            // The unpaid account makes IsSubsValid ask about an active subscription; answering No
            // makes it return false.
            Assert.Contains("اشتراک فعال", Assert.Single(TestEnv.Dialogs(() => valid = SubsInfo.IsSubsValid(() => { }), DialogResult.No)));
            Assert.False(valid);

            using (WebClient wc = new WebClient())
                wc.UploadValues(Portal + "test/set-paid", new NameValueCollection { ["mobile"] = mobile });
            Assert.Equal(SubsInfo.HAS_SUBS_YES, SubsInfo.GetInfo(mobile, info.info.pass, DeviceId, true).hasSubs);
            Assert.True(SubsInfo.IsSubsValid(() => { }));
            // GetLastQuery keeps the most recent reply, including the latest version number the
            // portal reports.
            Assert.Equal(9.23, SubsInfo.GetLastQuery().lastVer);
        }

        [Fact]
        public void VerifyStepSavesTheAccountThenThePurchasePageAndLogOutUseIt()
        {
            Load();
            Field<TextBox>(activation, "TxtLockDevId").Text = DeviceId;
            Field<HintTextBox>(activation, "TxtMobile").RealText = mobile;
            Field<TextBox>(activation, "TxtVerifyPass").Text = RequestCode();
            // Verification stores the mobile, email and the portal's pass in Pref, then switches
            // to the purchase panel, which the Pump below waits for.
            Click(activation, "BtnVerifyPass_Click");
            TestEnv.Pump(() => Field<Panel>(activation, "PnlBuy").Visible);

            Assert.Equal(mobile, Pref.GetUserMobileNO());
            Assert.Equal("t@t.ir", Pref.GetUserEmail());
            Assert.Equal(SubsInfo.GetLastQuery().info.pass, Pref.GetL());
            Assert.Equal("* شما هنوز اشتراکی خریداری نکرده اید.", Field<Label>(activation, "LblBuyDesc").Text);

            string log = Environment.GetEnvironmentVariable("XDG_OPEN_LOG");
            // The URL opener named by XDG_OPEN_LOG writes the opened address to this file.
            // Deleting it first makes the wait below end only once this click has opened its page.
            File.Delete(log);
            Click(activation, "button3_Click");
            TestEnv.Pump(() => File.Exists(log));
            // The purchase address carries the mobile, the stored pass and the device id typed
            // into TxtLockDevId, so it depends on the verify step having saved the pass.
            Assert.Equal("https://solnoren.example/buy-obrania.php?pmob=" + mobile + "&pass=" + Pref.GetL() + "&pcid=" + DeviceId + "&appType=S",
                File.ReadAllText(log).Trim());

            Assert.Equal("از حساب کاربری خارج شدید.", Assert.Single(TestEnv.Dialogs(() => Click(activation, "logout_Click"))));
            // Logging out clears the stored pass, which GetL then returns as empty.
            Assert.Equal("", Pref.GetL());
        }

        [Fact]
        public void DownloaderUnpacksTheNewVersionAndRecordsItOrShowsItsError()
        {
            // A missing archive ends with lblError showing the error prefix. A real archive ends
            // with lblDone, records its version and keeps its extract folder, where the archive's
            // readme.txt must appear.
            using (frmDownloader bad = new frmDownloader(Portal + "updates/none.zip", 9.5))
            {
                bad.Show();
                TestEnv.Pump(() => Field<Label>(bad, "lblError").Visible);
                Assert.StartsWith("خطا: ", Field<Label>(bad, "lblError").Text);
            }
            using (frmDownloader downloader = new frmDownloader(Portal + "updates/TstJWS-9.23.zip", 9.23))
            {
                downloader.Show();
                TestEnv.Pump(() => Field<Label>(downloader, "lblDone").Visible);
            }
            Assert.Equal(9.23, Pref.GetLastDownloadedVer());
            Assert.True(File.Exists(Path.Combine(Pref.GetLastExtractFolder(), "readme.txt")));
        }
    }
}
