/*
 * Adds, changes and removes employee rows in a Firebird table through ADO.NET commands. Each
 * public method first builds a new connection from DBFactory into the shared _DbConnect field. It
 * reads that connection back through the overridden DbConnect property and opens it inside a using
 * block. It then runs parameterized SQL on it, and the connection is disposed when the block ends.
 * Insert also draws a new key from a Firebird generator and writes it into the caller's object
 * before the row is stored. Because each call disposes the field's connection, the rebuild at the
 * start of every method is what lets one instance serve several calls.
 */
using System;
using System.Data;
using DalmeFen;
using System.Data.SqlClient;
using System.Data.Common;
using FirebirdSql.Data.FirebirdClient;


namespace DalmeFen
{
    /// <summary>
    /// Repository For  Employee Info.
    /// </summary>
    public class FBEmployeeAccess : Access, IEmployeeAccess
    {
        /// <summary>
        /// FB Connection.
        /// </summary>
        private IDbConnection _DbConnect;

        /// <summary>
        /// Default Construction with FB Connection.
        /// </summary>
        public FBEmployeeAccess()
        {
            // The connection made here is only a starting value, because every method replaces it
            // before use.
            _DbConnect = DBFactory.BuildFBDBConn();
        }

        #region Override
        /// <summary>
        /// Provide own db connect.
        /// </summary>
        protected override IDbConnection DbConnect
        {
            get
            {
                // The field is returned as is, so the base class and the methods below see
                // whatever connection was assigned last.
                return _DbConnect;
            }
        }
        #endregion

        #region IEmployeeAccess Members

        /// <summary>
        /// Create a new Employee Info to db.
        /// </summary>
        /// <param name="employee">Employee Info</param>
        public void Insert(Entity.EmployeeInfo employee)
        {
            // This rebuild is needed because the using block below disposes the connection it gets
            // from DbConnect; without it, a second call on the same instance would receive the
            // disposed connection.
            _DbConnect = DBFactory.BuildFBDBConn();
            // The connection comes back through the property just assigned, and the using block
            // closes it even if one of the commands throws.
            using (IDbConnection conn = this.DbConnect)
            {
                conn.Open();

                IDbCommand cmd = conn.CreateCommand();
                cmd.CommandType = CommandType.Text;

                // GEN_ID with a step of 1 advances the EMPLOYEEINFO_KEY_GEN generator and yields
                // its new value, and "first 1" keeps the result to one row so ExecuteScalar gets a
                // single value.
                cmd.CommandText = @"SELECT first 1 GEN_ID( EMPLOYEEINFO_KEY_GEN, 1) FROM RDB$GENERATORS";

                // The key is written into the caller's object, so if the generator stood at 41,
                // employee.EId is 42 after this line; the object keeps that id even if the insert
                // below then throws.
                employee.EId = Convert.ToInt32(cmd.ExecuteScalar());

                // The same command is reused for the insert; only its text changes, and its
                // parameter list is still empty because the generator query bound nothing.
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

                // Parameters are added in the same order as the placeholders in the insert text,
                // each under the matching name.
                cmd.Parameters.Add(new FbParameter("@Eid", employee.EId));
                cmd.Parameters.Add(new FbParameter("@EName", employee.EName));
                cmd.Parameters.Add(new FbParameter("@ETelephone", employee.ETelephone));
                cmd.Parameters.Add(new FbParameter("@EMobile", employee.EMobile));
                cmd.Parameters.Add(new FbParameter("@EAddress", employee.EAddress));
                cmd.Parameters.Add(new FbParameter("@EWork", employee.EWork));
                cmd.Parameters.Add(new FbParameter("@ECompany", employee.ECompany));
                cmd.Parameters.Add(new FbParameter("@EAge", employee.EAge));
                cmd.Parameters.Add(new FbParameter("@ESchool", employee.ESchool));
                cmd.Parameters.Add(new FbParameter("@EBirthday", employee.EBirthday));
                cmd.Parameters.Add(new FbParameter("@EFavourate", employee.EFavourate));
                // Convert.ToInt16 turns a boolean true into 1 and false into 0 before binding; the
                // same conversion is applied to Enable_Flag below.
                cmd.Parameters.Add(new FbParameter("@IsMVP", Convert.ToInt16(employee.IsMVP)));
                cmd.Parameters.Add(new FbParameter("@ELevel", employee.ELevel));
                cmd.Parameters.Add(new FbParameter("@Enable_Flag", Convert.ToInt16(employee.Enable_Flag)));

                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Modify an existing Employee Info to db.
        /// </summary>
        /// <param name="employee">Employee Info</param>
        public void Modify(Entity.EmployeeInfo employee)
        {
            // As in Insert, a new connection is built because the previous one was disposed at the
            // end of the last call.
            _DbConnect = DBFactory.BuildFBDBConn();
            using (IDbConnection conn = this.DbConnect)
            {
                conn.Open();

                IDbCommand cmd = conn.CreateCommand();
                cmd.CommandType = CommandType.Text;

                // EId is not among the SET columns, so it only selects the row to change and the
                // key itself is never altered.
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
                                    WHERE EId = @Eid";

                cmd.Parameters.Add(new FbParameter("@EName", employee.EName));
                cmd.Parameters.Add(new FbParameter("@ETelephone", employee.ETelephone));
                cmd.Parameters.Add(new FbParameter("@EMobile", employee.EMobile));
                cmd.Parameters.Add(new FbParameter("@EAddress", employee.EAddress));
                cmd.Parameters.Add(new FbParameter("@EWork", employee.EWork));
                cmd.Parameters.Add(new FbParameter("@ECompany", employee.ECompany));
                cmd.Parameters.Add(new FbParameter("@EAge", employee.EAge));
                cmd.Parameters.Add(new FbParameter("@ESchool", employee.ESchool));
                cmd.Parameters.Add(new FbParameter("@EBirthday", employee.EBirthday));
                cmd.Parameters.Add(new FbParameter("@EFavourate", employee.EFavourate));
                cmd.Parameters.Add(new FbParameter("@IsMVP", Convert.ToInt16(employee.IsMVP)));
                cmd.Parameters.Add(new FbParameter("@ELevel", employee.ELevel));
                cmd.Parameters.Add(new FbParameter("@Enable_Flag", Convert.ToInt16(employee.Enable_Flag)));
                // The id is bound last, matching the position of its placeholder in the WHERE
                // clause.
                cmd.Parameters.Add(new FbParameter("@Eid", employee.EId));

                // The affected-row count is discarded, so modifying an id that does not exist
                // finishes without an error and changes nothing.
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Delete an existing Employee Info to db.
        /// </summary>
        /// <param name="employeeId">Employee Id</param>
        public void Delete(int employeeId)
        {
            // A new connection is built here for the same reason as in Insert and Modify.
            _DbConnect = DBFactory.BuildFBDBConn();
            using (IDbConnection conn = this.DbConnect)
            {
                conn.Open();

                IDbCommand cmd = conn.CreateCommand();
                cmd.CommandType = CommandType.Text;

                cmd.CommandText = @"DELETE FROM employeeinfo WHERE eid = @Eid";

                cmd.Parameters.Add(new FbParameter("@Eid", employeeId));

                // If no row has this id, the statement affects zero rows and the method returns
                // normally.
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Run the Employee Info query; no record is read from it.
        /// </summary>
        /// <param name="condition">query condition</param>
        /// <returns>null</returns>
        public Entity.EmployeeInfo QueryById(string condition)
        {
            _DbConnect = DBFactory.BuildFBDBConn();
            using (IDbConnection conn = this.DbConnect)
            {
                conn.Open();

                IDbCommand cmd = conn.CreateCommand();
                cmd.CommandType = CommandType.Text;

                // The filter value is written into the SQL text itself, so no parameters are bound
                // to this command.
                cmd.CommandText = @"SELECT * FROM employeeinfo WHERE eid = 1";

                cmd.ExecuteReader();
            }

            return null;
        }

        #endregion
    }
}
