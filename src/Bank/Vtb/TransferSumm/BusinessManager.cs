/*
 * Turns a list of payees into a transfer register for the bank, either a semicolon-delimited text
 * file or an XML file, and builds the name that file is saved under. GenerateFile and
 * GenerateFileName both branch on DialogOptions.FileType, so they must see the same settings for
 * the name to match the content. The text path writes a START header, one line per person through
 * a writer chosen by the person record type, and an END footer with count and total. The XML path
 * maps persons to TransferSummPerson records and hands them, with organization and register
 * details from GlobalOptions and DialogOptions, to TransferSummFufGenerator.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TelnoVik.KZ.COM.Bank.Common;
using TelnoVik.KZ.COM.Bank.Common.Interfaces;
using TelnoVik.KZ.COM.Bank.Vtb.TransferSumm;
using TelnoVik.KZ.Common;
using TelnoVik.KZ.Core;
using TelnoVik.KZ.Core.Reporting;
using TelnoVik.KZ.OfficeInterop;
using TelnoVik.KZ.COM.Bank.Common.Fuf_1C.TransferSumm;
using System.Text;

namespace TelnoVik.KZ.COM.Bank.Vtb.TransferSumm
{
    /// <summary>
    /// Manager bound to this bank's PersonData, DialogOptions, GlobalOptions and VtbReferences; the
    /// short constructor passes null for the global options, dialog options and references.
    /// </summary>
    public class BusinessManager : BankBusinessManagerBase<PersonData, DialogOptions, GlobalOptions, VtbReferences>
    {
        public BusinessManager(BankCommon bankCommon, ManagersCommon managersCommon) : this(bankCommon, managersCommon, null, null, null) { }

        public BusinessManager(BankCommon bankCommon, ManagersCommon managersCommon, GlobalOptions globalOptions, DialogOptions dialogOptions, VtbReferences vtbReferences)
            : base(bankCommon, managersCommon, globalOptions, dialogOptions, vtbReferences)
        { }

        /// <summary>
        /// Resolved by name on every read, so a changed EncodingName takes effect on the next file;
        /// the default name set in DialogOptions is windows-1251, and an unknown name makes
        /// GetEncoding throw ArgumentException.
        /// </summary>
        public Encoding Encoding
        {
            get { return Encoding.GetEncoding(DialogOptions.EncodingName); }
        }

        public override void GenerateFile(string path, IEnumerable<PersonData> persons)
        {
            if (DialogOptions.FileType == FileType.Txt)
                GenerateFileTxt(path, persons);
            else
                GenerateFileXml(path, persons);
        }

        private void GenerateFileXml(string path, IEnumerable<PersonData> persons)
        {
            // Reuses the sequence when it is already a list, so it is enumerated only once; the
            // list must not be empty, because First() below throws InvalidOperationException on an
            // empty sequence.
            var personsList = persons as IList<PersonData> ?? persons.ToList();
            // Only the first person decides whether penalty data exists; every later person is
            // then cast to IHavePenaltyInfo, so a list mixing record types fails with
            // InvalidCastException, and the income type code comes from the first person alone.
            var bHavePenaltyInfo = personsList.First() is IHavePenaltyInfo;
            var IncomeTypeCode = bHavePenaltyInfo ? ((IHavePenaltyInfo)personsList.First()).IncomeTypeCode.ToString() : null;
            // Select is lazy: the TransferSummPerson objects are built when the generator
            // enumerates them, not here; without penalty info PenaltySum is 0.
            var transferSummPersons = personsList.Select(person => new TransferSummPerson
            {
                CardNumber = person.CardNumber,
                Name = person.Name,
                Patronymic = person.Patronymic,
                Surname = person.Surname,
                Summ = person.Summ,
                PenaltySum = bHavePenaltyInfo ? ((IHavePenaltyInfo)person).PenaltySum : 0
            });
            var transferSummFufGenerator = new TransferSummFufGenerator(DateTime.Now, GlobalOptions.ContractNumber, GlobalOptions.OrganizationName, DialogOptions.GuideAsString, transferSummPersons)
            {
                ДатаДоговора = GlobalOptions.ContractDate.ToKDate(),
                Инн = GlobalOptions.OrganizationInn,
                РасчетныйСчетОрганизации = GlobalOptions.OrganizationAccount,
                Бик = GlobalOptions.OrganizationBik,
                ДатаРеестра = DialogOptions.SelectedDate.ToKDate(),
                НомерРеестра = DialogOptions.ReestrNumber,
                КодВидаДохода = IncomeTypeCode,
                ВидЗачисления = DialogOptions.SmsCode.ToInt().ToString("D2")
            };
            transferSummFufGenerator.GenerateFile(path);
        }

        private void GenerateFileTxt(string path, IEnumerable<PersonData> persons)
        {
            var personsList = persons as IList<PersonData> ?? persons.ToList();
            // The record type is fixed once for the whole file from the dialog flags and the first
            // person; the writer and every converted row use that same type.
            var destType = VtbTxtWriterHelper.DefineDestType(personsList, DialogOptions);
            // Total and count are taken before writing so the footer can be written last; e.g.
            // sums 100, 200 and 250.5 give count 3 and total 550.5.
            var itogo = personsList.Sum(p => p.Summ);
            var count = personsList.Count;
            // Opened with rewriteIfExist set to true, and disposed by the using block even if
            // writing a row throws.
            using (var txtWriter = VtbTxtWriterHelper.CreateTxtWriter(destType, path, true, Encoding, ';'))
            {
                txtWriter.WriteLine(GenerateHeadSummToCard());
                foreach (var person in personsList)
                {
                    var destTypePerson = person.CastToDestType(person, DialogOptions);
                    txtWriter.WriteOnePerson(destTypePerson);
                }
                txtWriter.WriteLine(GenerateFooterSummToCard(itogo, count));
            }
        }

        private string GenerateHeadSummToCard()
        {
            // Produces START;date as ddMMyyyy;file number;CREDIT or DEBIT;organization name.
            var result = string.Format("START;{0:ddMMyyyy};{1};{2};{3}",
                                       DialogOptions.SelectedDate.ToKDate(),
                                       DialogOptions.FileNumberVm.ValueAsString,
                                       DialogOptions.SelectedOperationType,
                                       GlobalOptions.OrganizationName);
            return result;
        }

        private string GenerateFooterSummToCard(double itogo, int count)
        {
            // Maps the stored currency code to its display value in the references, e.g. code "2"
            // gives "USD"; the code must match one of the entries.
            var selectedCurrencyType = References.CurrencyType.FirstOrDefault(p => p.Code == DialogOptions.SelectedCurrencyType).Value;
            // Produces END;row count;total;currency, e.g. three rows with code "1" give
            // END;3;total as formatted by PersonData.DoubleToString;RUR.
            var result = string.Format("END;{0};{1};{2}", count, PersonData.DoubleToString(itogo), selectedCurrencyType);
            return result;
        }

        /// <summary>
        /// Inserts one row at the given index, then copies row + 1 into it, so the new row repeats
        /// the row directly beneath it.
        /// </summary>
        private static void AddRow(IWorksheet wsh, int row)
        {
            wsh.InsertRows(row, 1);
            wsh.Row(row + 1).CopyTo(wsh.Row(row));
        }

        public override string GenerateFileName()
        {
            if (DialogOptions.FileType == FileType.Txt)
            {
                var date = DialogOptions.SelectedDate.ToKDate();
                // With the EDO bank client flag the name is built from the enterprise's ИНН
                // variable, FinInsNumberAsString, UnkAsString, the date as ddMMyyyy and the file
                // number; this branch returns first, so the second file number is not used here
                // even when UseDoubleNumeration is set.
                if (DialogOptions.IsCheckedEdoBankClient)
                {
                    return TransferDirectory + "\\" +
                           ManagersCommon.EnterpriseList[EnterpriseId].Var("ИНН") + "_" +
                           GlobalOptions.FinInsNumberAsString + "_" +
                           string.Format("{0}_{1:ddMMyyyy}_{2}.txt", GlobalOptions.UnkAsString,
                                         date,
                                         DialogOptions.FileNumberVm.ValueAsString);
                }
                // Otherwise the name is Z_Uip_yyyyMMdd_number.txt, and with double numeration the
                // second file number is appended as Z_Uip_yyyyMMdd_number_second.txt.
                if (!DialogOptions.UseDoubleNumeration)
                    return
                    string.Format("{0}\\Z_{1}_{2:yyyyMMdd}_{3}.txt",
                                  TransferDirectory,
                                  GlobalOptions.UipAsString,
                                  date,
                                  DialogOptions.FileNumberVm.ValueAsString);

                return
                    string.Format("{0}\\Z_{1}_{2:yyyyMMdd}_{3}_{4}.txt",
                                  TransferDirectory,
                                  GlobalOptions.UipAsString,
                                  date,
                                  DialogOptions.FileNumberVm.ValueAsString,
                                  DialogOptions.FileNumberSecondVm.ValueAsString);
            }
            // XML names are the department number padded to four digits and the register number
            // padded to three, then z.xml; e.g. department 12 and register 7 give 0012007z.xml.
            // Both values are converted with ToInt first.
            return string.Format("{0}\\{1:D4}{2:D3}z.xml",
                                 TransferDirectory,
                                 GlobalOptions.BankDepartmentNumber.ToInt(),
                                 DialogOptions.ReestrNumber.ToInt());
        }
    }
}
