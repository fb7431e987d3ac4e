/*
 * An XML-serializable person block in the common namespace. SNILS, Gender and BirthDate are placed
 * in the person-info namespace. The DateTime is hidden from XML, and BirthDateString stands in for
 * it under the element name BirthDate.
 */
using System;
using System.Xml.Serialization;
using TelnoVik.KZ.COM.Reporting.TABLs;

namespace TelnoVik.KZ.COM.Reporting.Egisso;

[XmlType(Namespace = EgissoFufConst.CommonNs)]
public class EgissoPersonData
{
    [XmlElement(Namespace = EgissoFufConst.PersonInfoNs)]
    public string SNILS { get; set; }

    public string FamilyName { get; set; }

    public string FirstName { get; set; }

    public string Patronymic { get; set; }

    [XmlElement(Namespace = EgissoFufConst.PersonInfoNs)]
    public string Gender { get; set; }

    [XmlIgnore]
    public DateTime BirthDate { get; set; }

    [XmlElement(ElementName = "BirthDate", Namespace = EgissoFufConst.PersonInfoNs)]
    public string BirthDateString
    {
        get { return EgissoHelper.ToEgissoDate(BirthDate); }
        // Deserialization parses with DateTime.Parse, which follows the current culture and throws
        // on text it cannot read.
        set { BirthDate = DateTime.Parse(value); }
    }
}
