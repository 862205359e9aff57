/*
 * Drives employee data operations from MSTest at two levels. ACUnitTest calls the single-record
 * Insert, Modify, Delete and QueryById through IEmployeeAccess. ACBatchUnitTest passes whole lists
 * to Inserts, Modifys and Deletes through three IBatchEmployeeAccess implementations, at sizes
 * from 100 to 500000. Every test builds its own input with CommonHelper, creates a new access
 * object and makes one call, so tests share no state and their order does not matter. No test
 * asserts anything: a test fails only when the call throws, and the reported duration covers
 * building the data as well as the call.
 */
using System.Collections.Generic;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using DalmeFen;
using DalmeFen.Common;
using DalmeFen.Entity;
using System.Collections;

namespace TestZENNOTIAPerformance
{
    /// <summary>
    /// 测试DataAccess操作类
    /// </summary>
    [TestClass()]
    public class ACUnitTest
    {
        /// <summary>
        /// MSTest creates a new ACUnitTest for every test method, and this constructor does no
        /// setup, so each test prepares everything it uses itself.
        /// </summary>
        public ACUnitTest()
        {
        }

        #region Help

        #endregion

        #region Employee
        /// <summary>
        /// Builds one employee through CommonHelper.BuildEmployee and inserts it. Holding the
        /// object as IEmployeeAccess means only the constructor call names ACEmployeeAccess, so
        /// another implementation can be tried by changing that one expression.
        /// </summary>
        [TestMethod()]
        public void TestInsert()
        {
            EmployeeInfo info = CommonHelper.BuildEmployee();
            IEmployeeAccess dbOp = new ACEmployeeAccess();
            dbOp.Insert(info);
        }

        /// <summary>
        /// Modify receives a freshly built employee rather than one read back from storage, so
        /// which stored record it matches depends on the values BuildEmployee sets and on data
        /// already present when the test runs.
        /// </summary>
        [TestMethod()]
        public void TestModify()
        {
            EmployeeInfo info = CommonHelper.BuildEmployee();
            IEmployeeAccess dbOp = new ACEmployeeAccess();
            dbOp.Modify(info);
        }

        [TestMethod()]
        public void TestDelete()
        {
            EmployeeInfo info = CommonHelper.BuildEmployee();
            IEmployeeAccess dbOp = new ACEmployeeAccess();
            // Delete is called with the fixed key 1, so the outcome depends on what is stored
            // under that key when the test runs.
            dbOp.Delete(1);
        }

        [TestMethod()]
        public void TestQueryById()
        {
            EmployeeInfo info = CommonHelper.BuildEmployee();
            IEmployeeAccess dbOp = new ACEmployeeAccess();
            // QueryById gets null and its return value is discarded; the test passes as long as
            // the call doesn't throw.
            dbOp.QueryById(null);
        }
        #endregion
    }

    /// <summary>
    /// Groups the batch tests by implementation: the Employee region uses ACBatchEmployeeAccess,
    /// Opt uses ACBatchOptEmployeeAccess and OptTran uses ACBatchTranOptEmployeeAccess. In every
    /// case a whole list is handed to one call.
    /// </summary>
    [TestClass()]
    public class ACBatchUnitTest
    {
        public ACBatchUnitTest()
        {
        }

        #region Help

        #endregion

        #region Employee
        [TestMethod()]
        public void ACTest100Inserts()
        {
            // BuildEmployees(100) returns a list of 100 entities, which is passed in one Inserts
            // call rather than one call per employee; this is the batch form of TestInsert.
            IList<EmployeeInfo> lstInfo = CommonHelper.BuildEmployees(100);
            IBatchEmployeeAccess dbOp = new ACBatchEmployeeAccess();
            dbOp.Inserts(lstInfo);
        }

        [TestMethod()]
        public void ACTest100Modifys()
        {
            // Modifys receives entities built fresh, not read back from storage, so whether any
            // stored row changes depends on how the built values match rows already there.
            IList<EmployeeInfo> lstInfo = CommonHelper.BuildEmployees(100);
            IBatchEmployeeAccess dbOp = new ACBatchEmployeeAccess();
            dbOp.Modifys(lstInfo);
        }

        public void ACTest100Deletes()
        {
            IList<EmployeeInfo> lstInfo = CommonHelper.BuildEmployees(100);
            IBatchEmployeeAccess dbOp = new ACBatchEmployeeAccess();
            dbOp.Deletes(lstInfo);
        }
        
        [TestMethod()]
        public void ACTest1000Inserts()
        {
            IList<EmployeeInfo> lstInfo = CommonHelper.BuildEmployees(1000);
            IBatchEmployeeAccess dbOp = new ACBatchEmployeeAccess();
            dbOp.Inserts(lstInfo);
        }

        [TestMethod()]
        public void ACTest1000Modifys()
        {
            IList<EmployeeInfo> lstInfo = CommonHelper.BuildEmployees(1000);
            IBatchEmployeeAccess dbOp = new ACBatchEmployeeAccess();
            dbOp.Modifys(lstInfo);
        }

        /// <summary>
        /// Deletes takes the entities themselves, not keys, and gets a newly built list, so which
        /// rows it touches depends on how the built values line up with data already stored.
        /// </summary>
        [TestMethod()]
        public void ACTest1000Deletes()
        {
            IList<EmployeeInfo> lstInfo = CommonHelper.BuildEmployees(1000);
            IBatchEmployeeAccess dbOp = new ACBatchEmployeeAccess();
            dbOp.Deletes(lstInfo);
        }




        [TestMethod()]
        public void ACTest10000Inserts()
        {
            IList<EmployeeInfo> lstInfo = CommonHelper.BuildEmployees(10000);
            IBatchEmployeeAccess dbOp = new ACBatchEmployeeAccess();
            dbOp.Inserts(lstInfo);
        }

        [TestMethod()]
        public void ACTest10000Modifys()
        {
            IList<EmployeeInfo> lstInfo = CommonHelper.BuildEmployees(10000);
            IBatchEmployeeAccess dbOp = new ACBatchEmployeeAccess();
            dbOp.Modifys(lstInfo);
        }

        /// <summary>
        /// Sizes go 100, 1000, 10000 and 100000 in tenfold steps, then 500000. The list and every
        /// entity in it are held in memory for the whole call.
        /// </summary>
        [TestMethod()]
        public void ACTest100000Inserts()
        {
            IList<EmployeeInfo> lstInfo = CommonHelper.BuildEmployees(100000);
            IBatchEmployeeAccess dbOp = new ACBatchEmployeeAccess();
            dbOp.Inserts(lstInfo);
        }

        [TestMethod()]
        public void ACTest100000Modifys()
        {
            IList<EmployeeInfo> lstInfo = CommonHelper.BuildEmployees(100000);
            IBatchEmployeeAccess dbOp = new ACBatchEmployeeAccess();
            dbOp.Modifys(lstInfo);
        }

        [TestMethod()]
        public void ACTest100000Deletes()
        {
            IList<EmployeeInfo> lstInfo = CommonHelper.BuildEmployees(100000);
            IBatchEmployeeAccess dbOp = new ACBatchEmployeeAccess();
            dbOp.Deletes(lstInfo);
        }

        /// <summary>
        /// 500000 is the largest count in ACBatchUnitTest, 5000 times the 100-row case; in this
        /// region only Inserts is run at that size.
        /// </summary>
        [TestMethod()]
        public void ACTest500000Inserts()
        {
            IList<EmployeeInfo> lstInfo = CommonHelper.BuildEmployees(500000);
            IBatchEmployeeAccess dbOp = new ACBatchEmployeeAccess();
            dbOp.Inserts(lstInfo);
        }
        #endregion


        #region Opt
        /// <summary>
        /// Uses the same sizes as the Employee region but through ACBatchOptEmployeeAccess, so a
        /// pair such as ACTest1000Inserts and ACOptTest1000Inserts differs only in the
        /// implementation constructed. This region has no Deletes tests.
        /// </summary>
        [TestMethod()]
        public void ACOptTest100Inserts()
        {
            IList<EmployeeInfo> lstInfo = CommonHelper.BuildEmployees(100);
            IBatchEmployeeAccess dbOp = new ACBatchOptEmployeeAccess();
            dbOp.Inserts(lstInfo);
        }

        [TestMethod()]
        public void ACOptTest100Modifys()
        {
            IList<EmployeeInfo> lstInfo = CommonHelper.BuildEmployees(100);
            IBatchEmployeeAccess dbOp = new ACBatchOptEmployeeAccess();
            dbOp.Modifys(lstInfo);
        }

        [TestMethod()]
        public void ACOptTest1000Inserts()
        {
            IList<EmployeeInfo> lstInfo = CommonHelper.BuildEmployees(1000);
            IBatchEmployeeAccess dbOp = new ACBatchOptEmployeeAccess();
            dbOp.Inserts(lstInfo);
        }

        [TestMethod()]
        public void ACOptTest1000Modifys()
        {
            IList<EmployeeInfo> lstInfo = CommonHelper.BuildEmployees(1000);
            IBatchEmployeeAccess dbOp = new ACBatchOptEmployeeAccess();
            dbOp.Modifys(lstInfo);
        }

        [TestMethod()]
        public void ACOptTest10000Inserts()
        {
            IList<EmployeeInfo> lstInfo = CommonHelper.BuildEmployees(10000);
            IBatchEmployeeAccess dbOp = new ACBatchOptEmployeeAccess();
            dbOp.Inserts(lstInfo);
        }

        [TestMethod()]
        public void ACOptTest100000Inserts()
        {
            IList<EmployeeInfo> lstInfo = CommonHelper.BuildEmployees(100000);
            IBatchEmployeeAccess dbOp = new ACBatchOptEmployeeAccess();
            dbOp.Inserts(lstInfo);
        }

        /// <summary>
        /// Opt has no 10000 Modifys test, so its Modifys sizes are 100, 1000 and 100000.
        /// </summary>
        [TestMethod()]
        public void ACOptTest100000Modifys()
        {
            IList<EmployeeInfo> lstInfo = CommonHelper.BuildEmployees(100000);
            IBatchEmployeeAccess dbOp = new ACBatchOptEmployeeAccess();
            dbOp.Modifys(lstInfo);
        }

        [TestMethod()]
        public void ACOptTest500000Inserts()
        {
            IList<EmployeeInfo> lstInfo = CommonHelper.BuildEmployees(500000);
            IBatchEmployeeAccess dbOp = new ACBatchOptEmployeeAccess();
            dbOp.Inserts(lstInfo);
        }
        #endregion

        #region OptTran
        /// <summary>
        /// OptTran runs ACBatchTranOptEmployeeAccess and is the only region in this class with
        /// Modifys at 500000. Every Inserts size here is paired with a Modifys test of the same
        /// size.
        /// </summary>
        [TestMethod()]
        public void ACOptTranTest100Inserts()
        {
            IList<EmployeeInfo> lstInfo = CommonHelper.BuildEmployees(100);
            IBatchEmployeeAccess dbOp = new ACBatchTranOptEmployeeAccess();
            dbOp.Inserts(lstInfo);
        }

        [TestMethod()]
        public void ACOptTranTest100Modifys()
        {
            IList<EmployeeInfo> lstInfo = CommonHelper.BuildEmployees(100);
            IBatchEmployeeAccess dbOp = new ACBatchTranOptEmployeeAccess();
            dbOp.Modifys(lstInfo);
        }

        [TestMethod()]
        public void ACOptTranTest1000Inserts()
        {
            IList<EmployeeInfo> lstInfo = CommonHelper.BuildEmployees(1000);
            IBatchEmployeeAccess dbOp = new ACBatchTranOptEmployeeAccess();
            dbOp.Inserts(lstInfo);
        }

        [TestMethod()]
        public void ACOptTranTest1000Modifys()
        {
            IList<EmployeeInfo> lstInfo = CommonHelper.BuildEmployees(1000);
            IBatchEmployeeAccess dbOp = new ACBatchTranOptEmployeeAccess();
            dbOp.Modifys(lstInfo);
        }

        [TestMethod()]
        public void ACOptTranTest10000Inserts()
        {
            IList<EmployeeInfo> lstInfo = CommonHelper.BuildEmployees(10000);
            IBatchEmployeeAccess dbOp = new ACBatchTranOptEmployeeAccess();
            dbOp.Inserts(lstInfo);
        }

        [TestMethod()]
        public void ACOptTranTest10000Modifys()
        {
            IList<EmployeeInfo> lstInfo = CommonHelper.BuildEmployees(10000);
            IBatchEmployeeAccess dbOp = new ACBatchTranOptEmployeeAccess();
            dbOp.Modifys(lstInfo);
        }

        [TestMethod()]
        public void ACOptTranTest100000Inserts()
        {
            IList<EmployeeInfo> lstInfo = CommonHelper.BuildEmployees(100000);
            IBatchEmployeeAccess dbOp = new ACBatchTranOptEmployeeAccess();
            dbOp.Inserts(lstInfo);
        }

        [TestMethod()]
        public void ACOptTranTest100000Modifys()
        {
            IList<EmployeeInfo> lstInfo = CommonHelper.BuildEmployees(100000);
            IBatchEmployeeAccess dbOp = new ACBatchTranOptEmployeeAccess();
            dbOp.Modifys(lstInfo);
        }

        [TestMethod()]
        public void ACOptTranTest500000Inserts()
        {
            IList<EmployeeInfo> lstInfo = CommonHelper.BuildEmployees(500000);
            IBatchEmployeeAccess dbOp = new ACBatchTranOptEmployeeAccess();
            dbOp.Inserts(lstInfo);
        }

        /// <summary>
        /// The largest Modifys in this class: 500000 freshly built entities are updated in one
        /// call, with no Inserts run first inside the same test.
        /// </summary>
        [TestMethod()]
        public void ACOptTranTest500000Modifys()
        {
            IList<EmployeeInfo> lstInfo = CommonHelper.BuildEmployees(500000);
            IBatchEmployeeAccess dbOp = new ACBatchTranOptEmployeeAccess();
            dbOp.Modifys(lstInfo);
        }
        #endregion
    }
}
