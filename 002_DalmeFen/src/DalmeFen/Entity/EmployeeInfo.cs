namespace DalmeFen.Entity
{
    /// <summary>
    /// Plain field holder; unset members keep defaults: 0, false, null, DateTime.MinValue.
    /// </summary>
    public class EmployeeInfo
    {
        public int EId; // 主键ID
        public string EName; // 员工姓名
        public string ETelephone; // 电话号码
        public string EMobile; // 移动电话
        public string EAddress; // 地址
        public string EWork; // 从事工作
        public string ECompany; // 就职公司
        /// <summary>
        /// Not derived from EBirthday; nothing here keeps the two consistent.
        /// </summary>
        public int EAge; // 年龄
        public string ESchool; // 毕业学校
        public System.DateTime EBirthday; // 生日
        public string EFavourate; // 爱好
        public bool IsMVP; // 是否是MVP
        public int ELevel; // 级别
        public bool Enable_Flag; // 是否可用
    }
}
