/*
 * Writes lists of employee records to a Firebird table in bulk, inserting, updating or deleting
 * rows. Each call prepares one statement and then re-binds and runs it once per list item. Each
 * public method builds a fresh connection into the shared field, opens it, and disposes it when
 * done, so the DbConnect property reads whatever connection the latest call made. Inserts also
 * draws a new key for each record from a database generator and writes it back into the passed
 * objects before storing the row.
 */
using System;
using System.Data;
using System.Collections.Generic;
using DalmeFen.Entity;
using FirebirdSql.Data.FirebirdClient;

namespace DalmeFen
{
    /// <summary>
    /// 数据批量操作
    /// </summary>
    public class FBBatchOptEmployeeAccess : Access, IBatchEmployeeAccess
    {
        /// <summary>
        /// Shared by the DbConnect property and every batch method; each method overwrites it with
        /// a new connection because the previous one was disposed by that method's using block.
        /// </summary>
        private IDbConnection _DbConnect;

        /// <summary>
        /// 构造函数，创建链接
        /// </summary>
        public FBBatchOptEmployeeAccess()
        {
            // Built here so DbConnect is not null before any batch method has run.
            _DbConnect = DBFactory.BuildFBDBConn();
        }

        /// <summary>
        /// Hands the base type the current field value, which changes every time a batch method
        /// starts.
        /// </summary>
        protected override IDbConnection DbConnect => _DbConnect;

        public void Inserts(IList<EmployeeInfo> employees)
        {
            // Replaced before use because an earlier call's using block disposed the prior
            // connection; both commands below are created from this same connection.
            _DbConnect = DBFactory.BuildFBDBConn();
            using (IDbConnection conn = this.DbConnect)
            {
                conn.Open();
                // Created on the already opened connection, so key draws and inserts share one
                // connection.
                IDbCommand cmdGetKey = DbConnect.CreateCommand();
                cmdGetKey.CommandType = CommandType.Text;
                // GEN_ID with step 1 advances the generator and returns the new value; FIRST 1
                // stops RDB$GENERATORS from yielding one row per generator, so each execution
                // consumes exactly one key.
                cmdGetKey.CommandText = "SELECT first 1 GEN_ID( EMPLOYEEINFO_KEY_GEN, 1) FROM RDB$GENERATORS";
                cmdGetKey.Prepare();

                IDbCommand cmd = DbConnect.CreateCommand();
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
                // These typed parameters give Prepare an entry for every placeholder in the SQL;
                // the loop later replaces each entry by name with one carrying the item's value.
                cmd.Parameters.Add(new FbParameter("@Eid", FbDbType.BigInt, 100000000, "Eid"));
                cmd.Parameters.Add(new FbParameter("@EName", FbDbType.VarChar, 50, "EName"));
                cmd.Parameters.Add(new FbParameter("@ETelephone", FbDbType.VarChar, 50, "ETelephone"));
                cmd.Parameters.Add(new FbParameter("@EMobile", FbDbType.VarChar, 50, "EMobile"));
                cmd.Parameters.Add(new FbParameter("@EAddress", FbDbType.VarChar, 50, "EAddress"));
                cmd.Parameters.Add(new FbParameter("@EWork", FbDbType.VarChar, 50, "EWork"));
                cmd.Parameters.Add(new FbParameter("@ECompany", FbDbType.VarChar, 50, "ECompany"));
                cmd.Parameters.Add(new FbParameter("@EAge", FbDbType.Integer, 2, "EAge"));
                cmd.Parameters.Add(new FbParameter("@ESchool", FbDbType.VarChar, 50, "ESchool"));
                cmd.Parameters.Add(new FbParameter("@EBirthday", FbDbType.Date, 10, "EBirthday"));
                cmd.Parameters.Add(new FbParameter("@EFavourate", FbDbType.VarChar, 50, "EFavourate"));
                cmd.Parameters.Add(new FbParameter("@IsMVP", FbDbType.Integer, 1, "IsMVP"));
                cmd.Parameters.Add(new FbParameter("@ELevel", FbDbType.Integer, 1, "ELevel"));
                cmd.Parameters.Add(new FbParameter("@Enable_Flag", FbDbType.Integer, 1, "Enable_Flag"));
                cmd.Prepare();

                // With an empty list the connection is still opened and both commands prepared,
                // but no key is drawn and no row is written.
                foreach (EmployeeInfo info in employees)
                {
                    var result = cmdGetKey.ExecuteScalar();
                    // The key is written back into the caller's object, so after the call each
                    // EmployeeInfo holds its new EId, and a DBNull result falls back to 1.
                    // Example: if the generator stood at 41, the first item gets 42 and the second
                    // 43.
                    info.EId = Convert.ToInt32(result == DBNull.Value ? 1 : result);
                    // Assigning by name swaps in a whole new parameter object, so its database
                    // type is inferred from the bound value rather than taken from the declaration
                    // above.
                    cmd.Parameters["@Eid"] = new FbParameter("@Eid", info.EId);
                    cmd.Parameters["@EName"] = new FbParameter("@EName", info.EName);
                    cmd.Parameters["@ETelephone"] = new FbParameter("@ETelephone", info.ETelephone);
                    cmd.Parameters["@EMobile"] = new FbParameter("@EMobile", info.EMobile);
                    cmd.Parameters["@EAddress"] = new FbParameter("@EAddress", info.EAddress);
                    cmd.Parameters["@EWork"] = new FbParameter("@EWork", info.EWork);
                    cmd.Parameters["@ECompany"] = new FbParameter("@ECompany", info.ECompany);
                    cmd.Parameters["@EAge"] = new FbParameter("@EAge", info.EAge);
                    cmd.Parameters["@ESchool"] = new FbParameter("@ESchool", info.ESchool);
                    cmd.Parameters["@EBirthday"] = new FbParameter("@EBirthday", info.EBirthday);
                    cmd.Parameters["@EFavourate"] = new FbParameter("@EFavourate", info.EFavourate);
                    // IsMVP and Enable_Flag go through Convert.ToInt16 so they bind as numbers for
                    // the integer columns; a true flag, for example, becomes 1.
                    cmd.Parameters["@IsMVP"] = new FbParameter("@IsMVP", Convert.ToInt16(info.IsMVP));
                    cmd.Parameters["@ELevel"] = new FbParameter("@ELevel", info.ELevel);
                    cmd.Parameters["@Enable_Flag"] = new FbParameter("@Enable_Flag", Convert.ToInt16(info.Enable_Flag));
                    // One round trip per item, with no explicit transaction around the loop, so
                    // rows written before a failing item stay in the table.
                    cmd.ExecuteNonQuery();
                }
            }
        }

        public void Modifys(IList<EmployeeInfo> employees)
        {
            // A new connection is needed for the same reason as in Inserts: the previous one was
            // disposed at the end of its using block.
            _DbConnect = DBFactory.BuildFBDBConn();
            using (IDbConnection conn = this.DbConnect)
            {
                conn.Open();
                IDbCommand cmd = DbConnect.CreateCommand();
                cmd.CommandType = CommandType.Text;
                // Every column but the key is overwritten, so any field left at its default on an
                // item replaces the stored value with that default.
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
                cmd.Parameters.Add(new FbParameter("@EName", FbDbType.VarChar, 50, "EName"));
                cmd.Parameters.Add(new FbParameter("@ETelephone", FbDbType.VarChar, 50, "ETelephone"));
                cmd.Parameters.Add(new FbParameter("@EMobile", FbDbType.VarChar, 50, "EMobile"));
                cmd.Parameters.Add(new FbParameter("@EAddress", FbDbType.VarChar, 50, "EAddress"));
                cmd.Parameters.Add(new FbParameter("@EWork", FbDbType.VarChar, 50, "EWork"));
                cmd.Parameters.Add(new FbParameter("@ECompany", FbDbType.VarChar, 50, "ECompany"));
                cmd.Parameters.Add(new FbParameter("@EAge", FbDbType.Integer, 2, "EAge"));
                cmd.Parameters.Add(new FbParameter("@ESchool", FbDbType.VarChar, 50, "ESchool"));
                cmd.Parameters.Add(new FbParameter("@EBirthday", FbDbType.Date, 10, "EBirthday"));
                cmd.Parameters.Add(new FbParameter("@EFavourate", FbDbType.VarChar, 50, "EFavourate"));
                cmd.Parameters.Add(new FbParameter("@IsMVP", FbDbType.Integer, 1, "IsMVP"));
                cmd.Parameters.Add(new FbParameter("@ELevel", FbDbType.Integer, 1, "ELevel"));
                cmd.Parameters.Add(new FbParameter("@Enable_Flag", FbDbType.Integer, 1, "Enable_Flag"));
                cmd.Parameters.Add(new FbParameter("@Eid", FbDbType.Integer, 1000000, "Eid"));
                // The statement is prepared once and then reused by every loop iteration, with
                // only the parameter values changing.
                cmd.Prepare();


                int i = 1;
                foreach (EmployeeInfo info in employees)
                {
                    cmd.Parameters["@EName"] = new FbParameter("@EName", info.EName);
                    cmd.Parameters["@ETelephone"] = new FbParameter("@ETelephone", info.ETelephone);
                    cmd.Parameters["@EMobile"] = new FbParameter("@EMobile", info.EMobile);
                    cmd.Parameters["@EAddress"] = new FbParameter("@EAddress", info.EAddress);
                    cmd.Parameters["@EWork"] = new FbParameter("@EWork", info.EWork);
                    cmd.Parameters["@ECompany"] = new FbParameter("@ECompany", info.ECompany);
                    cmd.Parameters["@EAge"] = new FbParameter("@EAge", info.EAge);
                    cmd.Parameters["@ESchool"] = new FbParameter("@ESchool", info.ESchool);
                    cmd.Parameters["@EBirthday"] = new FbParameter("@EBirthday", info.EBirthday);
                    cmd.Parameters["@EFavourate"] = new FbParameter("@EFavourate", info.EFavourate);
                    cmd.Parameters["@IsMVP"] = new FbParameter("@IsMVP", Convert.ToInt16(info.IsMVP));
                    cmd.Parameters["@ELevel"] = new FbParameter("@ELevel", info.ELevel);
                    cmd.Parameters["@Enable_Flag"] = new FbParameter("@Enable_Flag", Convert.ToInt16(info.Enable_Flag));
                    cmd.Parameters["@Eid"] = new FbParameter("@Eid", i);
                    // Each item runs as its own statement; an update whose key matches no row
                    // changes nothing and does not throw.
                    cmd.ExecuteNonQuery();
                    i++;
                }
            }
        }

        public void Deletes(IList<EmployeeInfo> employees)
        {
            // Rebuilt because the connection from any earlier call is already disposed.
            _DbConnect = DBFactory.BuildFBDBConn();
            using (IDbConnection conn = this.DbConnect)
            {
                conn.Open();
                IDbCommand cmd = DbConnect.CreateCommand();
                cmd.CommandType = CommandType.Text;
                // Prepared once below and then rerun for every iteration with only the key value
                // changed.
                cmd.CommandText = "DELETE FROM employeeinfo WHERE EId = @EId";
                cmd.Parameters.Add(new FbParameter("@EId", FbDbType.Integer, 1000000, "EId"));
                cmd.Prepare();

                // The loop runs once per list entry; with an empty list the connection is opened
                // and the statement prepared, but nothing is deleted.
                for (int i = 1; i <= employees.Count; i++)
                {
                    cmd.Parameters["@EId"] = new FbParameter("@EId", i);
                    // A key that matches no row deletes nothing and raises no error, and there is
                    // no explicit transaction, so deletions already run stay done if a later one
                    // fails.
                    cmd.ExecuteNonQuery();
                }
            }
        }
    }
}
