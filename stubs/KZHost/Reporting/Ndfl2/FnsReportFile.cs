// Stand-in support (TelnoVik.KZ.Reporting.Ndfl2): reading of the FNS report XML files (2-NDFL, 6-NDFL, RSV) that the comparison helpers share.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml;
using System.Xml.Linq;

namespace TelnoVik.KZ.Reporting.Ndfl2
{
    /// <summary>
    /// An FNS report file: root element Файл (attribute ВерсФорм) holding one or more Документ
    /// elements (attributes КНД, ОтчетГод, Период, НомКорр). Element names are matched by local name.
    /// </summary>
    internal sealed class FnsReportFile
    {
        public const string KndNdfl2 = "1151078";
        public const string KndNdfl6 = "1151099";
        public const string KndNdfl6v2021 = "1151100";
        public const string KndRsv = "1151111";

        public string FileName { get; private set; }

        public string FormVersion { get; private set; }

        public List<XElement> Documents { get; private set; }

        /// <summary>The file's report, or null when the file is not well-formed XML or has no Файл root.</summary>
        public static FnsReportFile Load(string fileName)
        {
            XDocument xml;
            try
            {
                xml = XDocument.Load(fileName);
            }
            catch (XmlException)
            {
                return null;
            }
            var root = xml.Root;
            if (root == null || root.Name.LocalName != "Файл")
                return null;
            return new FnsReportFile
            {
                FileName = fileName,
                FormVersion = Attr(root, "ВерсФорм"),
                Documents = Children(root, "Документ").ToList(),
            };
        }

        /// <summary>True when the file has documents and every one has the given form code (КНД) and a child section of the given name.</summary>
        public bool IsForm(string knd, string section)
        {
            return Documents.Count > 0 && Documents.All(d => Attr(d, "КНД") == knd && Child(d, section) != null);
        }

        /// <summary>True when ВерсФорм ("5.06") is the given version or a later one.</summary>
        public bool IsVersionAtLeast(int major, int minor)
        {
            var parts = (FormVersion ?? "").Split('.');
            int fileMajor, fileMinor;
            if (parts.Length != 2 || !int.TryParse(parts[0], out fileMajor) || !int.TryParse(parts[1], out fileMinor))
                return false;
            return fileMajor > major || (fileMajor == major && fileMinor >= minor);
        }

        public static string Attr(XElement element, string name)
        {
            return element?.Attributes().FirstOrDefault(a => a.Name.LocalName == name)?.Value.Trim() ?? "";
        }

        /// <summary>A money attribute ("12345.67"); absent or empty is 0.</summary>
        public static decimal Dec(XElement element, string name)
        {
            var value = Attr(element, name);
            if (value.Length == 0)
                return 0m;
            return decimal.Parse(value, NumberStyles.Number, CultureInfo.InvariantCulture);
        }

        /// <summary>A whole-number attribute ("00", "2019"); absent or empty is 0.</summary>
        public static int Int(XElement element, string name)
        {
            var value = Attr(element, name);
            if (value.Length == 0)
                return 0;
            return int.Parse(value, NumberStyles.Integer, CultureInfo.InvariantCulture);
        }

        public static XElement Child(XElement element, string name)
        {
            return Children(element, name).FirstOrDefault();
        }

        public static IEnumerable<XElement> Children(XElement element, string name)
        {
            return element == null ? Enumerable.Empty<XElement>() : element.Elements().Where(e => e.Name.LocalName == name);
        }

        public static IEnumerable<XElement> Descendants(XElement element, string name)
        {
            return element == null ? Enumerable.Empty<XElement>() : element.Descendants().Where(e => e.Name.LocalName == name);
        }

        /// <summary>
        /// Last month of the period that a Период code stands for: 21/51 → 3, 31/52 → 6, 33/53 → 9,
        /// 34/90 → 12 (the 5x and 90 codes are the same periods on liquidation); other codes give 0.
        /// </summary>
        public static int PeriodToMonth(string periodCode)
        {
            switch (periodCode)
            {
                case "21":
                case "51":
                    return 3;
                case "31":
                case "52":
                    return 6;
                case "33":
                case "53":
                    return 9;
                case "34":
                case "90":
                    return 12;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// The reporting organisation of a document, from its section sectionName (СвНП in 6-NDFL and
        /// RSV, СвНА in 2-NDFL): a legal entity (НПЮЛ / СвНАЮЛ: НаимОрг, ИННЮЛ, КПП) or an individual
        /// (НПФЛ / СвНАФЛ: ИННФЛ and ФИО); ОКТМО is an attribute of the section itself.
        /// </summary>
        public static FnsOrganization Organization(XElement document, string sectionName)
        {
            var section = Child(document, sectionName);
            var org = new FnsOrganization { Oktmo = Attr(section, "ОКТМО") };
            if (section == null)
                return org;
            foreach (var element in section.Elements())
            {
                if (Attr(element, "ИННЮЛ").Length > 0)
                {
                    org.Inn = Attr(element, "ИННЮЛ");
                    org.Kpp = Attr(element, "КПП");
                    org.Name = Attr(element, "НаимОрг");
                    break;
                }
                if (Attr(element, "ИННФЛ").Length > 0)
                {
                    org.Inn = Attr(element, "ИННФЛ");
                    org.Name = PersonName(Child(element, "ФИО"));
                    break;
                }
            }
            return org;
        }

        /// <summary>"Фамилия Имя Отчество" from an ФИО element.</summary>
        public static string PersonName(XElement fio)
        {
            return string.Join(" ", new[] { Attr(fio, "Фамилия"), Attr(fio, "Имя"), Attr(fio, "Отчество") }.Where(s => s.Length > 0));
        }
    }

    internal sealed class FnsOrganization
    {
        public string Inn = "";
        public string Kpp = "";
        public string Oktmo = "";
        public string Name = "";

        /// <summary>Key of the organisation's separate report: "ИНН/КПП/ОКТМО".</summary>
        public string Key
        {
            get { return Inn + "/" + Kpp + "/" + Oktmo; }
        }
    }
}
