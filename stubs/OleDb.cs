// Stand-in for System.Data.OleDb: the Jet OLE DB provider runs on Windows only, so these classes hand the
// work to Microsoft.Data.Sqlite, and the .mdb named by "Data Source" is a SQLite file. Only the members that
// DalmeFen calls. Like Jet, a command binds its parameters by position: the n-th placeholder takes the n-th one.
using System.Data;
using System.Data.Common;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

namespace System.Data.OleDb
{
    public enum OleDbType { BigInt, VarChar, Integer, Date }

    public class OleDbConnection : SqliteConnection
    {
        public OleDbConnection(string connectionString)
            : base(new SqliteConnectionStringBuilder
            {
                DataSource = (string)new DbConnectionStringBuilder { ConnectionString = connectionString }["Data Source"],
                Mode = SqliteOpenMode.ReadWrite
            }.ToString())
        {
        }

        public override OleDbCommand CreateCommand()
        {
            return new OleDbCommand { Connection = this, Transaction = Transaction };
        }
    }

    public class OleDbCommand : SqliteCommand
    {
        // String literals are skipped; each @name outside them is a placeholder.
        private static readonly Regex Placeholder = new Regex(@"'[^']*'|@\w+");

        public override SqliteDataReader ExecuteReader(CommandBehavior behavior)
        {
            int n = 0;
            string text = Placeholder.Replace(CommandText, m =>
                m.Value[0] == '@' && n < Parameters.Count ? Parameters[n++].ParameterName : m.Value);
            if (text != CommandText)
            {
                CommandText = text;
            }
            return base.ExecuteReader(behavior);
        }
    }

    public class OleDbParameter : SqliteParameter
    {
        public OleDbParameter(string name, object value) : base(name, value)
        {
        }

        public OleDbParameter(string name, OleDbType dataType, int size, string srcColumn)
            : base(name, dataType == OleDbType.VarChar || dataType == OleDbType.Date ? SqliteType.Text : SqliteType.Integer, size, srcColumn)
        {
        }
    }

    public class OleDbDataAdapter : DbDataAdapter
    {
        public OleDbDataAdapter(OleDbCommand selectCommand)
        {
            SelectCommand = selectCommand;
        }
    }
}
