// Stand-in for the KZ host's SVInsuredRegistryType and SVInsuredType (TelnoVik.KZ.FSS.ELN): the registry of insured
// persons' data, a person with INN, address and contacts.
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace TelnoVik.KZ.FSS.ELN
{
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDispatch)]
    [XmlType("insuredRegistryType")]
    public class SVInsuredRegistryType : FssRegistryRequestListType
    {
        [XmlElement("insured")]
        public List<SVInsuredType> Insured { get; set; } = new List<SVInsuredType>();

        /// <summary>Adds an empty person for a script to fill.</summary>
        public SVInsuredType AddInsured()
        {
            var insured = new SVInsuredType();
            Insured.Add(insured);
            return insured;
        }
    }

    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDispatch)]
    [XmlType("insuredType")]
    public class SVInsuredType : FssRegistryPersonType
    {
        [XmlElement("inn")]
        public string Inn { get; set; }

        [XmlElement("address")]
        public string Address { get; set; }

        [XmlElement("phone")]
        public string Phone { get; set; }

        [XmlElement("email")]
        public string Email { get; set; }
    }
}
