/*
 * Declares three employee data contracts: string-conditioned queries that return a DataTable,
 * per-record insert, modify, delete and lookup, and list-based batch versions of the three writes.
 */
using System.Collections.Generic;
using System.Data;
using DalmeFen.Entity;

namespace DalmeFen
{
    public interface IEmployeeQuery
    {
        DataTable QueryEmployees(string condtion);
        DataTable QueryEmployeesByLike(string condtion);
        DataTable QueryEmployeesByEqual(string condtion);
    }

    public interface IBatchEmployeeAccess
    {
        void Inserts(IList<EmployeeInfo> employees);
        void Modifys(IList<EmployeeInfo> employees);
        void Deletes(IList<EmployeeInfo> employees);
    }

    public interface IEmployeeAccess
    {
        void Insert(EmployeeInfo employee);
        void Modify(EmployeeInfo employee);
        void Delete(int employeeId);
        /// <summary>
        /// Unlike Delete, which takes an int id, the lookup key here is passed as a string
        /// condition.
        /// </summary>
        EmployeeInfo QueryById(string condition);
    }
}
