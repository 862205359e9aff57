/*
 * Writes lists of employee records to the employeeinfo table of a Firebird database through
 * hand-written SQL text. Each batch method first replaces the shared connection field with a newly
 * built connection. It then opens that connection inside a using block and reuses one command
 * object for every statement in the batch. Inserts draws a new key from a database generator for
 * each employee before binding all fields as named parameters, while Modifys and Deletes run
 * update and delete statements against the same table. None of these methods opens a transaction.
 */
using System;
using FirebirdSql.Data.FirebirdClient;
using System.Data;
using DalmeFen.Entity;
using System.Collections.Generic;

namespace DalmeFen
{
    /// <summary>
    /// 员工批量操作方法
    /// </summary>
    public class FBBatchEmployeeAccess : Access,IBatchEmployeeAccess
    {
        /// <summary>
        /// Connection shared by the DbConnect property and the batch methods. It is disposed at the
        /// end of every batch, which is why each method stores a new one before use.
        /// </summary>
        private IDbConnection _DbConnect;

        /// <summary>
        /// Builds an initial connection so DbConnect has one to return before any batch method has
        /// run.
        /// </summary>
        public FBBatchEmployeeAccess()
        {
            _DbConnect = DBFactory.BuildFBDBConn();
        }

        /// <summary>
        /// Hands the Access base class whichever connection the constructor or the latest batch
        /// call stored.
        /// </summary>
        protected override IDbConnection DbConnect
        {
            get { return _DbConnect; }
        }

        /// <summary>
        /// Insert对应的业务批量处理实现
        /// 以嵌入式SQL的方式来实现，不推荐使用
        /// </summary>
        public void Inserts(IList<EmployeeInfo> employees)
        {
            // The using block below disposes the connection held in _DbConnect. Without this
            // rebuild, a second call on the same instance would try to open a connection that is
            // already disposed.
            _DbConnect = DBFactory.BuildFBDBConn();
            using (IDbConnection connection = DbConnect)
            {
                connection.Open();
                // The command is created from the same connection the using block opened. One
                // command serves both the key query and the insert for every employee.
                IDbCommand cmd = DbConnect.CreateCommand();
                cmd.CommandType = CommandType.Text;
                
                // An empty list opens and closes the connection without running any statement.
                foreach (EmployeeInfo item in employees)
                {
                    //生成新的序列号
                    cmd.CommandText = "SELECT first 1 GEN_ID( EMPLOYEEINFO_KEY_GEN, 1) FROM RDB$GENERATORS";
                    // GEN_ID advances the EMPLOYEEINFO_KEY_GEN generator by one and returns the
                    // new value, and selecting first 1 from RDB$GENERATORS supplies the single row
                    // that carries it. The key is written back into item.EId, so the caller's
                    // objects hold their assigned ids afterwards. For example, a generator at 41
                    // gives the next employee EId 42.
                    item.EId = Convert.ToInt32(cmd.ExecuteScalar());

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
                    // Parameters are bound by name to match the placeholders in the statement
                    // text. item.EId here is the key generated just above.
                    cmd.Parameters.Add(new FbParameter("@Eid", item.EId));
                    cmd.Parameters.Add(new FbParameter("@EName", item.EName));
                    cmd.Parameters.Add(new FbParameter("@ETelephone", item.ETelephone));
                    cmd.Parameters.Add(new FbParameter("@EMobile", item.EMobile));
                    cmd.Parameters.Add(new FbParameter("@EAddress", item.EAddress));
                    cmd.Parameters.Add(new FbParameter("@EWork", item.EWork));
                    cmd.Parameters.Add(new FbParameter("@ECompany", item.ECompany));
                    cmd.Parameters.Add(new FbParameter("@EAge", item.EAge));
                    cmd.Parameters.Add(new FbParameter("@ESchool", item.ESchool));
                    cmd.Parameters.Add(new FbParameter("@EBirthday", item.EBirthday));
                    cmd.Parameters.Add(new FbParameter("@EFavourate", item.EFavourate));
                    // Convert.ToInt16 makes the parameter carry a 16-bit integer rather than the
                    // property's own type. The same conversion is applied to Enable_Flag below.
                    cmd.Parameters.Add(new FbParameter("@IsMVP", Convert.ToInt16(item.IsMVP)));
                    cmd.Parameters.Add(new FbParameter("@ELevel", item.ELevel));
                    cmd.Parameters.Add(new FbParameter("@Enable_Flag", Convert.ToInt16(item.Enable_Flag)));

                    cmd.ExecuteNonQuery();
                    // The same command is reused on the next pass. Without clearing it, the
                    // generator query and the next insert would run with this employee's
                    // parameters still attached, and every name would be added twice.
                    cmd.Parameters.Clear();
                }
            }

        }

        /// <summary>
        /// Update对应的业务批量实现
        /// 以嵌入式SQL的方式来实现，不推荐使用
        /// </summary>
        public void Modifys(IList<EmployeeInfo> employees)
        {
            // Builds a fresh connection, as in Inserts, because the using block disposes the
            // stored one.
            _DbConnect = DBFactory.BuildFBDBConn();
            int eid = 1;
            using (IDbConnection connection = DbConnect)
            {
                connection.Open();
                IDbCommand cmd = DbConnect.CreateCommand();
                cmd.CommandType = CommandType.Text;

                foreach (EmployeeInfo item in employees)
                {

                    // Every listed column except the key is overwritten in the row whose EId
                    // equals the @EId parameter.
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
                    
                    cmd.Parameters.Add(new FbParameter("@EName", item.EName));
                    cmd.Parameters.Add(new FbParameter("@ETelephone", item.ETelephone));
                    cmd.Parameters.Add(new FbParameter("@EMobile", item.EMobile));
                    cmd.Parameters.Add(new FbParameter("@EAddress", item.EAddress));
                    cmd.Parameters.Add(new FbParameter("@EWork", item.EWork));
                    cmd.Parameters.Add(new FbParameter("@ECompany", item.ECompany));
                    cmd.Parameters.Add(new FbParameter("@EAge", item.EAge));
                    cmd.Parameters.Add(new FbParameter("@ESchool", item.ESchool));
                    cmd.Parameters.Add(new FbParameter("@EBirthday", item.EBirthday));
                    cmd.Parameters.Add(new FbParameter("@EFavourate", item.EFavourate));
                    cmd.Parameters.Add(new FbParameter("@IsMVP", Convert.ToInt16(item.IsMVP)));
                    cmd.Parameters.Add(new FbParameter("@ELevel", item.ELevel));
                    cmd.Parameters.Add(new FbParameter("@Enable_Flag", Convert.ToInt16(item.Enable_Flag)));
                    cmd.Parameters.Add(new FbParameter("@EId", eid));
                    

                    cmd.ExecuteNonQuery();

                    eid++;
                    // Resets the shared command's parameters, as in Inserts, so the next employee
                    // starts from an empty collection.
                    cmd.Parameters.Clear();
                    
                }
            }

        }

        /// <summary>
        /// Delete对应的业务批量实现
        /// 以嵌入式SQL的方式来实现，不推荐使用
        /// </summary>
        public void Deletes(IList<EmployeeInfo> employees)
        {
            // Builds a fresh connection for the same reason as the other batch methods.
            _DbConnect = DBFactory.BuildFBDBConn();
            using (IDbConnection connection = DbConnect)
            {
                connection.Open();
                IDbCommand cmd = DbConnect.CreateCommand();
                cmd.CommandType = CommandType.Text;

                // A single statement covers the whole list, so the employees are not visited one
                // by one and no per-row parameters are built.
                cmd.CommandText = "DELETE FROM employeeinfo WHERE EId <= @Count";
                cmd.Parameters.Add(new FbParameter("@Count", employees.Count));

                cmd.ExecuteNonQuery();
            }
        }
    }
}
