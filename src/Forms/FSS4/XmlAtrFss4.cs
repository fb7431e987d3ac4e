/*
 * Describes each header field of a form as an Atr record: the field name, an ordered array of
 * locations and whether the field is required. The locations are letter-and-row codes, and most
 * fields place their entries along one row, three columns apart.
 */
using TelnoVik.KZ.Common;
using XMachineLib;

namespace TelnoVik.KZ.COM.Forms.FSS4
{
    /// <summary>
    /// Name identifies the field, Adres gives its locations in order, and KindAttr marks whether a
    /// value is mandatory.
    /// </summary>
    public class Atr
    {
        public string Name;
        public string[] Adres;
        public KindAttribute KindAttr;
    }
    
    /// <summary>
    /// Each property is get-only and created once per XmlAttributes instance, so each instance
    /// holds its own set of Atr objects.
    /// </summary>
    public class XmlAttributes
    {
        /// <summary>
        /// Ten locations along row 10, one for each position of the registration number; it is
        /// required.
        /// </summary>
        public Atr REG_NUM {get;} = new Atr() { Name = "REG_NUM",
            Adres = new []{"AC10", "AF10", "AI10", "AL10", "AO10", "AR10", "AU10", "AX10", "BA10", "BD10" },
            KindAttr = KindAttribute.Required };
        public Atr KPS_NUM { get; } = new Atr()
        {
            Name = "KPS_NUM",
            Adres = new[] { "AC12", "AF12", "AI12", "AL12", "AO12"},
            KindAttr = KindAttribute.Required
        };
        public Atr YEAR_NUM { get; } = new Atr()
        {
            Name = "YEAR_NUM",
            Adres = new[] { "DB19", "DE19", "DH19", "DK19" },
            KindAttr = KindAttribute.Required
        };
        public Atr QUART_NUM { get; } = new Atr()
        {
            Name = "QUART_NUM",
            Adres = new[] { "BR19", "BU19" },
            KindAttr = KindAttribute.Required
        };
        /// <summary>
        /// NumCorr, NumDot, KPP, PHONE, OGRN and OKVED are NotRequired, while REG_NUM, KPS_NUM,
        /// YEAR_NUM, QUART_NUM and INN are Required.
        /// </summary>
        public Atr NumCorr { get; } = new Atr()
        {
            Name = "NumCorr",
            Adres = new[] { "Z19", "AC19", "AF19" },
            KindAttr = KindAttribute.NotRequired
        };
        public Atr NumDot { get; } = new Atr()
        {
            Name = "NumDot",
            Adres = new[] { "CA19", "CD19" },
            KindAttr = KindAttribute.NotRequired
        };
        public Atr KPP { get; } = new Atr()
        {
            Name = "KPP",
            Adres = new[] { "V28", "Y28", "AB28", "AE28", "AH28", "AK28", "AN28", "AQ28", "AT28" },
            KindAttr = KindAttribute.NotRequired
        };
        public Atr PHONE { get; } = new Atr()
        {
            Name = "PHONE",
            Adres = new[] { "V32", "Y32", "AB32", "AE32", "AH32", "AK32", "AN32", "AQ32", "AT32", "AW32", "AZ32", "BC32", "BF32", "BI32", "BL32"},
            KindAttr = KindAttribute.NotRequired
        };
        /// <summary>
        /// Twelve locations along row 26; the field is required.
        /// </summary>
        public Atr INN { get; } = new Atr()
        {
            Name = "INN",
            Adres = new[] { "V26", "Y26", "AB26", "AE26", "AH26", "AK26", "AN26", "AQ26", "AT26", "AW26", "AZ26", "BC26" },
            KindAttr = KindAttribute.Required
        };
        public Atr OGRN { get; } = new Atr()
        {
            Name = "OGRN",
            Adres = new[] { "V30", "Y30", "AB30", "AE30", "AH30", "AK30", "AN30", "AQ30", "AT30", "AW30", "AZ30", "BC30", "BF30", "BI30", "BL30" },
            KindAttr = KindAttribute.NotRequired
        };
        public Atr OKVED { get; } = new Atr()
        {
            Name = "OKVED",
            Adres = new[] { "CM26", "CP26", "CS26", "CV26", "CY26", "DB26", "DE26", "DH26" },
            KindAttr = KindAttribute.NotRequired
        };


    }
}
