using System;
using System.Xml.Serialization;

namespace TelnoVik.KZ.COM.Bank.Common.Fuf_1C.TransferSumm
{
    /// <summary>
    /// Тип, содержащий информацию о зачислении выплат работникам.
    /// </summary>
    [Serializable]
    [XmlRoot("СчетаПК")]
    public class TransferSummFuf
    {
        /// <summary>
        /// Дата формирования.
        /// </summary>
        [XmlAttribute]
        public string ДатаФормирования { get; set; }

        /// <summary>
        /// Номер договора.
        /// </summary>
        [XmlAttribute]
        public string НомерДоговора { get; set; }

        /// <summary>
        /// Дата договора
        /// </summary>
        [XmlAttribute]
        public string ДатаДоговора { get; set; }

        /// <summary>
        /// Наименование организации.
        /// </summary>
        [XmlAttribute]
        public string НаименованиеОрганизации { get; set; }

        /// <summary>
        /// ИНН организации.
        /// </summary>
        [XmlAttribute]
        public string ИНН { get; set; }

        /// <summary>
        /// Счет организации, с которого будут производиться зачисления.
        /// </summary>
        [XmlAttribute]
        public string РасчетныйСчетОрганизации { get; set; }

        /// <summary>
        /// Банковская ид организации.
        /// </summary>
        [XmlAttribute]
        public string БИК { get; set; }

        /// <summary>
        /// Ид первичного документа для исходящих платежей.
        /// </summary>
        [XmlAttribute]
        public string ИдПервичногоДокумента { get; set; }

        /// <summary>
        /// Номер реестра
        /// </summary>
        [XmlAttribute]
        public string НомерРеестра { get; set; }

        /// <summary>
        /// Дата реестра
        /// </summary>
        [XmlAttribute]
        public string ДатаРеестра { get; set; }

        /// <summary>
        /// Список зачислений выплат.
        /// </summary>
        public ТипЗачислениеЗарплаты ЗачислениеЗарплаты { get; set; }

        /// <summary>
        /// Вид зачисления 
        /// </summary>
        public string ВидЗачисления { get; set; }

        /// <summary>
        /// Код вида дохода 
        /// </summary>
        public string КодВидаДохода { get; set; }

        /// <summary>
        /// Контрольные суммы
        /// </summary>
        public ТипКонтрольныеСуммыЗачислениеЗарплаты КонтрольныеСуммы { get; set; }

    }
}
