/*
 * Imports Alfa card numbers from a file the user picked, in XML or Excel form. ImportData picks a
 * reader by the chosen format and hands it, with the file path and import settings, to
 * ImportCardNumberHelper, whose ReceiveData gives the result. Each reader returns null after
 * showing an error box when the file lacks the element or sheet it needs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Xml.Linq;
using TelnoVik.KZ.COM.Bank.Common.Helpers;
using TelnoVik.KZ.Core;
using TelnoVik.KZ.Core.Reporting;
using TelnoVik.KZ.Forms;
using TelnoVik.KZ.OfficeInterop;

namespace TelnoVik.KZ.COM.Bank.Alfa.ImportCard
{
  using Common;

  public class BusinessManager : BankBusinessManagerBase<PersonData, DialogOptions, AlfaCommonDialogOptions, AlfaReferences>
  {
    public BusinessManager(BankCommon bankCommon, ManagersCommon managersCommons) : base(bankCommon, managersCommons)
    {
    }

    /// <inheritdoc />
    public override List<PersonData> ImportData()
    {
      // Every format other than Xml, Xls included, is read as Excel.
      var isXml = DialogOptions.SelectedFormatType.ToEnum(FileType.NotSet) == FileType.Xml;
      // The explicit Func on one branch gives the conditional expression a delegate type for both
      // method groups.
      var readDataMethod = isXml
        ? GetFileDataXml
        : new System.Func<string, List<PersonData>>(GetFileDataExcel);

      // UseBirthDate is off for XML because the XML reader never fills BirthDate; passport use
      // follows the dialog's checkbox.
      return new ImportCardNumberHelper<PersonData>(ManagersCommon, DialogOptions.FilePath, readDataMethod)
      {
        DateForDelivery = DateTimeHelpers.AbsMonthToDate(DialogOptions.AbsMonth).ToKDateString(),
        UsePasportSeriesAndNumber = DialogOptions.ChbCheckPasportIsChecked,
        UseBirthDate = !isXml
      }.ReceiveData();
    }

    private List<PersonData> GetFileDataXml(string path)
    {
      var ns = (XNamespace) "http://v8.1c.ru/edi/edi_stnd/109";
      var persons = new List<PersonData>();

      var xDoc = XDocument.Load(path);

      // Only this element's presence is tested; employees are then gathered from the whole
      // document, not just from under it.
      var firstXEl = xDoc.Descendants(ns + "РезультатОткрытияСчетов").FirstOrDefault();
      if (firstXEl == null)
      {
        MsgBox.ShowError($"Файл {new FileInfo(path).Name} не содержит тэг \"РезультатОткрытияСчетов\"");
        return null;
      }

      foreach (var xEmployee in xDoc.Descendants(ns + "Сотрудник").ToList())
      {
        var passportSeriesAndNumber = xEmployee.Descendants(ns + "Номер").FirstOrDefault()?.Value ?? "";

        // A missing card or passport element becomes an empty string, while missing name parts
        // reach GetFio as null.
        persons.Add(
          new PersonData
          {
            CardNumber = xEmployee.Descendants(ns + "ЛицевойСчет").FirstOrDefault()?.Value ?? "",
            Fio = ImportCardNumberHelper.GetFio(xEmployee.Descendants(ns + "Фамилия").FirstOrDefault()?.Value,
              xEmployee.Descendants(ns + "Имя").FirstOrDefault()?.Value,
              xEmployee.Descendants(ns + "Отчество").FirstOrDefault()?.Value),
            PasportSeriesAndNumber = passportSeriesAndNumber
          });
      }

      return persons;
    }

    private List<PersonData> GetFileDataExcel(string path)
    {
      // The finally block hides, closes and detaches the workbook before the using block disposes
      // it, also when the sheet is not found.
      using (var wb = ManagersCommon.OfficeService.OpenWorkbook(path))
      {
        try
        {
          IWorksheet wsh;
          if (!FindWsh(wb, "Output", out wsh))
            return null;

          var alfaImportExcelHelper = new AlfaImportExcelHelper(wsh)
          {
            HeadRowNumber = 1,
            FirstDataRow = 2,
            LastDataColumn = 25
          };

          // The ExcelFldN option can replace the card-number column caption; trailing spaces are
          // trimmed, and a blank value keeps the helper's default caption.
          var excelFldN = ManagersCommon.Options.Get<string>("ExcelFldN", BankCommon.NastrTableName).TrimEnd();

          if (!string.IsNullOrWhiteSpace(excelFldN))
          {
            alfaImportExcelHelper.ExcelColumnCaptionCardNumber = excelFldN;
          }

          return alfaImportExcelHelper.GetData();
        }
        finally
        {
          wb.Visible = false;
          wb.Close();
          wb.Detach();
        }
      }
    }

    /// <summary>
    /// Any exception from GetWorksheet counts as a missing sheet: an error box names the file and
    /// sheet, and wsh stays null.
    /// </summary>
    private bool FindWsh(IWorkbook wb, string wshName, out IWorksheet wsh)
    {
      wsh = null;
      try
      {
        wsh = wb.GetWorksheet(wshName);
        return true;
      }
      catch (Exception)
      {
        MsgBox.ShowError($"В файле {new FileInfo(wb.FileName).Name} не найден лист \"{wshName}\"");
        return false;
      }
    }
  }
}
