/*
 * Describes the XML layout of the VTB payslip file for XmlSerializer. The root has version and
 * sender attributes, company data and a list of per-employee slips, each holding employee details
 * and accrual, deduction and payment lists. Several properties are renamed on output, so element
 * names in the file differ from the C# names.
 */
using System;
using System.Xml.Serialization;

namespace TelnoVik.KZ.COM.ChecksRegistry.Vtb
{
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute("Payslip")]
    public class ChecksRegistryVtbFuf {

        /// <summary>
        /// Both attributes carry defaults, so every new instance writes version 1.0 and sender code
        /// KZ unless they are changed.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string DocVersion { get; set; } = "1.0";
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string SenderSystemCode { get; set; } = "KZ";
        
        public CompanyInfo CompanyInfo {
            get;
            set;
        }
        
        /// <summary>
        /// Written as a PayslipList element whose children are again named Payslip, the same name
        /// as the root element.
        /// </summary>
        [System.Xml.Serialization.XmlElement("PayslipList")]
        public CheckList CheckList {
            get;
            set;
        }
    }

    public class CheckList {
        
        /// <summary>
        /// XmlElement on the array puts each slip directly inside PayslipList with no extra
        /// wrapper.
        /// </summary>
        [System.Xml.Serialization.XmlElement("Payslip")]
        public OneCheck[] Checks {
            get;
            set;
        }
    }

    public class OneCheck {
        
        public string StartDate { get; set; }

        public string EndDate { get; set; }

        public Employee Employee {
            get;
            set;
        }
        
        /// <summary>
        /// Each list property becomes a wrapper element (AccrualList, DeductionList, PaymentList)
        /// holding repeated Accrual, Deduction or Payment children.
        /// </summary>
        [System.Xml.Serialization.XmlElement("AccrualList")]
        public IncomeRows IncomeRows {
            get;
            set;
        }
        
        [System.Xml.Serialization.XmlElement("DeductionList")]
        public DeductionRows DeductionRows {
            get;
            set;
        }
        
        [System.Xml.Serialization.XmlElement("PaymentList")]
        public PaymentRows PaymentRows {
            get;
            set;
        }
    }

    public class Employee {
        
        public string FirstName { get; set; }

        public string SecondName { get; set; }

        public string LastName { get; set; }

        public string Department { get; set; }

        /// <summary>
        /// Written to the file as WorkPosition rather than Position.
        /// </summary>
        [System.Xml.Serialization.XmlElement("WorkPosition")]
        public string Position { get; set; }

        public string AccountNumber { get; set; }

        public string Salary { get; set; }
    }

    public class IncomeRows {
        
        [System.Xml.Serialization.XmlElement("Accrual")]
        public Accrual[] AccrualList {
            get;
            set;
        }
    }

    public class DeductionRows {
        
        [System.Xml.Serialization.XmlElement("Deduction")]
        public Deduction[] DeductionList {
            get;
            set;
        }
    }

    public class PaymentRows {
        
        [System.Xml.Serialization.XmlElement("Payment")]
        public Payment[] PaymentList {
            get;
            set;
        }
    }

    public class Payment {

        public string Amount { get; set; }

        public string Description { get; set; }

        /// <summary>
        /// Defaults to true; XmlSerializer writes booleans as true or false.
        /// </summary>
        public bool IncomeFlag { get; set; } = true;
    }

    public class Deduction {
        
        public string Amount { get; set; }
        
        public string Description { get; set; }

        public string StartDate { get; set; }

        public string EndDate { get; set; }
    }

    public class Accrual {
        
        public string Amount { get; set; }
        
        public string Description { get; set; }

        public string StartDate { get; set; }

        public string EndDate { get; set; }
    }

    public class CompanyInfo {
        
        /// <summary>
        /// Written to the file as an INN element.
        /// </summary>
        [System.Xml.Serialization.XmlElement("INN")]
        public string Inn { get; set; }
    }
}
