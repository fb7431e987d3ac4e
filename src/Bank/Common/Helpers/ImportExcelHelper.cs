/*
 * Base for reading typed rows from an Excel sheet whose columns are found by header captions. A
 * subclass lists the expected columns in GetExcelColumnInfo and turns one row into an object in
 * ReadRow, fetching cells by enum value with ReadCell. GetData first maps every caption to a sheet
 * column, and returns null after an error box if one is missing. It then reads rows from
 * FirstDataRow until ReadRow returns null, LastDataRow is passed or the progress reports true. Row
 * and column settings must be set before GetData.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TelnoVik.KZ.OfficeInterop;
using TelnoVik.KZ.Common;
using TelnoVik.KZ.Core;
using TelnoVik.KZ.Core.Reporting;
using TelnoVik.KZ.Forms;

namespace TelnoVik.KZ.COM.Bank.Common.Helpers
{
    internal abstract class ImportExcelHelper<TEnum, TPerData> where TEnum : struct where TPerData : IPersonData
    {
        private readonly IWorksheet _wsh;
        
        public abstract TPerData ReadRow(int row);

        protected ImportExcelHelper(IWorksheet wsh)
        {
            // The constraint only limits TEnum to struct, so this check rejects non-enum structs
            // such as int.
            if (!typeof(TEnum).IsEnum)
            {
                throw new ArgumentException("T must be an enumerated type");
            }
            _wsh = wsh;
            // Starts as the used range's row count and can be changed before GetData.
            LastDataRow = _wsh.UsedRange().RowsCount;
        }

        public List<TPerData> GetData()
        {
            if (!InitColumns())
            {
                return null;
            }
            var persons = new List<TPerData>();
            FillData(persons);
            return persons;
        }

        private void FillData(ICollection<TPerData> persons)
        {
            // Starts one row early because the loop pre-increments; with the defaults, rows 2 to
            // LastDataRow are read.
            int row = FirstDataRow - 1;
            using (var progress = new Progress((uint) LastDataRow, "Получаем данные из Excel...", 0, null))
            {
                while (++row <= LastDataRow)
                {
                    var personData = ReadRow(row);
                    if (personData == null)
                    {
                        //пустая строка - наверно все прочитали
                        break;
                    }
                    // The row is read before this check, so the row read when Increment returns
                    // true is dropped, while earlier rows stay in the list GetData returns.
                    if (progress.Increment())
                    {
                        return;
                    }
                    persons.Add(personData);
                }
            }
        }

        /// <summary>
        /// Needs the column positions found by GetData, so it is meant to be called from ReadRow.
        /// An empty cell gives "", and an enum value with no column info throws in DefineColumn.
        /// </summary>
        public string ReadCell(int row, TEnum enumValue)
        {
            var col = DefineColumn(enumValue);
            return _wsh.Cell(row, col).Value?.ToString() ?? "";
        }

        private int DefineColumn(TEnum enumValue)
        {
            // Both sides are compared by enum member name after ColumnPseudo is converted with
            // ToEnum.
            var colInfo = ExcelColumnsInfo.FirstOrDefault(p => p.ColumnPseudo.ToEnum<TEnum>().ToString() == enumValue.ToString());
            if (colInfo == null)
            {
                throw new Exception($"Не удалось определить номер столбца Excel для псевдонима \"{enumValue}\"");
            }
            return colInfo.ColumnFilePoistion;
        }

        private bool InitColumns()
        {
            ExcelColumnsInfo = GetExcelColumnInfo();
            //ищем колонки по шапке

            var currentCol = FirstDataColumn - 1;
            while (++currentCol <= LastColumn)
            {
                // Captions match ignoring case and trailing spaces. Blank and unknown captions are
                // skipped, and if a caption repeats, the rightmost column wins.
                var cellValue = _wsh.Cell(HeadRowNumber, currentCol).Value?.ToString().TrimEnd();
                if (string.IsNullOrEmpty(cellValue))
                {
                    continue;
                }
                var currentHeadCell = ExcelColumnsInfo.FirstOrDefault(p => string.Compare(p.ColumnCaption, cellValue, StringComparison.OrdinalIgnoreCase) == 0);
                if (currentHeadCell == null)
                {
                    continue;
                }
                currentHeadCell.ColumnFilePoistion = currentCol;
            }
            return CheckFieldPositions();
        }

        private bool CheckFieldPositions()
        {
            foreach (var excelColumnInfo in ExcelColumnsInfo)
            {
                // Positions default to 0, so a value below 1 means the caption was never found;
                // the first such column stops the check with its caption in the error box.
                if (excelColumnInfo.ColumnFilePoistion < 1)
                {
                    MsgBox.ShowError("Не удалось найти в файле столбец с именем \"" + excelColumnInfo.ColumnCaption + "\"");
                    return false;
                }
            }
            return true;
        }

        public abstract List<ExcelColumnInfo> GetExcelColumnInfo();
        private List<ExcelColumnInfo> ExcelColumnsInfo { get; set; }

        /// <summary>
        /// Номер строки с шапкой
        /// </summary>
        public int HeadRowNumber { get; set; } = 1;
        /// <summary>
        /// Номер первой строки с данными
        /// </summary>
        public int FirstDataRow { get; set; } = 2;
        /// <summary>
        /// Номер последней строки с данными
        /// </summary>
        public int LastDataRow { get; set; }
        /// <summary>
        /// Номер первого столбца с данными
        /// </summary>
        public int FirstDataColumn { get; set; } = 1;
        /// <summary>
        /// Номер последнего столбца с данными
        /// </summary>
        public int LastDataColumn { get; set; }
        /// <summary>
        /// Номер последнего столбца (либо LastDataColumn, либо Col.Count из Worksheet)
        /// </summary>
        private int LastColumn
        {
            // LastDataColumn 0, its default, means the used range's column count.
            get
            {
                if (LastDataColumn > 0)
                {
                    return LastDataColumn;
                }
                return _wsh.UsedRange().ColumnsCount;
            }
        }
    }

    /// <summary>
    /// ColumnPseudo is converted to a TEnum member, ColumnCaption is the header text searched for,
    /// and ColumnFilePoistion is filled by InitColumns.
    /// </summary>
    internal class ExcelColumnInfo : IHaveExcelColumnInfo
    {
        public string ColumnPseudo { get; set; }
        public string ColumnCaption { get; set; }
        public int ColumnFilePoistion { get; set; }
    }


}
