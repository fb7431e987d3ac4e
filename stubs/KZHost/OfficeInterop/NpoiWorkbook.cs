// Stand-in for the KZ host's workbook behind IWorkbook (TelnoVik.KZ.OfficeInterop): a workbook held in memory by
// NPOI (binary .xls/.xlt through HSSF, Open XML .xlsx/.xltx through XSSF).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using SS = NPOI.SS.UserModel;

namespace TelnoVik.KZ.OfficeInterop
{
    internal sealed class NpoiWorkbook : IWorkbook
    {
        private sealed class SheetComparer : IEqualityComparer<ISheet>
        {
            public bool Equals(ISheet x, ISheet y) => ReferenceEquals(x, y);
            public int GetHashCode(ISheet obj) => RuntimeHelpers.GetHashCode(obj);
        }

        private readonly Dictionary<ISheet, NpoiWorksheet> _sheets = new Dictionary<ISheet, NpoiWorksheet>(new SheetComparer());
        private readonly string _baseName;
        private string _path;
        private string _outPath;
        private bool _dirty;
        private bool _shown;
        private bool _visible;
        private bool _closed;
        private bool _detached;
        private IFormulaEvaluator _evaluator;
        private DataFormatter _formatter;

        internal SS.IWorkbook Book { get; }
        internal CellStyles Styles { get; }
        internal WorkbookNames Names { get; }
        internal int MaxRow { get; }
        internal int MaxColumn { get; }
        internal bool IsOpenXml => Book is XSSFWorkbook;

        private NpoiWorkbook(SS.IWorkbook book, string path, string baseName, bool dirty)
        {
            Book = book;
            Styles = new CellStyles(book);
            Names = new WorkbookNames(book);
            MaxRow = book.SpreadsheetVersion.MaxRows;
            MaxColumn = book.SpreadsheetVersion.MaxColumns;
            _path = path;
            _baseName = baseName;
            _dirty = dirty;
        }

        /// <summary>The file itself, opened for editing.</summary>
        internal static NpoiWorkbook Open(string path)
        {
            path = Path.GetFullPath(LocalPath(path));
            return new NpoiWorkbook(Load(path), path, Path.GetFileNameWithoutExtension(path), false);
        }

        /// <summary>A new, unsaved workbook with the template's content.</summary>
        internal static NpoiWorkbook FromTemplate(string templatePath)
        {
            templatePath = Path.GetFullPath(LocalPath(templatePath));
            return new NpoiWorkbook(Load(templatePath), null, Path.GetFileNameWithoutExtension(templatePath), true);
        }

        /// <summary>A new, unsaved Open XML workbook with one empty sheet "Лист1".</summary>
        internal static NpoiWorkbook CreateBlank()
        {
            var book = new XSSFWorkbook();
            book.CreateSheet("Лист1");
            return new NpoiWorkbook(book, null, null, true);
        }

        private static SS.IWorkbook Load(string path)
        {
            if (!File.Exists(path))
                throw new FileNotFoundException($"Не найден файл книги Excel {path}", path);
            var bytes = File.ReadAllBytes(path);
            var stream = new MemoryStream(bytes);
            // The binary format starts with the OLE2 signature D0 CF 11 E0, Open XML is a zip ("PK").
            if (bytes.Length >= 4 && bytes[0] == 0xD0 && bytes[1] == 0xCF && bytes[2] == 0x11 && bytes[3] == 0xE0)
                return new HSSFWorkbook(stream);
            return new XSSFWorkbook(stream);
        }

        /// <summary>The host's paths may hold backslashes; on this system the separator is '/'.</summary>
        internal static string LocalPath(string path) =>
            Path.DirectorySeparatorChar == '\\' ? path : path.Replace('\\', Path.DirectorySeparatorChar);

        internal NpoiWorksheet Wrap(ISheet sheet)
        {
            if (!_sheets.TryGetValue(sheet, out var ws))
            {
                ws = new NpoiWorksheet(this, sheet);
                _sheets[sheet] = ws;
            }
            return ws;
        }

        /// <summary>Every change goes through here: the workbook then needs saving, and formula results are stale.</summary>
        internal void Changed()
        {
            _dirty = true;
            _evaluator?.ClearAllCachedResultValues();
        }

        internal IFormulaEvaluator Evaluator => _evaluator ?? (_evaluator = Book.GetCreationHelper().CreateFormulaEvaluator());

        internal DataFormatter Formatter => _formatter ?? (_formatter = new DataFormatter(CultureInfo.CurrentCulture));

        public string Caption { get; set; }

        public string FileName => _path ?? string.Empty;

        public bool Visible
        {
            get => _visible;
            set
            {
                _visible = value;
                if (value)
                    Show();
            }
        }

        public int WorksheetsCount => Book.NumberOfSheets;

        public IWorksheet ActiveWorksheet => Wrap(Book.GetSheetAt(Math.Max(0, Math.Min(Book.ActiveSheetIndex, Book.NumberOfSheets - 1))));

        public IWorksheet GetWorksheet(int number)
        {
            if (number < 1 || number > Book.NumberOfSheets)
                throw new ArgumentOutOfRangeException(nameof(number), number, $"В книге нет листа с номером {number}");
            return Wrap(Book.GetSheetAt(number - 1));
        }

        public IWorksheet GetWorksheet(string name)
        {
            var sheet = Book.GetSheet(name);
            if (sheet == null)
                throw new ArgumentException($"В книге нет листа \"{name}\"", nameof(name));
            return Wrap(sheet);
        }

        public IWorksheet AppendWorksheet(string name)
        {
            var sheet = Book.CreateSheet(name);
            Changed();
            var ws = Wrap(sheet);
            ws.Activate();
            return ws;
        }

        public void DeleteWorksheet(int number)
        {
            if (number < 1 || number > Book.NumberOfSheets)
                throw new ArgumentOutOfRangeException(nameof(number), number, $"В книге нет листа с номером {number}");
            if (Book.NumberOfSheets == 1)
                throw new InvalidOperationException("Нельзя удалить единственный лист книги");
            var sheet = Book.GetSheetAt(number - 1);
            Names.RemoveSheet(sheet);
            Book.RemoveSheetAt(number - 1);
            _sheets.Remove(sheet);
            Changed();
            EnsureActiveSheetVisible();
        }

        /// <summary>Keeps the active sheet a visible one, and the only selected tab.</summary>
        internal void EnsureActiveSheetVisible()
        {
            int active = Book.ActiveSheetIndex;
            if (active < 0 || active >= Book.NumberOfSheets || Book.IsSheetHidden(active) || Book.IsSheetVeryHidden(active))
            {
                active = Enumerable.Range(0, Book.NumberOfSheets)
                    .FirstOrDefault(i => !Book.IsSheetHidden(i) && !Book.IsSheetVeryHidden(i));
            }
            SetActive(active);
        }

        internal void SetActive(int index)
        {
            Book.SetActiveSheet(index);
            for (int i = 0; i < Book.NumberOfSheets; i++)
                Book.GetSheetAt(i).IsSelected = i == index;
            int firstVisible = Enumerable.Range(0, Book.NumberOfSheets)
                .FirstOrDefault(i => !Book.IsSheetHidden(i) && !Book.IsSheetVeryHidden(i));
            Book.FirstVisibleTab = firstVisible;
        }

        public void ShowGrid(bool show)
        {
            for (int i = 0; i < Book.NumberOfSheets; i++)
                Book.GetSheetAt(i).DisplayGridlines = show;
            Changed();
        }

        public void SaveAs(string path, OverwriteMode mode)
        {
            if (_closed)
                throw new InvalidOperationException("Книга закрыта");
            path = Path.GetFullPath(LocalPath(path));
            if (File.Exists(path))
            {
                if (mode == OverwriteMode.Overwrite)
                    Console.WriteLine($"Файл {path} уже существует. Заменить его? Да");
                if (mode == OverwriteMode.ForceOverwrite)
                    File.SetAttributes(path, File.GetAttributes(path) & ~FileAttributes.ReadOnly);
            }
            Write(path);
            _path = path;
            _dirty = false;
        }

        private void Write(string path)
        {
            var dir = Path.GetDirectoryName(path);
            if (!string.IsNullOrEmpty(dir))
                Directory.CreateDirectory(dir);
            var ext = (Path.GetExtension(path) ?? "").ToLowerInvariant();
            bool openXml = ext == ".xlsx" || ext == ".xltx" || ext == ".xlsm" || ext == ".xltm";
            bool binary = ext == ".xls" || ext == ".xlt";
            if (!openXml && !binary)
                openXml = IsOpenXml;

            SS.IWorkbook target;
            if (openXml == IsOpenXml)
            {
                Names.WriteTo(Book, s => Book.GetSheetIndex(s), false);
                target = Book;
            }
            else
            {
                target = WorkbookConverter.Convert(Book, openXml, dst => Names.WriteTo(dst, s => Book.GetSheetIndex(s), true));
            }
            for (int i = 0; i < target.NumberOfSheets; i++)
                target.GetSheetAt(i).ForceFormulaRecalculation = true;
            if (target is XSSFWorkbook x)
                x.WorkbookType = ext == ".xlsm" || ext == ".xltm" ? XSSFWorkbookType.XLSM : XSSFWorkbookType.XLSX;
            using (var ms = new MemoryStream())
            {
                target.Write(ms, true);
                File.WriteAllBytes(path, ms.ToArray());
            }
        }

        /// <summary>Headless showing: changes not saved are written to a file under KZ_HOME/out, the path printed.</summary>
        private void Show()
        {
            if (_closed)
                return;
            if (_dirty)
                WriteOut();
            else if (!_shown)
                Console.WriteLine($"Книга Excel: {_outPath ?? _path}");
            _shown = true;
        }

        private void WriteOut()
        {
            if (_outPath == null)
            {
                var dir = KzHome.PathOf("out");
                Directory.CreateDirectory(dir);
                var name = _baseName;
                if (string.IsNullOrWhiteSpace(name))
                    name = string.IsNullOrWhiteSpace(Caption) ? "Книга" : Caption;
                name = new string(name.Select(ch => Path.GetInvalidFileNameChars().Contains(ch) || ch == '\\' || ch == ':' ? '_' : ch).ToArray()).Trim();
                if (name.Length > 80)
                    name = name.Substring(0, 80);
                var stem = $"{name}_{DateTime.Now:yyyyMMdd_HHmmss}";
                var ext = IsOpenXml ? ".xlsx" : ".xls";
                var path = Path.Combine(dir, stem + ext);
                for (int i = 2; File.Exists(path); i++)
                    path = Path.Combine(dir, $"{stem}_{i}{ext}");
                _outPath = path;
            }
            Write(_outPath);
            _dirty = false;
            Console.WriteLine($"Книга Excel записана: {_outPath}");
        }

        public void Close()
        {
            _closed = true;
        }

        public void Detach()
        {
            if (_closed || _detached)
                return;
            if (_dirty)
                Show();
            _detached = true;
        }

        public void Dispose()
        {
            // Not detached: the workbook is closed and unsaved changes are dropped.
            _closed = true;
        }
    }
}
