// Stand-in for the KZ host's Ndfl2Printer (TelnoVik.KZ.Reporting.Ndfl2); it writes the certificates as text files next to the 2-NDFL file instead of filling the XLT workbook.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using TelnoVik.KZ.OfficeInterop;

namespace TelnoVik.KZ.Reporting.Ndfl2
{
    /// <summary>
    /// Prints the certificates of a 2-NDFL file (FNS format, КНД 1151078). The host fills the XLT
    /// template, one sheet a certificate and at most MaxSheets sheets a workbook; this stand-in
    /// writes the same data as text: &lt;file&gt;.txt next to the XML file, or &lt;file&gt;_1.txt,
    /// &lt;file&gt;_2.txt, ... of at most MaxSheets certificates each when there are more.
    /// OfficeService and XltFilePath are held, the template's name heads each file.
    /// </summary>
    public class Ndfl2Printer
    {
        public IOfficeService OfficeService { get; set; }

        /// <summary>Most certificates in one output; 0 or less means no limit.</summary>
        public int MaxSheets { get; set; }

        public string XltFilePath { get; set; }

        public void Ndfl2PrintFns(string xmlName)
        {
            var file = FnsReportFile.Load(xmlName);
            if (file == null || !file.IsForm(FnsReportFile.KndNdfl2, "СвНА"))
                throw new InvalidDataException("Файл \"" + xmlName + "\" не является файлом 2-НДФЛ");

            var perPart = MaxSheets > 0 ? MaxSheets : int.MaxValue;
            var partCount = file.Documents.Count == 0 ? 0 : (file.Documents.Count - 1) / perPart + 1;
            var baseName = Path.Combine(Path.GetDirectoryName(Path.GetFullPath(xmlName)), Path.GetFileNameWithoutExtension(xmlName));
            for (var part = 0; part < partCount; part++)
            {
                var text = new StringBuilder();
                text.AppendLine("Шаблон: " + XltFilePath).AppendLine();
                foreach (var document in file.Documents.Skip(part * perPart).Take(perPart))
                    PrintCertificate(text, document);
                var path = partCount == 1 ? baseName + ".txt" : baseName + "_" + (part + 1) + ".txt";
                File.WriteAllText(path, text.ToString(), KzHome.Encoding);
                Console.WriteLine("Справки 2-НДФЛ: " + path);
            }
        }

        private static void PrintCertificate(StringBuilder text, XElement document)
        {
            var agent = FnsReportFile.Organization(document, "СвНА");
            var person = FnsReportFile.Child(document, "ПолучДох");
            var idDoc = FnsReportFile.Child(person, "УдЛичнФЛ");
            text.AppendFormat("СПРАВКА О ДОХОДАХ ФИЗИЧЕСКОГО ЛИЦА за {0} год № {1} от {2} (признак {3}, номер корректировки {4})",
                Attr(document, "ОтчетГод"), Attr(document, "НомСпр"), Attr(document, "ДатаДок"), Attr(document, "Признак"), Attr(document, "НомКорр")).AppendLine();
            text.AppendFormat("Налоговый агент: {0}, ИНН {1}, КПП {2}, ОКТМО {3}", agent.Name, agent.Inn, agent.Kpp, agent.Oktmo).AppendLine();
            text.AppendFormat("Получатель дохода: {0}, ИНН {1}, дата рождения {2}, статус {3}, гражданство {4}, документ {5} {6}",
                FnsReportFile.PersonName(FnsReportFile.Child(person, "ФИО")), Attr(person, "ИННФЛ"), Attr(person, "ДатаРожд"),
                Attr(person, "Статус"), Attr(person, "Гражд"), Attr(idDoc, "КодУдЛичн"), Attr(idDoc, "СерНомДок")).AppendLine();
            foreach (var income in FnsReportFile.Children(document, "СведДох"))
            {
                text.AppendFormat("Ставка {0}%", Attr(income, "Ставка")).AppendLine();
                text.AppendFormat("  {0,-6}{1,-12}{2,16}{3,12}{4,16}", "Месяц", "Код дохода", "Сумма дохода", "Код вычета", "Сумма вычета").AppendLine();
                foreach (var row in FnsReportFile.Descendants(income, "СвСумДох"))
                {
                    text.AppendFormat("  {0,-6}{1,-12}{2,16}", Attr(row, "Месяц"), Attr(row, "КодДоход"), Money(row, "СумДоход"));
                    foreach (var deduction in FnsReportFile.Children(row, "СвСумВыч"))
                        text.AppendFormat("{0,12}{1,16}", Attr(deduction, "КодВычет"), Money(deduction, "СумВычет"));
                    text.AppendLine();
                }
                foreach (var deduction in FnsReportFile.Descendants(income, "ПредВычССИ"))
                    text.AppendFormat("  Вычет {0}: {1}", Attr(deduction, "КодВычет"), Money(deduction, "СумВычет")).AppendLine();
                var sums = FnsReportFile.Child(income, "СумИтНалПер");
                text.AppendFormat("  Общая сумма дохода {0}; налоговая база {1}; налог исчисленный {2}; фиксированные авансовые платежи {3}; " +
                                  "налог удержанный {4}; налог перечисленный {5}; излишне удержанный {6}; не удержанный {7}",
                    Money(sums, "СумДохОбщ"), Money(sums, "НалБаза"), Money(sums, "НалИсчисл"), Money(sums, "АвансПлатФикс"),
                    Money(sums, "НалУдерж"), Money(sums, "НалПеречисл"), Money(sums, "НалУдержЛиш"), Money(sums, "НалНеУдерж")).AppendLine();
            }
            text.AppendLine();
        }

        private static string Attr(XElement element, string name)
        {
            return FnsReportFile.Attr(element, name);
        }

        private static string Money(XElement element, string name)
        {
            return FnsReportFile.Dec(element, name).ToString("0.00", CultureInfo.InvariantCulture);
        }
    }
}
