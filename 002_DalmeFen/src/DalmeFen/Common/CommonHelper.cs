/*
 * Builds EmployeeInfo objects filled with placeholder values, either one record or a list whose
 * text fields end in each item's index. Both methods are static and share no state.
 */
using System;
using System.Collections.Generic;
using DalmeFen.Entity;

namespace DalmeFen.Common
{
    public class CommonHelper 
    {
        /// <summary>
        /// 组织员工信息
        /// </summary>
        public static EmployeeInfo BuildEmployee()
        {
            // Every field gets a fixed value except EBirthday, which takes the current local time,
            // so results from separate calls can differ there.
            return new EmployeeInfo()
            {
                EName = "Name0",
                ETelephone = "Tel0",
                EWork = "Work0",
                ESchool = "School0",
                IsMVP = true,
                Enable_Flag = true,
                ELevel = 1,
                ECompany = "Company0",
                EAddress = "Address0",
                EAge = 1,
                EBirthday = DateTime.Now,
                EFavourate = "Fav0",
                EMobile = "Mobile0"
            };
        }

        public static IList<EmployeeInfo> BuildEmployees(int count)
        {
            IList<EmployeeInfo> list = new List<EmployeeInfo>();
            // A count of zero or less skips the loop and returns an empty list.
            for (int i = 0; i < count; i++)
            {
                // Only the text fields vary with i: for i = 2, EName is "Name2" and EMobile is
                // "Mobile2", while the flags, level and age stay the same.
                var empInfo = new EmployeeInfo()
                {
                    EName = "Name" + i,
                    ETelephone = "Tel" + i,
                    EWork = "Work" + i,
                    ESchool = "School" + i,
                    IsMVP = true,
                    Enable_Flag = true,
                    ELevel = 1,
                    ECompany = "Company" + i,
                    EAddress = "Address" + i,
                    EAge = 1,
                    EBirthday = DateTime.Now,
                    EFavourate = "Fav" + i,
                    EMobile = "Mobile" + i
                };
                list.Add(empInfo);
            }
            return list;
        }
    }
}
