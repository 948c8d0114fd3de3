/*
 * Keeps the link between a return invoice and the sale it returns, and keeps the sale's taxStatus
 * in step with it. Insert adds the link and marks the sale HAS_RETURN. UnlinkReferenceSell deletes
 * the link and sets the sale to RE_UPLOADED. Each pair of statements runs in one transaction on
 * the shared connection and is committed only when both succeed; on any exception it is rolled
 * back and the exception is rethrown. The other IDBAdap members throw NotImplementedException.
 */
using System;
using System.Data.Common;
using System.Windows.Forms;
using TstJWS.MoadianLib.ClientDataModel;
using TstJWS.MoadianLib.DB;

namespace TstJWS.MoadianLib.DBBuySell
{
    class TaxReturnInvoiceDB : IDBAdap
    {
        public string Insert(object obj)
        {
            TaxReturnInvoice taxRetInvoice = (TaxReturnInvoice)obj;
            String sql = String.Format("insert into TaxReturnInvoice (invoiceIdenReturn, invoiceIdenSell) " + 
                "values ({0}, {1})", taxRetInvoice.InvoiceIdenReturn, taxRetInvoice.InvoiceIdenSell);
            DbCommand cmd = DBConn.GetInstance().GetCommand(sql);
            // The transaction is begun on the shared connection and assigned to the command before
            // anything executes, since the command has to run inside that transaction.
            DbTransaction transaction = DBConn.GetInstance().Conn.BeginTransaction();
            cmd.Transaction = transaction;

            try
            {
                cmd.ExecuteNonQuery();
                // The same command and transaction are reused with new text, so the link row and
                // the status change commit or roll back together.
                cmd.CommandText = String.Format("update Faktor01 set taxStatus = '{0}' where invIden = {1}",
                        Faktor01DB.HAS_RETURN, taxRetInvoice.InvoiceIdenSell);
                cmd.ExecuteNonQuery();

                transaction.Commit();
            }
            catch(Exception)
            {
                transaction.Rollback();
                throw;
            }
            // Returns an empty string on success; no key is produced.
            return "";
        }
        public void UnlinkReferenceSell(TaxReturnInvoice taxReturnInvoice)
        {
            String sql = String.Format("delete from TaxReturnInvoice where invoiceIdenReturn = {0}", taxReturnInvoice.InvoiceIdenReturn);
            DbCommand cmd = DBConn.GetInstance().GetCommand(sql);
            DbTransaction transaction = DBConn.GetInstance().Conn.BeginTransaction();
            cmd.Transaction = transaction;

            try
            {
                cmd.ExecuteNonQuery();
                // Sets RE_UPLOADED whatever status the sale had before Insert replaced it with
                // HAS_RETURN.
                cmd.CommandText = String.Format("update Faktor01 set taxStatus = '{0}' where invIden = {1}",
                        Faktor01DB.RE_UPLOADED, taxReturnInvoice.InvoiceIdenSell);
                cmd.ExecuteNonQuery();

                transaction.Commit();
            }
            catch (Exception)
            {
                transaction.Rollback();
                throw;
            }
        }

        public object LoadObject(DataGridViewRow row)
        {
            throw new NotImplementedException();
        }

        public object LoadObject(string key)
        {
            throw new NotImplementedException();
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
