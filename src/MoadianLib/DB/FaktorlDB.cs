/*
 * Loads the line items of one invoice: LoadObject(string) joins faktorl to anbar on the item code
 * to add each item's sstid, and maps each row to a Faktorl in reader order; the other IDBAdap
 * members throw NotImplementedException.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Windows.Forms;
using TstJWS.MoadianLib.ClientDataModel;

namespace TstJWS.MoadianLib.DB
{
    class FaktorlDB : IDBAdap
    {
        public object LoadObject(DataGridViewRow row)
        {
            throw new NotImplementedException();
        }
        
        public object LoadObject(string fakcode)
        {
           // fakcode goes through Convert.ToInt64 before being joined into the SQL, so text that
           // is not a number throws before any query runs; the inner join leaves out lines whose
           // kalacode has no anbar row.
           DbDataReader reader = DBUtils.SelectReader("select a.*, b.sstid from faktorl a inner join anbar b on" +
               " a.kalacode = b.cod where fakcode = " + Convert.ToInt64(fakcode));
            try
            {
                List<Faktorl> faktorls= new List<Faktorl>();
                while (reader.Read())
                {
                    // The direct (int) and (string) casts require non-null columns of exactly
                    // those types; numeric columns go through Convert.ToDecimal to accept any
                    // numeric column type, and Convert.ToString turns a DBNull sstid into an empty
                    // string.
                    faktorls.Add(new Faktorl((int)reader["fakcode"], Convert.ToDecimal(reader["faknum"]), (string)reader["kind"],
                        (string)reader["kala"], Convert.ToDecimal(reader["tedad"]), Convert.ToDecimal(reader["ghymat"]),
                        Convert.ToDecimal(reader["ghymat_2"]), (string)reader["tarikh"], Convert.ToDecimal(reader["joz"]),
                        (string)reader["vahed"], (string)reader["anbarnum"], (int)reader["kalacode"], (string)reader["esm"],
                        (string)reader["gooroh"], (int)reader["mRowId"], Convert.ToDecimal(reader["rowDiscount"]), (string)reader["rowDesc"],
                        Convert.ToDecimal(reader["rowWage"]), Convert.ToDecimal(reader["rowWagePercent"]), Convert.ToDecimal(reader["VATPercentL"]),
                        (int)reader["VATIncludedL"], Convert.ToDecimal(reader["VATVal"]), Convert.ToString(reader["sstid"])));
                }
                // An invoice without lines yields an empty list, not null.
                return faktorls;
            }
            finally
            {
                // Closed in finally so the shared connection's reader is released even when a cast
                // in the loop throws.
                reader.Close();
            }
        }

        public BindingSource SelectAll()
        {
            throw new NotImplementedException();
        }

        public string Insert(object obj)
        {
            throw new NotImplementedException();
        }

        public BindingSource SelectAll(string whereKind, string where)
        {
            throw new NotImplementedException();
        }
    }
}
