/*
 * Single access point for settings held in two stores. Properties.Settings holds "l", the last
 * downloaded version and the extract folder; the Pref_Mng table, through PrefMngTbl, holds user
 * details, ids, key and certificate paths and the currency. Getters for required values throw
 * ExceptionMoadian with a Persian hint when the value is empty, so invoice creation stops early.
 * The debug flag lives only in memory.
 */
using System;

namespace TstJWS.MoadianLib.Utils
{
    class Pref
    {
        /// <summary>
        /// Starts off at each launch and is never persisted.
        /// </summary>
        private static Boolean debuggingEnabled = false;

        public static double AppVersion()
        {
            // The version is a constant compiled into the program.
            return 9.22;
        }

        public static string GetL()
        {
            return TstJWS.Properties.Settings.Default["l"].ToString();
        }
        public static void SetL(string l)
        {
            // Save writes the settings straight away, so the value survives a restart.
            TstJWS.Properties.Settings.Default["l"] = l;
            TstJWS.Properties.Settings.Default.Save();
        }

        // __________________________ user's name and ID card _____________________________

        // _______ SaveUserMobileNO
        public static void SaveUserMobileNO(string mobNO)
        {
            PrefMngTbl.Write(PrefMngTbl.USER_MOBILE_NO, mobNO);
        }
        public static void SaveUserEmail(string email)
        {
            PrefMngTbl.Write(PrefMngTbl.USER_EMAIL, email);
        }
        public static string GetUserEmail()
        {
            // Returns an empty string when the key is missing, and also after a read error, which
            // PrefMngTbl has already reported.
            return PrefMngTbl.Read(PrefMngTbl.USER_EMAIL, "");
        }
        // _______ GetUserMobileNO
        public static string GetUserMobileNO()
        {
            return PrefMngTbl.Read(PrefMngTbl.USER_MOBILE_NO, "");
        }

        // _______ SaveUserAlias
        public static void SaveUserAlias(string alias)
        {
            PrefMngTbl.Write(PrefMngTbl.USER_ALIAS, alias);
        }

        // _______ GetUserAlias
        public static string GetUserAlias()
        {
            return PrefMngTbl.Read(PrefMngTbl.USER_ALIAS, "");
        }

        // ________________________________ GetUniquClientId _______________________________
        public static string GetUniquClientId()
        {
            // An empty result covers both a missing key and a failed read, and either one throws.
            String ret = PrefMngTbl.Read(PrefMngTbl.CLIENT_ID_KEY, "");
            if (ret == "")
            {
                throw new ExceptionMoadian("شناسه یکتای سامانه مودیان مشخص نشده است.\nدر قسمت تنظیمات آنرا تعیین نمایید.");
            }
            return ret;
        }

        // _______________________________ GetSellerEconomicCode ____________________________
        public static string GetSellerEconomicCode()
        {
            String ret = PrefMngTbl.Read(PrefMngTbl.ECONOMIC_KEY, "");
            if (ret == "")
            {
                throw new ExceptionMoadian("کد اقتصادی مشخص نشده است.\nدر قسمت تنظیمات آنرا تعیین نمایید.");
            }
            return ret;
        }

        internal static bool DoDebug()
        {
            return debuggingEnabled;
        }

        internal static void SetDoDebug(bool val)
        {
            debuggingEnabled = val;
        }

        internal static string PrivateKeyPath()
        {
            String ret = PrefMngTbl.Read(PrefMngTbl.PRIVATE_KEY, "");
            if (ret == "")
            {
                throw new ExceptionMoadian("کلید خصوصی سامانه مودیان مشخص نشده است.\nدر قسمت تنظیمات آنرا تعیین نمایید.");
            }
            return ret;
        }

        internal static string CertificatePath()
        {
            String ret = PrefMngTbl.Read(PrefMngTbl.CERTIFICATE, "");
            if (ret == "")
            {
                 throw new ExceptionMoadian("گواهی دیجیتال میانی سامانه مودیان مشخص نشده است\nدر قسمت تنظیمات آنرا تعیین نمایید.");
            }
            return ret;
        }

        // ______________________________________ U P D A T E ________________________________

        public static void SaveLastDownloadedVer(double version)
        {
            TstJWS.Properties.Settings.Default["LAST_DL_VER"] = version;
            TstJWS.Properties.Settings.Default.Save();
        }

        public static double GetLastDownloadedVer()
        {
            // The unboxing cast needs the setting to be stored as a double; any other type throws
            // InvalidCastException.
            return (double) TstJWS.Properties.Settings.Default["LAST_DL_VER"];
        }

        internal static void SaveLastExtractFolder(string extractFolder)
        {
            TstJWS.Properties.Settings.Default["LAST_FOLDER"] = extractFolder;
            TstJWS.Properties.Settings.Default.Save();
        }

        public static string GetLastExtractFolder()
        {
            return (string) TstJWS.Properties.Settings.Default["LAST_FOLDER"];
        }

        // واحد پول
        /** دو مقدار صفر و یک برای سازگاری با قبل مجاز است.
        ;  در نرم افزار اصلی واحد پول از طریق تنظیمات فاکتور قابل تعیین است و یک و صفر نشان دهنده عدم تعیین است.
        ; کلید پاسخ یعنی واحد پول          قیمت های 
        ; BiLi_CurrencyType	 Rial=1	          Toman=10	  Dollar=10000    
        ***/
        public static int CurrencyMulti(bool raiseExp)
        {
            // Returns -1 when the key is missing. A stored value that is not numeric throws
            // FormatException from int.Parse.
            int ret = PrefMngTbl.Read(PrefMngTbl.CURRENCY_TYPE, -1);
            // In strict mode only 1, 10 or 10000 passes. With raiseExp false the raw value, such
            // as -1 or 0, is returned.
            if (raiseExp && ret != 1 && ret != 10 && ret != 10000)
            {
                throw new ExceptionMoadian("لطفا واحد پول در قسمت تنظیمات را تعیین نمایید.");
            }
            return ret;
        }
        public static void SaveCurrencyMulti(int curr)
        {
            // Only the three allowed multipliers are stored, as text through Write(int); anything
            // else throws without writing.
            switch (curr)
            {
                // 1 rial , 10 toman , 10000 dollar
                case 1:
                case 10:
                case 10000:
                    PrefMngTbl.Write(PrefMngTbl.CURRENCY_TYPE, curr);
                    break;
                default:
                    throw new ExceptionMoadian("واحد پول بدرستی تعیین نشده است.");
            }
        }
        public static int CurrencyMulti()
        {
            return CurrencyMulti(true);
        }
        /// <summary>
        /// Any exception from the strict check, including FormatException, is shown in a dialog and
        /// turned into false.
        /// </summary>
        public static bool CheckCurrency()
        {
            try
            {
                Pref.CurrencyMulti(true);
            }
            catch (Exception ex)
            {
                new UI.FrmDialog(ex.Message).ShowDialog();
                return false;
            }
            return true;
        }
    }
}
