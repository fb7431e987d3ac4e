// Stand-in support: a small dBASE III (.dbf) writer and reader for the print table (PrnTable.Reform_To_Dbf /
// Reform_From_Dbf). Fields C (text), N (number) and D (date); texts in code page 866 or 1251 as the header's
// language driver byte says (0x65/0x26: 866, 0xC9: 1251).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using TelnoVik.KZ.Common;

namespace usefulLib
{
    internal static class PrnTableDbf
    {
        private const byte LanguageDriverOem866 = 0x65;
        private const byte LanguageDriverWin1251 = 0xC9;

        internal class DbfContent
        {
            public List<PrnField> Fields = new List<PrnField>();
            public List<string[]> Records = new List<string[]>();
        }

        /// <summary>Writes the records in the table's code page: 866 for OEM (866 or 1), else 1251.</summary>
        public static void Write(string fileName, IList<PrnField> fields, IList<List<string>> records, TCodePage codePage)
        {
            var oem = codePage.Value == 866 || codePage.Value == 1;
            var encoding = Encoding.GetEncoding(oem ? 866 : 1251);
            var layout = fields.Select((f, i) => LayoutOf(f, records.Select(r => r[i]))).ToList();
            var recordLength = 1 + layout.Sum(f => f.Length);
            if (recordLength > ushort.MaxValue)
                throw new InvalidOperationException("Запись DBF длиннее 65535 байт");

            using (var stream = File.Create(fileName))
            using (var writer = new BinaryWriter(stream))
            {
                var today = DateTime.Today;
                writer.Write((byte)0x03);
                writer.Write((byte)(today.Year - 1900));
                writer.Write((byte)today.Month);
                writer.Write((byte)today.Day);
                writer.Write((uint)records.Count);
                writer.Write((ushort)(32 + 32 * layout.Count + 1));
                writer.Write((ushort)recordLength);
                writer.Write(new byte[17]);
                writer.Write(oem ? LanguageDriverOem866 : LanguageDriverWin1251);
                writer.Write(new byte[2]);
                foreach (var field in layout)
                {
                    var name = new byte[11];
                    var nameBytes = Encoding.ASCII.GetBytes(field.Name.ToUpperInvariant());
                    Array.Copy(nameBytes, name, Math.Min(10, nameBytes.Length));
                    writer.Write(name);
                    writer.Write((byte)field.Type);
                    writer.Write(new byte[4]);
                    writer.Write((byte)field.Length);
                    writer.Write((byte)field.Decimals);
                    writer.Write(new byte[14]);
                }
                writer.Write((byte)0x0D);
                foreach (var record in records)
                {
                    writer.Write((byte)' ');
                    for (var i = 0; i < layout.Count; i++)
                        writer.Write(encoding.GetBytes(FormatValue(layout[i], record[i])));
                }
                writer.Write((byte)0x1A);
            }
        }

        /// <summary>Reads fields and records (deleted ones skipped); without a known language driver, in the table's code page.</summary>
        public static DbfContent Read(string fileName, TCodePage codePage)
        {
            var data = File.ReadAllBytes(fileName);
            if (data.Length < 32)
                throw new InvalidDataException("Не файл DBF: " + fileName);
            var count = BitConverter.ToUInt32(data, 4);
            var headerLength = BitConverter.ToUInt16(data, 8);
            var recordLength = BitConverter.ToUInt16(data, 10);
            Encoding encoding;
            switch (data[29])
            {
                case LanguageDriverOem866:
                case 0x26:
                    encoding = Encoding.GetEncoding(866);
                    break;
                case LanguageDriverWin1251:
                    encoding = Encoding.GetEncoding(1251);
                    break;
                default:
                    encoding = Encoding.GetEncoding(codePage.Value == 1251 || codePage.Value == 0 ? 1251 : 866);
                    break;
            }

            var content = new DbfContent();
            var offsets = new List<int>();
            var offset = 1;
            for (var pos = 32; pos + 32 <= headerLength && data[pos] != 0x0D; pos += 32)
            {
                var nameEnd = Array.IndexOf(data, (byte)0, pos, 11);
                var name = Encoding.ASCII.GetString(data, pos, (nameEnd < 0 ? pos + 11 : nameEnd) - pos).Trim();
                var type = (char)data[pos + 11];
                int length = data[pos + 16];
                var decimals = data[pos + 17];
                if (type == 'C' && decimals > 0)
                    length += decimals << 8;
                content.Fields.Add(PrnField.Of(name, type == 'N' || type == 'F' ? 'N' : type == 'D' ? 'D' : 'C', length, type == 'C' ? 0 : decimals));
                offsets.Add(offset);
                offset += length;
            }

            for (var r = 0; r < count; r++)
            {
                var start = headerLength + r * recordLength;
                if (start + recordLength > data.Length || data[start] == 0x1A)
                    break;
                if (data[start] == (byte)'*')
                    continue;
                var values = new string[content.Fields.Count];
                for (var f = 0; f < values.Length; f++)
                {
                    var field = content.Fields[f];
                    var text = encoding.GetString(data, start + offsets[f], field.Length);
                    values[f] = field.Type == 'D' ? FromDbfDate(text) : field.Type == 'N' ? text.Trim() : text.TrimEnd();
                }
                content.Records.Add(values);
            }
            return content;
        }

        private static PrnField LayoutOf(PrnField field, IEnumerable<string> values)
        {
            var texts = values.Select(v => v ?? "").ToList();
            switch (field.Type)
            {
                case 'D':
                    return PrnField.Of(field.Name, 'D', 8, 0);
                case 'N':
                    var decimals = field.Length > 0 ? field.Decimals : texts.Select(DecimalsOf).DefaultIfEmpty(0).Max();
                    var length = field.Length > 0 ? field.Length : texts.Select(t => FormatNumber(t, decimals).Length).DefaultIfEmpty(1).Max();
                    return PrnField.Of(field.Name, 'N', Math.Max(1, Math.Min(20, length)), Math.Min(15, decimals));
                default:
                    var size = field.Length > 0 ? field.Length : texts.Select(t => t.TrimEnd().Length).DefaultIfEmpty(1).Max();
                    return PrnField.Of(field.Name, 'C', Math.Max(1, Math.Min(254, size)), 0);
            }
        }

        private static string FormatValue(PrnField field, string value)
        {
            value = value ?? "";
            switch (field.Type)
            {
                case 'D':
                    return DateTime.TryParseExact(value.Trim(), new[] { "dd.MM.yyyy", "d.M.yyyy", "yyyyMMdd" }, CultureInfo.InvariantCulture,
                        DateTimeStyles.None, out var date) ? date.ToString("yyyyMMdd", CultureInfo.InvariantCulture) : new string(' ', 8);
                case 'N':
                    var number = value.Trim().Length == 0 ? "" : FormatNumber(value, field.Decimals);
                    if (number.Length > field.Length)
                        throw new InvalidOperationException($"Число {value.Trim()} не помещается в поле {field.Name} длины {field.Length}");
                    return number.PadLeft(field.Length);
                default:
                    value = value.TrimEnd();
                    return value.Length > field.Length ? value.Substring(0, field.Length) : value.PadRight(field.Length);
            }
        }

        private static string FormatNumber(string value, int decimals) =>
            StringHelpers.Atof(value).ToString("F" + decimals, CultureInfo.InvariantCulture);

        private static int DecimalsOf(string value)
        {
            var text = value.Trim();
            var point = text.LastIndexOfAny(new[] { '.', ',' });
            return point < 0 ? 0 : text.Length - point - 1;
        }

        private static string FromDbfDate(string text)
        {
            return DateTime.TryParseExact(text.Trim(), "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None, out var date)
                ? date.ToString("dd.MM.yyyy", CultureInfo.InvariantCulture)
                : "";
        }
    }
}
