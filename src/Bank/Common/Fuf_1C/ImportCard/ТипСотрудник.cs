using System.Xml.Serialization;

namespace TelnoVik.KZ.COM.Bank.Common.Fuf_1C.ImportCard
{
    public class ТипСотрудник
    {
        /// <summary>
        /// Порядковый номер сотрудника
        /// </summary>
        [XmlAttribute]
        public int Нпп { get; set; }

        public string Фамилия { get; set; }

        public string Имя { get; set; }

        public string Отчество { get; set; }

        public БанкТипУдостоверениеЛичности УдостоверениеЛичности { get; set; }

        /// <summary>
        /// Номер карты.
        /// </summary>
        public string ЛицевойСчет { get; set; }

        /// <summary>
        /// Внешний ключ - значение "Табельный номер" в 1С. Должен быть отличен от NULL и уникален в рамках реестра-файла.
        /// </summary>
        public string ТабельныйНомер { get; set; }

        /// <summary>
        /// Результат открытия счета карты.
        /// </summary>
        public string Результат { get; set; }
    }
}
