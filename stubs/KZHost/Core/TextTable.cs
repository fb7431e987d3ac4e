// Stand-in support: a plain ';'-separated text table under KZ_HOME: the first line names the fields, each further
// line is a record. A value holding ';' or '"' is written in double quotes with inner quotes doubled; empty lines
// and lines starting with '#' are skipped.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace TelnoVik.KZ.Core
{
    internal class TextTable
    {
        public TextTable(IEnumerable<string> fields)
        {
            Fields = fields.ToList();
        }

        public List<string> Fields { get; }

        public List<string[]> Rows { get; } = new List<string[]>();

        public int IndexOf(string field)
        {
            return Fields.FindIndex(f => string.Equals(f, field, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>The value of a field in a row; a missing field or a short row gives "".</summary>
        public string Get(string[] row, string field)
        {
            var i = IndexOf(field);
            return i >= 0 && i < row.Length ? row[i] : "";
        }

        /// <summary>The rows as field -> value maps (case-insensitive field names).</summary>
        public IEnumerable<Dictionary<string, string>> Records()
        {
            foreach (var row in Rows)
            {
                var record = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                for (var i = 0; i < Fields.Count; i++)
                    record[Fields[i]] = i < row.Length ? row[i] : "";
                yield return record;
            }
        }

        public static TextTable Load(string path)
        {
            TextTable table = null;
            foreach (var line in File.ReadAllLines(path, KzHome.Encoding))
            {
                if (line.Trim().Length == 0 || line.StartsWith("#"))
                    continue;
                var values = Split(line);
                if (table == null)
                    table = new TextTable(values.Select(v => v.Trim()));
                else
                    table.Rows.Add(values);
            }
            return table ?? new TextTable(new string[0]);
        }

        /// <summary>The table of the file, or an empty table with no fields when the file does not exist.</summary>
        public static TextTable LoadOrEmpty(string path)
        {
            return File.Exists(path) ? Load(path) : new TextTable(new string[0]);
        }

        private static readonly Dictionary<string, KeyValuePair<DateTime, TextTable>> Cache =
            new Dictionary<string, KeyValuePair<DateTime, TextTable>>(StringComparer.OrdinalIgnoreCase);

        /// <summary>As LoadOrEmpty, but read again only when the file has changed; the table must not be modified.</summary>
        public static TextTable LoadShared(string path)
        {
            var stamp = File.Exists(path) ? File.GetLastWriteTimeUtc(path) : DateTime.MinValue;
            lock (Cache)
            {
                if (Cache.TryGetValue(path, out var cached) && cached.Key == stamp)
                    return cached.Value;
                var table = LoadOrEmpty(path);
                Cache[path] = new KeyValuePair<DateTime, TextTable>(stamp, table);
                return table;
            }
        }

        public void Save(string path)
        {
            var dir = Path.GetDirectoryName(Path.GetFullPath(path));
            if (!string.IsNullOrEmpty(dir))
                Directory.CreateDirectory(dir);
            var lines = new List<string> { Join(Fields) };
            lines.AddRange(Rows.Select(Join));
            File.WriteAllLines(path, lines, KzHome.Encoding);
        }

        public static string[] Split(string line)
        {
            var values = new List<string>();
            var value = new StringBuilder();
            var quoted = false;
            for (var i = 0; i < line.Length; i++)
            {
                var c = line[i];
                if (quoted)
                {
                    if (c == '"' && i + 1 < line.Length && line[i + 1] == '"')
                    {
                        value.Append('"');
                        i++;
                    }
                    else if (c == '"')
                        quoted = false;
                    else
                        value.Append(c);
                }
                else if (c == '"' && value.ToString().Trim().Length == 0)
                {
                    value.Clear();
                    quoted = true;
                }
                else if (c == ';')
                {
                    values.Add(value.ToString());
                    value.Clear();
                }
                else
                    value.Append(c);
            }
            values.Add(value.ToString());
            return values.ToArray();
        }

        public static string Join(IEnumerable<string> values)
        {
            return string.Join(";", values.Select(v =>
            {
                v = v ?? "";
                return v.IndexOf(';') >= 0 || v.IndexOf('"') >= 0 ? "\"" + v.Replace("\"", "\"\"") + "\"" : v;
            }));
        }
    }
}
