/*
 * Writes a list of objects to an Excel sheet through ExportToExcel<T>, then moves the written
 * block so it starts at DataFirstRow and DataFirstColumn, and can outline it with thin black
 * borders. At construction, the properties of T are read by reflection into _header. Here _header
 * only sets how many columns the block spans, because BitMap properties are skipped. Position and
 * border settings must be set before WriteData, which reads them after the inner write.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Reflection;
using TelnoVik.KZ.Core.Reporting;
using TelnoVik.KZ.OfficeInterop;

namespace TelnoVik.KZ.COM.Bank.Common.Helpers
{
    public class ExportToExcelBank<T> where T : class, IPersonData
    {
        private readonly ExportToExcel<T> _exportToExcel;
        private readonly IList<T> _dataToPrint;

        public bool DrawBorders { get; set; }

        /// <summary>
        /// Values of zero or below are ignored, here and in DataFirstColumn, so both stay at least
        /// 1; the constructor starts both at 1.
        /// </summary>
        public int DataFirstRow
        {
            get { return _dataFirstRow; }
            set
            {
                if (value > 0)
                {
                    _dataFirstRow = value;
                }
            }
        }

        public int DataFirstColumn
        {
            get { return _dataFirstColumn; }
            set
            {
                if (value > 0)
                {
                    _dataFirstColumn = value;
                }
            }
        }

        /// <summary>
        /// The block spans Count + 1 rows from DataFirstRow: first row 3 with 10 items gives last
        /// row 13.
        /// </summary>
        public int DataLastRow => DataFirstRow + _dataToPrint.Count;

        /// <summary>
        /// First column 2 with four non-skipped properties gives last column 5.
        /// </summary>
        public int DataLastColumn => DataFirstColumn + DataColumnCount - 1;

        public int DataColumnCount => _header.Count(p => !p.Skip);

        public ExportToExcelBank(IList<T> dataToPrint, IOfficeService officeService)
        {
            _dataToPrint = dataToPrint;
            _exportToExcel = new ExportToExcel<T>(dataToPrint, officeService);
            DataFirstRow = DataFirstColumn = 1;
            _header = CreateHeader();
        }

        private int _dataFirstRow;
        private int _dataFirstColumn;

        /// <summary>
        /// Записать начиная с первой строки ряд данных в несколько столбцов по порядка свойств объектов в коллекции
        /// </summary>
        /// <param name="sheet"> Страница книги Excel</param>
        /// <param name="applyAutoFilters">задать автофильтры</param>
        public void WriteData(IWorksheet sheet, bool applyAutoFilters)
        {
            // Inserting DataFirstRow - 1 rows and DataFirstColumn - 1 columns at position 1 pushes
            // the inner writer's output down and right; first row 3 inserts two rows. Borders come
            // last so they fall on the shifted block.
            _exportToExcel.WriteData(sheet, applyAutoFilters);
            if (DataFirstRow > 1)
                sheet.InsertRows(1, DataFirstRow - 1);
            if (DataFirstColumn > 1)
                sheet.InsertColumns(1, DataFirstColumn - 1);
            if (DrawBorders)
                sheet.Range(DataFirstRow, DataFirstColumn, DataLastRow, DataLastColumn)
                     .Borders.All = new BorderLine(LineStyle.Continious, LineWeight.Thin, Color.Black.ToArgb());
        }

        private struct Header
        {
            public string PropName; // имя свойства объекта
            public string ColumnName; // имя столбца из аттрибута System.ComponentModel.DisplayName
            public bool Skip; // пропустить данное свойство объекта при записи в книгу Excel
            public int Column; // номер столбца, в который записано данное свойство
        }
        private Header[] _header;

        /// <summary>
        /// Инициализуем параметры выгрузки
        /// </summary>
        private Header[] CreateHeader()
        {
            var props = typeof (T).GetProperties();
            // GetProperties returns properties in no fixed order, so sorting by MetadataToken
            // gives a stable, declaration-based column order.
            Array.Sort(props, (a, b) => a.MetadataToken.CompareTo(b.MetadataToken));
            var list = new List<Header>();
            // c is the column counter. Properties A, B (BitMap) and C get columns 1, 1 (skipped)
            // and 2.
            for (int i = 0, c = 1; i < props.Length; ++i, ++c)
            {
                var attributes = (ExcelDataFormatAttribute[])props[i].GetCustomAttributes(typeof(ExcelDataFormatAttribute), false);

                var currentDataIsBitMap = false;

                if (attributes.Length > 0 &&
                    attributes[0]?.DataType == DataType.BitMap)
                {
                    currentDataIsBitMap = true;
                    c--; // Если тип данных BitMap, этот столбце мы пропустим, поэтому чтобы не образовывался разрыв в нумерации столбцов, уменьшаем значение переменной на единицу.
                }

                var descriptions = (DisplayNameAttribute[])props[i].GetCustomAttributes(typeof(DisplayNameAttribute), false);
                // A DisplayName attribute supplies the column caption; otherwise the property name
                // is used.
                var name = descriptions.Length > 0 ? descriptions[0].DisplayName : props[i].Name;

                list.Add(new Header { PropName = props[i].Name, ColumnName = name, Skip = currentDataIsBitMap, Column = c });
            }
            return list.ToArray();
        }
    }
}
