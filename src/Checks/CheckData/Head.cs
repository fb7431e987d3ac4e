/*
 * Header data printed at the top of a slip: organization, month text, main position, department,
 * full name and personnel number. The four-argument constructor fills the first four, and Fio and
 * Tn must be set separately.
 */
namespace TelnoVik.KZ.COM.Checks.CheckData
{
    internal class Head
    {
        public Head() { }

        public Head(string organizaionName, string monthAsString, string mainDolgnName, string departmentName)
        {
            OrganizaionName = organizaionName;
            Month = monthAsString;
            MainDolgnName = mainDolgnName;
            DepartmentName = departmentName;
        }

        public string OrganizaionName { get; set; }
        public string Month { get; set; }
        public string MainDolgnName { get; set; }
        public string DepartmentName { get; set; }
        public string Fio { get; set; }
        public int Tn { get; set; }
    }
}
