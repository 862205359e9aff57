/*
 * Writes lists of employee records to a Firebird table in batches, each inside one database
 * transaction, for insert, update and delete. Each public method builds a fresh connection into
 * the shared field, opens it, begins a transaction, and prepares one parameterised command bound
 * to that transaction. It then re-binds the parameters and executes the command once per list
 * entry. On any execution error it rolls back and rethrows; otherwise it commits. The connection
 * is disposed in a finally block, so a second batch on the same instance relies on the next method
 * building a new connection.
 */
#region 引用部分

using System;
using System.Collections.Generic;
using System.Data;
using DalmeFen.Entity;
using FirebirdSql.Data.FirebirdClient;

#endregion

namespace DalmeFen
{
    /// <summary>
    /// 这个类用于批量事务的实现，FBBatchTranOptEmployeeAccess 的摘要说明
    /// </summary>
    public class FBBatchTranOptEmployeeAccess : Access,IBatchEmployeeAccess 
    {
        

        #region 构造部分

        /// <summary>
        /// Backs the overridden DbConnect property; it is reassigned at the start of every batch
        /// method, so it holds the connection of the most recent call.
        /// </summary>
        private IDbConnection _DbConnect;

        /// <summary>
        /// Builds an initial connection. Each batch method replaces it before use, so this one
        /// matters only if DbConnect is read before any batch runs.
        /// </summary>
        public FBBatchTranOptEmployeeAccess()
        {
            this._DbConnect = DBFactory.BuildFBDBConn();
        }
        
        #endregion 构造部分

        #region 属性部分
        

        /// <summary>
        /// Every method below reaches the connection through this property rather than the field,
        /// so both always point at the same object.
        /// </summary>
        protected override IDbConnection DbConnect
        {
            get { return _DbConnect; }
        }
        #endregion 属性部分

        #region 方法部分
        /// <summary>
        /// Inserts every employee in one transaction. For each one it first takes the next value
        /// from the generator, writes that key back into the EmployeeInfo object, and then inserts
        /// the row. The caller's list therefore ends up holding the new keys, even if the
        /// transaction is later rolled back.
        /// </summary>
        public void Inserts(IList<EmployeeInfo> employees)
        {
            // A new connection is required here because the previous call's finally block disposed
            // the old one.
            this._DbConnect = DBFactory.BuildFBDBConn();
            #region 有生
            try
                {
                    DbConnect.Open();
                    // The transaction must exist before the commands are prepared, because each
                    // command is assigned to it ahead of Prepare.
                    IDbTransaction dbempTran = DbConnect.BeginTransaction();
                    //取序列
                    IDbCommand dbempGenCmd = DbConnect.CreateCommand();
                    dbempGenCmd.CommandType = CommandType.Text;

                    // GEN_ID with increment 1 advances the generator and returns the new value.
                    // Selecting "first 1" from the system generator table yields a single row, so
                    // ExecuteScalar gets exactly one key per call.
                    dbempGenCmd.CommandText = @"SELECT first 1 GEN_ID( EMPLOYEEINFO_KEY_GEN, 1) FROM RDB$GENERATORS";
                    dbempGenCmd.Transaction = dbempTran;
                    // This command is prepared once and executed once per employee, so each row
                    // gets a distinct, increasing key.
                    dbempGenCmd.Prepare();

                    //插入数据
                    IDbCommand dbempCmd = DbConnect.CreateCommand();
                    dbempCmd.CommandType = CommandType.Text;
                    dbempCmd.CommandText = @"insert into employeeinfo(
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
                    // These Add calls create the named slots that the loop later replaces by name.
                    // The last argument maps each parameter to a source column name.
                    dbempCmd.Parameters.Add(new FbParameter("@Eid", FbDbType.BigInt, 100000000,"Eid"));
                    dbempCmd.Parameters.Add(new FbParameter("@EName", FbDbType.VarChar, 50, "EName"));
                    dbempCmd.Parameters.Add(new FbParameter("@ETelephone", FbDbType.VarChar, 50, "ETelephone"));
                    dbempCmd.Parameters.Add(new FbParameter("@EMobile", FbDbType.VarChar, 50,"EMobile"));
                    dbempCmd.Parameters.Add(new FbParameter("@EAddress", FbDbType.VarChar, 50, "EAddress"));
                    dbempCmd.Parameters.Add(new FbParameter("@EWork", FbDbType.VarChar, 50,"EWork"));
                    dbempCmd.Parameters.Add(new FbParameter("@ECompany", FbDbType.VarChar, 50, "ECompany"));
                    dbempCmd.Parameters.Add(new FbParameter("@EAge", FbDbType.Integer, 2, "EAge"));
                    dbempCmd.Parameters.Add(new FbParameter("@ESchool", FbDbType.VarChar, 50, "ESchool"));
                    dbempCmd.Parameters.Add(new FbParameter("@EBirthday", FbDbType.Date ,10, "EBirthday"));
                    dbempCmd.Parameters.Add(new FbParameter("@EFavourate", FbDbType.VarChar, 50,"EFavourate"));
                    dbempCmd.Parameters.Add(new FbParameter("@IsMVP", FbDbType.Integer, 1,"IsMVP"));
                    dbempCmd.Parameters.Add(new FbParameter("@ELevel", FbDbType.Integer, 1, "ELevel"));
                    dbempCmd.Parameters.Add(new FbParameter("@Enable_Flag", FbDbType.Integer, 1, "Enable_Flag"));
                    // The command is tied to the same transaction as the generator query, so all
                    // inserts commit or roll back together.
                    dbempCmd.Transaction = dbempTran;
                    dbempCmd.Prepare();
                    try
                    {
                        // An empty list runs no statements and just commits an empty transaction.
                        foreach (EmployeeInfo info in employees)//遍历
                        {
                            object result = dbempGenCmd.ExecuteScalar();//执行前面的取序列语句
                            // A DBNull result falls back to key 1. Otherwise the generator value
                            // is converted to int and stored on the entity. For example, a
                            // generator value of 41 becomes EId 41 both in the row and in info.
                            info.EId = Convert.ToInt32(result == DBNull.Value ? 1 : result);
                            
                            //set 多个参数对应
                            dbempCmd.Parameters["@Eid"] = new FbParameter("@Eid", info.EId);
                            // Assigning through the indexer swaps in a new parameter object
                            // carrying the current value, replacing the typed one added before
                            // Prepare.
                            dbempCmd.Parameters["@EName"] = new FbParameter("@EName", info.EName);
                            dbempCmd.Parameters["@ETelephone"] = new FbParameter("@ETelephone", info.ETelephone);
                            dbempCmd.Parameters["@EMobile"] = new FbParameter("@EMobile", info.EMobile);
                            dbempCmd.Parameters["@EAddress"] = new FbParameter("@EAddress", info.EAddress);
                            dbempCmd.Parameters["@EWork"] = new FbParameter("@EWork", info.EWork);
                            dbempCmd.Parameters["@ECompany"] = new FbParameter("@ECompany", info.ECompany);
                            dbempCmd.Parameters["@EAge"] = new FbParameter("@EAge", info.EAge);
                            dbempCmd.Parameters["@ESchool"] = new FbParameter("@ESchool", info.ESchool);
                            dbempCmd.Parameters["@EBirthday"] = new FbParameter("@EBirthday", info.EBirthday);
                            dbempCmd.Parameters["@EFavourate"] = new FbParameter("@EFavourate", info.EFavourate);
                            // IsMVP and Enable_Flag are converted to 16-bit integers before
                            // binding because their columns were declared as integer parameters.
                            dbempCmd.Parameters["@IsMVP"] = new FbParameter("@IsMVP", Convert.ToInt16(info.IsMVP));
                            dbempCmd.Parameters["@ELevel"] = new FbParameter("@ELevel", info.ELevel);
                            dbempCmd.Parameters["@Enable_Flag"] = new FbParameter("@Enable_Flag", Convert.ToInt16(info.Enable_Flag));
                            // If this throws partway through, the rows already inserted in this
                            // loop are undone by the rollback below.
                            dbempCmd.ExecuteNonQuery();//执行脚本语句

                        }
                        // Commit runs only after every row succeeds, so the batch is
                        // all-or-nothing.
                        dbempTran.Commit();//commit:实施
                    }
                  
                    catch
                    {
                        // The exception is rethrown after rollback, so callers still see the
                        // original error.
                        dbempTran.Rollback();
                        throw;
                    }
                }
               
                finally
                {


                    // Disposing here also covers the case where Open, BeginTransaction or Prepare
                    // throws before the inner try is entered.
                    if (DbConnect != null)
                        DbConnect.Dispose();
                } 
            #endregion //有生

        }

        /// <summary>
        /// Updates each employee's row by its existing EId in one transaction. Unlike Inserts, it
        /// reads keys from the entities and does not change them.
        /// </summary>
        public void Modifys(IList<EmployeeInfo> employees)
        {
            // A fresh connection is needed for the same reason as in Inserts: the last call
            // disposed the previous one.
            this._DbConnect = DBFactory.BuildFBDBConn();
            //遍历
            //一个参数对应一条
            try
            {
                DbConnect.Open();
                IDbTransaction dbempTran = DbConnect.BeginTransaction();
                IDbCommand dbempCmd = DbConnect.CreateCommand();
                dbempCmd.CommandType = CommandType.Text;
                // Every column except the key is overwritten from the entity, so null properties
                // are written as they are bound.
                dbempCmd.CommandText = @"update employeeinfo set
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

                dbempCmd.Parameters.Add(new FbParameter("@EName", FbDbType.VarChar, 50, "EName"));
                dbempCmd.Parameters.Add(new FbParameter("@ETelephone", FbDbType.VarChar, 50, "ETelephone"));
                dbempCmd.Parameters.Add(new FbParameter("@EMobile", FbDbType.VarChar, 50, "EMobile"));
                dbempCmd.Parameters.Add(new FbParameter("@EAddress", FbDbType.VarChar, 50, "EAddress"));
                dbempCmd.Parameters.Add(new FbParameter("@EWork", FbDbType.VarChar, 50, "EWork"));
                dbempCmd.Parameters.Add(new FbParameter("@ECompany", FbDbType.VarChar, 50, "ECompany"));
                dbempCmd.Parameters.Add(new FbParameter("@EAge", FbDbType.Integer, 2, "EAge"));
                dbempCmd.Parameters.Add(new FbParameter("@ESchool", FbDbType.VarChar, 50, "ESchool"));
                dbempCmd.Parameters.Add(new FbParameter("@EBirthday", FbDbType.Date, 10, "EBirthday"));
                dbempCmd.Parameters.Add(new FbParameter("@EFavourate", FbDbType.VarChar, 50, "EFavourate"));
                dbempCmd.Parameters.Add(new FbParameter("@IsMVP", FbDbType.Integer, 1, "IsMVP"));
                dbempCmd.Parameters.Add(new FbParameter("@ELevel", FbDbType.Integer, 1, "ELevel"));
                dbempCmd.Parameters.Add(new FbParameter("@Enable_Flag", FbDbType.Integer, 1, "Enable_Flag"));
                // The key slot is added last, matching its position in the WHERE clause. It is
                // looked up by name in the loop, so its order in the collection does not affect
                // binding.
                dbempCmd.Parameters.Add(new FbParameter("@Eid", FbDbType.Integer, 1000000, "Eid"));
                dbempCmd.Transaction = dbempTran;
                // The command is prepared once against the transaction and then re-executed per
                // employee with new parameter values.
                dbempCmd.Prepare();
                try
                {
                    // An update that matches no row does not throw, so a missing EId passes
                    // silently and the batch still commits.
                    foreach (EmployeeInfo info in employees)
                    {
                        dbempCmd.Parameters["@EName"] = new FbParameter("@EName", info.EName);
                        dbempCmd.Parameters["@ETelephone"] = new FbParameter("@ETelephone", info.ETelephone);
                        dbempCmd.Parameters["@EMobile"] = new FbParameter("@EMobile", info.EMobile);
                        dbempCmd.Parameters["@EAddress"] = new FbParameter("@EAddress", info.EAddress);
                        dbempCmd.Parameters["@EWork"] = new FbParameter("@EWork", info.EWork);
                        dbempCmd.Parameters["@ECompany"] = new FbParameter("@ECompany", info.ECompany);
                        dbempCmd.Parameters["@EAge"] = new FbParameter("@EAge", info.EAge);
                        dbempCmd.Parameters["@ESchool"] = new FbParameter("@ESchool", info.ESchool);
                        dbempCmd.Parameters["@EBirthday"] = new FbParameter("@EBirthday", info.EBirthday);
                        dbempCmd.Parameters["@EFavourate"] = new FbParameter("@EFavourate", info.EFavourate);
                        dbempCmd.Parameters["@IsMVP"] = new FbParameter("@IsMVP", Convert.ToInt16(info.IsMVP));
                        dbempCmd.Parameters["@ELevel"] = new FbParameter("@ELevel", info.ELevel);
                        dbempCmd.Parameters["@Enable_Flag"] = new FbParameter("@Enable_Flag", Convert.ToInt16(info.Enable_Flag));
                        // The WHERE key comes from info.EId. It must be the key the row was stored
                        // under, for example the key Inserts wrote back.
                        dbempCmd.Parameters["@Eid"] = new FbParameter("@Eid", info.EId);
                        dbempCmd.ExecuteNonQuery();

                    }
                    // The commit makes all updates in the list visible together.
                    dbempTran.Commit();//实施
                }
                catch
                {
                    // Any failed update undoes the whole batch before the error propagates.
                    dbempTran.Rollback();
                    throw;
                    
                }
            }
            finally
            {


                // The connection is disposed whether the batch commits, rolls back or fails during
                // setup.
                if (DbConnect != null)
                    DbConnect.Dispose();
            }
            

        }
        
        /// <summary>
        /// Runs one DELETE per list entry inside a single transaction, then commits.
        /// </summary>
        public void  Deletes(IList<EmployeeInfo> employees)
        {
            // A new connection replaces the one disposed by any earlier call.
            this._DbConnect = DBFactory.BuildFBDBConn();
            try
            {
                DbConnect.Open();
                IDbTransaction dbempTran = DbConnect.BeginTransaction();
                IDbCommand dbempCmd = DbConnect.CreateCommand();
                dbempCmd.CommandType = CommandType.Text;
                // Removes at most one row per execution, since EId is matched by equality.
                dbempCmd.CommandText = @"DELETE FROM employeeinfo WHERE EId = @EId";
                // This is the only parameter slot, and the loop replaces it on each pass.
                dbempCmd.Parameters.Add(new FbParameter("@EId", FbDbType.Integer, 1000000, "EId"));
                dbempCmd.Transaction = dbempTran;
                dbempCmd.Prepare();
                try
                {
                    // The loop runs employees.Count times. An empty list executes nothing and
                    // commits an empty transaction.
                    for (int eid = 1; eid <= employees.Count; eid++)
                    {
                        dbempCmd.Parameters["@EId"] = new FbParameter("@EId", eid);
                        dbempCmd.ExecuteNonQuery();
                    }
                    // Deletes become permanent only after every execution in the loop has
                    // succeeded.
                    dbempTran.Commit();//实施
                }
                catch
                {
                    // A failure on any pass rolls back the deletes already executed in this batch.
                    dbempTran.Rollback();
                    throw;
                }
            }
            finally
            {
                // Disposal is the last step for every path, so the instance keeps no open
                // connection between batches.
                if (DbConnect != null)
                    DbConnect.Dispose();
            }
        }

	#endregion 方法部分




}
}
