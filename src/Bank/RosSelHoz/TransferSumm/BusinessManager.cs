/*
 * Builds this bank's salary-crediting XML file and its printed Excel register from the same list
 * of PersonData. GenerateFile writes a root element with organization details from GlobalOptions
 * and the date and document id from DialogOptions, then one employee element per person, then
 * control totals. Whether withholding data is written depends on the runtime type of the first
 * person, which SerializerSummToCard decides. GenerateFileName gives the target path in
 * TransferDirectory, and PrintReport fills a workbook template at fixed cell positions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using TelnoVik.KZ.COM.Bank.Common;
using TelnoVik.KZ.COM.Bank.Common.Helpers;
using TelnoVik.KZ.COM.Bank.Common.Interfaces;
using TelnoVik.KZ.Common;
using TelnoVik.KZ.Core;
using TelnoVik.KZ.Core.Reporting;
using TelnoVik.KZ.OfficeInterop;
using References = TelnoVik.KZ.COM.Bank.Common.References;

namespace TelnoVik.KZ.COM.Bank.RosSelHoz.TransferSumm
{
    public class BusinessManager : BankBusinessManagerBase<PersonData, DialogOptions, GlobalOptions, References>
    {
        public BusinessManager(BankCommon bankCommon, ManagersCommon managersCommon) : this(bankCommon, managersCommon, null, null, null)
        {
        }

        public BusinessManager(BankCommon bankCommon, ManagersCommon managersCommon, GlobalOptions globalOptions, DialogOptions dialogOptions, References references)
            : base(bankCommon, managersCommon, globalOptions, dialogOptions, references)
        {
        }
        
        public override void GenerateFile(string path, IEnumerable<PersonData> persons)
        {
            // Materialized once, so First, the loop, Count and Sum all work on the same items
            // without enumerating the source again.
            var personList = persons as IList<PersonData> ?? persons.ToList();

            // Requires at least one person, because First throws on an empty list. When the reader
            // produced PersonDataWithPenaltyInfo, the file gets the withholding element and the
            // income type code.
            var isPenaltyPayRostTransactions = personList.First() is IHavePenaltyInfo;
            var ns = (XNamespace)@"http://www.w3.org/2001/XMLSchema-instance";
            // The declaration names code page 1251, and XDocument.Save writes the file in the
            // encoding named there, so the Cyrillic names and values are saved in that encoding.
            var doc = new XDocument(new XDeclaration("1.0", Encoding.GetEncoding(1251).WebName, ""));
            // SelectedDate is kept as a K date string and is reformatted here as yyyy-MM-dd;
            // ИдПервичногоДокумента is the GUID that Manager sets when options are loaded without
            // table data.
            var ul = new XElement("СчетаПК",
                new XAttribute(XNamespace.Xmlns + "xsi", ns.NamespaceName),
                new XAttribute(ns + "noNamespaceSchemaLocation", "Wages.xsd"),
                new XAttribute("ДатаФормирования", DateTimeHelpers.ToKDate(DialogOptions.SelectedDate).ToString("yyyy-MM-dd")),
                new XAttribute("НомерДоговора", GlobalOptions.СontractNumber),
                new XAttribute("НаименованиеОрганизации", GlobalOptions.OrganizationName),
                new XAttribute("ИНН", GlobalOptions.OrganizationInn),
                new XAttribute("РасчетныйСчетОрганизации", GlobalOptions.OrganizationAccount),
                new XAttribute("БИК", GlobalOptions.OrganizationBik),
                new XAttribute("ИдПервичногоДокумента", DialogOptions.GuideAsString));

            #region people
            var people = new XElement("ЗачислениеЗарплаты");
            foreach (var personData in personList)
            {
                var person = new XElement("Сотрудник");
                person.Add(new XAttribute("Нпп", personData.Npp.ToString()));
                person.Add(new XElement("Фамилия", personData.Surname));
                person.Add(new XElement("Имя", personData.Name));
                person.Add(new XElement("Отчество", personData.Patronymic));
                person.Add(new XElement("ОтделениеБанка", GlobalOptions.BankDepartment));
                person.Add(new XElement("ЛицевойСчет", personData.CardNumber));
                person.Add(new XElement("Сумма", personData.Summ.ToStringF2()));
                // Withholding is written only above 0.001, so a zero sum, or one such as 0.0005,
                // adds no element. A plain PersonData in the list fails the type test and is
                // skipped.
                if (isPenaltyPayRostTransactions && personData is IHavePenaltyInfo && ((IHavePenaltyInfo)personData).PenaltySum > 0.001)
                {
                    person.Add(new XElement("ОбщаяСуммаУдержаний", ((IHavePenaltyInfo)personData).PenaltySum.ToStringF2()));
                }

                people.Add(person);
            }
            ul.Add(people);
            #endregion

            #region Control
            // The income type code is taken from the first person alone. It is placed after the
            // employee list and before the control sums, because elements appear in the order they
            // are added.
            if (isPenaltyPayRostTransactions)
            {
                ul.Add(new XElement("КодВидаДохода", ((IHavePenaltyInfo)personList.First()).IncomeTypeCode));
            }

            // Counts every person and adds up Summ for all of them; withholding amounts are not
            // subtracted from the total.
            var control = new XElement("КонтрольныеСуммы",
                new XElement("КоличествоЗаписей", personList.Count.ToString()),
                new XElement("СуммаИтого", personList.Sum(p => p.Summ).ToStringF2()));
            ul.Add(control);
            #endregion

            doc.Add(ul);
            doc.Save(path, SaveOptions.None);
        }

        public override string GenerateFileName()
        {
            var date = DateTimeHelpers.ToKDate(DialogOptions.SelectedDate);

            // Joins TransferDirectory, ImpZpXML.xml_, the selected day as yyyyMMdd and .xml, so
            // two exports for the same day go to the same path.
            return string.Format("{0}\\ImpZpXML.xml_{1:yyyyMMdd}.xml", TransferDirectory, date);
        }

        public override void PrintReport(object partData, IEnumerable<PersonData> persons, int personsCount, string xltPath)
        {
            var personList = persons as IList<PersonData> ?? persons.ToList();

            using (var book = ManagersCommon.OfficeService.CreateWorkbook(xltPath))
            {
                var sht = book.ActiveWorksheet;
                // Data rows start at template row 15.
                var row = 15;

                // Head and footer are filled before any rows are inserted. They use fixed template
                // positions, and each later insert at or below row 15 pushes the footer down with
                // it.
                PrintHead(sht);
                PrintFooter(sht, personList);

                // With three persons, rows 15, 16 and 17 are filled and row ends at 18, the first
                // row after the data.
                foreach (var personData in personList)
                {
                    AddRow(sht, row);
                    PrintOne(sht, personData, row++);
                }

                //удаляем лишние строки
                sht.DeleteRows(row, 2);

                //снимаем выделение
                sht.Cell(1, 1).Activate();

                book.Visible = true;
                book.Detach();
            }
        }

        /// <summary>
        /// Writes enterprise variables for the signature block at rows 25 and 28, columns 2 and 5,
        /// and the totals at rows 18 to 20. All of these are template coordinates that are valid
        /// before the data rows are inserted.
        /// </summary>
        private void PrintFooter(IWorksheet wsh, IList<PersonData> persons)
        {
            const int footerRow = 25;
            const int footerCol = 2;

            //фамилии начальника и гл. бухгалтера
            wsh.Cell(footerRow, footerCol).Value = ManagersCommon.EnterpriseList[EnterpriseId].Var("ДОЛЖ");
            wsh.Cell(footerRow, 5).Value = ManagersCommon.EnterpriseList[EnterpriseId].Var("РУКП");
            wsh.Cell(footerRow + 3, 2).Value = ManagersCommon.EnterpriseList[EnterpriseId].Var("ДОЛЖБУХ");
            wsh.Cell(footerRow + 3, 5).Value = ManagersCommon.EnterpriseList[EnterpriseId].Var("ГЛБУХ");

            wsh.Cell(18, 2).Value = string.Format("Количество сотрудников: {0}", persons.Count);

            var sum = persons.Sum(p => p.Summ);
            wsh.Cell(19, 2).Value = "Общая сумма перечислений: " + sum.ToStringF2();
            // The same total is passed with ScriptHelper to StringHelper.MakePropis for the
            // amount-in-words line.
            wsh.Cell(20, 2).Value = "Сумма прописью: " + StringHelper.MakePropis(sum, ScriptHelper);
        }

        private void PrintHead(IWorksheet wsh)
        {
            // The head holds only the name variable of the current EnterpriseId.
            var name = ManagersCommon.EnterpriseList[EnterpriseId].Var("ИМЯП");
            const int firstRow = 6;
            const int firstCol = 1;
            wsh.Cell(firstRow, firstCol).Value = name;
        }

        /// <summary>
        /// Fills columns 1 to 6 of one data row: order number, surname, name, patronymic, card
        /// number, and the amount as formatted by ToStringF2.
        /// </summary>
        private void PrintOne(IWorksheet wsh, PersonData personData, int row)
        {
            wsh.Cell(row, 1).Value = personData.Npp;
            wsh.Cell(row, 2).Value = personData.Surname;
            wsh.Cell(row, 3).Value = personData.Name;
            wsh.Cell(row, 4).Value = personData.Patronymic;
            wsh.Cell(row, 5).Value = personData.CardNumber;
            wsh.Cell(row, 6).Value = personData.Summ.ToStringF2();
        }

        /// <summary>
        /// Inserts one row at the given position, which moves the template row down by one, then
        /// copies that moved row back into the new one so each data row keeps the template layout.
        /// </summary>
        private static void AddRow(IWorksheet wsh, int row)
        {
            wsh.InsertRows(row, 1);
            wsh.Row(row + 1).CopyTo(wsh.Row(row));
        }
    }
}
