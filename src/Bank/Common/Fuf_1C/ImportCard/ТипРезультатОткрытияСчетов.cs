/*
 * XML model of account-opening results, with employees as repeated "Сотрудник" elements.
 */
using System.Xml.Serialization;

namespace TelnoVik.KZ.COM.Bank.Common.Fuf_1C.ImportCard
{
    public class ТипРезультатОткрытияСчетов
    {
        [XmlElement("Сотрудник")]
        public ТипСотрудник[] Сотрудник { get; set; }
    }
}
