/*
 * Wraps one SQLite connection for the framework. init builds the connection string from a file
 * path or the in-memory marker, getDataSet runs a query into a DataSet, and BackupDatabase copies
 * one connection's main database into another's. The parameterless constructor leaves the
 * connection without a connection string, so init must be called before any query or backup.
 */
using System;
using System.Data;
using System.Data.SQLite;


namespace DBFramework
{
    public class DBConnect
    {
        //********************************************************************************
        //  Deklaration
        //********************************************************************************

        SQLiteConnection conn;
        SQLiteCommand dbCmd;
        SQLiteDataAdapter dbDa;

        //********************************************************************************
        //  Konstruktoren, init
        //********************************************************************************
        #region Konstruktoren, init

        public DBConnect(String dbPath)
        {
            conn = new SQLiteConnection();
            dbCmd = new SQLiteCommand();
            dbDa = new SQLiteDataAdapter();
            init(dbPath);
        }

        public DBConnect()
        {
            conn = new SQLiteConnection();
            dbCmd = new SQLiteCommand();
            dbDa = new SQLiteDataAdapter();
            
        }

        public void init(String dbPath)
        {
            string str;

            // Only the exact text ":memory:" selects an in-memory database, which exists only
            // while the connection is open. Any other path is quoted, e.g. C:\db\a.sqlite becomes
            // data source="C:\db\a.sqlite".
            if (dbPath.Equals(":memory:"))
            {
                str = "Data Source=:memory:";
            }
            else
            {
                str = "data source=\"" + dbPath + "\"";
            }

            this.conn.ConnectionString = str;
            // Command timeout in seconds for commands created on this connection.
            this.conn.DefaultTimeout = 30;
        }

        #endregion

        //********************************************************************************
        //  Methoden
        //********************************************************************************
        #region Methoden

        public DataSet getDataSet(string sqlTxt, string tableName)
        {
            // Each call replaces the stored command and adapter. Fill opens a closed connection,
            // closes it again afterwards, and stores the rows in a table named tableName.
            dbCmd = new SQLiteCommand(sqlTxt, conn);
            dbDa = new SQLiteDataAdapter(dbCmd);
            DataSet ds = new DataSet();
            dbDa.Fill(ds, tableName);
            return ds;
        }

        public SQLiteConnection getCon()
        {
            return this.conn;
        }

        public static void BackupDatabase(DBConnect src, DBConnect dst, String dstName, String srcName, int pages, SQLiteBackupCallback callBack, int retryMs)
        {
            try
            {
                SQLiteConnection orig = src.conn;
                SQLiteConnection kopie = dst.conn;

                if (orig.State == ConnectionState.Closed)
                    orig.Open();

                if (kopie.State == ConnectionState.Closed)
                    kopie.Open();
          
                // Copies between the main schemas; pages of -1 copies all pages in one step, and
                // callBack with retryMs governs progress and waiting when busy. Both connections
                // stay open afterwards.
                orig.BackupDatabase(kopie, "main", "main", pages, callBack, retryMs);
            }
            catch (System.Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Copies the whole database in one step with no callback and no retry wait.
        /// </summary>
        public static void BackupDatabase(DBConnect src, DBConnect dst)
        {
            BackupDatabase(src, dst, "main", "main", -1, null, 0);
        }

        public void close()
        {
            conn.Close();
        }

        #endregion
    }
}
