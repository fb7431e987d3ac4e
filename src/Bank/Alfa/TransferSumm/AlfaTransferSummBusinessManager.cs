/*
 * Builds the Alfa salary-transfer registry workbook from an Excel template, and can also show the
 * registry sheet as a report. GenerateFile opens the template and fills three sheets: Info with
 * organization and payment details, Payments with one row per person, and Реестр with header text,
 * numbered rows and totals. It then saves the workbook to the given path. PrintReport reuses
 * FillWshReestr on a template chosen by the caller, hides every other sheet and leaves the
 * workbook open. The fill methods read GlobalOptions and DialogOptions and call First(), so they
 * need at least one person.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using TelnoVik.KZ.COM.Bank.Common;
using TelnoVik.KZ.COM.Bank.Common.Helpers;
using TelnoVik.KZ.COM.Bank.Common.Interfaces;
using TelnoVik.KZ.Common;
using TelnoVik.KZ.Core;
using TelnoVik.KZ.Core.Reporting;
using TelnoVik.KZ.Forms;
using TelnoVik.KZ.OfficeInterop;

namespace TelnoVik.KZ.COM.Bank.Alfa.TransferSumm {
  public class AlfaTransferSummBusinessManager : BankBusinessManagerBase<AlfaTransferSummPersonData, AlfaTransferSummDialogOptions, AlfaCommonDialogOptions, AlfaReferences> {
    public AlfaTransferSummBusinessManager(BankCommon bankCommon, ManagersCommon managersCommon)
      : this(bankCommon, managersCommon, null, null, null) {
    }

    public AlfaTransferSummBusinessManager(BankCommon bankCommon, ManagersCommon managersCommon, AlfaCommonDialogOptions globalOptions, AlfaTransferSummDialogOptions dialogOptions, AlfaReferences references)
      : base(bankCommon, managersCommon, globalOptions, dialogOptions, references) {
    }

    /// <summary>
    /// If the template named by BankCommon is missing, an error box is shown and nothing is
    /// written. The caller gets no exception or return value that reports the failure.
    /// </summary>
    public override void GenerateFile(string path, IEnumerable<AlfaTransferSummPersonData> persons) {
      string xltPath = new PathHelper(ManagersCommon.Options).GetXltPath(BankCommon.GetXltFileName());
      if (!File.Exists(xltPath)) {
        MsgBox.ShowError("Не удалось найти файл шаблона:\"" + xltPath + "\"");
        return;
      }

      // The sequence is materialized once because all three fill methods enumerate it and call
      // First().
      List<AlfaTransferSummPersonData> personList = persons.ToList();
      using (IWorkbook wb = ManagersCommon.OfficeService.OpenWorkbook(xltPath)) {
        wb.Caption = "Реестр";

        IWorksheet wsh = wb.GetWorksheet("Info");
        FillWshInfo(wsh, personList);
        
        wsh = wb.GetWorksheet("Payments");
        FillWshPayments(wsh, personList);

        wsh = wb.GetWorksheet("Реестр");
        FillWshReestr(wsh, personList);
        // Overwrite mode replaces any existing file at the path.
        wb.SaveAs(path, OverwriteMode.Overwrite);
      }
    }

    /// <summary>
    /// Row numbers here are fixed positions in the template. Person rows are inserted at row 17,
    /// which pushes later template rows down, so the footer positions are computed from N after the
    /// loop.
    /// </summary>
    private void FillWshReestr(IWorksheet wsh, List<AlfaTransferSummPersonData> persons) {
      if (GlobalOptions.BHaveAdditionalContractNumber) {
        wsh.Cell(2, "G").StringValue = "к Дополнительному соглашению №" +GlobalOptions.AdditionalContractNumber + " от " + GlobalOptions.AdditionalContractDate.ToKDateString();
      } else {
        // Without an additional agreement, row 2 is hidden by setting its height to zero instead
        // of being deleted, so the fixed row numbers below stay valid.
        wsh.Row(2).RowHeight = 0;
      }

      wsh.Cell(4, "F").StringValue = "";
      wsh.Cell(4, "G").StringValue = "от " + DateAsString(GlobalOptions.ContractDate) + " г. № " + GlobalOptions.СontractNumber;
      wsh.Cell(4, "G").HorizontalAlignment = HorizontalAllignment.Right;

      wsh.Cell(6, "D").StringValue = "Реестр № " + DialogOptions.FileNumberVm.ValueAsString;

      wsh.Cell(9, "B").StringValue = GlobalOptions.OrganizationName;
      int strLength = GlobalOptions.OrganizationName.Length;
      // For names longer than 100 characters, cells B to G of row 9 are merged and made taller.
      // For example, a 250-character name gives 250/100+1 = 3 lines.
      if (strLength > 100) {
        IncreaseRow(wsh.Range(9, "B", 9, "G"), strLength);
      }

      // The month and year are taken from the first person only.
      wsh.Cell(12, "B").StringValue = "за " + persons.First().Month + " " + persons.First().Year;
      wsh.Cell(13, "B").StringValue = "согласно платежному поручению № " + DialogOptions.PayNumber + " от " + DateAsString(DialogOptions.PayDate) + " года";
      wsh.Cell(15, "F").StringValue = DateAsString(DialogOptions.PayDate) + " год";

      int N = 17;
      int countRow = 0;
      foreach (var p in persons) {
        wsh.InsertRows(N, 1);
        // Text format on columns B to E keeps card numbers and amounts exactly as written strings,
        // so Excel does not reinterpret long digit runs as numbers.
        wsh.Range(N, "B", N, "E").NumberFormat = "@";
        wsh.Cell(N, "B").StringValue = (++countRow).ToString();
        wsh.Cell(N, "C").StringValue = p.Fio;
        wsh.Cell(N, "D").StringValue = p.CardNumber;
        wsh.Cell(N, "E").StringValue = p.Summ.ToStringF2();
        ++N;
      }

      // After the loop, N is the first row below the inserted persons, and the two rows there are
      // deleted.
      wsh.DeleteRows(N, 2);

      // Example with 3 persons: rows 17 to 19 are filled, N becomes 20, rows 20 and 21 are
      // deleted, and the totals go to rows 21, 22 and 23. Both counts print countRow, so the
      // number of transfers and the number of workers are always equal.
      ++N;
      wsh.Cell(N, "B").StringValue = string.Format("Итого: {0} количество перечислений", countRow);
      wsh.Cell(N + 1, "B").StringValue = string.Format("{0} количество Работников", countRow);
      wsh.Cell(N + 2, "B").StringValue = persons.Sum(p => p.Summ).ToStringF2() + " общая сумма перечислений ";

      // Continuing the 3-person example, N becomes 28, so the enterprise variables РУКП and ГЛБУХ
      // go to column E at rows 29 and 31.
      N += 7;
      wsh.Cell(N + 1, "E").StringValue = ManagersCommon.EnterpriseList[EnterpriseId].Var("РУКП");
      wsh.Cell(N + 3, "E").StringValue = ManagersCommon.EnterpriseList[EnterpriseId].Var("ГЛБУХ");
    }

    /// <summary>
    /// Row height is 15.75 points for each started block of 100 characters, using integer division.
    /// Because this is called only for lengths above 100, the result is at least two lines.
    /// </summary>
    private void IncreaseRow(IRange range, int strLength) {
      range.CellsMerged = true;
      range.WrapText = true;
      range.HorizontalAlignment = HorizontalAllignment.Justify;
      range.VerticalAlignment = VerticalAllignment.Bottom;
      range.RowHeight = 15.75 * (strLength / 100 + 1);
    }

    /// <summary>
    /// Produces the day padded to two digits inside «», then the genitive month name from
    /// DateTimeHelpers, then the year. For example, day 5 gives «05».
    /// </summary>
    private static string DateAsString(System.DateTime date) {
      return string.Format("«{0:D2}» {1} {2}", date.Day, DateTimeHelpers.GetMonthNameGenitive(date), date.Year);
    }

    /// <summary>
    /// Writes one row per person, starting at row 2. When CheckFio is set, three name columns are
    /// inserted at A to C, which moves the card and amount columns from A and B to D and E.
    /// </summary>
    private void FillWshPayments(IWorksheet wsh, List<AlfaTransferSummPersonData> persons) {
      int headerRow = 1;

      if (DialogOptions.CheckFio) {
        wsh.InsertColumns(1, 3);
        wsh.Cell(headerRow, "A").Value = "Фамилия";
        wsh.Cell(headerRow, "B").Value = "Имя";
        wsh.Cell(headerRow, "C").Value = "Отчество";
        wsh.Columns(1,3).ColumnWidth = 21.00;
      }

      // Whether penalties exist is decided from the first person's type only; a later person
      // without IHavePenaltyInfo leaves the penalty cell empty.
      bool bHavePenalty = persons.First() is IHavePenaltyInfo;
      int baseColumn = DialogOptions.CheckFio ? 4 : 1;

      foreach (var p in persons) {
        ++headerRow;
        if (DialogOptions.CheckFio) {
          wsh.Cell(headerRow, "A").Value = p.Surname;
          wsh.Cell(headerRow, "B").Value = p.Name;
          wsh.Cell(headerRow, "C").Value = p.Patronymic;
        }
        wsh.Cell(headerRow, baseColumn).StringValue = p.CardNumber;
        wsh.Cell(headerRow, baseColumn + 1).StringValue = p.Summ.ToStringF2();

        // The penalty is written six columns right of the card column, which is G, or J when the
        // name columns are present. Only amounts above 0.001 are written, so a zero penalty leaves
        // the cell blank.
        if (bHavePenalty && p is IHavePenaltyInfo) {
          var personWithPenalty = (IHavePenaltyInfo)p;
          double penaltySum = personWithPenalty.PenaltySum;
          if (penaltySum > 0.001) {
            wsh.Cell(headerRow, baseColumn + 6).StringValue = penaltySum.ToStringF2();
          }
        }
      }
    }
    /// <summary>
    /// Values go into column B at fixed rows 1 to 8 and row 12. The currency is always RUR.
    /// </summary>
    private void FillWshInfo(IWorksheet wsh, List<AlfaTransferSummPersonData> persons) {
      wsh.Cell(1, 2).StringValue = GlobalOptions.OrganizationName;
      wsh.Cell(2, 2).StringValue = GlobalOptions.OrganizationInn;
      wsh.Cell(3, 2).StringValue = GlobalOptions.OrganizationAccount;
      wsh.Cell(4, 2).StringValue = GlobalOptions.OrganizationId;
      wsh.Cell(5, 2).StringValue = DialogOptions.ReestrDate.ToKDateString();
      wsh.Cell(6, 2).StringValue = DialogOptions.PayDate.ToKDateString();
      wsh.Cell(7, 2).StringValue = DialogOptions.PaymentCode;
      wsh.Cell(8, 2).StringValue = "RUR";
      wsh.Cell(12, 2).StringValue = "за " + persons.First().Month + " " + persons.First().Year;
    }

    /// <summary>
    /// The name is built from the registry counter value plus .xls and joined to TransferDirectory
    /// with a backslash.
    /// </summary>
    public override string GenerateFileName() {
      string s = "ЗачислениеЗарплаты_№" + DialogOptions.FileNumberVm.ValueAsString + ".xls";
      return TransferDirectory + "\\" + s;
    }

    public override void PrintReport(object partData, IEnumerable<AlfaTransferSummPersonData> persons, int personsCount, string xltPath) {
      List<AlfaTransferSummPersonData> personList = persons.ToList();
      using (IWorkbook wb = ManagersCommon.OfficeService.OpenWorkbook(xltPath)) {
        try {
          wb.Caption = "Реестр";
          string reestrWshName = "Реестр";
          // Sheets are indexed from 1. Every sheet except Реестр is hidden, so only the filled
          // registry is shown.
          for (int i = 1; i <= wb.WorksheetsCount; ++i) {
            IWorksheet wsh = wb.GetWorksheet(i);
            if (wsh.Name == reestrWshName) {
              FillWshReestr(wsh, personList);
            } else {
              wsh.Visible = false;
            }
          }
          wb.GetWorksheet(reestrWshName).Activate();
        } finally {
          wb.Visible = true;
          wb.Detach();
        }
      }
    }
  }
}
