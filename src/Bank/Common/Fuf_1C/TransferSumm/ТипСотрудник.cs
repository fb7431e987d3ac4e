/*
 * One payroll employee row. Нпп is an XML attribute, the rest are child elements, and amounts are
 * preformatted strings.
 */
using System.Xml.Serialization;

namespace TelnoVik.KZ.COM.Bank.Common.Fuf_1C.TransferSumm
{
    public class ТипСотрудник
    {
        [XmlAttribute]
        public int Нпп { get; set; }

        public string Фамилия { get; set; }

        public string Имя { get; set; }

        public string Отчество { get; set; }

        public string ЛицевойСчет { get; set; }

        public string Сумма { get; set; }

        public string ОбщаяСуммаУдержаний { get; set; }
    }
}
