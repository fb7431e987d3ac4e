// Stand-in for the KZ host's BankMoscowOpenAccountVm (TelnoVik.KZ.Forms.Banks): the choices of the Bank of Moscow
// account-opening dialog. The guide file lists what can be chosen, the user file holds the last choice
// (SelectedValues), formParams ("Name=value;...") preset single values over it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace TelnoVik.KZ.Forms.Banks
{
    public class BankMoscowOpenAccountVm
    {
        private static readonly string[] DateFormats = { "dd.MM.yyyy", "d.M.yyyy", "yyyy-MM-dd", "yyyyMMdd" };
        private string _filled;

        public List<string> CardTypes { get; } = new List<string>();
        public List<string> BankDepartmentNames { get; } = new List<string>();

        /// <summary>File format code -> name.</summary>
        public Dictionary<int, string> FileFormats { get; } = new Dictionary<int, string>();

        public int SelectedNumberOfList { get; set; }
        public DateTime SelectedDateOfList { get; set; }
        public int SelectedFileFormat { get; set; }
        public string SelectedCardType { get; set; } = "";
        public string SelectedBankDepartmentName { get; set; } = "";

        /// <summary>Whether the choice differs from the one Fill made.</summary>
        public bool DataChanged => _filled != null && _filled != ToString();

        public void Fill(string guideXmlPath, string userXmlPath, string formParams)
        {
            CardTypes.Clear();
            BankDepartmentNames.Clear();
            FileFormats.Clear();
            if (File.Exists(guideXmlPath))
            {
                var guide = XDocument.Load(guideXmlPath);
                CardTypes.AddRange(guide.Descendants("CardType").Select(e => e.Value.Trim()).Where(v => v.Length > 0));
                BankDepartmentNames.AddRange(guide.Descendants("BankDepartment").Select(e => e.Value.Trim()).Where(v => v.Length > 0));
                foreach (var format in guide.Descendants("FileFormat"))
                {
                    int code;
                    if (int.TryParse((string)format.Attribute("Code"), out code))
                        FileFormats[code] = format.Value.Trim();
                }
            }

            var values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            if (File.Exists(userXmlPath))
            {
                var selected = XDocument.Load(userXmlPath).Descendants("SelectedValues").FirstOrDefault();
                if (selected != null)
                    foreach (var element in selected.Elements())
                        values[element.Name.LocalName] = element.Value.Trim();
            }
            foreach (var pair in (formParams ?? "").Split(';'))
            {
                var eq = pair.IndexOf('=');
                if (eq > 0)
                    values[pair.Substring(0, eq).Trim()] = pair.Substring(eq + 1).Trim();
            }

            SelectedNumberOfList = ToInt(Value(values, "NumberOfList"), 1);
            DateTime date;
            SelectedDateOfList = DateTime.TryParseExact(Value(values, "DateOfList"), DateFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out date)
                ? date
                : DateTime.Today;
            SelectedFileFormat = ToInt(Value(values, "FileFormat"), FileFormats.Keys.DefaultIfEmpty(0).Min());
            if (FileFormats.Count > 0 && !FileFormats.ContainsKey(SelectedFileFormat))
                SelectedFileFormat = FileFormats.Keys.Min();
            SelectedCardType = Choose(Value(values, "CardType"), CardTypes);
            SelectedBankDepartmentName = Choose(Value(values, "BankDepartmentName"), BankDepartmentNames);
            _filled = ToString();
        }

        /// <summary>The choice as "Name=value" pairs joined by ';', the date as dd.MM.yyyy.</summary>
        public override string ToString()
        {
            return "NumberOfList=" + SelectedNumberOfList
                   + ";DateOfList=" + SelectedDateOfList.ToString("dd.MM.yyyy", CultureInfo.InvariantCulture)
                   + ";FileFormat=" + SelectedFileFormat
                   + ";CardType=" + SelectedCardType
                   + ";BankDepartmentName=" + SelectedBankDepartmentName;
        }

        private static string Value(Dictionary<string, string> values, string name)
        {
            string value;
            return values.TryGetValue(name, out value) ? value : "";
        }

        private static int ToInt(string text, int defaultValue)
        {
            int value;
            return int.TryParse(text, out value) ? value : defaultValue;
        }

        /// <summary>The value when the list has it (or the list is empty), else the list's first item.</summary>
        private static string Choose(string value, List<string> list)
        {
            if (list.Count == 0 || list.Contains(value))
                return value;
            return list[0];
        }
    }
}
