/*
 * Runs four MSTest cases against FBEmployeeAccess through the IEmployeeAccess interface: insert,
 * modify, delete and lookup by ID. Each case makes its own access object and its own employee from
 * CommonHelper.BuildEmployee, so no state passes between cases. None of them asserts anything, so
 * a case fails only if its call throws.
 */
using Microsoft.VisualStudio.TestTools.UnitTesting;
using DalmeFen.Entity;
using DalmeFen.Common;
using DalmeFen;

namespace TestZENNOTIAPerformance
{
    /// <summary>
    /// Firebird数据访问单元测试
    /// </summary>
    [TestClass]
    public class FBUnitTest
    {
        public FBUnitTest()
        {
        }

        /// <summary>
        /// Test写入接口
        /// </summary>
        [TestMethod]
        public void TestInsert()
        {
            EmployeeInfo employee = CommonHelper.BuildEmployee();
            IEmployeeAccess employeeAccess = new FBEmployeeAccess();
            employeeAccess.Insert(employee);
        }

        /// <summary>
        /// Test修改接口
        /// </summary>
        [TestMethod]
        public void TestModify()
        {
            EmployeeInfo employee = CommonHelper.BuildEmployee();
            IEmployeeAccess employeeAccess = new FBEmployeeAccess();
            employeeAccess.Modify(employee);
        }

        /// <summary>
        /// Test测试删除接口
        /// </summary>
        [TestMethod]
        public void TestDelete()
        {
            EmployeeInfo employee = CommonHelper.BuildEmployee();
            IEmployeeAccess employeeAccess = new FBEmployeeAccess();
            // Deletion goes by the fixed ID 1, not by an ID taken from the employee built above.
            employeeAccess.Delete(1);
        }

        /// <summary>
        /// Test测试根据ID查找接口
        /// </summary>
        [TestMethod]
        public void TestQueryById()
        {
            EmployeeInfo employee = CommonHelper.BuildEmployee();
            IEmployeeAccess employeeAccess = new FBEmployeeAccess();
            employeeAccess.QueryById(null);
        }
    }
}
