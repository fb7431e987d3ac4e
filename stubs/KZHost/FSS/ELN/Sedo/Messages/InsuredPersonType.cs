// Stand-in for the KZ host's InsuredPersonType (TelnoVik.KZ.FSS.ELN.Sedo.Messages): the SEDO message "Сведения о
// застрахованном лице", serialized as the root InsuredPerson in the namespace InsuredPersonType.Namespace (the schema,
// when there is one, is ZPL\XSL\Sedo\xsd\v01\rpu\InsuredPerson.xsd).
using System;
using System.Xml.Serialization;

namespace TelnoVik.KZ.FSS.ELN.Sedo.Messages
{
    [XmlRoot("InsuredPerson", Namespace = Namespace)]
    [XmlType("InsuredPersonType", Namespace = Namespace)]
    public class InsuredPersonType
    {
        public const string Namespace = "urn:sedo:rpu:v01";

        [XmlElement("snils")]
        public string Snils { get; set; }

        [XmlElement("surname")]
        public string Surname { get; set; }

        [XmlElement("name")]
        public string Name { get; set; }

        [XmlElement("patronymic")]
        public string Patronymic { get; set; }

        [XmlElement("birthDate", DataType = "date")]
        public DateTime BirthDate { get; set; }

        /// <summary>The identity document as the card gives it (kind, series, number, issue).</summary>
        [XmlElement("identityDocument")]
        public string IdentityDocument { get; set; }

        [XmlElement("address")]
        public InsuredPersonAddressType Address { get; set; }

        [XmlElement("phone")]
        public string Phone { get; set; }

        [XmlElement("email")]
        public string Email { get; set; }

        [XmlElement("dismissalDate", DataType = "date")]
        public DateTime DismissalDate { get; set; }

        public bool ShouldSerializeBirthDate() => BirthDate != default(DateTime);
        public bool ShouldSerializeDismissalDate() => DismissalDate != default(DateTime);
    }

    [XmlType("InsuredPersonAddressType", Namespace = InsuredPersonType.Namespace)]
    public class InsuredPersonAddressType
    {
        /// <summary>registration or actual.</summary>
        [XmlAttribute("kind")]
        public string Kind { get; set; }

        [XmlElement("guid")]
        public string Guid { get; set; }

        [XmlElement("text")]
        public string Text { get; set; }
    }
}
