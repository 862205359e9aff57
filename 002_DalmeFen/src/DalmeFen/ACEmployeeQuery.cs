/*
 * Reads employee rows from an OLE DB data source into DataTables, implementing IEmployeeQuery on
 * top of Access. Each query method replaces the stored connection with one from
 * DBFactory.BuildACDBCon, gets it back through the DbConnect override and runs a fixed SELECT
 * through an OleDbDataAdapter. It returns the first table filled. The connection is disposed at
 * the end of every query, so each call builds a new one first.
 */
using System.Data;
using System.Data.OleDb;

namespace DalmeFen
{
    public class ACEmployeeQuery : Access, IEmployeeQuery
    {
        #region IEmployeeQuery members
        /// <summary>
        /// 构造方法
        /// </summary>
        public ACEmployeeQuery()
        {
            this._DbConnect = DBFactory.BuildACDBCon();
        }

        /// <summary>
        /// Shared by the constructor, the DbConnect property and every query; each query disposes
        /// it, so it holds a usable connection only until the next query ends.
        /// </summary>
        private IDbConnection _DbConnect;

        /// <summary>
        /// 获得数据库连接
        /// </summary>
        protected override IDbConnection DbConnect
        {
            get
            {
                return this._DbConnect;
            }
        }

        /// <summary>
        /// 得到满足条件的员工数据集
        /// </summary>
        /// <param name="condtion">查询员工的条件,格式WHERE EId=1</param>
        /// <returns>满足条件的员工数据集</returns>
        public DataTable QueryEmployees(string condtion)
        {
            // Rebuilt here because the previous query's using block disposed the connection stored
            // in this field.
            this._DbConnect = DBFactory.BuildACDBCon();
            DataSet tmpResult = new DataSet();
            using (IDbConnection con = this.DbConnect)
            {
                IDbCommand cmd = con.CreateCommand();
                cmd.CommandType = CommandType.Text;
                cmd.CommandText = "SELECT * FROM employeeinfo_1";
                // The cast needs the connection to create OleDbCommand objects; Fill opens the
                // closed connection itself and closes it again afterwards.
                IDbDataAdapter adpter = new OleDbDataAdapter((OleDbCommand)cmd);
                adpter.Fill(tmpResult);
            }
            // One SELECT fills exactly one table, so index 0 is the result; with no matching rows
            // it is empty, not missing.
            return tmpResult.Tables[0];
        }

        public DataTable QueryEmployeesByLike(string condtion)
        {
            this._DbConnect = DBFactory.BuildACDBCon();
            DataSet tmpResult = new DataSet();
            using (IDbConnection con = this.DbConnect)
            {
                IDbCommand cmd = con.CreateCommand();
                cmd.CommandType = CommandType.Text;
                // The pattern is fixed and matches any name containing the character 1, e.g.
                // Name10000 or Name21.
                cmd.CommandText = "SELECT * FROM employeeinfo WHERE EName like '%1%'";
                IDbDataAdapter adpter = new OleDbDataAdapter((OleDbCommand)cmd);
                adpter.Fill(tmpResult);
            }
            return tmpResult.Tables[0];
        }

        public DataTable QueryEmployeesByEqual(string condtion)
        {
            this._DbConnect = DBFactory.BuildACDBCon();
            DataSet tmpResult = new DataSet();
            using (IDbConnection con = this.DbConnect)
            {
                IDbCommand cmd = con.CreateCommand();
                cmd.CommandType = CommandType.Text;
                // Exact match on one fixed name, so at most the rows with that literal EName are
                // returned.
                cmd.CommandText = "SELECT * FROM employeeinfo WHERE EName = 'Name10000'";
                IDbDataAdapter adpter = new OleDbDataAdapter((OleDbCommand)cmd);
                adpter.Fill(tmpResult);
            }
            return tmpResult.Tables[0];
        }
        #endregion
    }
}
