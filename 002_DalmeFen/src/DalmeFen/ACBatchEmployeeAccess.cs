/*
 * Writes batches of employee records to an Access database through OleDb: inserting with generated
 * ids, updating by list position and deleting by count. Each public method rebuilds the connection
 * from DBFactory and stores it in _DbConnect, which the DbConnect property hands to the Access
 * base. It then opens that connection inside a using block that disposes it on exit. One command
 * object is reused per batch, with its text reset and its parameters cleared for every employee.
 * No transaction wraps a batch, so a failure partway leaves earlier rows written.
 */
using System;
using System.Collections.Generic;
using System.Data;
using DalmeFen.Entity;
using System.Data.OleDb;

namespace DalmeFen
{
    /// <summary>
    /// 批量导入ACCESS数据库中的员工
    /// </summary>
    public class ACBatchEmployeeAccess : Access, IBatchEmployeeAccess
    {
        /// <summary>
        /// Holds the connection the DbConnect override returns; each batch method replaces it
        /// because the previous one is disposed at the end of its using block.
        /// </summary>
        private IDbConnection _DbConnect;
        public ACBatchEmployeeAccess()
        {
            _DbConnect = DBFactory.BuildACDBCon();
        }

        #region IBatchEmployeeAccess 成员

        /// <summary>
        /// Supplies the current _DbConnect to the Access base class; it is the same object the
        /// batch methods open and dispose.
        /// </summary>
        protected override IDbConnection DbConnect
        {
            get
            {
                return _DbConnect;
            }
        }

        public void Inserts(IList<EmployeeInfo> employees)
        {
            // A fresh connection is needed here, since any earlier batch call disposed the one
            // built by the constructor or by that call.
            _DbConnect = DBFactory.BuildACDBCon();
            using (IDbConnection conn = this.DbConnect)
            {
                conn.Open();
                IDbCommand cmd = conn.CreateCommand();
                cmd.CommandType = CommandType.Text;
                foreach (EmployeeInfo emp in employees)
                {
                    // Each new id is computed from the table just before its insert, so rows
                    // already inserted in this loop are counted: if max EId is 7, a batch of three
                    // gets 8, 9 and 10 in order.
                    cmd.CommandText = @"SELECT max(EId) + 1 FROM EmployeeInfo";
                    object objid = cmd.ExecuteScalar();
                    // On an empty table MAX yields NULL, so the sum comes back as DBNull and the
                    // first id becomes 1; the id is also written back onto the employee object.
                    emp.EId = Convert.ToInt32(objid == DBNull.Value ? 1 : objid);
                    cmd.CommandText = @"insert into employeeinfo(
                                        EId,
	                                    EName,
                                        ETelephone,
                                        EMobile,
                                        EAddress,
                                        EWork,
                                        ECompany,
                                        EAge,
                                        ESchool,
                                        EBirthday,
                                        EFavourate,
                                        IsMVP,
                                        ELevel,
                                        Enable_Flag
                                    ) values
                                    (
                                        @Eid,
                                        @EName,
                                        @ETelephone,
                                        @EMobile,
                                        @EAddress,
                                        @EWork,
                                        @ECompany,
                                        @EAge,
                                        @ESchool,
                                        @EBirthday,
                                        @EFavourate,
                                        @IsMVP,
                                        @ELevel,
                                        @Enable_Flag
                                    )";
                    // OleDb binds parameters by position rather than by name, so the Add order
                    // must match the column order in the statement.
                    cmd.Parameters.Add(new OleDbParameter("@Eid", emp.EId));
                    cmd.Parameters.Add(new OleDbParameter("@EName", emp.EName));
                    cmd.Parameters.Add(new OleDbParameter("@ETelephone", emp.ETelephone));
                    cmd.Parameters.Add(new OleDbParameter("@EMobile", emp.EMobile));
                    cmd.Parameters.Add(new OleDbParameter("@EAddress", emp.EAddress));
                    cmd.Parameters.Add(new OleDbParameter("@EWork", emp.EWork));
                    cmd.Parameters.Add(new OleDbParameter("@ECompany", emp.ECompany));
                    cmd.Parameters.Add(new OleDbParameter("@EAge", emp.EAge));
                    cmd.Parameters.Add(new OleDbParameter("@ESchool", emp.ESchool));
                    cmd.Parameters.Add(new OleDbParameter("@EBirthday", emp.EBirthday));
                    cmd.Parameters.Add(new OleDbParameter("@EFavourate", emp.EFavourate));
                    // The flag is converted to a 16-bit integer before binding, as Enable_Flag is
                    // below.
                    cmd.Parameters.Add(new OleDbParameter("@IsMVP", Convert.ToInt16(emp.IsMVP)));
                    cmd.Parameters.Add(new OleDbParameter("@ELevel", emp.ELevel));
                    cmd.Parameters.Add(new OleDbParameter("@Enable_Flag", Convert.ToInt16(emp.Enable_Flag)));
                    cmd.ExecuteNonQuery();
                    // The command is reused, so clearing keeps the next employee's parameters from
                    // being appended after these fourteen.
                    cmd.Parameters.Clear();
                }
            }
        }

        public void Modifys(IList<EmployeeInfo> employees)
        {
            _DbConnect = DBFactory.BuildACDBCon();
            using (IDbConnection conn = this.DbConnect)
            {
                // Row counter used as the WHERE key: the first employee in the list updates EId 1,
                // the second EId 2, and so on; the employee's own EId is not read.
                int no = 1;
                conn.Open();
                IDbCommand cmd = conn.CreateCommand();
                cmd.CommandType = CommandType.Text;
                foreach (EmployeeInfo emp in employees)
                {
                    cmd.CommandText = @"update employeeinfo set
	                                    EName = @EName,
                                        ETelephone = @ETelephone,
                                        EMobile = @EMobile,
                                        EAddress = @EAddress,
                                        EWork = @EWork,
                                        ECompany = @ECompany,
                                        EAge = @EAge,
                                        ESchool = @ESchool,
                                        EBirthday = @EBirthday,
                                        EFavourate = @EFavourate,
                                        IsMVP = @IsMVP,
                                        ELevel = @ELevel,
                                        Enable_Flag = @Enable_Flag
                                    WHERE EId = @EId";
                    cmd.Parameters.Add(new OleDbParameter("@EName", emp.EName));
                    cmd.Parameters.Add(new OleDbParameter("@ETelephone", emp.ETelephone));
                    cmd.Parameters.Add(new OleDbParameter("@EMobile", emp.EMobile));
                    cmd.Parameters.Add(new OleDbParameter("@EAddress", emp.EAddress));
                    cmd.Parameters.Add(new OleDbParameter("@EWork", emp.EWork));
                    cmd.Parameters.Add(new OleDbParameter("@ECompany", emp.ECompany));
                    cmd.Parameters.Add(new OleDbParameter("@EAge", emp.EAge));
                    cmd.Parameters.Add(new OleDbParameter("@ESchool", emp.ESchool));
                    cmd.Parameters.Add(new OleDbParameter("@EBirthday", emp.EBirthday));
                    cmd.Parameters.Add(new OleDbParameter("@EFavourate", emp.EFavourate));
                    cmd.Parameters.Add(new OleDbParameter("@IsMVP", Convert.ToInt16(emp.IsMVP)));
                    cmd.Parameters.Add(new OleDbParameter("@ELevel", emp.ELevel));
                    cmd.Parameters.Add(new OleDbParameter("@Enable_Flag", Convert.ToInt16(emp.Enable_Flag)));
                    // Added last because positional binding pairs it with the final placeholder,
                    // the one in WHERE EId = @EId.
                    cmd.Parameters.Add(new OleDbParameter("@EId", no));
                    cmd.ExecuteNonQuery();
                    no += 1;
                    cmd.Parameters.Clear();
                }
            }
        }

        public void Deletes(IList<EmployeeInfo> employees)
        {
            _DbConnect = DBFactory.BuildACDBCon();
            using (IDbConnection conn = this.DbConnect)
            {
                conn.Open();
                IDbCommand cmd = conn.CreateCommand();
                cmd.CommandType = CommandType.Text;
                // Only the list's count is used: a list of three employees removes every row with
                // EId of 3 or less, whatever the employees hold, and an empty list removes rows
                // with EId of 0 or less.
                cmd.CommandText = string.Format(@"DELETE FROM employeeinfo WHERE EId <= {0}", employees.Count);
                cmd.ExecuteNonQuery();
            }
        }

        #endregion
    }
}
