// Stand-in for the KZ host's print table (usefulLib): PrnTable, an IPrnTable kept in a plain text file.
// The file (UTF-8): the first line names the fields, separated by ';', each optionally as name:type:length with type
// C (text), N (number, length as 12 or 12.2 with decimals) or D (date dd.MM.yyyy); every further line is a record,
// its fields separated by ';'; a line starting with '*' is a marked record. A field may be quoted with '"' (a '"' in it
// doubled) to hold ';' or to start with '*'. Empty lines are skipped. The key/value collections live beside it in
// "<file>.kv.xml". See stubs/README.lib.md.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using TelnoVik.KZ;

namespace usefulLib
{
    public class PrnTable : IPrnTable
    {
        private readonly List<PrnField> _fields = new List<PrnField>();
        private readonly List<PrnRecord> _records = new List<PrnRecord>();
        private KeyValueCollections _collections;

        public PrnTable(string fileName, IEnumerable<string> fieldSpecs)
        {
            FileName = Path.GetFullPath(fileName);
            foreach (var spec in fieldSpecs)
                AddField(PrnField.Parse(spec));
            ListTableName = Path.GetFileName(FileName);
        }

        /// <summary>Reads a print table from its text file.</summary>
        public static PrnTable Load(string fileName)
        {
            var lines = File.ReadAllLines(fileName, KzHome.Encoding);
            var header = lines.Select((text, number) => new { text, number }).FirstOrDefault(l => l.text.Trim().Length > 0);
            if (header == null)
                throw new FormatException("Файл таблицы пуст: " + fileName);
            var table = new PrnTable(fileName, SplitLine(header.text, fileName, header.number + 1));
            for (var i = header.number + 1; i < lines.Length; i++)
            {
                var line = lines[i];
                if (line.Trim().Length == 0)
                    continue;
                var marked = line.StartsWith("*");
                var values = SplitLine(marked ? line.Substring(1) : line, fileName, i + 1);
                if (values.Count > table._fields.Count)
                    throw new FormatException($"{fileName}, строка {i + 1}: полей {values.Count}, а в заголовке {table._fields.Count}");
                var record = table.NewRecord();
                record.Marked = marked;
                for (var f = 0; f < values.Count; f++)
                    record.Values[f] = values[f];
                table._records.Add(record);
            }
            return table;
        }

        public string FileName { get; }
        public TCodePage CodePage { get; set; } = TCodePage.KTablePage;
        /// <summary>What GetAdrListTabl answers: the name of the list of tables; the table's file name unless set.</summary>
        public string ListTableName { get; set; }
        /// <summary>What GetRcrInListTabl answers: the table's record in its list of tables.</summary>
        public int RecordInListTable { get; set; }

        public int Count_Rcr() => _records.Count;
        public int Count_Fld() => _fields.Count;
        public string GetFieldName(int fld) => Field(fld).Name;
        public int GetFieldIndex(string fieldName) => _fields.FindIndex(f => string.Equals(f.Name, fieldName?.Trim(), StringComparison.OrdinalIgnoreCase));

        public string TextS(string fieldName, int rcr) => Record(rcr).Values[FieldIndex(fieldName)];

        public void STextS(string fieldName, int rcr, string value, int extend = 0) => SetText(FieldIndex(fieldName), rcr, value, extend != 0);

        public string TextN(int fld, int rcr)
        {
            Field(fld);
            return Record(rcr).Values[fld];
        }

        public void STextN(int fld, int rcr, string value) => SetText(fld, rcr, value, false);

        public int Add_Rcr()
        {
            _records.Add(NewRecord());
            return _records.Count - 1;
        }

        public void Del_Rcr(int rcr)
        {
            Record(rcr);
            _records.RemoveAt(rcr);
        }

        public void Clear() => _records.Clear();

        public bool HasMarkedRecords() => _records.Any(r => r.Marked);
        public bool IsRecordMarked(int rcr) => Record(rcr).Marked;
        public void MarkRecord(int rcr, bool marked) => Record(rcr).Marked = marked;
        public int GetCountInsertRcr() => _records.Count(r => r.Marked);

        public IKeyValueCollections GetKeyValueCollections(bool create)
        {
            if (_collections == null && (create || File.Exists(CollectionsFileName)))
                _collections = KeyValueCollections.Load(CollectionsFileName);
            return _collections;
        }

        /// <summary>The file of the key/value collections: the table's file name plus ".kv.xml".</summary>
        public string CollectionsFileName => FileName + ".kv.xml";

        public void Rewrite()
        {
            var lines = new List<string> { string.Join(";", _fields.Select(f => Quote(f.ToString(), false))) };
            foreach (var record in _records)
                lines.Add((record.Marked ? "*" : "") + string.Join(";", record.Values.Select((v, i) => Quote(v, i == 0))));
            File.WriteAllLines(FileName, lines, KzHome.Encoding);
            _collections?.Save(CollectionsFileName);
        }

        public void Reform_To_Dbf(string fileName, int onlyMarked = 0)
        {
            var records = _records.Where(r => onlyMarked == 0 || r.Marked).Select(r => r.Values).ToList();
            PrnTableDbf.Write(fileName, _fields, records, CodePage);
        }

        public void Reform_From_Dbf(string fileName, int replace = 1)
        {
            var dbf = PrnTableDbf.Read(fileName, CodePage);
            var map = new int[dbf.Fields.Count];
            for (var i = 0; i < dbf.Fields.Count; i++)
            {
                map[i] = GetFieldIndex(dbf.Fields[i].Name);
                if (map[i] < 0)
                {
                    AddField(dbf.Fields[i]);
                    map[i] = _fields.Count - 1;
                }
            }
            if (replace != 0)
                _records.Clear();
            foreach (var values in dbf.Records)
            {
                var record = NewRecord();
                for (var i = 0; i < values.Length; i++)
                    record.Values[map[i]] = values[i];
                _records.Add(record);
            }
        }

        public object GetAdr() => this;
        public string GetAdrListTabl() => ListTableName;
        public int GetRcrInListTabl() => RecordInListTable;

        public override string ToString() => FileName;

        private void AddField(PrnField field)
        {
            if (GetFieldIndex(field.Name) >= 0)
                throw new FormatException("Поле " + field.Name + " повторяется в таблице " + FileName);
            _fields.Add(field);
            foreach (var record in _records)
                record.Values.Add("");
        }

        private PrnRecord NewRecord() => new PrnRecord { Values = Enumerable.Repeat("", _fields.Count).ToList() };

        private void SetText(int fld, int rcr, string value, bool extend)
        {
            var field = Field(fld);
            var record = Record(rcr);
            value = value ?? "";
            if (field.Length > 0 && value.Length > field.Length)
            {
                if (extend)
                    field.Length = value.Length;
                else
                    value = value.Substring(0, field.Length);
            }
            record.Values[fld] = value;
        }

        private int FieldIndex(string fieldName)
        {
            var index = GetFieldIndex(fieldName);
            if (index < 0)
                throw new ArgumentException("В таблице " + Path.GetFileName(FileName) + " нет поля " + fieldName, nameof(fieldName));
            return index;
        }

        private PrnField Field(int fld)
        {
            if (fld < 0 || fld >= _fields.Count)
                throw new ArgumentOutOfRangeException(nameof(fld), fld, "В таблице " + Path.GetFileName(FileName) + " нет поля с номером " + fld);
            return _fields[fld];
        }

        private PrnRecord Record(int rcr)
        {
            if (rcr < 0 || rcr >= _records.Count)
                throw new ArgumentOutOfRangeException(nameof(rcr), rcr, "В таблице " + Path.GetFileName(FileName) + " нет записи " + rcr);
            return _records[rcr];
        }

        /// <summary>Splits a line at ';' outside quotes; "" inside quotes is one '"'.</summary>
        private static List<string> SplitLine(string line, string fileName, int lineNumber)
        {
            var values = new List<string>();
            var value = new StringBuilder();
            var i = 0;
            while (true)
            {
                value.Clear();
                if (i < line.Length && line[i] == '"')
                {
                    for (i++; ; i++)
                    {
                        if (i >= line.Length)
                            throw new FormatException($"{fileName}, строка {lineNumber}: не закрыта кавычка");
                        if (line[i] == '"')
                        {
                            if (i + 1 < line.Length && line[i + 1] == '"')
                                i++;
                            else
                                break;
                        }
                        value.Append(line[i]);
                    }
                    i++;
                    if (i < line.Length && line[i] != ';')
                        throw new FormatException($"{fileName}, строка {lineNumber}: после кавычки ожидается ';'");
                }
                else
                {
                    for (; i < line.Length && line[i] != ';'; i++)
                        value.Append(line[i]);
                }
                values.Add(value.ToString());
                if (i >= line.Length)
                    return values;
                i++;
            }
        }

        private static string Quote(string value, bool first)
        {
            value = value ?? "";
            var needed = value.IndexOf(';') >= 0 || value.StartsWith("\"") || (first && value.StartsWith("*"));
            return needed ? "\"" + value.Replace("\"", "\"\"") + "\"" : value;
        }
    }

    /// <summary>A field of a print table: name, type (C, N or D), length (0: not declared) and decimals.</summary>
    internal class PrnField
    {
        public string Name;
        public char Type = 'C';
        public int Length;
        public int Decimals;
        private bool _typed;

        public static PrnField Parse(string spec)
        {
            var parts = (spec ?? "").Split(':');
            var field = new PrnField { Name = parts[0].Trim() };
            if (field.Name.Length == 0)
                throw new FormatException("Пустое имя поля в заголовке таблицы");
            if (parts.Length > 1 && parts[1].Trim().Length > 0)
            {
                field._typed = true;
                field.Type = char.ToUpperInvariant(parts[1].Trim()[0]);
                if ("CND".IndexOf(field.Type) < 0)
                    throw new FormatException("Поле " + field.Name + ": неизвестный тип " + parts[1]);
            }
            if (parts.Length > 2 && parts[2].Trim().Length > 0)
            {
                field._typed = true;
                var size = parts[2].Trim().Split('.');
                field.Length = int.Parse(size[0], CultureInfo.InvariantCulture);
                field.Decimals = size.Length > 1 ? int.Parse(size[1], CultureInfo.InvariantCulture) : 0;
            }
            return field;
        }

        public static PrnField Of(string name, char type, int length, int decimals) =>
            new PrnField { Name = name, Type = type, Length = length, Decimals = decimals, _typed = true };

        public override string ToString()
        {
            if (!_typed)
                return Name;
            var size = Length > 0 ? ":" + Length + (Decimals > 0 ? "." + Decimals : "") : "";
            return Name + ":" + Type + size;
        }
    }

    internal class PrnRecord
    {
        public List<string> Values;
        public bool Marked;
    }
}
