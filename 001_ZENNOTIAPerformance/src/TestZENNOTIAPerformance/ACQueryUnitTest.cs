/*
 * Runs three MSTest cases against ACEmployeeQuery through the IEmployeeQuery interface, each with
 * its own instance and one call taking null: query all, Like match and equality match. Nothing is
 * shared, so the cases can run in any order.
 */
using Microsoft.VisualStudio.TestTools.UnitTesting;
using DalmeFen;

namespace TestZENNOTIAPerformance
{
    /// <summary>
    /// AC查询数据库单元测试
    /// </summary>
    [TestClass]
    public class ACQueryUnitTest
    {
        public ACQueryUnitTest()
        {
        }

        /// <summary>
        /// 测试查询全部
        /// </summary>
        [TestMethod]
        public void ACAllQuery()
        {
            IEmployeeQuery employeeQuery = new ACEmployeeQuery();
            // With no assertion, the test fails only if this call throws.
            employeeQuery.QueryEmployees(null);
        }

        /// <summary>
        /// 测试查询Like查找
        /// </summary>
        [TestMethod]
        public void ACLikeQuery()
        {
            IEmployeeQuery employeeQuery = new ACEmployeeQuery();
            employeeQuery.QueryEmployeesByLike(null);
        }

        /// <summary>
        /// 测试查询等于查找
        /// </summary>
        [TestMethod]
        public void ACEqualQuery()
        {
            IEmployeeQuery employeeQuery = new ACEmployeeQuery();
            employeeQuery.QueryEmployeesByEqual(null);
        }
    }
}
