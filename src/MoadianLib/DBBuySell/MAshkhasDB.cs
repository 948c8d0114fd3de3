/*
 * Loads a person by name: it finds the MAshkhas row with that esm, reads the first PersonExtraInfo
 * row for that person's code, and builds an MAshkhas holding that extra information, or null when
 * the person has no extra row.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Windows.Forms;
using TstJWS.MoadianLib.ClientDataModel;
using TstJWS.MoadianLib.DB;

namespace TstJWS.MoadianLib.DBBuySell
{
    internal class MAshkhasDB : IDBAdap
    {  
        public string Insert(object obj)
        {
            throw new NotImplementedException();
        }

        public object LoadObject(DataGridViewRow row)
        {
            throw new NotImplementedException();
        }

        public object LoadObject(string esm)
        {
            // The name is quoted by DBUtils.Quote, and the lookup expects exactly one MAshkhas row
            // for it.
            DataRow dr = DBUtils.SelectOnlyOne("select * from MAshkhas where esm = " + DBUtils.Quote(esm));
            MAshkhas.ExtraPersonInfo p = null;
            
            string sql = "select * from PersonExtraInfo where personId = " + Convert.ToString(dr["code"]);
            DbCommand cmd = DBConn.GetInstance().GetCommand(sql);
            // Runs directly on the shared connection; the reader is closed in finally before the
            // MAshkhas is built.
            DbDataReader rdr = cmd.ExecuteReader();
            try
            {
                // Only the first extra-info row is used; when none exists, p stays null and is
                // passed to MAshkhas as it is.
                if (rdr.Read())
                {
                    p = new MAshkhas.ExtraPersonInfo(rdr["nationalCode"].ToString(), (int)rdr["personKind"],
                        rdr["economicCode"].ToString(), rdr["postalCode"].ToString());
                }
            }
            finally
            {
                rdr.Close();
            }
            return new MAshkhas((int)dr["code"], (string)dr["esm"], p);
        }

        public BindingSource SelectAll()
        {
            throw new NotImplementedException();
        }

        public BindingSource SelectAll(string whereKind, string where)
        {
            throw new NotImplementedException();
        }
    }
}
