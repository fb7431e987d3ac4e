/*
 * Payroll list with each employee as a repeated "Сотрудник" element, without a wrapper element.
 */
using System.Xml.Serialization;

namespace TelnoVik.KZ.COM.Bank.Common.Fuf_1C.TransferSumm
{
    public class ТипЗачислениеЗарплаты
    {
        [XmlElement("Сотрудник")]
        public ТипСотрудник[] Сотрудник { get; set; }
    }
}
