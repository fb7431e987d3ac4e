// Stand-in for the KZ host's PayrollType, PayrollEmployeeType and PayrollItemType
// (TelnoVik.KZ.Integration.GCloud.ComVisibleData.Parameters): the payroll of a month sent to the cloud service, an
// organization's employees with their accruals and deductions. No XML namespace of its own: the add-in's SerializeFuf
// gives the root name (Payroll) and namespace.
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace TelnoVik.KZ.Integration.GCloud.ComVisibleData.Parameters
{
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDispatch)]
    [XmlType("PayrollType")]
    public class PayrollType
    {
        [XmlElement("Year")]
        public int Year { get; set; }

        [XmlElement("Month")]
        public int Month { get; set; }

        [XmlElement("OrganizationInn")]
        public string OrganizationInn { get; set; }

        [XmlElement("OrganizationKpp")]
        public string OrganizationKpp { get; set; }

        [XmlElement("OrganizationName")]
        public string OrganizationName { get; set; }

        [XmlElement("Employee")]
        public List<PayrollEmployeeType> Employees { get; set; } = new List<PayrollEmployeeType>();

        /// <summary>Adds an empty employee for a script to fill.</summary>
        public PayrollEmployeeType AddEmployee()
        {
            var employee = new PayrollEmployeeType();
            Employees.Add(employee);
            return employee;
        }
    }

    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDispatch)]
    [XmlType("PayrollEmployeeType")]
    public class PayrollEmployeeType
    {
        [XmlElement("Tn")]
        public int Tn { get; set; }

        [XmlElement("Surname")]
        public string Surname { get; set; }

        [XmlElement("Name")]
        public string Name { get; set; }

        [XmlElement("Patronymic")]
        public string Patronymic { get; set; }

        [XmlElement("Snils")]
        public string Snils { get; set; }

        [XmlElement("Inn")]
        public string Inn { get; set; }

        [XmlElement("Department")]
        public string Department { get; set; }

        [XmlElement("Position")]
        public string Position { get; set; }

        [XmlElement("Accrual")]
        public List<PayrollItemType> Accruals { get; set; } = new List<PayrollItemType>();

        [XmlElement("Deduction")]
        public List<PayrollItemType> Deductions { get; set; } = new List<PayrollItemType>();

        public PayrollItemType AddAccrual(int code, string name, double sum)
        {
            var item = new PayrollItemType { Code = code, Name = name, Sum = sum };
            Accruals.Add(item);
            return item;
        }

        public PayrollItemType AddDeduction(int code, string name, double sum)
        {
            var item = new PayrollItemType { Code = code, Name = name, Sum = sum };
            Deductions.Add(item);
            return item;
        }
    }

    /// <summary>An accrual or deduction: its code of accrual/deduction, name and sum.</summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDispatch)]
    [XmlType("PayrollItemType")]
    public class PayrollItemType
    {
        [XmlElement("Code")]
        public int Code { get; set; }

        [XmlElement("Name")]
        public string Name { get; set; }

        [XmlElement("Sum")]
        public double Sum { get; set; }
    }
}
