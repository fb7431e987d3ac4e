/*
 * Reads one Alfa client per worksheet row into a PersonData and declares which header caption
 * belongs to each AlfaColumn. GetExcelColumnInfo pairs each caption with the AlfaColumn name, and
 * ReadRow passes those same AlfaColumn values to ReadCell. The card-number caption is a settable
 * property, so a file whose card column has a different title can still be read.
 */
using System.Collections.Generic;
using TelnoVik.KZ.COM.Bank.Common.Helpers;
using TelnoVik.KZ.Core;
using TelnoVik.KZ.OfficeInterop;

namespace TelnoVik.KZ.COM.Bank.Alfa.ImportCard {
  internal class AlfaImportExcelHelper : ImportExcelHelper<AlfaColumn, PersonData> {
    /// <summary>
    /// Default header text for the card-number column. Changing it affects only the CardNumber
    /// entry returned by GetExcelColumnInfo.
    /// </summary>
    public string ExcelColumnCaptionCardNumber { get; set; } = "Текущий счет";

    public AlfaImportExcelHelper(IWorksheet wsh) : base(wsh) {
    }

    /// <summary>
    /// A blank client id means the row has no data, and the method returns null. No other field is
    /// checked, so a row with an id but empty names still produces a record.
    /// </summary>
    public override PersonData ReadRow(int row) {
      string idKlient = ReadCell(row, AlfaColumn.IdKlient);
      if (string.IsNullOrEmpty(idKlient)) {
        return null;
      }
      // The birth date cell is parsed to a date and formatted back through DateTimeHelpers, so it
      // is stored in that helper's string form rather than as typed. ImportCardNumberHelper
      // combines the name parts and the passport parts.
      return new PersonData {
        IdKlient = idKlient,
        Fio = ImportCardNumberHelper.GetFio(ReadCell(row, AlfaColumn.Surname), ReadCell(row, AlfaColumn.Name), ReadCell(row, AlfaColumn.Patronymic)),
        CardNumber = ReadCell(row, AlfaColumn.CardNumber),
        BirthDate = DateTimeHelpers.ToKDateString(DateTimeHelpers.ToKDate(ReadCell(row, AlfaColumn.BirthDate))),
        PasportSeriesAndNumber = ImportCardNumberHelper.GetPasportSeriesAndNumber(ReadCell(row, AlfaColumn.PasportSer), ReadCell(row, AlfaColumn.PasportNumber))
      };
    }


    public override List<ExcelColumnInfo> GetExcelColumnInfo() {
      return new List<ExcelColumnInfo> {
        new ExcelColumnInfo {ColumnCaption = "ID Клиента", ColumnPseudo = AlfaColumn.IdKlient.ToString()},
        new ExcelColumnInfo {ColumnCaption = "Фамилия", ColumnPseudo = AlfaColumn.Surname.ToString()},
        new ExcelColumnInfo {ColumnCaption = "Имя", ColumnPseudo = AlfaColumn.Name.ToString()},
        new ExcelColumnInfo {ColumnCaption = "Отчество", ColumnPseudo = AlfaColumn.Patronymic.ToString()},
        new ExcelColumnInfo {ColumnCaption = "Дата рождения", ColumnPseudo = AlfaColumn.BirthDate.ToString()},
        new ExcelColumnInfo {ColumnCaption = "Серия ДУЛ", ColumnPseudo = AlfaColumn.PasportSer.ToString()},
        new ExcelColumnInfo {ColumnCaption = "Номер ДУЛ", ColumnPseudo = AlfaColumn.PasportNumber.ToString()},
        new ExcelColumnInfo {ColumnCaption = ExcelColumnCaptionCardNumber, ColumnPseudo = AlfaColumn.CardNumber.ToString()}
      };
    }
  }
}
