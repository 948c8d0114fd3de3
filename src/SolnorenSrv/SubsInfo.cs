/*
 * Queries the subscription server and caches the parsed reply in a static instance shared by all
 * callers. GetInfo lets one caller through at a time with a mutex. It returns the cache unless
 * requery is set or no cache exists, and it clears the cache on empty credentials or on any
 * failure, after showing the error. IsSubsValid reads only the cached result, offers the
 * activation form when the subscription is not active, and calls the given updater once that form
 * closes.
 */
using System;
using System.Collections.Specialized;
using System.Net;
using System.Text;
using TstJWS.MoadianLib;
using TstJWS.MoadianLib.SrvResponse;
using TstJWS.MoadianLib.Utils;
using System.Text.Json.Nodes;
using System.Text.Json;
using System.Windows.Forms;
using TstJWS.UI;
using System.Threading;

namespace TstJWS.SolnorenSrv
{
    class SubsInfo
    {
        public static readonly String HAS_SUBS_YES = "YES";
        public static readonly String HAS_SUBS_NO = "NO";

        public static readonly String STATUS_SUCCESS = "SUCCESS";
        public static readonly String STATUS_ERROR = "ERROR";

        /// <summary>
        /// A Mutex belongs to the thread that acquired it, so the ReleaseMutex in GetInfo runs on
        /// the same thread that waited.
        /// </summary>
        private static readonly Mutex mutex = new Mutex();  //ensures that only one thread can call GetInfo() at a time
        private static SubsInfo? self = null;

        public String status = null;
        public String hasSubs = null;
        public double lastVer;
        public String lastVerFile;
        public PluginInfo? info;

        public delegate void UIUpdater();

        public class PluginInfo {
            public String pcid;
            public String pname;
            public String pmob;
            public String pass;
            public String expiration;
            public String priceIx;
            public String pemail;
        }

        public static SubsInfo? GetLastQuery(){
            return self;
        }

        internal static SubsInfo? GetInfo(string userId, string pass, string lockDevId, bool requery)
        {
                // The wait happens before the try, so the finally block releases only a mutex this
                // call actually holds.
                mutex.WaitOne(); //blocks until another thread releases the mutex

                try
                {
                    // Any empty argument clears the cache and returns null without contacting the
                    // server. A null argument throws here, and the catch turns that into a message
                    // and a null result.
                    if (userId.Length == 0 || pass.Length == 0 || lockDevId.Length == 0)
                    {
                        self = null;
                        return self;
                    }

                    // The non-short-circuit | works on two plain bools here, so the result equals
                    // that of ||.
                    if (self == null | requery)  //the client code requested to query the server
                        using (WebClient client = new WebClient())
                        {
                            String req = IConst.LOGIN_REQ;

                            JsonObject innerJso = new JsonObject();
                            innerJso["userId"] = userId;
                            innerJso["l"] = pass;                    //password
                            innerJso["lockDevId"] = lockDevId;
                            // The credentials are sent as a JSON string in the inputParam form
                            // field, alongside the pass4call field.
                            JsonObject jso = innerJso;
                            String pass4call = "<PASS4CALL>";

                            NameValueCollection param = new NameValueCollection();
                            param["inputParam"] = jso.ToJsonString();
                            param["pass4call"] = pass4call;


                            // The reply bytes are decoded with the system default encoding, not
                            // UTF-8.
                            string response = System.Text.Encoding.Default.GetString(
                                    client.UploadValues(req, "POST", param)
                                );

                            // The cache is replaced only when the reply parses. If parsing throws,
                            // the catch clears the cache instead.
                            self = ResFactory<SubsInfo>.CreateObject(response);
                        }


                    return self;
                }
                catch (Exception e)
                {
                    // Every failure, whether network or parsing, shows a message box on the
                    // calling thread and clears the cache, so GetLastQuery returns null
                    // afterwards.
                    MessageBox.Show(MoadianErrHandler.AnalyseError(e));
                    self = null;
                    return self;
                }
                finally
                {
                    mutex.ReleaseMutex();    //releases the mutex, so other threads can call GetInfo()
                }
        }


        internal static Boolean IsSubsValid(UIUpdater refreshInfo) {

            // A null cache counts as no subscription, because ?. yields null, which differs from
            // "YES".
            if (GetLastQuery()?.hasSubs != SubsInfo.HAS_SUBS_YES)
            {
                if (MessageBox.Show("برای ارسال فاکتور و استعلام بایستی اشتراک فعال داشته باشید.\nآیا می خواهید اقدام به خرید اشتراک نمایید؟",
                    "", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    FrmActivation frmActivation = new FrmActivation();
                    frmActivation.ShowDialog();
                    // The method still returns false after activation. The caller sees any new
                    // state only through refreshInfo and a later check.
                    refreshInfo();
                }
                return false;
            }
            return true;
        }

    }
}
