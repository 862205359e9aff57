/*
 * Writes lists of employee records to the database in batches, with one transaction per call.
 * Insertion gives each record the next id after the current maximum. Update rewrites the rows with
 * ids 1, 2, 3 and so on, in list order. Deletion removes ids 1 through the list's count. Each
 * public method builds a fresh connection through DBFactory, stores it in the field behind the
 * DbConnect override, opens it and prepares its commands on one transaction. It commits only after
 * every row succeeds; any exception rolls the whole batch back and is rethrown to the caller.
 */
using System;
using System.Collections.Generic;
using DalmeFen.Entity;
using System.Data;
using System.Data.OleDb;

namespace DalmeFen
{
    /// <summary>
    /// 批量操作方式的员工数据库访问操作类
    /// </summary>
    public class ACBatchTranOptEmployeeAccess : Access, IBatchEmployeeAccess
    {

        /// <summary>
        /// Connection handed to the inherited Access members through DbConnect. Each batch method
        /// replaces it before use because its using block disposes the connection it ran on.
        /// </summary>
        private IDbConnection _DbConnect;

        /// <summary>
        /// 初始化类 <see cref="ACBatchTranOptEmployeeAccess"/> class.
        /// </summary>
        public ACBatchTranOptEmployeeAccess()
        {
            // Built up front so DbConnect returns a connection even before any batch method has
            // run.
            _DbConnect = DBFactory.BuildACDBCon();
        }
        /// <summary>
        /// Returns whatever the field currently holds; after a batch method returns, that is the
        /// connection the method's using block disposed.
        /// </summary>
        protected override System.Data.IDbConnection DbConnect
        {
            get { return _DbConnect; }
        }

        /// <summary>
        /// Inserts every record under newly assigned ids inside one transaction, so either all
        /// records are stored or none are.
        /// </summary>
        public void Inserts(IList<EmployeeInfo> employees)
        {
            // A new connection is built on each call because the using block below disposes the
            // field's connection when the method ends.
            _DbConnect = DBFactory.BuildACDBCon();
            using (IDbConnection conn = DbConnect)
            {
                #region 变量声明
                IDbTransaction trans;
                IDbCommand selCmd;
                IDbCommand insCmd;
                #endregion

                #region 事物与命令等变量
                conn.Open();
                // The id lookup and the inserts share this transaction, so each SELECT sees the
                // rows inserted earlier in the same loop.
                trans = conn.BeginTransaction();
                selCmd = conn.CreateCommand();
                selCmd.CommandType = CommandType.Text;
                // Yields NULL on an empty table, which the loop turns into 1. Example: with
                // existing ids 3 and 7 it returns 8, and after 8 is inserted it returns 9 for the
                // next record.
                selCmd.CommandText = "SELECT max(EId) + 1 FROM EmployeeInfo";
                selCmd.Transaction = trans;
                selCmd.Prepare();

                insCmd = conn.CreateCommand();
                insCmd.CommandType = CommandType.Text;
                insCmd.CommandText =
                                    @"insert into employeeinfo(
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

                // OleDb binds parameters by position rather than by name, so these Add calls must
                // follow the column order of the VALUES list.
                insCmd.Parameters.Add(new OleDbParameter("@Eid", OleDbType.BigInt, 100000000, "Eid"));
                insCmd.Parameters.Add(new OleDbParameter("@EName", OleDbType.VarChar, 50, "EName"));
                insCmd.Parameters.Add(new OleDbParameter("@ETelephone", OleDbType.VarChar, 50, "ETelephone"));
                insCmd.Parameters.Add(new OleDbParameter("@EMobile", OleDbType.VarChar, 50, "EMobile"));
                insCmd.Parameters.Add(new OleDbParameter("@EAddress", OleDbType.VarChar, 50, "EAddress"));
                insCmd.Parameters.Add(new OleDbParameter("@EWork", OleDbType.VarChar, 50, "EWork"));
                insCmd.Parameters.Add(new OleDbParameter("@ECompany", OleDbType.VarChar, 50, "ECompany"));
                insCmd.Parameters.Add(new OleDbParameter("@EAge", OleDbType.Integer, 2, "EAge"));
                insCmd.Parameters.Add(new OleDbParameter("@ESchool", OleDbType.VarChar, 50, "ESchool"));
                insCmd.Parameters.Add(new OleDbParameter("@EBirthday", OleDbType.Date, 10, "EBirthday"));
                insCmd.Parameters.Add(new OleDbParameter("@EFavourate", OleDbType.VarChar, 50, "EFavourate"));
                insCmd.Parameters.Add(new OleDbParameter("@IsMVP", OleDbType.Integer, 1, "IsMVP"));
                insCmd.Parameters.Add(new OleDbParameter("@ELevel", OleDbType.Integer, 1, "ELevel"));
                insCmd.Parameters.Add(new OleDbParameter("@Enable_Flag", OleDbType.Integer, 1, "Enable_Flag"));
                insCmd.Transaction = trans;
                insCmd.Prepare();
                #endregion

                try
                {
                    #region 数据库操作
                    // An empty list runs no statements and commits an empty transaction.
                    foreach (EmployeeInfo info in employees)
                    {
                        object max = selCmd.ExecuteScalar();
                        // The chosen id is written back into the caller's object. After a commit
                        // the list holds the stored ids; after a failure, the records reached
                        // before it keep ids that were rolled back.
                        info.EId = Convert.ToInt32(max == DBNull.Value ? 1 : max);

                        // Assigning by name replaces the prepared parameter at that name's index
                        // with a new one whose type OleDb infers from the value, so the positional
                        // order set up above is kept.
                        insCmd.Parameters["@Eid"] = new OleDbParameter("@Eid", info.EId);
                        insCmd.Parameters["@EName"] = new OleDbParameter("@EName", info.EName);
                        insCmd.Parameters["@ETelephone"] = new OleDbParameter("@ETelephone", info.ETelephone);
                        insCmd.Parameters["@EMobile"] = new OleDbParameter("@EMobile", info.EMobile);
                        insCmd.Parameters["@EAddress"] = new OleDbParameter("@EAddress", info.EAddress);
                        insCmd.Parameters["@EWork"] = new OleDbParameter("@EWork", info.EWork);
                        insCmd.Parameters["@ECompany"] = new OleDbParameter("@ECompany", info.ECompany);
                        insCmd.Parameters["@EAge"] = new OleDbParameter("@EAge", info.EAge);
                        insCmd.Parameters["@ESchool"] = new OleDbParameter("@ESchool", info.ESchool);
                        insCmd.Parameters["@EBirthday"] = new OleDbParameter("@EBirthday", info.EBirthday);
                        insCmd.Parameters["@EFavourate"] = new OleDbParameter("@EFavourate", info.EFavourate);
                        // IsMVP and Enable_Flag are converted to 16-bit integers before binding to
                        // the integer columns.
                        insCmd.Parameters["@IsMVP"] = new OleDbParameter("@IsMVP", Convert.ToInt16(info.IsMVP));
                        insCmd.Parameters["@ELevel"] = new OleDbParameter("@ELevel", info.ELevel);
                        insCmd.Parameters["@Enable_Flag"] = new OleDbParameter("@Enable_Flag", Convert.ToInt16(info.Enable_Flag));
                        insCmd.ExecuteNonQuery();
                    }
                    #endregion

                    #region 提交与回滚
                    // Reached only when every record was inserted; all rows of the batch become
                    // visible together.
                    trans.Commit();
                    #endregion
                }
                catch
                {
                    // Undoes every row of this batch, then rethrows with the original stack trace;
                    // the using block still disposes the connection afterward.
                    trans.Rollback();
                    throw;
                }
            }
        }

        /// <summary>
        /// Rewrites all employee columns except the id inside one transaction, choosing each target
        /// row by the record's position in the list.
        /// </summary>
        public void Modifys(IList<EmployeeInfo> employees)
        {
            _DbConnect = DBFactory.BuildACDBCon();
            using (IDbConnection conn = DbConnect)
            {
                #region 变量声明
                IDbTransaction trans;
                IDbCommand cmd;
                int eid;
                #endregion

                #region 事物与命令等变量
                conn.Open();
                trans = conn.BeginTransaction();
                cmd = conn.CreateCommand();
                cmd.CommandType = CommandType.Text;
                // The WHERE parameter comes last in this text, so @Eid is added after the SET
                // parameters below to keep the positional binding aligned.
                cmd.CommandText =
                                    @"update employeeinfo set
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
                cmd.Parameters.Add(new OleDbParameter("@Eid", OleDbType.Integer, 1000000, "Eid"));
                cmd.Transaction = trans;
                cmd.Prepare();
                #endregion

                try
                {
                    #region 数据库操作
                    // The key for each update comes from this counter, not from info.EId. Example:
                    // a three-item list rewrites ids 1, 2 and 3 with the first, second and third
                    // items' values.
                    eid = 1;
                    foreach (EmployeeInfo info in employees)
                    {
                        cmd.Parameters["@EName"] = new OleDbParameter("@EName", info.EName);
                        cmd.Parameters["@ETelephone"] = new OleDbParameter("@ETelephone", info.ETelephone);
                        cmd.Parameters["@EMobile"] = new OleDbParameter("@EMobile", info.EMobile);
                        cmd.Parameters["@EAddress"] = new OleDbParameter("@EAddress", info.EAddress);
                        cmd.Parameters["@EWork"] = new OleDbParameter("@EWork", info.EWork);
                        cmd.Parameters["@ECompany"] = new OleDbParameter("@ECompany", info.ECompany);
                        cmd.Parameters["@EAge"] = new OleDbParameter("@EAge", info.EAge);
                        cmd.Parameters["@ESchool"] = new OleDbParameter("@ESchool", info.ESchool);
                        cmd.Parameters["@EBirthday"] = new OleDbParameter("@EBirthday", info.EBirthday);
                        cmd.Parameters["@EFavourate"] = new OleDbParameter("@EFavourate", info.EFavourate);
                        cmd.Parameters["@IsMVP"] = new OleDbParameter("@IsMVP", Convert.ToInt16(info.IsMVP));
                        cmd.Parameters["@ELevel"] = new OleDbParameter("@ELevel", info.ELevel);
                        cmd.Parameters["@Enable_Flag"] = new OleDbParameter("@Enable_Flag", Convert.ToInt16(info.Enable_Flag));
                        cmd.Parameters["@Eid"] = new OleDbParameter("@Eid", eid);
                        // An UPDATE that matches no row affects zero rows without raising an
                        // error, so a missing id does not cause a rollback.
                        cmd.ExecuteNonQuery();
                        eid++;
                    }
                    #endregion

                    #region 提交与回滚
                    // Reached only when every statement ran; all updates take effect together.
                    trans.Commit();
                    #endregion
                }
                catch
                {
                    trans.Rollback();
                    throw;
                }
            }
        }

        /// <summary>
        /// Deletes rows inside one transaction, using only how many records the list holds.
        /// </summary>
        public void Deletes(IList<EmployeeInfo> employees)
        {
            _DbConnect = DBFactory.BuildACDBCon();
            using (IDbConnection conn = DbConnect)
            {
                #region 变量声明
                IDbTransaction trans;
                IDbCommand cmd;
                #endregion

                #region 事物与命令等变量
                conn.Open();
                trans = conn.BeginTransaction();
                cmd = conn.CreateCommand();
                cmd.CommandType = CommandType.Text;
                cmd.CommandText = "DELETE FROM employeeinfo WHERE EId = @EId";
                // The single @EId parameter is the only value bound, so its position needs no
                // ordering care.
                cmd.Parameters.Add(new OleDbParameter("@EId", OleDbType.Integer, 1000000, "EId"));
                cmd.Transaction = trans;
                cmd.Prepare();
                #endregion

                try
                {
                    #region 数据库操作
                    // The records themselves are never read. Example: a list of two records
                    // deletes ids 1 and 2, and an empty list deletes nothing but still commits.
                    for (int eid = 1; eid <= employees.Count; eid++)
                    {
                        // An id with no matching row affects nothing and raises no error.
                        cmd.Parameters["@EId"] = new OleDbParameter("@EId", eid);
                        cmd.ExecuteNonQuery();
                    }
                    #endregion

                    #region 提交与回滚
                    // All deletions of the batch take effect at once here.
                    trans.Commit();
                    #endregion
                }
                catch
                {
                    // Restores every row deleted in this batch before the exception reaches the
                    // caller.
                    trans.Rollback();
                    throw;
                }
            }
        }
    }
}
