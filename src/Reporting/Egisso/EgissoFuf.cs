/*
 * Defines the XML shape of the EGISSO assignment-fact export. It has a data root holding one
 * package, with a package ID and an array of fact entries. Each entry names a recipient, measure
 * and category GUIDs, dates, a needs flag and a monetary amount. The manager fills these objects
 * and XmlSerializer writes them. DateTime and double values sit in ignored properties and reach
 * the XML through string shadow properties, which format them on write and parse them back on
 * read.
 */
using System;
using System.Xml.Serialization;
using TelnoVik.KZ.Common;

namespace TelnoVik.KZ.COM.Reporting.Egisso
{
    /// <summary>
    /// COM-visible so script callers can hold the object returned by MakeFuf and pass it back to
    /// SerializeFuf.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDispatch)]
    [XmlRoot(ElementName = "data", Namespace = "urn://egisso-ru/msg/10.06.S/1.0.2")]
    public class EgissoFuf
    {
        [XmlElement(ElementName = "package", Namespace = "urn://egisso-ru/types/package-RAF/1.0.3")]
        public EgissoPackage EgissoPackage { get; set; }
    }

    [XmlType(Namespace = "urn://egisso-ru/types/package-RAF/1.0.3")]
    public class EgissoPackage
    {
        [XmlElement(ElementName = "packageID")]
        public string PackageID { get; set; }

        [XmlElement(ElementName = "elements")]
        public EgissoPayments PackagePayments { get; set; }
    }

    [XmlType(Namespace = "urn://egisso-ru/types/package-RAF/1.0.3")]
    public class EgissoPayments
    {
        /// <summary>
        /// Each payment becomes a repeated fact element directly inside elements, with no extra
        /// wrapper; an empty or null array writes none.
        /// </summary>
        [XmlElement(ElementName = "fact", Namespace = "urn://egisso-ru/types/package-RAF/1.0.3")]
        public EgissoPayment[] Payments { get; set; }
    }

    [XmlType(Namespace = "urn://egisso-ru/types/assignment-fact/1.0.3")]
    public class EgissoPayment
    {
        [XmlElement(ElementName = "ID")]
        public string Id { get; set; }

        [XmlElement(ElementName = "OSZCode")]
        public string OszCode { get; set; }

        [XmlElement(ElementName = "MSZ_receiver")]
        public EgissoPersonData PersonData { get; set; }

        [XmlElement(ElementName = "LMSZID")]
        public string MszGuid { get; set; }

        [XmlElement(ElementName = "categoryID")]
        public string CategoryGuid { get; set; }

        [XmlIgnore]
        public DateTime DecisionDate { get; set; }

        /// <summary>
        /// Only the date part and the offset are written, so the time of day is lost; reading goes
        /// back through DateTime.Parse.
        /// </summary>
        [XmlElement(ElementName = "decision_date")]
        public string DecisionDateString
        {
            get { return DecisionDate.ToEgissoDate(); }
            set { DecisionDate = DateTime.Parse(value); }
        }

        [XmlIgnore]
        public DateTime StartDate { get; set; }

        [XmlElement(ElementName = "dateStart")]
        public string StartDateString
        {
            get { return StartDate.ToEgissoDate(); }
            set { StartDate = DateTime.Parse(value); }
        }

        [XmlIgnore]
        public DateTime FinishDate { get; set; }

        [XmlElement(ElementName = "dateFinish")]
        public string FinishDateString
        {
            get { return FinishDate.ToEgissoDate(); }
            set { FinishDate = DateTime.Parse(value); }
        }

        [XmlElement(ElementName = "needsCriteria")]
        public EgissoNeedsCriteria NeedsCriteria { get; set; }

        [XmlElement(ElementName = "assignment_info")]
        public EgissoAssignmentInfo AssignmentInfo { get; set; }

        [XmlIgnore]
        public DateTime LastChanging { get; set; }

        /// <summary>
        /// Unlike the other date fields, lastChanging is written with its time via ToEgissoDateTime
        /// and is placed in the package namespace rather than the fact type's.
        /// </summary>
        [XmlElement(ElementName = "lastChanging", Namespace = "urn://egisso-ru/types/package-RAF/1.0.3")]
        public string LastChangingString
        {
            get { return LastChanging.ToEgissoDateTime(); }
            set { LastChanging = DateTime.Parse(value); }
        }
    }

    [XmlType(Namespace = "urn://egisso-ru/types/assignment-fact/1.0.3")]
    public class EgissoNeedsCriteria
    {
        /// <summary>
        /// MakeFufImpl creates this object with its default, so the exported usingSign is false for
        /// every payment.
        /// </summary>
        [XmlElement(ElementName = "usingSign")]
        public bool UsingSign { get; set; }
    }

    [XmlType(Namespace = "urn://egisso-ru/types/assignment-fact/1.0.3")]
    public class EgissoAssignmentInfo
    {
        [XmlElement(ElementName = "monetary_form")]
        public EgissoMonetaryForm MonetaryForm { get; set; }
    }

    [XmlType(Namespace = "urn://egisso-ru/types/assignment-fact/1.0.3")]
    public class EgissoMonetaryForm
    {
        [XmlIgnore]
        public double Amount { get; set; }

        [XmlElement(ElementName = "amount")]
        public string AmountString
        {
            // Dots in the formatted number become commas, so the amount element uses a comma as
            // its decimal separator.
            get { return Amount.ToStringF2().Replace('.', ',') ?? ""; }
            set { Amount = double.Parse(value); }
        }
    }
}
