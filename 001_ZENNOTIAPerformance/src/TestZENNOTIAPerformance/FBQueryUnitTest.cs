/*
 * Runs three MSTest cases against FBEmployeeQuery through the IEmployeeQuery interface, each with
 * its own instance and one call taking null: query all, Like match and equality match. Nothing is
 * shared, so the cases can run in any order.
 */
using Microsoft.VisualStudio.TestTools.UnitTesting;
using DalmeFen;

namespace TestZENNOTIAPerformance
{
    /// <summary>
    /// Firebird查询数据库单元测试
    /// </summary>
    [TestClass]
    public class FBQueryUnitTest
    {
        public FBQueryUnitTest()
        {
        }

        /// <summary>
        /// 测试查询全部
        /// </summary>
        [TestMethod]
        public void FBAllQuery()
        {
            IEmployeeQuery employeeQuery = new FBEmployeeQuery();
            // With no assertion, the test fails only if this call throws.
            employeeQuery.QueryEmployees(null);
        }

        /// <summary>
        /// 测试查询Like查找
        /// </summary>
        [TestMethod]
        public void FBLikeQuery()
        {
            IEmployeeQuery employeeQuery = new FBEmployeeQuery();
            employeeQuery.QueryEmployeesByLike(null);
        }

        /// <summary>
        /// 测试查询等于查找
        /// </summary>
        [TestMethod]
        public void FBEqualQuery()
        {
            IEmployeeQuery employeeQuery = new FBEmployeeQuery();
            employeeQuery.QueryEmployeesByEqual(null);
        }
    }
}
