/*
 * Provides static query helpers over the shared DBConn instance. They fill a DataSet, fetch
 * exactly one row or the first row, open a reader, and build SQL literals that differ by
 * connection type.
 */
using System;
using System.Data;
using System.Data.Common;

namespace TstJWS.MoadianLib.DB
{
    class DBUtils
    {
        public static DataSet Select(string sql, string tblName)
        {
            DbCommand cmd = DBConn.GetInstance().GetCommand(sql);
            DataSet ds = new DataSet();
            DBConn.GetInstance().GetAdapter(cmd).Fill(ds, tblName);
            return ds;
        }

        /// <summary>
        /// Loads the full result, then throws ExceptionMoadian carrying the SQL text when there are
        /// zero rows or more than one.
        /// </summary>
        public static DataRow SelectOnlyOne(string sql)
        {
            DbCommand cmd = DBConn.GetInstance().GetCommand(sql);
            DataTable dt = new DataTable();
            var dr = cmd.ExecuteReader();
            try
            {
                dt.Load(dr);
            }
            finally
            {
                // Closed in finally, so a failed Load does not leave the reader open.
                dr.Close();
            }

            if (dt.Rows.Count == 0)
                throw new ExceptionMoadian("رکوردی یافت نشد\n" + sql);
            else if (dt.Rows.Count > 1)
                throw new ExceptionMoadian("بیش از یک رکورد یافت شد\n" + sql);

            return dt.Rows[0];
        }

        /// <summary>
        /// Like SelectOnlyOne, except that extra rows are ignored and only zero rows throws.
        /// </summary>
        public static DataRow SelectTop(string sql)
        {
            DbCommand cmd = DBConn.GetInstance().GetCommand(sql);
            DataTable dt = new DataTable();
            var dr = cmd.ExecuteReader();
            try
            {
                dt.Load(dr);
            }
            finally
            {
                dr.Close();
            }

            if (dt.Rows.Count == 0)
                throw new ExceptionMoadian("رکوردی یافت نشد\n" + sql);

            return dt.Rows[0];
        }

        /// <summary>
        /// The caller owns the returned reader and must close it.
        /// </summary>
        public static DbDataReader SelectReader(string sql)
        {
            return DBConn.GetInstance().GetCommand(sql).ExecuteReader();
        }

        internal static string Quote(string s)
        {
            // Doubles single quotes, and for SQL connections adds the N prefix. A null input gives
            // an empty literal, such as N''.
            if (DBConn.GetInstance().ConnType == DBConn.SQL_CONNECTION)
                return "N'" + s?.Replace("'", "''") + "'";
            else
                return "'" + s?.Replace("'", "''") + "'";
        }

        internal static string UIDFormat(string s)
        {
            // For other connection types the value is wrapped in braces without any quote
            // escaping.
            if (DBConn.GetInstance().ConnType == DBConn.SQL_CONNECTION)
                return "'" + s?.Replace("'", "''") + "'";
            else
                return "{" + s + "}";
        }

        internal static int ConvertToInt(object o)
        {
            // DBNull becomes 0, and any other value goes through Convert.ToInt32.
            if (o == DBNull.Value)
                return 0;

            return Convert.ToInt32(o);
        }
    }
}
