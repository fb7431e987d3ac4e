// Stand-in for the KZ host's ExportToExcel<T> (TelnoVik.KZ.OfficeInterop): a list of records written as a table.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using TelnoVik.KZ.Core.Reporting;

namespace TelnoVik.KZ.OfficeInterop
{
    /// <summary>
    /// Writes a list of records to a worksheet from cell A1: a header row with the [DisplayName] of each public
    /// instance property that has one (base class first, then in declaration order), then a row per record. A
    /// property's [ExcelDataFormat] sets the cells' format: CharText text ("@"), Number a number, CurrencyMoney a
    /// number with two decimals; BitMap properties are skipped. Properties without [DisplayName] are not written.
    /// </summary>
    public class ExportToExcel<T> where T : class, IPersonData
    {
        private readonly IList<T> _data;
        private readonly IOfficeService _officeService;

        public ExportToExcel(IList<T> data, IOfficeService officeService)
        {
            _data = data;
            _officeService = officeService;
        }

        public void WriteData(IWorksheet sheet, bool applyAutoFilters)
        {
            var columns = Columns().ToList();
            for (var c = 0; c < columns.Count; c++)
            {
                var column = c + 1;
                sheet.Cell(1, column).StringValue = columns[c].Caption;
                sheet.Cell(1, column).Font.Bold = true;
                if (_data.Count == 0)
                    continue;
                var cells = sheet.Range(2, column, _data.Count + 1, column);
                switch (columns[c].Format)
                {
                    case DataType.CharText: cells.NumberFormat = "@"; break;
                    case DataType.CurrencyMoney: cells.NumberFormat = "0.00"; break;
                }
                for (var r = 0; r < _data.Count; r++)
                {
                    var value = _data[r] == null ? null : columns[c].Property.GetValue(_data[r], null);
                    var cell = sheet.Cell(r + 2, column);
                    if (value != null && columns[c].Format == DataType.CharText)
                        cell.StringValue = Convert.ToString(value);
                    else if (value is string text && columns[c].Format != null && double.TryParse(text.Replace(',', '.'),
                                 System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out var number))
                        cell.NumericValue = number;
                    else
                        cell.Value = value;
                }
            }
            if (applyAutoFilters && columns.Count > 0)
                sheet.Range(1, 1, 1, columns.Count).AutoFilter();
            if (columns.Count > 0)
                sheet.Columns(1, columns.Count).AutoFitWidth();
        }

        private sealed class Column
        {
            public PropertyInfo Property;
            public string Caption;
            public DataType? Format;
        }

        private static IEnumerable<Column> Columns()
        {
            var types = new List<Type>();
            for (var type = typeof(T); type != null && type != typeof(object); type = type.BaseType)
                types.Insert(0, type);
            foreach (var type in types)
            {
                var props = type.GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
                foreach (var prop in props.OrderBy(p => p.MetadataToken))
                {
                    var caption = prop.GetCustomAttribute<DisplayNameAttribute>();
                    var format = prop.GetCustomAttribute<ExcelDataFormatAttribute>();
                    if (caption == null || format?.DataType == DataType.BitMap)
                        continue;
                    yield return new Column { Property = prop, Caption = caption.DisplayName, Format = format?.DataType };
                }
            }
        }
    }
}
