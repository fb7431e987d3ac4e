// Stand-in for the KZ host's ExcelDataFormatAttribute and DataType (TelnoVik.KZ.Core.Reporting).
using System;

namespace TelnoVik.KZ.Core.Reporting
{
    /// <summary>How a property of a person-data record is written to a worksheet column.</summary>
    public enum DataType
    {
        CharText,
        Number,
        CurrencyMoney,
        /// <summary>A bit map of flags; such a property gets no column.</summary>
        BitMap,
    }

    /// <summary>Marks the worksheet format of a person-data property.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class ExcelDataFormatAttribute : Attribute
    {
        public DataType DataType { get; set; }
    }
}
