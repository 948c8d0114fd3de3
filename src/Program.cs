using System;
using System.Windows.Forms;
using TstJWS.MoadianLib.API;
using TstJWS.MoadianLib.DB;
using TstJWS.MoadianLib.Utils;
using TstJWS.UI;

namespace TstJWS
{
    static class Program
    {
        /// <summary>
        /// The first argument picks the tax server: L (local copy), S (sandbox) or M; none or any
        /// other gives the production service.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            DebugMng.CleanDebugFile();
            TaxAPI.SetAPIURL(args.Length > 0 ? Array.IndexOf(TaxAPI.SERVERT_STR, args[0].ToUpperInvariant()) : TaxAPI.SERVER_MOADIAN);
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new FrmMain());
            DBConn.CloseDB();
        }
    }
}
