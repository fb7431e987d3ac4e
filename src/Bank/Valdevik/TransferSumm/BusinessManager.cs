/*
 * Produces the Valdevik transfer register in two forms: a text file for the bank and a spreadsheet
 * filled from a template. GenerateFile writes a header built from GlobalOptions and DialogOptions,
 * then one line per person through ValdevikTxtWriter. PrintReport fills a workbook by calling
 * PrintHead, PrintBody and PrintFooter in that order, with a row cursor passed by reference
 * between them. Both outputs total the persons' Summ values. GenerateFileName builds the output
 * path from the transfer directory, the organization number and the selected date.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using TelnoVik.KZ.COM.Bank.Common;
using TelnoVik.KZ.COM.Bank.Common.Helpers;
using TelnoVik.KZ.Common;
using TelnoVik.KZ.Core;
using TelnoVik.KZ.Core.Reporting;
using TelnoVik.KZ.OfficeInterop;

namespace TelnoVik.KZ.COM.Bank.Valdevik.TransferSumm
{
    public class BusinessManager : BankBusinessManagerBase<PersonData, DialogOptions, GlobalOptions, ValdevikReferences>
    {
        public BusinessManager(BankCommon bankCommon, ManagersCommon managersCommon) : this(bankCommon, managersCommon, null, null, null)
        {
        }

        public BusinessManager(BankCommon bankCommon, ManagersCommon managersCommon, GlobalOptions globalOptions, DialogOptions dialogOptions, ValdevikReferences references) : base(bankCommon, managersCommon, globalOptions, dialogOptions, references)
        {
        }

        public override void GenerateFile(string path, IEnumerable<PersonData> persons)
        {
            // Only a 'howWrite' setting of 1 turns on the shortened line for persons without a
            // penalty; any other value writes every person through WriteOnePerson.
            var showPenalt = ManagersCommon.Options.Get("howWrite", BankCommon.NastrTableName).ToInt() == 1;

            // Materializes the sequence once, so it can be summed for the header and then
            // enumerated again for the body.
            IList<PersonData> list = persons as IList<PersonData> ?? persons.ToList();
            var itogo = list.Sum(p => p.Summ);

            using (var tw = new ValdevikTxtWriter<PersonData>(path, true, GlobalOptions.FileEncoding, '^'))
            {
                tw.Write(GenerateHeadSummToCard(itogo));
                foreach (PersonData p in list)
                {
                    // A penalty below 0.001 counts as none here; such a person's formatted line is
                    // written with its final character removed.
                    if (showPenalt && p.PenaltySum < 0.001)
                    {
                        string str = tw.PersonAsString(p);
                        str = str.Remove(str.Length - 1, 1);
                        tw.WriteLine(str);
                    }
                    else
                    {
                        tw.WriteOnePerson(p);
                    }
                }
            }
        }

        private string GenerateHeadSummToCard(double itogo)
        {
            // Non-resident registers get the suffix 'н' after the register number, e.g.
            // organization 123 gives 'Номер реестра;123н', plus a tag ahead of the payment
            // purpose.
            var resident = DialogOptions.NonResidentReestr ? "н" : string.Empty;
            // A non-blank income type such as 2000 appends '/КВД2000' to the purpose line.
            var incomeType = !string.IsNullOrWhiteSpace(DialogOptions.IncomeType)
                                ? "/КВД" + DialogOptions.IncomeType
                                : string.Empty;
            var nonResidentComment = DialogOptions.NonResidentReestr ? "{VO70060}" : string.Empty;

            var sb = new StringBuilder();
            sb.AppendLine("IRBAL01");
            sb.AppendLine(string.Format("Номер реестра;{0}{1}", GlobalOptions.OrganizationNumber, resident));

            // A positive MainId selects that enterprise; otherwise the list's base enterprise is
            // used.
            var entId = BankCommon.MainId.ToInt() > 0 ? BankCommon.MainId.ToInt() : ManagersCommon.EnterpriseList.BaseId;
            IEnterprise ent = ManagersCommon.EnterpriseList[entId];
            sb.AppendLine("Название организации;" + ent.Var("ИМЯП"));
            sb.AppendLine("Назначение платежа;" + nonResidentComment + DialogOptions.PaymentName + incomeType);
            // The total uses the same two-decimal, dot-separated format as the person sums, e.g.
            // 1500 becomes '1500.00'.
            sb.AppendLine("Итоговая сумма;" + PersonData.DoubleToString(itogo));
            // A line of 47 dashes closes the header before the person lines.
            sb.AppendLine(new string('-', 47));
            return sb.ToString();
        }

        public override void PrintReport(object partData, IEnumerable<PersonData> persons, int personsCount,
                                         string xltPath)
        {
            // The finally block makes the workbook visible and detaches it even if filling throws,
            // so it stays open for the user.
            using (IWorkbook wb = ManagersCommon.OfficeService.OpenWorkbook(xltPath))
            {
                IWorksheet wsh = wb.ActiveWorksheet;
                try
                {
                    // Person rows start at row 8; row is passed by reference so that the footer
                    // lands just after the last person.
                    int row = 8;
                    int current = 0;

                    // Materialized once because it is summed again after PrintBody has enumerated
                    // it.
                    PersonData[] persArr = persons as PersonData[] ?? persons.ToArray();
                    PrintHead(wsh);
                    PrintBody(persArr, personsCount, current, wsh, ref row);
                    PrintFooter(wsh, ref row, persArr.Sum(p => p.Summ));

                    wsh.Cell(1, 1).Activate();
                }
                finally
                {
                    wb.Visible = true;
                    wb.Detach();
                }
            }
        }

        /// <summary>
        /// The progress bar is sized from personsCount, not from the sequence; current is a local
        /// copy that PrintOnePerson advances by reference to number the rows 1, 2, 3 and so on.
        /// </summary>
        void PrintBody(IEnumerable<PersonData> persons, int personsCount, int current,
                       IWorksheet wsh, ref int row)
        {
            using (var progress = new Progress((uint)personsCount, "Печать..."))
            {
                foreach (PersonData p in persons)
                {
                    progress.Increment();
                    PrintOnePerson(p, ref current, wsh, ref row);
                }
            }
        }

        private void PrintOnePerson(PersonData personData, ref int current, IWorksheet wsh, ref int row)
        {
            // AddRow inserts a row at row and copies the row now below it into the new one, so
            // that row keeps moving down ahead of the data.
            AddRow(wsh, row);

            wsh.Cell(row, "A").Value = ++current;
            wsh.Cell(row, "H").Value = personData.CardNumber;
            wsh.Cell(row, "AI").Value = personData.Fio;
            wsh.Cell(row, "CP").DoubleToCell(personData.Summ);
            row++;
        }

        void PrintHead(IWorksheet wsh)
        {
            wsh.Range("AC1").Value = ManagersCommon.EnterpriseList[EnterpriseId].Name;
            wsh.Range("A2").Value = string.Format("Реестр №{0} от {1:D2} {2} {3:D4} г.",
                                                  GlobalOptions.OrganizationNumber, GlobalOptions.SelectedDate.Day,
                                                  GlobalOptions.SelectedDate.GetMonthNameGenitive(),
                                                  GlobalOptions.SelectedDate.Year);
            // An unrecognized value falls back to NotDefined, which gets the card-number wording
            // and keeps the template's H7 caption.
            var formatType = DialogOptions.SelectedFormatType.ToEnum(FormatType.NotDefined);
            var bankAcc = formatType == FormatType.Format201706 ? "банковские счета" : "счета банковских карт";
            wsh.Range("A3").Value = "по зачислению денежных средств на " + bankAcc;
            
            if (formatType == FormatType.Format201706) 
                wsh.Range("H7").Value = "Номер счета";
        }

        void PrintFooter(IWorksheet wsh, ref int row, double itogo)
        {
            // Removes the two rows right after the last person; the total goes on the row that
            // shifts up into place, and two enterprise variables go two and four rows below it.
            wsh.DeleteRows(row, 2);
            wsh.Cell(row, "CP").DoubleToCell(itogo);
            wsh.Cell(row + 2, "BA").Value = ManagersCommon.EnterpriseList[EnterpriseId].Var("РУКП");
            wsh.Cell(row + 4, "BA").Value = ManagersCommon.EnterpriseList[EnterpriseId].Var("ГЛБУХ");
        }

        private static void AddRow(IWorksheet wsh, int row)
        {
            wsh.InsertRows(row, 1);
            wsh.Row(row + 1).CopyTo(wsh.Row(row));
        }

        public override string GenerateFileName()
        {
            var date = GlobalOptions.SelectedDate;
            var tmpDir = TransferDirectory;
            // For organization 123 and 5 March this gives z123_0503.op inside TransferDirectory.
            return string.Format("{0}\\z{1}_{2:ddMM}.op", tmpDir, GlobalOptions.OrganizationNumber, date);
        }
    }
}
