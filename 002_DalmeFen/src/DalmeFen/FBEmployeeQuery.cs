/*
 * Runs fixed SELECT statements against a Firebird database and returns each result as a DataTable.
 * Each query method first builds a fresh connection into the shared field, then disposes it
 * through a using block once the adapter has filled a DataSet.
 */
using System.Data;
using FirebirdSql.Data.FirebirdClient;

namespace DalmeFen
{
    public class FBEmployeeQuery :Access, IEmployeeQuery
    {
        /// <summary>
        /// Connection returned by the DbConnect override; replaced at the start of every query.
        /// </summary>
        private IDbConnection _DbConnect;

        public FBEmployeeQuery()
        {
            _DbConnect = DBFactory.BuildFBDBConn();
        }

        protected override IDbConnection DbConnect
        {
            get
            {
                return _DbConnect;
            }
           
        }


        #region 查询全部员工
        /// <summary>
        /// 查询全部员工
        /// </summary>
        /// <param name="condtion">条件</param>
        public DataTable QueryEmployees(string condtion)
        {
            // A new connection is needed because the using block below disposes whatever this
            // field held after the previous query.
            _DbConnect = DBFactory.BuildFBDBConn();
            DataSet ds = new DataSet();
            using (IDbConnection dbCon = _DbConnect)
            {

                IDbCommand cmd = dbCon.CreateCommand();
                cmd.CommandType = CommandType.Text;
                cmd.CommandText = "SELECT * FROM employeeinfo_1";
                // The cast requires the factory to have produced a Firebird connection, whose
                // CreateCommand yields an FbCommand.
                IDbDataAdapter da = new FbDataAdapter((FbCommand)cmd);

                // Fill opens the closed connection itself and closes it again afterwards.
                da.Fill(ds);
            }
            // The single SELECT fills one table, which is still present, only empty, when no rows
            // match.
            return ds.Tables[0];
        }
        #endregion

        #region 按姓名模糊查询员工
        /// <summary>
        /// 按姓名模糊查询员工
        /// </summary>
        /// <param name="condtion">条件</param>
        public DataTable QueryEmployeesByLike(string condtion)
        {
            // Same connection, fill and dispose steps as QueryEmployees; only the SQL text
            // differs.
            _DbConnect = DBFactory.BuildFBDBConn();
            DataSet ds = new DataSet();
            using (IDbConnection dbCon = _DbConnect)
            {

                IDbCommand cmd = dbCon.CreateCommand();
                cmd.CommandType = CommandType.Text;
                cmd.CommandText = @"SELECT * FROM employeeinfo_1 WHERE EName like '%1%'";
                IDbDataAdapter da = new FbDataAdapter((FbCommand)cmd);

                da.Fill(ds);
            }
            return ds.Tables[0];
        }
        #endregion

        #region 按姓名精确查询员工
        /// <summary>
        /// 按姓名精确查询员工
        /// </summary>
        /// <param name="condtion">条件</param>
        public DataTable QueryEmployeesByEqual(string condtion)
        {
            // Same steps again, with an exact-match WHERE clause on a different table.
            _DbConnect = DBFactory.BuildFBDBConn();
            DataSet ds = new DataSet();
            using (IDbConnection dbCon = _DbConnect)
            {

                IDbCommand cmd = dbCon.CreateCommand();
                cmd.CommandType = CommandType.Text;
                cmd.CommandText = @"SELECT * FROM employeeinfo WHERE EName = 'Name10000'";
                IDbDataAdapter da = new FbDataAdapter((FbCommand)cmd);

                da.Fill(ds);
            }
            return ds.Tables[0];
        }
        #endregion
    }
}
