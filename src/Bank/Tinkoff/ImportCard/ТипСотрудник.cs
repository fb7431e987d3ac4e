/*
 * Describes one employee entry for XML serialization. Нпп becomes an attribute and every other
 * property a child element, including the identity document whose type comes from the Fuf_1C
 * namespace.
 */
using System.Xml.Serialization;
using TelnoVik.KZ.COM.Bank.Common;
using TelnoVik.KZ.COM.Bank.Common.Fuf_1C;

namespace TelnoVik.KZ.COM.Bank.Tinkoff.ImportCard
{
    public class ТипСотрудник
    {
        [XmlAttribute] public int Нпп { get; set; }

        public string Фамилия { get; set; }
        public string Имя { get; set; }
        public string Отчество { get; set; }

        public БанкТипУдостоверениеЛичности УдостоверениеЛичности { get; set; }

        public string ЛицевойСчет { get; set; }
        public string ТабельныйНомер { get; set; }

        public string Результат { get; set; }
    }
}
