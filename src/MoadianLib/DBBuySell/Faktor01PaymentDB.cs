/*
 * Reads the cheque rows of one invoice from checkk, leaving out rows whose status is "h", and
 * returns each one as a PAY_CHECK Faktor01Payment with its amount and status; the other IDBAdap
 * members throw NotImplementedException.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Windows.Forms;
using TstJWS.MoadianLib.ClientDataModel;
using TstJWS.MoadianLib.DB;

namespace TstJWS.MoadianLib.DBBuySell
{
    internal class Faktor01PaymentDB : IDBAdap
    {
        public string Insert(object obj)
        {
            throw new NotImplementedException();
        }

        public object LoadObject(DataGridViewRow row)
        {
            throw new NotImplementedException();
        }

        public object LoadObject(string fakCode)
        {
            // fakCode is converted to a number before it is joined into the SQL, and the status
            // literal goes through DBUtils.Quote.
            DbDataReader reader = DBUtils.SelectReader("select * from checkk where fakcode = " + Convert.ToInt64(fakCode) + " and status <> " +
                DBUtils.Quote("h"));
            try
            {
                List<Faktor01Payment> payments = new List<Faktor01Payment>();
                while (reader.Read())
                {
                    // The (decimal) unboxing requires mablaghch to be stored as exactly decimal;
                    // another numeric type throws InvalidCastException, unlike the
                    // Convert.ToDecimal calls in FaktorlDB.
                    payments.Add(new Faktor01Payment()
                    {
                        PayType = Faktor01Payment.PAY_CHECK,
                        Amount = (decimal)reader["mablaghch"],
                        Status = (string)reader["status"]
                    });
                }
                // An invoice without cheques yields an empty list.
                return payments;
            }
            finally
            {
                reader.Close();
            }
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
