// Stand-in for the KZ host's PvsoSerializer and the PVSO rowset it reads (TelnoVik.KZ.Fss.Pvso): a PVSO file is an
// XML registry, a root (ROWSET) holding one ROW element per claim; the ROW's child elements are its fields, nested
// elements (an address) are fields with child fields.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using CSharpFunctionalExtensions;

namespace TelnoVik.KZ.Fss.Pvso
{
    public class PvsoSerializer
    {
        public Result<PvsoRowset> ReadFile(string fileName)
        {
            if (string.IsNullOrWhiteSpace(fileName) || !File.Exists(fileName))
                return Result.Fail<PvsoRowset>($"Файл \"{fileName}\" не найден.");
            XDocument document;
            try
            {
                document = XDocument.Load(fileName);
            }
            catch (Exception ex) when (ex is XmlException || ex is IOException || ex is UnauthorizedAccessException)
            {
                return Result.Fail<PvsoRowset>($"Не удалось прочитать файл \"{fileName}\": {ex.Message}", ex);
            }
            var rowset = new PvsoRowset();
            foreach (var row in document.Root.Elements().Where(e => string.Equals(e.Name.LocalName, "ROW", StringComparison.OrdinalIgnoreCase)))
                rowset.Rows.Add(new PvsoRow(row.Elements().Select(ReadField)));
            if (rowset.Rows.Count == 0)
                return Result.Fail<PvsoRowset>($"В файле \"{fileName}\" нет записей ROW.");
            return Result.Ok(rowset);
        }

        private static PvsoField ReadField(XElement element)
        {
            var field = new PvsoField { Name = element.Name.LocalName, Value = element.HasElements ? "" : element.Value.Trim() };
            foreach (var child in element.Elements())
                field.Children.Add(ReadField(child));
            return field;
        }
    }

    /// <summary>The claims of a PVSO file, in file order.</summary>
    public class PvsoRowset
    {
        public IList<PvsoRow> Rows { get; } = new List<PvsoRow>();
    }

    /// <summary>One claim: its fields in file order.</summary>
    public class PvsoRow
    {
        public PvsoRow(IEnumerable<PvsoField> fields)
        {
            Fields = fields.ToList();
        }

        public IList<PvsoField> Fields { get; }
    }

    public class PvsoField
    {
        public string Name { get; set; }
        public string Value { get; set; }
        public IList<PvsoField> Children { get; } = new List<PvsoField>();
    }
}
