/*
 * Address model for bank XML: postal index, nested place parts, and house, building and flat.
 */
using System.Xml.Serialization;

namespace TelnoVik.KZ.COM.Bank.Common.Fuf_1C
{
    public class БанкТипАдрес
    {
        /// <summary>
        /// True only when all ten parts are null; empty strings count as present. XmlIgnore keeps
        /// this out of the XML.
        /// </summary>
        [XmlIgnore]
        public bool IsEmpty => Индекс == null && Страна == null && Регион == null && Район == null && Город == null && НаселенныйПункт == null && Улица == null && Дом == null && Корпус == null && Квартира == null;

        public string Индекс { get; set; }

        public БанкТипСтрана Страна { get; set; }

        public БанкТипРегион Регион { get; set; }

        public БанкТипРайон Район { get; set; }

        public БанкТипГород Город { get; set; }

        public БанкТипНаселенныйПункт НаселенныйПункт { get; set; }

        public БанкТипУлица Улица { get; set; }

        public string Дом { get; set; }

        public string Корпус { get; set; }

        public string Квартира { get; set; }
    }
}
