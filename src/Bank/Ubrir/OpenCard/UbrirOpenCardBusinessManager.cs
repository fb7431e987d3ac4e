/*
 * Writes the card-issuing registry to a file in the DBF, XML or CSV layout picked by
 * DialogOptions.FileType, and builds that file's name under TransferDirectory. The DBF branch
 * exports BankCommon.Table and ignores the person list. The CSV branch writes a fixed header block
 * and then hands each person to UbrirTxtWriter. The XML branch assembles the whole document in
 * memory: root attributes from the global and dialog options, one Сотрудник element per person,
 * and a record count. It relies on person fields that ProcessAfterReceivedData in
 * UbrirOpenCardManager fills in, such as the passport parts, formatted dates and the ready-made
 * BirthPlace and Nationality elements.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using TelnoVik.KZ.COM.Bank.Common;
using TelnoVik.KZ.COM.Bank.Ubrir.Common;
using TelnoVik.KZ.Common;
using TelnoVik.KZ.Core;
using TelnoVik.KZ.Core.Reporting;
using usefulLib;
using System.Text;
using TelnoVik.KZ.COM.Bank.Common.Helpers;
using References = TelnoVik.KZ.COM.Bank.Common.References;

namespace TelnoVik.KZ.COM.Bank.Ubrir.OpenCard
{
    /// <summary>
    /// DialogOptions, GlobalOptions, BankCommon, ManagersCommon, EnterpriseId and TransferDirectory
    /// used below all come from the generic base, typed by the person data and the two options
    /// classes given here.
    /// </summary>
    public class UbrirOpenCardBusinessManager :
        BankBusinessManagerBase<UbrirOpenCardPersonData, UbrirOpenCardDialogOptions, UbrirCommonDialogOptions,
            References>
    {
        /// <summary>
        /// Passes null for both option sets and the references, so whatever they become is decided
        /// by the base constructor.
        /// </summary>
        public UbrirOpenCardBusinessManager(BankCommon bankCommon, ManagersCommon managersCommon)
            : this(bankCommon, managersCommon, null, null, null)
        {
        }

        public UbrirOpenCardBusinessManager(BankCommon bankCommon, ManagersCommon managersCommon,
            UbrirCommonDialogOptions globalOptions, UbrirOpenCardDialogOptions dialogOptions, References references)
            : base(bankCommon, managersCommon, globalOptions, dialogOptions, references)
        {
        }

        public override void GenerateFile(string path, IEnumerable<UbrirOpenCardPersonData> persons)
        {
            // The same FileType switch appears in GenerateFileName, so the written file and its
            // name always follow one format; any other enum value throws NotSupportedException in
            // both.
            switch (DialogOptions.FileType)
            {
                case FileType.Dbf:
                    // The person sequence is not used on this path; the DBF content comes from the
                    // shared table alone.
                    BankCommon.Table.Reform_To_Dbf(path, 0);
                    break;
                case FileType.Xml:
                    GenerateFileXml(path, persons);
                    break;
                case FileType.Csv:
                    GenerateFileCsv(path, persons);
                    break;
                default:
                    throw new NotSupportedException();
            }
        }

        private void GenerateFileCsv(string path, IEnumerable<UbrirOpenCardPersonData> persons)
        {
            // Materialises a lazy sequence once, so it is not re-enumerated; the XML branch needs
            // the same list again for its record count.
            var personsList = persons is IList<UbrirOpenCardPersonData>
                ? (IList<UbrirOpenCardPersonData>)persons
                : persons.ToList();

            //для записи файла csv с кодировкой win
            using (var writer = new UbrirTxtWriter<UbrirOpenCardPersonData>(path, true, Encoding.GetEncoding(1251), ';'))
            {
                // The header goes out before any person row, so the file starts with the seven
                // option lines and the column list.
                writer.Write(GenerateHeadCsvFile());
                foreach (var person in personsList)
                {
                    writer.WriteOnePerson(person);
                }
            }
        }

        /// <summary>
        /// Each line ends with UbrirHelper.CsvDelim: a literal C, enterprise code, registry date,
        /// counter value, executor name, phone and e-mail, then the column-name line.
        /// </summary>
        private string GenerateHeadCsvFile()
        {
            var bld = new StringBuilder();
            bld.AppendLine("C" + UbrirHelper.CsvDelim);
            bld.AppendLine(GlobalOptions.EnterpriseCode + UbrirHelper.CsvDelim);
            bld.AppendLine(UbrirHelper.ToUbrirDateString(DateTimeHelpers.ToKDate(DialogOptions.ReestrDate), FileType.Csv) + UbrirHelper.CsvDelim); //метод ToUbrirDateString для формата csv меняет дату на dd.mm.yyyy
            bld.AppendLine(DialogOptions.FileNumberVm.Counter.Value.ToString() + UbrirHelper.CsvDelim);// счетчик
            bld.AppendLine(GlobalOptions.ExecutorFio + UbrirHelper.CsvDelim);
            bld.AppendLine(GlobalOptions.ExecutorPhoneNumber + UbrirHelper.CsvDelim);
            bld.AppendLine(GlobalOptions.ExecutorEmail + UbrirHelper.CsvDelim);
            // This literal is the only column definition in this class; the per-person rows
            // themselves are produced by the writer's WriteOnePerson.
            bld.AppendLine("Surname;Name;Patronymic;Phone;Phone2;Email;Gender;Citizenship;Resident;FaceIDType;FaceIDSeries;FaceIDNumber;FaceIDIssuedBy;FaceIDCodeIssuedBy;FaceIDIssueDate;FaceIDEndDate;MigrationSeries;MigrationNumber;MigrationIssueBy;MigrationIssueDate;MigrationEndDate;BirthDate;BirthCountry;BirthPlace;AddressType;PostIndex;Country;Region;District;City;Locality;Street;House;HouseUnit;HouseBuilding;Apartment;JobExp;JobPosition;JobTab;Account;SNILS;GetCard;SystemComment;");

            //JobExp - jobBeginDate
            //SNILS - СНИЛС
            return bld.ToString();
        }

        private void GenerateFileXml(string path, IEnumerable<UbrirOpenCardPersonData> persons)
        {
            // The organisation address is parsed once from the enterprise variable and reused as
            // every employee's work address.
            IAdres adresOrg =
                ManagersCommon.ScriptService.CreateScriptObject<IAdres>();
            adresOrg.CodePage = 1;
            adresOrg.Initial(ManagersCommon.EnterpriseList[EnterpriseId].Var("АДРПФ"), 1);

            var personsList = persons is IList<UbrirOpenCardPersonData>
                ? (IList<UbrirOpenCardPersonData>)persons
                : persons.ToList();

            XNamespace ns = "http://v8.1c.ru/edi/edi_stnd/109";
            XNamespace xsi = "http://www.w3.org/2001/XMLSchema-instance";

            // XDocument.Save writes the file in the encoding named by this declaration, so the XML
            // is saved as windows-1251 like the CSV.
            var xDoc = new XDocument(new XDeclaration("1.0", Encoding.GetEncoding(1251).WebName, ""));

            // ДатаФормирования is taken from the clock at build time, while the contract and
            // registry dates are stored option strings converted with ToKDate before formatting.
            var xmlRoot = new XElement(ns + "СчетаПК",
                new XAttribute(XNamespace.Xmlns + "xs", "http://www.w3.org/2001/XMLSchema"),
                new XAttribute(XNamespace.Xmlns + "xsi", xsi),
                new XAttribute(xsi + "type", "СчетПК"),
                new XAttribute("ДатаФормирования", UbrirHelper.ToUbrirXmlDateString(DateTime.Now)),
                new XAttribute("НомерДоговора", GlobalOptions.СontractNumber),
                new XAttribute("ДатаДоговора", UbrirHelper.ToUbrirXmlDateString(DateTimeHelpers.ToKDate(GlobalOptions.ContractDate))),
                new XAttribute("НаименованиеОрганизации", GlobalOptions.OrganizationName),
                new XAttribute("ИНН", GlobalOptions.OrganizationInn),
                new XAttribute("РасчетныйСчетОрганизации", GlobalOptions.OrganizationAccount), // присутствует в примере, но нет в спецификации(xsd)
                new XAttribute("БИК", GlobalOptions.OrganizationBik),
                new XAttribute("ИдПервичногоДокумента", DialogOptions.GuideAsString),
                new XAttribute("НомерРеестра", DialogOptions.FileNumberVm.Value),
                new XAttribute("ДатаРеестра", UbrirHelper.ToUbrirXmlDateString(DateTimeHelpers.ToKDate(DialogOptions.ReestrDate))));

            var xElBodySchet = new XElement(ns + "ОткрытиеСчетов");
            foreach (var person in personsList)
            {
                // Two address objects are parsed per person: the registration address, and the
                // residence address, which also fills АдресИнформирования at the end of the
                // element.
                IAdres adresReg = ManagersCommon.ScriptService.CreateScriptObject<IAdres>();
                adresReg.CodePage = 1;
                adresReg.Initial(person.AdressRegistration, 0);

                IAdres adresPr = ManagersCommon.ScriptService.CreateScriptObject<IAdres>();
                adresPr.CodePage = 1;
                adresPr.Initial(person.Address, 0);

                // A null text becomes "", giving one empty part. Only the first two
                // space-separated words are used: "IVAN PETROV" gives Поле1 IVAN and Поле2 PETROV,
                // a third word is dropped, and a double space yields an empty Поле2.
                var embossedParts = (person.EmbossedText ?? "").Split(' ');

                // person.BirthPlace and person.Nationality are XElements added as they are; a null
                // one is skipped by the XElement constructor, so that element is simply absent.
                // The other constant values are written identically for every person.
                xElBodySchet.Add(new XElement(ns + "Сотрудник",
                    new XAttribute("Нпп", person.Npp),
                    new XElement(ns + "Фамилия", person.Surname),
                    new XElement(ns + "Имя", person.Name),
                    new XElement(ns + "Отчество", person.Patronymic),
                    new XElement(ns + "ВидВклада", ""),
                    new XElement(ns + "УдостоверениеЛичности",
                        new XElement(ns + "ВидДокумента", person.PassportDoc),
                        new XElement(ns + "Серия", person.PassportSeries),
                        new XElement(ns + "Номер", person.PassportNumber),
                        new XElement(ns + "ДатаВыдачи", person.PassportBegDate),
                        new XElement(ns + "КемВыдан", person.PassportIssuedBy),
                        new XElement(ns + "КодПодразделения", person.PassportIssuedByCode),
                        new XElement(ns + "КодВидаДокумента", person.PassportDocCode)),
                    new XElement(ns + "ДатаРождения", person.BirthDayAsString),
                    new XElement(ns + "Пол", person.Sex),
                    AdressHelper.ToXElement(adresOrg, ns + "АдресМестаРаботы"),
                    new XElement(ns + "Должность", person.Dolgnost),
                    person.BirthPlace,
                    AdressHelper.ToXElement(adresReg, ns + "АдресПрописки"),
                    AdressHelper.ToXElement(adresPr, ns + "АдресПроживания"),
                    new XElement(ns + "ЭмбоссированныйТекст",
                        new XAttribute("Поле1", embossedParts[0]),
                        new XAttribute("Поле2", embossedParts.Length > 1 ? embossedParts[1] : "")),
                    new XElement(ns + "КодВалюты", "643"),
                    new XElement(ns + "ПризнакЗарплатный", "0"),
                    new XElement(ns + "Резидент", person.Resident),
                    person.Nationality,
                    new XElement(ns + "КатегорияНаселения", "207"),
                    new XElement(ns + "МобильныйБанк", "0"),
                    new XElement(ns + "ПередачаБКИ", "false"),
                    new XElement(ns + "ТабельныйНомер", person.Tn),
                    new XElement(ns + "ДатаОформления", UbrirHelper.ToUbrirXmlDateString(person.WorkBeginDate)),
                    new XElement(ns + "СНИЛС", person.Snils),
                    AdressHelper.ToXElement(adresPr, ns + "АдресИнформирования")
                    ));

            }
            xmlRoot.Add(xElBodySchet);


            // The count comes from the materialised list, so it matches the number of Сотрудник
            // elements written above.
            var xElExam = new XElement(ns + "КонтрольныеСуммы", new XElement(ns + "КоличествоЗаписей", personsList.Count.ToString()));
            xmlRoot.Add(xElExam);

            xDoc.Add(xmlRoot);// конец
            xDoc.Save(path);
        }

        /// <summary>
        /// For DBF, enterprise code 1234, registry date 5 March and counter 7, the name is
        /// 1234C05037.dbf: day and month are zero-padded to two digits, the counter is not.
        /// </summary>
        public override string GenerateFileName()
        {
            var fileName = "";

            switch (DialogOptions.FileType)
            {
                case FileType.Dbf:
                    fileName = string.Format("{0}C{1:D2}{2:D2}{3}.dbf", GlobalOptions.EnterpriseCode,
                       DialogOptions.ReestrDate.ToKDate().Day, DialogOptions.ReestrDate.ToKDate().Month,//преобразуем дату из реестра в календарную с последующим выбором дня и месяца
                        DialogOptions.FileNumberVm.Value); //настройка + нумератор
                    break;
                case FileType.Xml:
                    // The counter's string form is used here, while the DBF name formats its
                    // Value.
                    fileName = GlobalOptions.EnterpriseCode + DialogOptions.FileNumberVm.ValueAsString + "O.xml";
                    break;
                case FileType.Csv:
                    // The raw ReestrDate option string is inserted unchanged, so the name carries
                    // whatever text format that string holds.
                    fileName = GlobalOptions.EnterpriseCode + "-" + DialogOptions.ReestrDate + "-выпуск.csv";
                    break;
                default:
                    throw new NotSupportedException();
            }
            // The name is joined to TransferDirectory with a backslash, so the result is a Windows
            // path.
            return TransferDirectory + "\\" + fileName;
        }
    }
}
