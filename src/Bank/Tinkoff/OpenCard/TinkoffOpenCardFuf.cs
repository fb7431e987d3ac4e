/*
 * Defines the object graph that XmlSerializer writes as the account-opening registry document. It
 * has a root element with contract, organization and registry attributes, a block of employee
 * elements, and a control-sum block. Property declaration order sets child element order in the
 * output.
 */
using System;
using System.Xml.Serialization;
using TelnoVik.KZ.COM.Bank.Common.Fuf_1C;

namespace TelnoVik.KZ.COM.Bank.Tinkoff.OpenCard
{
    /// <summary>
    /// Root element СчетаПК with a fixed namespace. Child elements that declare no namespace of
    /// their own inherit it.
    /// </summary>
    [XmlRoot("СчетаПК", Namespace = "http://v8.1c.ru/edi/edi_stnd/109"), XmlInclude(typeof(TinkoffOpenCardFuf))]
    public class TinkoffOpenCardFuf
    {
        [XmlAttribute]
        public string НомерДоговора { get; set; }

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

        [XmlAttribute]
        public int НомерРеестра { get; set; }

        [XmlAttribute(DataType = "date")]
        public DateTime ДатаРеестра { get; set; }

        public ТипОткрытиеСчетов ОткрытиеСчетов {get;set;}

        public ТипКонтрольныеСуммыОткрытиеСчетов КонтрольныеСуммы { get; set; }
    }

    public class ТипОткрытиеСчетов
    {
        /// <summary>
        /// XmlElement on the array writes each employee as a repeated Сотрудник element directly
        /// inside ОткрытиеСчетов, with no wrapper element. A null array writes no employees.
        /// </summary>
        [XmlElement("Сотрудник")]
        public ТипСотрудник[] Сотрудник { get; set; }
    }

    public class ТипСотрудник
    {
        /// <summary>
        /// Нпп is the only attribute; every other member is a child element. Null strings, such as
        /// a missing mobile phone, are left out of the output.
        /// </summary>
        [XmlAttribute]
        public int Нпп { get;set; }
        public string Фамилия { get;set; }
        public string Имя { get;set; }
        public string Отчество { get;set; }
        public БанкТипУдостоверениеЛичности УдостоверениеЛичности { get; set; }
        [XmlElement(DataType = "date")]
        public DateTime ДатаРождения { get;set; }
        public string Пол { get;set; }
        public БанкТипАдрес АдресМестаРаботы { get;set; }
        public string Должность { get;set; }
        public БанкТипМестоРождения МестоРождения { get; set; }
        public БанкТипАдрес АдресПрописки {get;set;}
        public БанкТипАдрес АдресПроживания {get;set;}
        public БанкТипЭмбоссированныйТекст ЭмбоссированныйТекст {get;set;}
        public int КодВалюты {get;set;}
        public bool Резидент {get;set;}
        public string Гражданство {get;set;}
        public string МобильныйТелефон {get;set;}
        public string ТабельныйНомер { get; set; }
    }
}
