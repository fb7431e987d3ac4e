/*
 * Writes the card-transfer registry file and builds its path, both driven by
 * GlobalOptions.FileType. For Dbf the bank table is converted directly and the persons are
 * ignored. For Csv a header block and then one row per person are written through UbrirTxtWriter.
 * For Xml a document is built with organization and contract attributes, one employee element per
 * person, and a control-sum element. The registry date and number come from DialogOptions, so the
 * file contents and the file name stay consistent. Any other FileType throws
 * NotImplementedException in both GenerateFile and GenerateFileName.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using TelnoVik.KZ.COM.Bank.Common;
using TelnoVik.KZ.COM.Bank.Common.Interfaces;
using TelnoVik.KZ.COM.Bank.Ubrir.Common;
using TelnoVik.KZ.Common;
using TelnoVik.KZ.Core;
using TelnoVik.KZ.Core.Reporting;
using References = TelnoVik.KZ.COM.Bank.Common.References;

namespace TelnoVik.KZ.COM.Bank.Ubrir.TransferSumm
{
    public class UbrirTransferSummBusinessManager : BankBusinessManagerBase<UbrirTransferSummPersonData, UbrirTransferSummDialogOptions, UbrirCommonDialogOptions, References>
    {
        public UbrirTransferSummBusinessManager(BankCommon bankCommon, ManagersCommon managersCommon)
            : this(bankCommon, managersCommon, null, null, null)
        {
        }

        public UbrirTransferSummBusinessManager(BankCommon bankCommon, ManagersCommon managersCommon, UbrirCommonDialogOptions globalOptions, UbrirTransferSummDialogOptions dialogOptions, References references)
            : base(bankCommon, managersCommon, globalOptions, dialogOptions, references)
        {
        }

        public override void GenerateFile(string path, IEnumerable<UbrirTransferSummPersonData> persons)
        {
            switch (GlobalOptions.FileType)
            {
                case FileType.Dbf:
                    // Only this branch reads the bank table rather than the persons sequence.
                    BankCommon.Table.Reform_To_Dbf(path);
                    break;
                case FileType.Xml:
                    GenerateFileXml(path, persons);
                    break;
                case FileType.Csv:
                    GenerateFileCsv(path, persons);
                    break;
                default:
                    throw new NotImplementedException();
            }
        }

        private void GenerateFileCsv(string path, IEnumerable<UbrirTransferSummPersonData> persons)
        {
            // The sequence is materialized once, so it is not enumerated again while rows are
            // written.
            var persons2 = persons as IList<UbrirTransferSummPersonData> ?? persons.ToList();

            // The writer's columns are those of the penalty-info type; a record read without
            // IncomeType or PenaltySum is copied into it (its penalty sum is 0).
            using (var csv = new UbrirTxtWriter<UbrirTransferSummPersonDataWithPenaltyInfo>(path, true, Encoding.GetEncoding(1251), ';'))
            {
                // The header block goes out first and the person rows follow it in input order.
                csv.Write(GenerateHeadCsv());
                foreach (var person in persons2)
                    csv.WriteOnePerson(person as UbrirTransferSummPersonDataWithPenaltyInfo ?? new UbrirTransferSummPersonDataWithPenaltyInfo { Npp = person.Npp, CardNumber = person.CardNumber, Fio = person.Fio, Summ = person.Summ });
            }
        }

        /// <summary>
        /// Builds the CSV preamble, one value per line, each ending with the delimiter. The lines
        /// are a marker "M", the enterprise code, the registry date, the registry counter, and the
        /// executor's name, phone and e-mail. A line of six column titles closes it, matching in
        /// count the six TxtFile-marked properties of the penalty-info type.
        /// </summary>
        private string GenerateHeadCsv()
        {
            var sb = new StringBuilder();
            sb.AppendLine("M" + UbrirHelper.CsvDelim);
            sb.AppendLine(GlobalOptions.EnterpriseCode + UbrirHelper.CsvDelim);
            sb.AppendLine(UbrirHelper.ToUbrirDateString(DialogOptions.ReestrDate.ToKDate(), FileType.Csv) + UbrirHelper.CsvDelim);
            sb.AppendLine(DialogOptions.FileNumberVm.Counter.Value.ToString() + UbrirHelper.CsvDelim);
            sb.AppendLine(GlobalOptions.ExecutorFio + UbrirHelper.CsvDelim);
            sb.AppendLine(GlobalOptions.ExecutorPhoneNumber + UbrirHelper.CsvDelim);
            sb.AppendLine(GlobalOptions.ExecutorEmail + UbrirHelper.CsvDelim);
            sb.AppendLine("Account" + UbrirHelper.CsvDelim + "Sum" + UbrirHelper.CsvDelim + "Surname" + UbrirHelper.CsvDelim + "Name" + UbrirHelper.CsvDelim + "Patronymic" + UbrirHelper.CsvDelim + "VZS" + UbrirHelper.CsvDelim);
            return sb.ToString();
        }

        public override string GenerateFileName()
        {
            // Builds a bare name for the chosen format and places it under TransferDirectory with
            // a backslash separator.
            var fileName = "";
            switch (GlobalOptions.FileType)
            {
                case FileType.Dbf:
                    // Day and month are padded to two digits. For example, enterprise code 123, 5
                    // March and file number 7 give "123M05037.dbf".
                    fileName = string.Format("{0}M{1:D2}{2:D2}{3}.dbf", GlobalOptions.EnterpriseCode, DialogOptions.ReestrDate.ToKDate().Day, DialogOptions.ReestrDate.ToKDate().Month, DialogOptions.FileNumberVm.Value);
                    break;
                case FileType.Xml:
                    fileName = GlobalOptions.EnterpriseCode + DialogOptions.FileNumberVm.ValueAsString + "Z.xml";
                    break;
                case FileType.Csv:
                    // ReestrDate is inserted here as its stored string, not reformatted.
                    fileName = GlobalOptions.EnterpriseCode + "-" + DialogOptions.ReestrDate + "-зачисление.csv";
                    break;
                default:
                    throw new NotImplementedException();
            }
            return TransferDirectory + "\\" + fileName;
        }

        private void GenerateFileXml(string path, IEnumerable<UbrirTransferSummPersonData> persons)
        {
            var persons2 = persons as IList<UbrirTransferSummPersonData> ?? persons.ToList();
            // Whether penalty data is written at all depends only on the first record. On an empty
            // list, First throws before any XML is built.
            var hasPenaltyInfo = persons2.ToList().First() is IHavePenaltyInfo;

            // All element names are qualified with this namespace; attributes are not.
            XNamespace ns = "http://v8.1c.ru/edi/edi_stnd/109";
            XNamespace xsi = "http://www.w3.org/2001/XMLSchema-instance";

            var xml = new XDocument(
                new XDeclaration("1.0", Encoding.GetEncoding(1251).WebName, null));
            var rootElement = new XElement(
                ns + "СчетаПК",
                new XAttribute(XNamespace.Xmlns + "xs", "http://www.w3.org/2001/XMLSchema"),
                new XAttribute(XNamespace.Xmlns + "xsi", xsi),
                new XAttribute(xsi + "type", "СчетПК"),
                new XAttribute("ДатаФормирования", DateTime.Now.ToString("yyyy-MM-dd")),
                new XAttribute("НомерДоговора", GlobalOptions.СontractNumber),
                new XAttribute("ДатаДоговора", GlobalOptions.ContractDate.ToKDate().ToString("yyyy-MM-dd")),
                new XAttribute("НаименованиеОрганизации", GlobalOptions.OrganizationName),
                new XAttribute("ИНН", GlobalOptions.OrganizationInn),
                new XAttribute("РасчетныйСчетОрганизации", GlobalOptions.OrganizationAccount),
                new XAttribute("БИК", GlobalOptions.OrganizationBik),
                new XAttribute("ИдПервичногоДокумента", DialogOptions.GuideAsString),
                new XAttribute("НомерРеестра", DialogOptions.FileNumberVm.Value),
                new XAttribute("ДатаРеестра", DialogOptions.ReestrDate.ToKDate().ToString("yyyy-MM-dd"))
                    );

            var zachislenieZarplataElement = new XElement(ns + "ЗачислениеЗарплаты");
            foreach (var person in persons2)
            {
                zachislenieZarplataElement.Add(
                    new XElement(ns + "Сотрудник",
                        new XAttribute("Нпп", person.Npp),
                        new XElement(ns + "Фамилия", person.Surname),
                        new XElement(ns + "Имя", person.Name),
                        new XElement(ns + "Отчество", person.Patronymic),
                        new XElement(ns + "ЛицевойСчет", person.CardNumber),
                        new XElement(ns + "Сумма", person.Summ.ToStringF2()),
                        hasPenaltyInfo && person is IHavePenaltyInfo && ((IHavePenaltyInfo)person).PenaltySum > 0.001 ? new XElement(ns + "ОбщаяСуммаУдержаний", ((IHavePenaltyInfo)person).PenaltySum.ToStringF2()) : null,
                        new XElement(ns + "КодВалюты", "643")));
            }
            rootElement.Add(zachislenieZarplataElement);

            // The income type code is written once for the whole registry, taken from the first
            // record.
            if (hasPenaltyInfo)
                rootElement.Add(new XElement(ns + "КодВидаДохода", ((IHavePenaltyInfo)persons2.First()).IncomeTypeCode.ToString()));
            rootElement.Add(new XElement(ns + "ВидЗачисления", "01"));

            // The record count and the total of Summ over all persons, so 3 persons give a count
            // of "3".
            var controlElement = new XElement(ns + "КонтрольныеСуммы",
                new XElement(ns + "КоличествоЗаписей", persons2.Count.ToString()),
                new XElement(ns + "СуммаИтого", persons2.Sum(p => p.Summ).ToStringF2()));
            rootElement.Add(controlElement);

            xml.Add(rootElement);
            // The declaration names windows-1251, which Save uses as the output encoding.
            xml.Save(path);
        }
    }
}
