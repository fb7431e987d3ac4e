using System.Xml.Serialization;

namespace TelnoVik.KZ.COM.Bank.Common.Fuf_1C.ImportCard
{
    /// <summary>
    /// Тип, содержащий информацию о результатах открытия счетов в Банке.
    /// </summary>
    [XmlRoot("СчетаПК")]
    public class ImportCardFuf
    {
        /// <summary>
        /// Результат открытия карсчетов.
        /// </summary>
        public ТипРезультатОткрытияСчетов РезультатОткрытияСчетов { get; set; }
    }
}
