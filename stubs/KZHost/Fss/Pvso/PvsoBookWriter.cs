// Stand-in support for the KZ host's benefits engine (TelnoVik.KZ.Fss.Pvso): fills workbooks of the host's Excel
// wrapper sheet by sheet, a caption in column A and its value in column B, starting a new workbook when one holds
// the most sheets allowed; every finished workbook is shown and left to the user.
using System;
using TelnoVik.KZ.OfficeInterop;

namespace TelnoVik.KZ.Fss.Pvso
{
    internal sealed class PvsoBookWriter : IDisposable
    {
        private readonly IOfficeService _office;
        private readonly string _template;
        private readonly string _caption;
        private readonly int _maxSheets;
        private IWorkbook _book;
        private int _sheets;
        private IWorksheet _sheet;
        private int _row;

        /// <param name="template">The template to create workbooks from, or null for an empty workbook.</param>
        public PvsoBookWriter(IOfficeService office, string template, string caption, int maxSheets)
        {
            _office = office;
            _template = template;
            _caption = caption;
            _maxSheets = Math.Max(1, maxSheets);
        }

        /// <summary>Starts the next sheet (in a new workbook when the current one is full) with a title in A1.</summary>
        public void NextSheet(string name, string title)
        {
            if (_book != null && _sheets >= _maxSheets)
                FinishBook();
            if (_book == null)
            {
                _book = _office.CreateWorkbook(_template);
                _book.Caption = _caption;
                _sheet = _book.GetWorksheet(1);
                _sheet.Name = name;
            }
            else
                _sheet = _book.AppendWorksheet(name);
            _sheets++;
            _sheet.Cell(1, 1).Value = title;
            _row = 3;
        }

        public void Line(string caption, string value)
        {
            _sheet.Cell(_row, 1).Value = caption ?? "";
            _sheet.Cell(_row, 2).Value = value ?? "";
            _row++;
        }

        public void Dispose()
        {
            FinishBook();
        }

        private void FinishBook()
        {
            if (_book == null)
                return;
            _book.Visible = true;
            _book.Detach();
            _book = null;
            _sheet = null;
            _sheets = 0;
        }
    }
}
