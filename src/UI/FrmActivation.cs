/*
 * Walks a user through three panels (login details, then a one-time code, then subscription
 * status) and keeps the results in Pref so later opens can skip straight to the status panel. On
 * load it reads the device lock id off the UI thread, fills the fields from Pref, and calls
 * SubsInfo.GetInfo with the stored value from Pref.GetL(); success shows the buy panel, and
 * anything else shows the login panel. The login button posts the entered details to
 * IConst.PASS_REQ, and a dbStatus of UPDATED or INSERTED opens the code panel. Verifying the code
 * calls SubsInfo.GetInfo again, saves the returned account data to Pref and shows the buy panel.
 * The buy button and logout both work from those same Pref values, so they rely on a successful
 * load or verification having stored them.
 */
using System;
using System.Collections.Specialized;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading.Tasks;
using System.Windows.Forms;
using TstJWS.SolnorenSrv;
using TstJWS.MoadianLib;
using TstJWS.MoadianLib.DB;
using TstJWS.MoadianLib.Utils;

namespace TstJWS.UI
{
    public partial class FrmActivation : Form
    {
        public FrmActivation()
        {
            InitializeComponent();
        }

        private void BtnCloseForm_Click(object sender, EventArgs e)
        {
            this.Close();
        }
       
        /// <summary>
        /// Checks run in order and each failure shows a message and returns before any network
        /// call; the empty check must come first because the leading-zero test below indexes
        /// RealText[0].
        /// </summary>
        private async void BtnLoginRequest_Click(object sender, EventArgs e)
        {
            if (TxtMobile.RealText == "")
            {
                MessageBox.Show("لطفا شماره موبایل خود را وارد نمایید.");
                return;
            }
            if (!TxtMobile.RealText.All(c => char.IsDigit(c)))
            {
                MessageBox.Show("شماره موبایل صحیح نمی باشد. لطفا آنرا بررسی نمایید.");
                return;
            }
            // Example: "9121234567" (10 digits) becomes "09121234567" and passes the length check,
            // while "09121234567" is left as it is; a 12-character entry fails either way.
            if (TxtMobile.RealText[0] != '0')
            {
                TxtMobile.RealText = "0" + TxtMobile.RealText;
            }
            if (TxtMobile.RealText.Length != 11)
            {
                MessageBox.Show("شماره موبایل صحیح نمی باشد. لطفا آنرا بررسی نمایید.");
                return;
            }
            if (TxtPersonName.RealText == "")
            {
                MessageBox.Show("لطفا نام و نام خانوادگی را وارد نمایید.");
                return;
            }
            if (!IsValidEmail())
            {
                MessageBox.Show("ایمیل وارد شده صحیح نمی باشد. لطفا آنرا بررسی نمایید.");
                return;
            }
            // TxtLockDevId is filled by FrmActivation_Load from LockMng.GetLockDevID, so an empty
            // value blocks the request here.
            if (TxtLockDevId.Text == "")
            {
                MessageBox.Show("شناسه قفل سخت افزاری/کامپیوتر ثبت نشده است.\n" +
                    "لطفا ابتدا نسخه اصلی نرم افزار حسابداری کسبه را خریداری نمایید.\n" +
                    "سپس اقدام به فعالسازی افزونه سامانه مودیان نمایید.\n" +
                    "برای خرید نسخه اصلی از طریق وبسایت کسبه یا به صورت تلفنی اقدام نمایید.\n" +
                    "تلفن تماس: 02100000000\n" +
                    "وبسایت: https://solnoren.example");
                return;
            }
            try
            {
                // The loader is shown and the button disabled so a second request can't start
                // while one is pending; both are restored on the normal path and in the catch.
                PicLoaderLogin.Show();
                BtnLoginRequest.Enabled = false;

                string url = IConst.PASS_REQ;
                // The four fields are sent as one JSON string in the "userInfo" form value, next
                // to "passCall".
                JsonObject d = new JsonObject
                {
                    { "userId", TxtMobile.RealText },
                    { "pname", TxtPersonName.RealText },
                    { "lockDevId", TxtLockDevId.Text },
                    { "pemail", TxtEmail.RealText }
                };

                using (System.Net.WebClient wc = new System.Net.WebClient())
                {
                    NameValueCollection data = new NameValueCollection
                    {
                        ["userInfo"] = JsonSerializer.Serialize<JsonObject>(d),
                        ["passCall"] = "YOUR_PASS_CALL"
                    };
                    string? responseStr = "";
                    // UploadValues blocks, so it runs on a pool thread; the await resumes on the
                    // UI thread, which is why the panel changes below touch controls directly.
                    await Task.Run(() =>
                    {
                        responseStr = System.Text.Encoding.Default.GetString(wc.UploadValues(url, "POST", data));
                    });
                    // A reply that isn't JSON or has no dbStatus property throws here, and the
                    // catch reports it through MoadianErrHandler.AnalyseError.
                    string? x = JsonSerializer.Deserialize<JsonNode>(responseStr)!["dbStatus"]!.ToString();
                    if (x == "UPDATED" || x == "INSERTED")
                    {
                        this.PnlLogin.Hide();
                        // y = 114 is the same spot used for PnlBuy, so whichever step is showing
                        // sits in one place below the header image.
                        this.PnlPass.Location = new Point(this.PnlLogin.Left, 114);
                        this.PnlPass.Show();
                        this.TxtVerifyPass.Focus();
                    }
                    else
                    {
                        MessageBox.Show("خطایی در روند کار پیش آمد\n" + responseStr);
                    }
                }
                this.PicLoaderLogin.Hide();
                this.BtnLoginRequest.Enabled = true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(MoadianErrHandler.AnalyseError(ex));
                this.PicLoaderLogin.Hide();
                this.BtnLoginRequest.Enabled = true;
            }
        }
        
        private bool IsValidEmail()
        {
            int index1 = this.TxtEmail.RealText.IndexOf("@");
            if (index1 == -1 || index1 == 0 || index1 == this.TxtEmail.RealText.Length - 1)
            {
                return false;
            }

            int index2 = this.TxtEmail.RealText.IndexOf(".", index1 + 1);
            if (index2 == -1 || index2 == this.TxtEmail.RealText.Length - 1)
            {
                return false;
            }

            return true;
        }

        private void button2_Click(object sender, EventArgs e)
        {
            this.PnlLogin.Show();
            this.PnlPass.Hide();
        }

        /// <summary>
        /// The early return happens before the loader and button change; after that point the
        /// finally restores both on every path.
        /// </summary>
        private async void BtnVerifyPass_Click(object sender, EventArgs e)
        {
            if (this.TxtVerifyPass.Text == "")
            {
                MessageBox.Show("لطفا کلمه عبور را وارد نمایید.");
                return;
            }
           
            PicLoaderPass.Show();
            this.BtnVerifyPass.Enabled = false;
            try
            {
                SubsInfo? x = null;

                await Task.Run(() =>
                {
                    // A null result and a non-SUCCESS status are told apart below: null adds an
                    // extra phrase about the account details to the error message.
                    x = SubsInfo.GetInfo(TxtMobile.RealText, TxtVerifyPass.Text, this.TxtLockDevId.Text, true);
                });

                if (x != null && x.status == "SUCCESS")
                {
                    // These stored values are what FrmActivation_Load and button3_Click read back
                    // later, so a successful verification lets the next open skip the login step.
                    Pref.SetL(x.info!.pass);
                    Pref.SaveUserMobileNO(x.info?.pmob!);
                    Pref.SaveUserAlias(x.info?.pname!);
                    Pref.SaveUserEmail(x.info?.pemail!);

                    // PicError and PicSuccess share one location, so each branch shows one and
                    // hides the other. An empty expiration means no subscription was ever bought;
                    // otherwise the date is shown through PersianDate.addSeparator as the end of
                    // an expired one.
                    if (x.hasSubs == SubsInfo.HAS_SUBS_YES)
                    {
                        this.LblBuyDesc.Text = "* شما تا تاریخ " + PersianDate.addSeparator(x.info?.expiration) + " دارای اشتراک فعال می باشید.";
                        this.PicError.Hide();
                        this.PicSuccess.Show();
                    }
                    else
                    {
                        if (x.info?.expiration == "") this.LblBuyDesc.Text = "* شما هنوز اشتراکی خریداری نکرده اید.";
                        else this.LblBuyDesc.Text = "* اشتراک شما در تاریخ " + PersianDate.addSeparator(x.info?.expiration) + " پایان یافته است.";
                        this.PicError.Show();
                        this.PicSuccess.Hide();
                    }

                    this.PnlBuy.Show();
                    this.PnlBuy.Location = new Point(this.PnlLogin.Left, 114);
                    this.PnlPass.Hide();
                }
                else
                {
                    string vc = "";
                    if (x == null)
                    {
                        vc = "یا اطلاعات حساب کاربری ";
                    }
                    MessageBox.Show("کلمه عبور " + vc + "صحیح نمی باشد");
                }
                
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            finally
            {
                PicLoaderPass.Hide();
                this.BtnVerifyPass.Enabled = true;
            }
        }

        /// <summary>
        /// The URL is built from Pref values saved by a successful verification, plus the device id
        /// and DBConn's connection type, so it carries the account's current state.
        /// </summary>
        private void button3_Click(object sender, EventArgs e)
        {
            string url = @"https://solnoren.example/buy-obrania.php?pmob=" + Pref.GetUserMobileNO()
                + "&pass=" + Pref.GetL() + "&pcid=" + this.TxtLockDevId.Text + "&appType=" + DBConn.GetInstance().ConnTypeStr;
            // Mono's shell execute no longer hands a URL to xdg-open, so it is called by name there.
            if (Environment.OSVersion.Platform == PlatformID.Unix)
                Process.Start("xdg-open", "\"" + url + "\"");
            else
                Process.Start(url);
        }

        /// <summary>
        /// The device id is read on a pool thread, and the await returns to the UI thread before
        /// the saved mobile, alias and email are copied into the fields.
        /// </summary>
        private async void FrmActivation_Load(object sender, EventArgs e)
        {
            await Task.Run(() => this.TxtLockDevId.Text = LockMng.GetLockDevID());
            this.TxtMobile.RealText = Pref.GetUserMobileNO();
            this.TxtPersonName.RealText = Pref.GetUserAlias();
            this.TxtEmail.RealText = Pref.GetUserEmail();
            // The status bar shows the stored mobile number, or a prompt to create an account when
            // none is saved.
            if (this.TxtMobile.RealText != "")
            {
                this.lblCurentAccount.Text = "حساب کاربری فعال: " + this.TxtMobile.RealText;
            }
            else
            {
                this.lblCurentAccount.Text = "بایستی حساب کاربری ایجاد نمایید";
            }
            if (this.TxtLockDevId.Text == "")
            {
                MessageBox.Show("دقت نمایید که شما هنوز نسخه اصلی نرم افزار حسابداری کسبه را خریداری نکرده اید. " +
                    "برای فعالسازی افزونه سامانه مودیان ابتدا بایستی اقدام به خرید نرم افزار حسابداری کسبه نمایید. " +
                    "برای خرید هم به صورت آنلاین و هم به صورت تماس تلفنی می توانید اقدام نمایید.\n" +
                    "تلفن تماس: 02100000000\n" +
                    "وبسایت: https://solnoren.example");
            }
            try
            {
                // The whole subscription check runs on a pool thread; the panel and icon changes
                // go through Invoke. Any exception thrown by GetInfo comes back out of the awaited
                // task and is shown by the catch below.
                await Task.Run(() =>
                {
                    SubsInfo? x = SubsInfo.GetInfo(this.TxtMobile.RealText, Pref.GetL(), this.TxtLockDevId.Text, true);

                    if (x == null || x.status != SubsInfo.STATUS_SUCCESS)
                    {
                        this.Invoke(new MethodInvoker(() =>
                        {
                            this.PnlLogin.Show();
                            this.PnlPass.Hide();
                            this.PnlBuy.Hide();
                        }));
                    }
                    else
                    {
                        if (x.hasSubs == SubsInfo.HAS_SUBS_YES)
                        {
                            this.LblBuyDesc.Text = "* شما تا تاریخ " + PersianDate.addSeparator(x.info!.expiration) + " دارای اشتراک فعال می باشید.";
                            // The buy button's caption changes with the state, giving a different
                            // wording for renewing than for a first purchase.
                            this.BtnBuySubs.Text = "تمدید اشتراک";
                            this.Invoke(new MethodInvoker(() =>
                            {
                                this.PicError.Hide();
                                this.PicSuccess.Show();
                            }));
                        }
                        else
                        {
                            this.BtnBuySubs.Text = "خرید اشتراک و فعالسازی";
                            if (x.info!.expiration == "") this.LblBuyDesc.Text = "* شما هنوز اشتراکی خریداری نکرده اید.";
                            else this.LblBuyDesc.Text = "* اشتراک شما در تاریخ " + PersianDate.addSeparator(x.info?.expiration) + " پایان یافته است.";

                            this.Invoke(new MethodInvoker(() =>
                            {
                                this.PicError.Show();
                                this.PicSuccess.Hide();
                            }));
                        }

                        this.Invoke(new MethodInvoker(() =>
                        {
                            this.PnlBuy.Show();
                            this.PnlBuy.Location = new Point(this.PnlLogin.Left, 114);
                            this.PnlPass.Hide();
                            this.PnlLogin.Hide();
                        }));
                    }

                    // LoaderInit is hidden once either branch has finished.
                    this.Invoke(new MethodInvoker(() =>
                    {
                        this.LoaderInit.Hide();
                    }));
                });
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Clears the code field each time the panel appears, so returning through the back button
        /// and requesting again starts with an empty field.
        /// </summary>
        private void PnlPass_VisibleChanged(object sender, EventArgs e)
        {
            if (PnlPass.Visible)
            {
                this.TxtVerifyPass.Text = "";
            }
        }

        private void FrmActivation_FormClosed(object sender, FormClosedEventArgs e)
        {
        }

        /// <summary>
        /// Only the value stored through Pref.SetL is cleared; the saved mobile, alias and email
        /// stay and still fill the login fields the next time the form loads.
        /// </summary>
        private void logout_Click(object sender, EventArgs e)
        {
            Pref.SetL("");
            MessageBox.Show("از حساب کاربری خارج شدید.");
            this.Close();
        }
    }
}
