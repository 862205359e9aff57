/*
 * Stores and changes employee rows in the employeeinfo table through an OLE DB connection built by
 * DBFactory.BuildACDBCon. Each public method replaces the shared connection field with a fresh
 * connection, opens it inside a using block that disposes it on exit, and runs its SQL text on
 * that one connection. Insert first reads the highest existing EId and gives the new record the
 * next number, then writes all columns; Modify rewrites every column except EId for the matching
 * row. Parameters are bound with OleDbParameter, so the order in which they are added matters.
 */
using System;
using System.Data;
using System.Data.OleDb;
using DalmeFen.Entity;

namespace DalmeFen {
    /// <summary>
    /// Implements IEmployeeAccess on top of Access and hands that base type its connection through
    /// the DbConnect override.
    /// </summary>
    public class ACEmployeeAccess : Access, IEmployeeAccess {
        /// <summary>
        /// Holds the most recently built connection. Each method overwrites it before use, because
        /// the using block in the previous call disposed the object it held.
        /// </summary>
        private IDbConnection _DbConnect;

        public ACEmployeeAccess() {
            _DbConnect = DBFactory.BuildACDBCon();
        }

        /// <summary>
        /// Returns whatever the field holds at that moment. After any method here finishes, that is
        /// the connection the using block has already disposed, until the next method call rebuilds
        /// it.
        /// </summary>
        protected override IDbConnection DbConnect {
            get { return _DbConnect; }
        }

        public void Insert(EmployeeInfo employee) {
            // A new connection is needed here, since the using block below disposes it. connection
            // and DbConnect refer to the same object.
            _DbConnect = DBFactory.BuildACDBCon();
            using (IDbConnection connection = DbConnect) {
                DbConnect.Open();
                IDbCommand command = DbConnect.CreateCommand();
                command.CommandType = CommandType.Text;
                // Asks the database for one more than the highest EId already stored. This runs on
                // the same open connection as the insert that follows.
                command.CommandText = "SELECT max(EId) + 1 FROM EmployeeInfo";
                object nextId = command.ExecuteScalar();
                // On an empty table max returns NULL, which arrives as DBNull.Value, so the first
                // row gets EId 1. If the highest EId is 41, the scalar is 42 and the employee
                // object is updated to 42 before it is inserted.
                employee.EId = Convert.ToInt32(nextId == DBNull.Value ? 1 : nextId);

                command.CommandText = @"insert into employeeinfo(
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
                // The OLE DB provider binds text-command parameters by position, not by name.
                // These Add calls must therefore stay in the same order as the placeholders in the
                // VALUES list.
                command.Parameters.Add(new OleDbParameter("@Eid", employee.EId));
                command.Parameters.Add(new OleDbParameter("@EName", employee.EName));
                command.Parameters.Add(new OleDbParameter("@ETelephone", employee.ETelephone));
                command.Parameters.Add(new OleDbParameter("@EMobile", employee.EMobile));
                command.Parameters.Add(new OleDbParameter("@EAddress", employee.EAddress));
                command.Parameters.Add(new OleDbParameter("@EWork", employee.EWork));
                command.Parameters.Add(new OleDbParameter("@ECompany", employee.ECompany));
                command.Parameters.Add(new OleDbParameter("@EAge", employee.EAge));
                command.Parameters.Add(new OleDbParameter("@ESchool", employee.ESchool));
                command.Parameters.Add(new OleDbParameter("@EBirthday", employee.EBirthday));
                command.Parameters.Add(new OleDbParameter("@EFavourate", employee.EFavourate));
                // IsMVP and Enable_Flag are converted to 16-bit integers before binding. The other
                // fields are passed as they are.
                command.Parameters.Add(new OleDbParameter("@IsMVP", Convert.ToInt16(employee.IsMVP)));
                command.Parameters.Add(new OleDbParameter("@ELevel", employee.ELevel));
                command.Parameters.Add(new OleDbParameter("@Enable_Flag", Convert.ToInt16(employee.Enable_Flag)));
                command.ExecuteNonQuery();
            }
        }

        public void Modify(EmployeeInfo employee) {
            _DbConnect = DBFactory.BuildACDBCon();
            using (IDbConnection connection = DbConnect) {
                DbConnect.Open();
                IDbCommand command = DbConnect.CreateCommand();
                command.CommandType = CommandType.Text;
                command.CommandText = @"update employeeinfo set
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
                // Added in the order the placeholders appear in the UPDATE text. This is why @EId,
                // which is used only in the WHERE clause, is added last.
                command.Parameters.Add(new OleDbParameter("@EName", employee.EName));
                command.Parameters.Add(new OleDbParameter("@ETelephone", employee.ETelephone));
                command.Parameters.Add(new OleDbParameter("@EMobile", employee.EMobile));
                command.Parameters.Add(new OleDbParameter("@EAddress", employee.EAddress));
                command.Parameters.Add(new OleDbParameter("@EWork", employee.EWork));
                command.Parameters.Add(new OleDbParameter("@ECompany", employee.ECompany));
                command.Parameters.Add(new OleDbParameter("@EAge", employee.EAge));
                command.Parameters.Add(new OleDbParameter("@ESchool", employee.ESchool));
                command.Parameters.Add(new OleDbParameter("@EBirthday", employee.EBirthday));
                command.Parameters.Add(new OleDbParameter("@EFavourate", employee.EFavourate));
                command.Parameters.Add(new OleDbParameter("@IsMVP", Convert.ToInt16(employee.IsMVP)));
                command.Parameters.Add(new OleDbParameter("@ELevel", employee.ELevel));
                command.Parameters.Add(new OleDbParameter("@Enable_Flag", Convert.ToInt16(employee.Enable_Flag)));
                // Selects the row to rewrite. If no row has this EId, nothing is changed and no
                // error is raised.
                command.Parameters.Add(new OleDbParameter("@EId", employee.EId));
                command.ExecuteNonQuery();
            }
        }

        public void Delete(int employeeId) {
            // Same pattern as Insert: build a fresh connection, since the previous one was
            // disposed.
            _DbConnect = DBFactory.BuildACDBCon();
            using (IDbConnection connection = DbConnect) {
                DbConnect.Open();
                IDbCommand command = DbConnect.CreateCommand();
                command.CommandType = CommandType.Text;
                // Removes every row whose eid equals employeeId. When no row matches, the
                // statement simply affects nothing.
                command.CommandText = "DELETE FROM employeeinfo WHERE eid = @EId";
                command.Parameters.Add(new OleDbParameter("@EId", employeeId));
                command.ExecuteReader();
            }
        }

        public EmployeeInfo QueryById(string condition) {
            _DbConnect = DBFactory.BuildACDBCon();
            using (IDbConnection connection = DbConnect) {
                DbConnect.Open();
                IDbCommand command = DbConnect.CreateCommand();
                command.CommandType = CommandType.Text;
                command.CommandText = "SELECT * FROM employeeinfo WHERE eid = 1";
                command.ExecuteReader();
            }
            return null;
        }
    }
}
