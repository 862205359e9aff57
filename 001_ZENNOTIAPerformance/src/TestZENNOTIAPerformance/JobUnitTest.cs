/*
 * Integration tests for the Access and Firebird employee data-access classes. Each scenario
 * empties employeeinfo with Clear, writes through the class under test, then reads the rows back
 * with raw SQL via Run and compares them as "EId:EName:ETelephone" strings. SingleRow, Batch and
 * Query hold the shared steps, and each [TestMethod] only picks the database flag, the
 * implementation and, for batches, which expected row set applies. Because tests share live
 * databases, every assert relies on Clear having run first and on new EIds counting up from 1.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using DalmeFen;
using DalmeFen.Common;
using DalmeFen.Entity;
using FirebirdSql.Data.FirebirdClient;

namespace TestZENNOTIAPerformance
{
    /// <summary>
    /// 每个功能一个测试: asserts what lands in the databases that DBFactory names
    /// (DALMEFEN_AC_DB, DALMEFEN_FB_DB); each test clears what it uses first.
    /// </summary>
    [TestClass()]
    public class JobUnitTest
    {
        #region Help
        /// <summary>
        /// Rows the batch Modifys change: rows 1..n, or the employees' own EIds (3 and 2).
        /// </summary>
        private static readonly string[] ByRow = { "1:M0:T0", "2:M1:T1", "3:Name2:Tel2" };
        /// <summary>
        /// Worked trace: the changes carry EId 3 as M0:T0 and EId 2 as M1:T1, so matching by EId
        /// rewrites rows 3 and 2, while matching by position rewrites rows 1 and 2.
        /// </summary>
        private static readonly string[] ByEId = { "1:Name0:Tel0", "2:M1:T1", "3:M0:T0" };

        /// <summary>
        /// Runs sql on the Firebird (fb) or Access database and returns what it reads.
        /// </summary>
        private static DataTable Run(bool fb, string sql)
        {
            // Each call opens and disposes its own connection, so no connection or transaction
            // state carries over between calls.
            using (IDbConnection conn = fb ? DBFactory.BuildFBDBConn() : DBFactory.BuildACDBCon())
            {
                conn.Open();
                IDbCommand cmd = conn.CreateCommand();
                cmd.CommandText = sql;
                DataTable table = new DataTable();
                // Also used for DELETE and ALTER statements; for those the reader has no rows and
                // the returned table is simply empty.
                using (IDataReader reader = cmd.ExecuteReader())
                {
                    // The table must be filled here, while the reader and connection are still
                    // open.
                    table.Load(reader);
                }
                return table;
            }
        }

        /// <summary>
        /// Empties employeeinfo; in Firebird the generator starts again too.
        /// </summary>
        private static void Clear(bool fb)
        {
            Run(fb, "DELETE FROM employeeinfo");
            if (fb)
            {
                // Restarting the generator keeps the EId asserts (1, 2, 3) from depending on rows
                // inserted by earlier runs.
                Run(fb, "ALTER SEQUENCE EMPLOYEEINFO_KEY_GEN RESTART WITH 0");
            }
        }

        /// <summary>
        /// The stored rows as "EId:EName:ETelephone", by EId.
        /// </summary>
        private static string[] Stored(bool fb)
        {
            return Run(fb, "SELECT EId, EName, ETelephone FROM employeeinfo ORDER BY EId").Rows.Cast<DataRow>()
                .Select(r => r[0] + ":" + r[1] + ":" + r[2]).ToArray();
        }

        /// <summary>
        /// The stored birthdays' dates, by EId.
        /// </summary>
        private static DateTime[] Birthdays(bool fb)
        {
            // Only the date part is compared, so time-of-day differences between the two providers
            // do not affect the asserts.
            return Run(fb, "SELECT EBirthday FROM employeeinfo ORDER BY EId").Rows.Cast<DataRow>()
                .Select(r => Convert.ToDateTime(r[0]).Date).ToArray();
        }

        private static string[] Names(DataTable table)
        {
            // The query methods' row order is not asserted, so names are sorted ordinally; for
            // example "Name1" sorts before "Name10000" because it is a prefix.
            return table.Rows.Cast<DataRow>().Select(r => (string)r["EName"]).OrderBy(n => n, StringComparer.Ordinal).ToArray();
        }

        private static void SingleRow(bool fb, IEmployeeAccess dbOp)
        {
            Clear(fb);
            EmployeeInfo first = CommonHelper.BuildEmployee();
            EmployeeInfo second = CommonHelper.BuildEmployee();
            dbOp.Insert(first);
            dbOp.Insert(second);
            // These asserts expect Insert to write the generated key back into the passed object.
            Assert.AreEqual(1, first.EId);
            Assert.AreEqual(2, second.EId);

            second.EName = "M1";
            second.ETelephone = "T1";
            // A midnight date is used so it equals its own .Date in the Birthdays comparison
            // below; the first row is compared through .Date instead.
            second.EBirthday = new DateTime(2000, 1, 1);
            dbOp.Modify(second);
            CollectionAssert.AreEqual(new[] { "1:Name0:Tel0", "2:M1:T1" }, Stored(fb));
            CollectionAssert.AreEqual(new[] { first.EBirthday.Date, second.EBirthday }, Birthdays(fb));

            // Expects QueryById(null) to return null rather than throw.
            Assert.IsNull(dbOp.QueryById(null));
            dbOp.Delete(1);
            CollectionAssert.AreEqual(new[] { "2:M1:T1" }, Stored(fb));
        }

        private static void Batch(bool fb, IBatchEmployeeAccess dbOp, string[] modified)
        {
            Clear(fb);
            IList<EmployeeInfo> lstInfo = CommonHelper.BuildEmployees(3);
            dbOp.Inserts(lstInfo);
            // Like Insert, Inserts is expected to fill in each object's EId in list order.
            CollectionAssert.AreEqual(new[] { 1, 2, 3 }, lstInfo.Select(e => e.EId).ToArray());
            CollectionAssert.AreEqual(new[] { "1:Name0:Tel0", "2:Name1:Tel1", "3:Name2:Tel2" }, Stored(fb));

            IList<EmployeeInfo> changes = CommonHelper.BuildEmployees(2);
            for (int i = 0; i < 2; i++)
            {
                // This assigns EIds in reverse (3, then 2), so implementations that match by EId
                // and those that match by position give different rows; see ByRow and ByEId.
                changes[i].EId = 3 - i;
                changes[i].EName = "M" + i;
                changes[i].ETelephone = "T" + i;
                changes[i].EBirthday = new DateTime(2000, 1, 1);
            }
            dbOp.Modifys(changes);
            CollectionAssert.AreEqual(modified, Stored(fb));
            // The check ignores order because which rows get the 2000-01-01 birthday differs
            // between the two expected sets; either way it is one original birthday and two new
            // ones.
            CollectionAssert.AreEquivalent(new[] { lstInfo[0].EBirthday.Date, changes[0].EBirthday, changes[0].EBirthday }, Birthdays(fb));

            dbOp.Deletes(changes);
            // Whichever set applies, only its third entry is expected to survive the Deletes.
            CollectionAssert.AreEqual(new[] { modified[2] }, Stored(fb));
        }

        private static void Query(bool fb, IBatchEmployeeAccess batch, IEmployeeQuery query)
        {
            Clear(fb);
            IList<EmployeeInfo> lstInfo = CommonHelper.BuildEmployees(3);
            // This gives a name that the Like and Equal queries are expected to return; their
            // filters live in the query classes.
            lstInfo[2].EName = "Name10000";
            batch.Inserts(lstInfo);
            CollectionAssert.AreEqual(new[] { "Name0", "Name1", "Name10000" }, Names(query.QueryEmployees(null)));
            CollectionAssert.AreEqual(new[] { "Name1", "Name10000" }, Names(query.QueryEmployeesByLike(null)));
            CollectionAssert.AreEqual(new[] { "Name10000" }, Names(query.QueryEmployeesByEqual(null)));
        }
        #endregion

        #region Employee
        [TestMethod()]
        public void ACEmployeeAccessJob()
        {
            SingleRow(false, new ACEmployeeAccess());
        }

        [TestMethod()]
        public void FBEmployeeAccessJob()
        {
            SingleRow(true, new FBEmployeeAccess());
        }

        [TestMethod()]
        public void BuildEmployeesJob()
        {
            IList<EmployeeInfo> lstInfo = CommonHelper.BuildEmployees(3);
            CollectionAssert.AreEqual(new[] { "Name0", "Name1", "Name2" }, lstInfo.Select(e => e.EName).ToArray());
        }
        #endregion

        #region Batch
        [TestMethod()]
        public void ACBatchJob()
        {
            // Only ACBatchOptEmployeeAccess and FBBatchTranOptEmployeeAccess are expected to
            // update by EId; the other batch classes use ByRow.
            Batch(false, new ACBatchEmployeeAccess(), ByRow);
        }

        [TestMethod()]
        public void ACBatchOptJob()
        {
            Batch(false, new ACBatchOptEmployeeAccess(), ByEId);
        }

        [TestMethod()]
        public void ACBatchTranOptJob()
        {
            Batch(false, new ACBatchTranOptEmployeeAccess(), ByRow);
        }

        [TestMethod()]
        public void FBBatchJob()
        {
            Batch(true, new FBBatchEmployeeAccess(), ByRow);
        }

        [TestMethod()]
        public void FBBatchOptJob()
        {
            Batch(true, new FBBatchOptEmployeeAccess(), ByRow);
        }

        [TestMethod()]
        public void FBBatchTranOptJob()
        {
            Batch(true, new FBBatchTranOptEmployeeAccess(), ByEId);
        }

        /// <summary>
        /// A row that Firebird rejects (a name over VARCHAR(50)) rolls the whole TranOpt batch back, and the call throws.
        /// </summary>
        [TestMethod()]
        public void FBBatchTranOptRollsBackRejectedBatch()
        {
            Clear(true);
            IList<EmployeeInfo> lstInfo = CommonHelper.BuildEmployees(3);
            lstInfo[1].EName = new string('x', 51);
            // ThrowsExactly fails if the thrown exception is a subclass of FbException rather than
            // FbException itself.
            Assert.ThrowsExactly<FbException>(() => new FBBatchTranOptEmployeeAccess().Inserts(lstInfo));
            Assert.AreEqual(0, Stored(true).Length);

            lstInfo = CommonHelper.BuildEmployees(2);
            new FBBatchTranOptEmployeeAccess().Inserts(lstInfo);
            // This snapshot follows a successful insert, so the later compare shows that the valid
            // first update (M0) was undone together with the rejected second one.
            string[] before = Stored(true);
            lstInfo[0].EName = "M0";
            lstInfo[1].EName = new string('x', 51);
            Assert.ThrowsExactly<FbException>(() => new FBBatchTranOptEmployeeAccess().Modifys(lstInfo));
            CollectionAssert.AreEqual(before, Stored(true));
        }
        #endregion

        #region Query
        [TestMethod()]
        public void ACEmployeeQueryJob()
        {
            // The query tests seed rows through the plain batch class, so only the query class
            // differs between them.
            Query(false, new ACBatchEmployeeAccess(), new ACEmployeeQuery());
        }

        [TestMethod()]
        public void FBEmployeeQueryJob()
        {
            Query(true, new FBBatchEmployeeAccess(), new FBEmployeeQuery());
        }
        #endregion
    }
}
