/*
 * Keeps one open database connection for the whole process, picked from the text of DataBase.txt
 * in the app folder named in the shared ini file. If that text mentions db_solnoren.mdb, a Jet OLE
 * DB connection to that file is opened. Otherwise a SQL Server connection string is built from the
 * text's data source and password pieces. The constructor opens the connection, so the first
 * GetInstance call does file and network work and can throw. GetCommand and GetAdapter then give
 * out provider-specific objects that match ConnType.
 */
using System;
using System.Data.Common;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.IO;
using TstJWS.MoadianLib.Utils;

namespace TstJWS.MoadianLib.DB
{
    class DBConn
    {
        public const int SQL_CONNECTION = 1;
        public const int ACCESS_CONNECTION = 2;
        
        /// <summary>
        /// Indexed by ConnType, so SQL_CONNECTION (1) gives "S" and ACCESS_CONNECTION (2) gives
        /// "A"; index 0 matches neither constant.
        /// </summary>
        public static readonly string[] CONNECTION_STR = { "", "S", "A" };

        private static DBConn instance;
        public int ConnType { get; }

        public string ConnTypeStr {  get { return CONNECTION_STR[ConnType]; } }

        public DbConnection Conn { get; }

        /// <summary>
        /// Created on the first call and kept; CloseDB closes the connection but leaves this
        /// instance in place, so later calls return the same closed connection.
        /// </summary>
        public static DBConn GetInstance()
        {
            if (instance == null)
            {
                instance = new DBConn();
            }
            return instance;
        }

        public static void CloseDB()
        {
            instance?.Conn.Close();
        }

        private DBConn()
        {
            // rootDir is joined directly to file names below, so the stored folder has to end with
            // a path separator.
            String rootDir = IniFile.ReadString(IniFile.SHARED_FILE, "app_folder", "gen");
            String ddata = File.ReadAllText(rootDir + "DataBase.txt");
            // A lowercased copy is searched so the key search below ignores case; the pieces,
            // password included, are taken from the text as written.
            String lower = ddata.ToLower();

            // The search runs on the lowercased copy, so the match ignores case.
            if (lower.Contains("db_solnoren.mdb"))
            {
                Conn = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;" +
                    "Data Source=" + rootDir + "db_solnoren.mdb;Persist Security Info=False;");
                ConnType = ACCESS_CONNECTION;
            }
            else
            {
                // Get Data Source
                int idx = lower.IndexOf("data source");
                // The piece runs from "data source" up to and including the next semicolon, or to
                // the end of the text: "Data Source=.\sql;Password=x" yields "Data Source=.\sql;".
                int idx2 = ddata.IndexOf(";", idx);
                if (idx2 == -1)
                {
                    idx2 = ddata.Length;
                }
                else
                {
                    idx2++;
                }
                String dataSource = ddata.Substring(idx, idx2 - idx);

                // Get Password
                String userId;
                String integSec;
                // A password piece selects a SQL login as sa with that piece; without one the
                // connection uses integrated security.
                idx = lower.IndexOf("password");
                if (idx != -1)
                {
                    idx2 = ddata.IndexOf(";", idx);
                    if (idx2 == -1)
                    {
                        idx2 = ddata.Length;
                    }
                    else
                    {
                        idx2++;
                    }
                    String password = ddata.Substring(idx, idx2 - idx);
                    userId = "User ID=sa;" + password;
                    // When the password was the last piece with no closing semicolon, one is added
                    // so the next piece does not run into it.
                    if (!userId.EndsWith(";"))
                    {
                        userId += ";";
                    }
                    integSec = "";
                }
                else
                {
                    userId = "";
                    integSec = "integrated security = true;";
                }
                // The parts join in this order: for example "User ID=sa;Password=x;initial
                // catalog=db;Data Source=.\sql;".
                Conn = new SqlConnection(integSec + userId + "initial catalog=db;" + dataSource);
                ConnType = SQL_CONNECTION;
            }
            Conn.Open();
        }
        

        public DbCommand GetCommand(String sql)
        {
            DbCommand cmd = Conn.CreateCommand();
            cmd.CommandText = sql;
            return cmd;
        }

        public DbCommand GetCommand()
        {
            return Conn.CreateCommand();
        }


        /// <summary>
        /// The casts require a command created on this connection, such as one from GetCommand,
        /// since its type has to match ConnType.
        /// </summary>
        public DbDataAdapter GetAdapter(DbCommand cmd)
        {
            if (ConnType == ACCESS_CONNECTION)
            {
                return new OleDbDataAdapter((OleDbCommand)cmd);
            }
            else
            {
                return new SqlDataAdapter((SqlCommand)cmd);
            }
        }
    }
}
