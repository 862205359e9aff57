/*
 * Writes batches of employee records to an OLE DB database through the connection built by
 * DBFactory.BuildACDBCon, with one public method each for inserting, updating and deleting. Each
 * batch method builds a fresh connection into the shared field and opens it. It then prepares one
 * parameterized command, runs it once per iteration, and disposes the connection in a finally
 * block. The DbConnect property hands that field to the Access base class, so it holds whichever
 * connection the latest call built. No transaction wraps a batch, so rows written before a failing
 * row stay written.
 */
namespace DalmeFen {
    using DalmeFen.Entity;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.OleDb;
    
    
    /// <summary>
    /// Implements IBatchEmployeeAccess on top of Access, keeping one connection field that every
    /// batch call replaces before it does any work.
    /// </summary>
    public class ACBatchOptEmployeeAccess : Access, IBatchEmployeeAccess {
        
        /// <summary>
        /// Holds the current connection; after a batch method returns, it still references the
        /// connection that method disposed, until the next call builds another.
        /// </summary>
        private IDbConnection _DbConnect;
        
        public ACBatchOptEmployeeAccess() {
            // Builds a connection at construction so DbConnect has one to return before any batch
            // method runs; each batch method then replaces it with its own.
            this._DbConnect = DBFactory.BuildACDBCon();
        }
        
        /// <summary>
        /// Supplies the field to the Access base class and to the batch methods below, which read
        /// it only after reassigning the field.
        /// </summary>
        protected override IDbConnection DbConnect {
            get {
                return this._DbConnect;
            }
        }
        
        /// <summary>
        /// Assigns each employee a new EId one above the current maximum, writes it back onto the
        /// object, and inserts every column for that employee.
        /// </summary>
        public void Inserts(IList<EmployeeInfo> employees) {
            // A fresh connection is needed here because any earlier batch disposed the one left in
            // the field.
            this._DbConnect = DBFactory.BuildACDBCon();
            // Captured in a local so the finally block disposes exactly the connection this call
            // opened.
            IDbConnection conn = this.DbConnect;
            try {
                // Open must come before both Prepare calls and the loop, since they need a live
                // connection.
                this.DbConnect.Open();
                IDbCommand maxCmd = this.DbConnect.CreateCommand();
                maxCmd.CommandType = CommandType.Text;
                // Yields one more than the largest existing EId, or NULL when the table has no
                // rows.
                maxCmd.CommandText = "SELECT max(EId) + 1 FROM EmployeeInfo";
                maxCmd.Prepare();
                IDbCommand cmd = this.DbConnect.CreateCommand();
                cmd.CommandType = CommandType.Text;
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
                // OLE DB binds parameters by position rather than by name, so these Add calls must
                // stay in the same order as the column list in the insert statement.
                cmd.Parameters.Add(new OleDbParameter("@Eid", OleDbType.BigInt, 100000000, "Eid"));
                cmd.Parameters.Add(new OleDbParameter("@EName", OleDbType.VarChar, 50, "EName"));
                cmd.Parameters.Add(new OleDbParameter("@ETelephone", OleDbType.VarChar, 50, "ETelephone"));
                cmd.Parameters.Add(new OleDbParameter("@EMobile", OleDbType.VarChar, 50, "EMobile"));
                cmd.Parameters.Add(new OleDbParameter("@EAddress", OleDbType.VarChar, 50, "EAddress"));
                cmd.Parameters.Add(new OleDbParameter("@EWork", OleDbType.VarChar, 50, "EWork"));
                cmd.Parameters.Add(new OleDbParameter("@ECompany", OleDbType.VarChar, 50, "ECompany"));
                cmd.Parameters.Add(new OleDbParameter("@EAge", OleDbType.Integer, 2, "EAge"));
                cmd.Parameters.Add(new OleDbParameter("@ESchool", OleDbType.VarChar, 50, "ESchool"));
                cmd.Parameters.Add(new OleDbParameter("@EBirthday", OleDbType.Date, 10, "EBirthday"));
                cmd.Parameters.Add(new OleDbParameter("@EFavourate", OleDbType.VarChar, 50, "EFavourate"));
                cmd.Parameters.Add(new OleDbParameter("@IsMVP", OleDbType.Integer, 1, "IsMVP"));
                cmd.Parameters.Add(new OleDbParameter("@ELevel", OleDbType.Integer, 1, "ELevel"));
                cmd.Parameters.Add(new OleDbParameter("@Enable_Flag", OleDbType.Integer, 1, "Enable_Flag"));
                cmd.Prepare();
                foreach (EmployeeInfo employeeparameter in employees) {
                    // Re-queried for every row so each insert sees the row just written: with a
                    // current maximum of 7, the first employee gets 8, the next 9, and so on.
                    object maxValue = maxCmd.ExecuteScalar();
                    // An empty table gives DBNull, which becomes 1; the chosen id is stored on the
                    // employee object, so callers can read the assigned EId after the call
                    // returns.
                    employeeparameter.EId = Convert.ToInt32(maxValue == DBNull.Value ? 1 : maxValue);
                    // Each assignment puts a new parameter carrying this row's value under the
                    // existing name, so the positional order set up above is kept.
                    cmd.Parameters["@Eid"] = new OleDbParameter("@Eid", employeeparameter.EId);
                    cmd.Parameters["@EName"] = new OleDbParameter("@EName", employeeparameter.EName);
                    cmd.Parameters["@ETelephone"] = new OleDbParameter("@ETelephone", employeeparameter.ETelephone);
                    cmd.Parameters["@EMobile"] = new OleDbParameter("@EMobile", employeeparameter.EMobile);
                    cmd.Parameters["@EAddress"] = new OleDbParameter("@EAddress", employeeparameter.EAddress);
                    cmd.Parameters["@EWork"] = new OleDbParameter("@EWork", employeeparameter.EWork);
                    cmd.Parameters["@ECompany"] = new OleDbParameter("@ECompany", employeeparameter.ECompany);
                    cmd.Parameters["@EAge"] = new OleDbParameter("@EAge", employeeparameter.EAge);
                    cmd.Parameters["@ESchool"] = new OleDbParameter("@ESchool", employeeparameter.ESchool);
                    cmd.Parameters["@EBirthday"] = new OleDbParameter("@EBirthday", employeeparameter.EBirthday);
                    cmd.Parameters["@EFavourate"] = new OleDbParameter("@EFavourate", employeeparameter.EFavourate);
                    // The flag goes through Convert.ToInt16 so a numeric value reaches the integer
                    // column; Enable_Flag below is converted the same way.
                    cmd.Parameters["@IsMVP"] = new OleDbParameter("@IsMVP", Convert.ToInt16(employeeparameter.IsMVP));
                    cmd.Parameters["@ELevel"] = new OleDbParameter("@ELevel", employeeparameter.ELevel);
                    cmd.Parameters["@Enable_Flag"] = new OleDbParameter("@Enable_Flag", Convert.ToInt16(employeeparameter.Enable_Flag));
                    // Runs one insert per employee; if it throws, earlier rows stay inserted, the
                    // rest are skipped, and the finally block still disposes the connection.
                    cmd.ExecuteNonQuery();
                }
            }
            finally {
                // Disposing the connection also closes it, so no separate Close call is made.
                if (conn != null) {
                    conn.Dispose();
                }
            }
        }
        
        /// <summary>
        /// Rewrites every column except EId for each employee, selecting the row by that employee's
        /// EId.
        /// </summary>
        public void Modifys(IList<EmployeeInfo> employees) {
            this._DbConnect = DBFactory.BuildACDBCon();
            IDbConnection conn = this.DbConnect;
            try {
                this.DbConnect.Open();
                IDbCommand cmd = this.DbConnect.CreateCommand();
                cmd.CommandType = CommandType.Text;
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
                cmd.Parameters.Add(new OleDbParameter("@EName", OleDbType.VarChar, 50, "EName"));
                cmd.Parameters.Add(new OleDbParameter("@ETelephone", OleDbType.VarChar, 50, "ETelephone"));
                cmd.Parameters.Add(new OleDbParameter("@EMobile", OleDbType.VarChar, 50, "EMobile"));
                cmd.Parameters.Add(new OleDbParameter("@EAddress", OleDbType.VarChar, 50, "EAddress"));
                cmd.Parameters.Add(new OleDbParameter("@EWork", OleDbType.VarChar, 50, "EWork"));
                cmd.Parameters.Add(new OleDbParameter("@ECompany", OleDbType.VarChar, 50, "ECompany"));
                cmd.Parameters.Add(new OleDbParameter("@EAge", OleDbType.Integer, 2, "EAge"));
                cmd.Parameters.Add(new OleDbParameter("@ESchool", OleDbType.VarChar, 50, "ESchool"));
                cmd.Parameters.Add(new OleDbParameter("@EBirthday", OleDbType.Date, 10, "EBirthday"));
                cmd.Parameters.Add(new OleDbParameter("@EFavourate", OleDbType.VarChar, 50, "EFavourate"));
                cmd.Parameters.Add(new OleDbParameter("@IsMVP", OleDbType.Integer, 1, "IsMVP"));
                cmd.Parameters.Add(new OleDbParameter("@ELevel", OleDbType.Integer, 1, "ELevel"));
                cmd.Parameters.Add(new OleDbParameter("@Enable_Flag", OleDbType.Integer, 1, "Enable_Flag"));
                // Added last because the EId placeholder in the WHERE clause comes last in the
                // statement and OLE DB matches by position; the differing letter case from the SQL
                // placeholder does not affect positional binding.
                cmd.Parameters.Add(new OleDbParameter("@Eid", OleDbType.Integer, 1000000, "Eid"));
                cmd.Prepare();
                // An EId that matches no row updates nothing and raises no error, because the
                // count returned by ExecuteNonQuery is not examined.
                foreach (EmployeeInfo employeeparameter in employees) {
                    cmd.Parameters["@EName"] = new OleDbParameter("@EName", employeeparameter.EName);
                    cmd.Parameters["@ETelephone"] = new OleDbParameter("@ETelephone", employeeparameter.ETelephone);
                    cmd.Parameters["@EMobile"] = new OleDbParameter("@EMobile", employeeparameter.EMobile);
                    cmd.Parameters["@EAddress"] = new OleDbParameter("@EAddress", employeeparameter.EAddress);
                    cmd.Parameters["@EWork"] = new OleDbParameter("@EWork", employeeparameter.EWork);
                    cmd.Parameters["@ECompany"] = new OleDbParameter("@ECompany", employeeparameter.ECompany);
                    cmd.Parameters["@EAge"] = new OleDbParameter("@EAge", employeeparameter.EAge);
                    cmd.Parameters["@ESchool"] = new OleDbParameter("@ESchool", employeeparameter.ESchool);
                    cmd.Parameters["@EBirthday"] = new OleDbParameter("@EBirthday", employeeparameter.EBirthday);
                    cmd.Parameters["@EFavourate"] = new OleDbParameter("@EFavourate", employeeparameter.EFavourate);
                    cmd.Parameters["@IsMVP"] = new OleDbParameter("@IsMVP", Convert.ToInt16(employeeparameter.IsMVP));
                    cmd.Parameters["@ELevel"] = new OleDbParameter("@ELevel", employeeparameter.ELevel);
                    cmd.Parameters["@Enable_Flag"] = new OleDbParameter("@Enable_Flag", Convert.ToInt16(employeeparameter.Enable_Flag));
                    // Assigned last so its value stays in the final position the WHERE clause
                    // needs.
                    cmd.Parameters["@Eid"] = new OleDbParameter("@Eid", employeeparameter.EId);
                    // A failure on one employee leaves earlier updates applied and skips the
                    // remaining ones; the finally block still runs.
                    cmd.ExecuteNonQuery();
                }
            }
            finally {
                if (conn != null) {
                    conn.Dispose();
                }
            }
        }
        
        /// <summary>
        /// Opens a fresh connection, prepares a single-parameter delete statement, executes it once
        /// per loop iteration, and disposes the connection afterwards.
        /// </summary>
        public void Deletes(IList<EmployeeInfo> employees) {
            this._DbConnect = DBFactory.BuildACDBCon();
            IDbConnection conn = this.DbConnect;
            try {
                this.DbConnect.Open();
                IDbCommand cmd = this.DbConnect.CreateCommand();
                cmd.CommandType = CommandType.Text;
                cmd.CommandText = "DELETE FROM employeeinfo WHERE EId = @EId";
                // The only parameter, bound positionally to the single placeholder in the delete
                // statement.
                cmd.Parameters.Add(new OleDbParameter("@EId", OleDbType.Integer, 1000000, "EId"));
                cmd.Prepare();
                for (int eid = 1; eid <= employees.Count; eid++) {
                    cmd.Parameters["@EId"] = new OleDbParameter("@EId", eid);
                    cmd.ExecuteNonQuery();
                }
            }
            finally {
                // Same disposal as the other batch methods, releasing the connection this call
                // built even when a delete throws.
                if (conn != null) {
                    conn.Dispose();
                }
            }
        }
    }
}
