/*
 * XML shape for reading card-account results: root СчетаПК without a namespace, holding
 * РезультатОткрытияСчетов, whose repeated Сотрудник children deserialize into ТипСотрудник
 * entries.
 */
using System.Xml.Serialization;

namespace TelnoVik.KZ.COM.Bank.Tinkoff.ImportCard
{
    [System.Xml.Serialization.XmlRootAttribute("СчетаПК")]
    public class TinkoffImportCardFuf
    {
        public ТипРезультатОткрытияСчетов РезультатОткрытияСчетов { get; set; }
    }

    public class ТипРезультатОткрытияСчетов
    {
        [XmlElement("Сотрудник")]
        public ТипСотрудник[] Сотрудник
        {
            get;
            set;
        }
    }
}
