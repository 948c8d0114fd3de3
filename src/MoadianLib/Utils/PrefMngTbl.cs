/*
 * Key/value storage in the Pref_Mng table through the shared DBConn. Write is an upsert: it
 * updates first and inserts when no row changed. Read returns the key's first aValue, or the
 * default when there is no row or the read fails after showing a MessageBox. The int overloads
 * convert through ToString and int.Parse.
 */
using System;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Data.Common;

using TstJWS.MoadianLib.DB;

namespace TstJWS.MoadianLib.Utils
{
    class PrefMngTbl
    {
        public static readonly string ECONOMIC_KEY = "ECONOMIC";
        public static readonly string CLIENT_ID_KEY = "CLIENTID";
        public static readonly string PRIVATE_KEY = "PRIVATEKEY";
        public static readonly string CERTIFICATE = "CERTIFICATE";
        public static readonly string USER_MOBILE_NO = "USERMOBILENO";
        public static readonly string USER_ALIAS = "USERALIAS";
        public static readonly string USER_EMAIL = "USER_EMAIL";
        public static readonly string CURRENCY_TYPE = "CURRENCYTYPE";

        public static readonly string COMPATIBILITY_CODE_MOADIAN = "COMPMOADIAN";
        public static readonly string TAX_APP_PATH = "TAX_PATH";
        public static readonly string BILL_TYPE_DETECTION = "BILL_TYPE";
        /// <summary>
        /// Values expected under BILL_TYPE_DETECTION.
        /// </summary>
        public static readonly int BILL_DETECTION_ALL_1 = 1;
        public static readonly int BILL_DETECTION_ALL_2 = 2;
        public static readonly int BILL_DETECTION_NAT_CODE = 3;

        //_____________________________________write_____________________________
        public static void Write(string key, string value)
        {
            try
            {
                String qry = "update Pref_Mng set aValue = " + DBUtils.Quote(value) + " where akey = " + DBUtils.Quote(key);
                DbCommand cmd = DBConn.GetInstance().GetCommand(qry);
                // A result of 0 rows means the key is absent, so the same command is reused for
                // the insert. Any database error is rethrown as ExceptionMoadian naming the key.
                if (cmd.ExecuteNonQuery() == 0)
                {
                    cmd.CommandText = "insert into Pref_Mng (akey, aValue) values (" + DBUtils.Quote(key) + ", " + DBUtils.Quote(value) + ")";
                    cmd.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                throw new ExceptionMoadian("خطا در ذخیره تنظیمات: " + key + "\n" + ex.Message);
            }
        }
        public static void Write(string key, int value)
        {
            PrefMngTbl.Write(key, value.ToString());
        }
        //______________________________________read______________________________
        public static string Read(string key, string def)
        {

            try
            {
                DbCommand cmd = DBConn.GetInstance().GetCommand("select aValue from Pref_Mng where akey = " + DBUtils.Quote(key));
                DbDataReader reader = cmd.ExecuteReader();
                try
                {
                    // A NULL aValue makes GetString throw. The outer catch reports it and returns
                    // the default.
                    if (reader.Read())
                        return reader.GetString(0);
                    else return def;
                }
                finally
                {
                    // The finally block closes the reader even after the early returns.
                    reader.Close();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("خطا در بازیابی تنظیمات: " + key + "\n" + ex.Message);
                return def;
            }
        }
        public static int Read(string key, int def)
        {
            // The default goes through the same string path. Stored non-numeric text throws
            // FormatException, which is not caught here.
            return int.Parse(Read(key, def.ToString()));
        }

    }
}
