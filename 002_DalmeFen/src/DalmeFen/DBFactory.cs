/*
 * Builds unopened database connections, one through OLE DB with the Jet provider and one to
 * Firebird, each to a file path from an environment variable or a fixed default path. Callers get
 * an IDbConnection and must open and dispose of it themselves.
 */
using System.Data;
using FirebirdSql.Data.FirebirdClient;
using System.Data.OleDb;

namespace DalmeFen
{
    class DBFactory
    {
        internal static IDbConnection BuildACDBCon()
        {
            string dbFile = System.Environment.GetEnvironmentVariable("DALMEFEN_AC_DB") ?? "E:\\Work\\ZENNOTIAPerformance\\DataBase\\CCGDB.mdb";
            // The Jet 4.0 provider reads .mdb files.
            string strConnString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + dbFile;
            return new OleDbConnection(strConnString);
        }

        internal static IDbConnection BuildFBDBConn()
        {
            string dbFile = System.Environment.GetEnvironmentVariable("DALMEFEN_FB_DB") ?? @"E:\Work\ZENNOTIAPerformance\DataBase\CCGDB.FDB";
            FbConnectionStringBuilder strBuilder = new FbConnectionStringBuilder();
            strBuilder.UserID = "test";
            strBuilder.Password = "<password>";
            strBuilder.Database = dbFile;
            // The builder turns the user, password and path into the connection string.
            string strConnString = strBuilder.ToString();
            return new FbConnection(strConnString);
        }
    }
}
