// Stand-in for the KZ host's common parts of the FSS registries (TelnoVik.KZ.FSS.ELN): the insurer heading a
// registry and the person of a registry entry. The registries carry no XML namespace of their own: the add-in's
// SerializeFuf gives the root name and namespace.
using System;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace TelnoVik.KZ.FSS.ELN
{
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDispatch)]
    public abstract class FssRegistryRequestListType
    {
        /// <summary>The insurer's FSS registration number.</summary>
        [XmlElement("regNum")]
        public string RegNum { get; set; }

        [XmlElement("inn")]
        public string Inn { get; set; }

        [XmlElement("kpp")]
        public string Kpp { get; set; }

        [XmlElement("name")]
        public string Name { get; set; }
    }

    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDispatch)]
    public abstract class FssRegistryPersonType
    {
        [XmlElement("snils")]
        public string Snils { get; set; }

        [XmlElement("surname")]
        public string Surname { get; set; }

        [XmlElement("firstName")]
        public string FirstName { get; set; }

        [XmlElement("patronymic")]
        public string Patronymic { get; set; }

        [XmlElement("birthDate", DataType = "date")]
        public DateTime BirthDate { get; set; }

        public bool ShouldSerializeBirthDate() => BirthDate != default(DateTime);
    }
}
