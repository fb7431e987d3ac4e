/*
 * Object model that XmlSerializer turns into the account-opening register: root СчетаПК in a fixed
 * namespace, contract, organization and register fields as attributes, an ОткрытиеСчетов element
 * with one Сотрудник per employee, and a КонтрольныеСуммы element. Element and attribute names
 * come from the property names, so renaming a property changes the output format.
 */
#region

using System;
using System.Xml.Serialization;
using TelnoVik.KZ.COM.Bank.Common.Fuf_1C;

#endregion

namespace TelnoVik.KZ.COM.Bank.Tinkoff.OpenCardSpec
{
    /// <summary>
    ///     Корневой класс fuf-файла для выгрузки справочника сотрудников в банк Тинькофф
    /// </summary>
    [XmlInclude(typeof(TinkoffOpenCardSpecFuf))]
    [XmlRoot("СчетаПК", Namespace = "http://v8.1c.ru/edi/edi_stnd/109")]
    public class TinkoffOpenCardSpecFuf
    {
        [XmlAttribute]
        public string НомерДоговора { get; set; }

        /// <summary>
        /// Written as a date-only attribute with no time part.
        /// </summary>
        [XmlAttribute(DataType = "date")]
        public DateTime ДатаДоговора { get; set; }

        [XmlAttribute]
        public string НаименованиеОрганизации { get; set; }

        [XmlAttribute]
        public string ИНН { get; set; }

        [XmlAttribute]
        public string РасчетныйСчетОрганизации { get; set; }

        [XmlAttribute]
        public string БИК { get; set; }

        [XmlAttribute]
        public string ИдПервичногоДокумента { get; set; }

        /// <summary>
        /// Written as a plain decimal integer attribute.
        /// </summary>
        [XmlAttribute]
        public int НомерРеестра { get; set; }

        [XmlAttribute(DataType = "date")]
        public DateTime ДатаРеестра { get; set; }

        public ТипОткрытиеСчетов ОткрытиеСчетов { get; set; }

        public ТипКонтрольныеСуммыОткрытиеСчетов КонтрольныеСуммы { get; set; }
    }

    public class ТипОткрытиеСчетов
    {
        /// <summary>
        /// XmlElement on the array writes each employee as a direct Сотрудник child with no
        /// wrapping array element.
        /// </summary>
        [XmlElement("Сотрудник")]
        public ТипСотрудник[] Сотрудник { get; set; }
    }

    public class ТипСотрудник
    {
        /// <summary>
        /// Нпп is the only attribute of Сотрудник; the other properties become child elements in
        /// declaration order.
        /// </summary>
        [XmlAttribute]
        public int Нпп { get; set; }

        public string Фамилия { get; set; }

        public string Имя { get; set; }

        public string Отчество { get; set; }

        public БанкТипУдостоверениеЛичности УдостоверениеЛичности { get; set; }

        /// <summary>
        /// Date-only element, so the birth time of day is never written.
        /// </summary>
        [XmlElement(DataType = "date")]
        public DateTime ДатаРождения { get; set; }

        public string Пол { get; set; }

        public БанкТипАдрес АдресМестаРаботы { get; set; }

        public string Должность { get; set; }

        public БанкТипМестоРождения МестоРождения { get; set; }

        public БанкТипАдрес АдресПрописки { get; set; }

        public БанкТипАдрес АдресПроживания { get; set; }

        public БанкТипЭмбоссированныйТекст ЭмбоссированныйТекст { get; set; }

        public int КодВалюты { set; get; }

        /// <summary>
        /// Written as the XML boolean true or false.
        /// </summary>
        public bool Резидент { set; get; }

        public string Гражданство { set; get; }

        public string МобильныйТелефон { set; get; }

        public string ИнтернетАдрес { set; get; }

        public string ТабельныйНомер { set; get; }

        public string БИКБанка { set; get; }

        public string ЛицевойСчет { set; get; }
    }


}
