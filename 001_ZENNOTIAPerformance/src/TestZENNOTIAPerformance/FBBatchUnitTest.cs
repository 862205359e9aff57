/*
 * Runs the FB batch employee classes under MSTest, mirroring the AC batch tests.
 * FBBatchEmployeeAccess, FBBatchOptEmployeeAccess and FBBatchTranOptEmployeeAccess each receive a
 * list from CommonHelper.BuildEmployees and process it in one Inserts, Modifys or Deletes call.
 * Every test builds its own list and its own access object, so tests share no state and can run in
 * any order. Nothing is asserted: a test fails only when the call throws, and its reported time
 * includes building the list.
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
    /// Methods follow ACBatchUnitTest name for name with an FB prefix, so the two classes run the
    /// same counts with only the constructed implementation changed.
    /// </summary>
    [TestClass()]
    public class FBBatchUnitTest
    {
        /// <summary>
        /// MSTest builds a new instance per test, and the empty constructor leaves all preparation
        /// to each method.
        /// </summary>
        public FBBatchUnitTest()
        {
        }

        #region Help

        #endregion

        #region Employee
        /// <summary>
        /// The variable is typed as IBatchEmployeeAccess, so this is the same call made in
        /// ACTest100Inserts; only the class after new differs.
        /// </summary>
        [TestMethod()]
        public void FBTest100Inserts()
        {
            IList<EmployeeInfo> lstInfo = CommonHelper.BuildEmployees(100);
            IBatchEmployeeAccess dbOp = new FBBatchEmployeeAccess();
            dbOp.Inserts(lstInfo);
        }

        [TestMethod()]
        public void FBTest100Modifys()
        {
            IList<EmployeeInfo> lstInfo = CommonHelper.BuildEmployees(100);
            IBatchEmployeeAccess dbOp = new FBBatchEmployeeAccess();
            dbOp.Modifys(lstInfo);
        }

        public void FBTest100Deletes()
        {
            IList<EmployeeInfo> lstInfo = CommonHelper.BuildEmployees(100);
            IBatchEmployeeAccess dbOp = new FBBatchEmployeeAccess();
            dbOp.Deletes(lstInfo);
        }


        /// <summary>
        /// 1000 entities are passed in a single Inserts call, matching ACTest1000Inserts in count
        /// and operation.
        /// </summary>
        [TestMethod()]
        public void FBTest1000Inserts()
        {
            IList<EmployeeInfo> lstInfo = CommonHelper.BuildEmployees(1000);
            IBatchEmployeeAccess dbOp = new FBBatchEmployeeAccess();
            dbOp.Inserts(lstInfo);
        }

        [TestMethod()]
        public void FBTest1000Modifys()
        {
            IList<EmployeeInfo> lstInfo = CommonHelper.BuildEmployees(1000);
            IBatchEmployeeAccess dbOp = new FBBatchEmployeeAccess();
            dbOp.Modifys(lstInfo);
        }

        [TestMethod()]
        public void FBTest1000Deletes()
        {
            IList<EmployeeInfo> lstInfo = CommonHelper.BuildEmployees(100);
            IBatchEmployeeAccess dbOp = new FBBatchEmployeeAccess();
            dbOp.Deletes(lstInfo);
        }

        /// <summary>
        /// At 10000 the list holds 100 times the entities of the first test, and BuildEmployees
        /// creates all of them before Inserts is called.
        /// </summary>
        [TestMethod()]
        public void FBTest10000Inserts()
        {
            IList<EmployeeInfo> lstInfo = CommonHelper.BuildEmployees(10000);
            IBatchEmployeeAccess dbOp = new FBBatchEmployeeAccess();
            dbOp.Inserts(lstInfo);
        }

        [TestMethod()]
        public void FBTest10000Modifys()
        {
            IList<EmployeeInfo> lstInfo = CommonHelper.BuildEmployees(10000);
            IBatchEmployeeAccess dbOp = new FBBatchEmployeeAccess();
            dbOp.Modifys(lstInfo);
        }

        [TestMethod()]
        public void FBTest10000Deletes()
        {
            IList<EmployeeInfo> lstInfo = CommonHelper.BuildEmployees(1000);
            IBatchEmployeeAccess dbOp = new FBBatchEmployeeAccess();
            dbOp.Deletes(lstInfo);
        }

        [TestMethod()]
        public void FBTest100000Inserts()
        {
            IList<EmployeeInfo> lstInfo = CommonHelper.BuildEmployees(100000);
            IBatchEmployeeAccess dbOp = new FBBatchEmployeeAccess();
            dbOp.Inserts(lstInfo);
        }

        /// <summary>
        /// Modifys gets a new list rather than rows saved by FBTest100000Inserts, since each test
        /// runs on its own instance with no shared fields.
        /// </summary>
        [TestMethod()]
        public void FBTest100000Modifys()
        {
            IList<EmployeeInfo> lstInfo = CommonHelper.BuildEmployees(100000);
            IBatchEmployeeAccess dbOp = new FBBatchEmployeeAccess();
            dbOp.Modifys(lstInfo);
        }

        /// <summary>
        /// Deletes receives entities, not keys, so what gets removed depends on how these built
        /// values match rows already stored.
        /// </summary>
        [TestMethod()]
        public void FBTest100000Deletes()
        {
            IList<EmployeeInfo> lstInfo = CommonHelper.BuildEmployees(10000);
            IBatchEmployeeAccess dbOp = new FBBatchEmployeeAccess();
            dbOp.Deletes(lstInfo);
        }

        #endregion

        #region Opt
        /// <summary>
        /// The Opt region runs FBBatchOptEmployeeAccess at the same counts, without Deletes tests
        /// and without a 10000 Modifys test.
        /// </summary>
        [TestMethod()]
        public void FBOptTest100Inserts()
        {
            IList<EmployeeInfo> lstInfo = CommonHelper.BuildEmployees(100);
            IBatchEmployeeAccess dbOp = new FBBatchOptEmployeeAccess();
            dbOp.Inserts(lstInfo);
        }

        [TestMethod()]
        public void FBOptTest100Modifys()
        {
            IList<EmployeeInfo> lstInfo = CommonHelper.BuildEmployees(100);
            IBatchEmployeeAccess dbOp = new FBBatchOptEmployeeAccess();
            dbOp.Modifys(lstInfo);
        }

        [TestMethod()]
        public void FBOptTest1000Inserts()
        {
            IList<EmployeeInfo> lstInfo = CommonHelper.BuildEmployees(1000);
            IBatchEmployeeAccess dbOp = new FBBatchOptEmployeeAccess();
            dbOp.Inserts(lstInfo);
        }

        [TestMethod()]
        public void FBOptTest1000Modifys()
        {
            IList<EmployeeInfo> lstInfo = CommonHelper.BuildEmployees(1000);
            IBatchEmployeeAccess dbOp = new FBBatchOptEmployeeAccess();
            dbOp.Modifys(lstInfo);
        }

        [TestMethod()]
        public void FBOptTest10000Inserts()
        {
            IList<EmployeeInfo> lstInfo = CommonHelper.BuildEmployees(10000);
            IBatchEmployeeAccess dbOp = new FBBatchOptEmployeeAccess();
            dbOp.Inserts(lstInfo);
        }

        [TestMethod()]
        public void FBOptTest100000Inserts()
        {
            IList<EmployeeInfo> lstInfo = CommonHelper.BuildEmployees(100000);
            IBatchEmployeeAccess dbOp = new FBBatchOptEmployeeAccess();
            dbOp.Inserts(lstInfo);
        }

        [TestMethod()]
        public void FBOptTest100000Modifys()
        {
            IList<EmployeeInfo> lstInfo = CommonHelper.BuildEmployees(100000);
            IBatchEmployeeAccess dbOp = new FBBatchOptEmployeeAccess();
            dbOp.Modifys(lstInfo);
        }

        /// <summary>
        /// 500000 entities, 5000 times the 100 case, are all held in one list for a single Inserts
        /// call.
        /// </summary>
        [TestMethod()]
        public void FBOptTest500000Inserts()
        {
            IList<EmployeeInfo> lstInfo = CommonHelper.BuildEmployees(500000);
            IBatchEmployeeAccess dbOp = new FBBatchOptEmployeeAccess();
            dbOp.Inserts(lstInfo);
        }

        /// <summary>
        /// 12000000 entities, 24 times the 500000 case, are built into one list before Inserts sees
        /// any of them, so memory holds the whole count at once.
        /// </summary>
        public void FBOptTest12000000Inserts()
        {
            IList<EmployeeInfo> lstInfo = CommonHelper.BuildEmployees(12000000);
            IBatchEmployeeAccess dbOp = new FBBatchOptEmployeeAccess();
            dbOp.Inserts(lstInfo);
        }
        #endregion

        #region OptTran
        /// <summary>
        /// The OptTran region runs FBBatchTranOptEmployeeAccess, pairing every Inserts count from
        /// 100 to 500000 with a Modifys test of the same count.
        /// </summary>
        [TestMethod()]
        public void FBOptTranTest100Inserts()
        {
            IList<EmployeeInfo> lstInfo = CommonHelper.BuildEmployees(100);
            IBatchEmployeeAccess dbOp = new FBBatchTranOptEmployeeAccess();
            dbOp.Inserts(lstInfo);
        }

        [TestMethod()]
        public void FBOptTranTest100Modifys()
        {
            IList<EmployeeInfo> lstInfo = CommonHelper.BuildEmployees(100);
            IBatchEmployeeAccess dbOp = new FBBatchTranOptEmployeeAccess();
            dbOp.Modifys(lstInfo);
        }

        [TestMethod()]
        public void FBOptTranTest1000Inserts()
        {
            IList<EmployeeInfo> lstInfo = CommonHelper.BuildEmployees(1000);
            IBatchEmployeeAccess dbOp = new FBBatchTranOptEmployeeAccess();
            dbOp.Inserts(lstInfo);
        }

        [TestMethod()]
        public void FBOptTranTest1000Modifys()
        {
            IList<EmployeeInfo> lstInfo = CommonHelper.BuildEmployees(1000);
            IBatchEmployeeAccess dbOp = new FBBatchTranOptEmployeeAccess();
            dbOp.Modifys(lstInfo);
        }

        [TestMethod()]
        public void FBOptTranTest10000Inserts()
        {
            IList<EmployeeInfo> lstInfo = CommonHelper.BuildEmployees(10000);
            IBatchEmployeeAccess dbOp = new FBBatchTranOptEmployeeAccess();
            dbOp.Inserts(lstInfo);
        }

        [TestMethod()]
        public void FBOptTranTest10000Modifys()
        {
            IList<EmployeeInfo> lstInfo = CommonHelper.BuildEmployees(10000);
            IBatchEmployeeAccess dbOp = new FBBatchTranOptEmployeeAccess();
            dbOp.Modifys(lstInfo);
        }

        [TestMethod()]
        public void FBOptTranTest100000Inserts()
        {
            IList<EmployeeInfo> lstInfo = CommonHelper.BuildEmployees(100000);
            IBatchEmployeeAccess dbOp = new FBBatchTranOptEmployeeAccess();
            dbOp.Inserts(lstInfo);
        }

        [TestMethod()]
        public void FBOptTranTest100000Modifys()
        {
            IList<EmployeeInfo> lstInfo = CommonHelper.BuildEmployees(100000);
            IBatchEmployeeAccess dbOp = new FBBatchTranOptEmployeeAccess();
            dbOp.Modifys(lstInfo);
        }

        [TestMethod()]
        public void FBOptTranTest500000Inserts()
        {
            IList<EmployeeInfo> lstInfo = CommonHelper.BuildEmployees(500000);
            IBatchEmployeeAccess dbOp = new FBBatchTranOptEmployeeAccess();
            dbOp.Inserts(lstInfo);
        }

        /// <summary>
        /// The last and largest Modifys here sends 500000 freshly built entities to one call,
        /// matching ACOptTranTest500000Modifys in the other class.
        /// </summary>
        [TestMethod()]
        public void FBOptTranTest500000Modifys()
        {
            IList<EmployeeInfo> lstInfo = CommonHelper.BuildEmployees(500000);
            IBatchEmployeeAccess dbOp = new FBBatchTranOptEmployeeAccess();
            dbOp.Modifys(lstInfo);
        }
        #endregion
    }
}
