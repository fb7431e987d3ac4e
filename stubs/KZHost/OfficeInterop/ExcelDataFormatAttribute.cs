// Stand-in for the KZ host's ExcelDataFormatAttribute and DataType (TelnoVik.KZ.OfficeInterop).
using System;

namespace TelnoVik.KZ.OfficeInterop
{
    /// <summary>How a property's value is written into a worksheet cell by the export to Excel.</summary>
    public enum DataType
    {
        /// <summary>Text, kept as typed (cell format "@").</summary>
        CharText,
        /// <summary>A number.</summary>
        Number,
        /// <summary>A sum of money with two decimals.</summary>
        CurrencyMoney,
        /// <summary>A picture; the export skips such a property.</summary>
        BitMap
    }

    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Method | AttributeTargets.Field)]
    public sealed class ExcelDataFormatAttribute : Attribute
    {
        public DataType DataType { get; set; }
    }
}
