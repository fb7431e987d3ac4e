using TelnoVik.KZ.Core;
using System.Xml.Serialization;

namespace TelnoVik.KZ.COM.Bank.Common.Fuf_1C
{
    /// <summary>
    /// БанкТипЭмбоссированныйТекст - структура для определения текста на карте [тэг name="Имя, выдавленное на карте (Embossed Text)"] 
    /// (значение - строка с атрибутами).
    /// </summary>
    public class БанкТипЭмбоссированныйТекст
    {
        /// <summary>
        /// With an empty name both name fields become empty strings and the title becomes "MR".
        /// </summary>
        public БанкТипЭмбоссированныйТекст() : this("", true)
        {
        }

        /// <summary>
        /// Splits the Latin full name on spaces. Words after the second are dropped, for example
        /// "IVANOV IVAN I" gives "IVANOV" and "IVAN". A null fioLat throws.
        /// </summary>
        public БанкТипЭмбоссированныйТекст(string fioLat, bool isMan)
        {
            var fios = fioLat.Split(new[] { ' ' }, System.StringSplitOptions.RemoveEmptyEntries);
            Поле1 = fios.Length != 0 ? fios[0] : "";
            Поле2 = fios.Length > 1 ? fios[1] : "";
            // The title comes only from isMan: "MR" when true, otherwise "MRS".
            Поле3 = isMan ? "MR" : "MRS";
        }

        [XmlAttribute]
        public string Поле1 { get; set; }
        [XmlAttribute]
        public string Поле2 { get; set; }
        [XmlAttribute]
        public string Поле3 { get; set; }
    }
}
