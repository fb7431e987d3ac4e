/*
 * Builds an Excel workbook listing, month by month, the people whose presence in the selected
 * reports is inconsistent. PrintDifferences opens a workbook, keeps one sheet and calls
 * PrintPersonData. That method walks every month of the period and every person sorted by Fio. For
 * each pair it asks ExistReport whether the person's reports agree and writes one row per
 * mismatch. Each month with at least one row gets its own sheet, whose header is written after the
 * rows.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows;
using TelnoVik.KZ.Common;
using TelnoVik.KZ.Core;
using TelnoVik.KZ.Core.Helpers;
using TelnoVik.KZ.Core.Reporting;
using TelnoVik.KZ.Forms;
using TelnoVik.KZ.OfficeInterop;

namespace TelnoVik.KZ.COM.SzvmRsvComparator
{
	class ExcelResult
	{
		private readonly ManagersCommon _managersCommon;
		private ReportsCompareOptions _optionsDialog;

		#region конструкторы

		public ExcelResult(ManagersCommon managersCommon, ReportsCompareOptions optionDialog, List<PersonData> personData)
		{
			this._managersCommon = managersCommon;
			this._optionsDialog = optionDialog;
			this._personData = personData;
		}

		#endregion

		#region поля

		/// <summary>
		/// Chooses the header of the second RSV column; periods ending in 2020 or later use the
		/// quarter-presence wording.
		/// </summary>
		private bool IsRsv2020 => _optionsDialog.PeriodEnd.Year >= 2020;
		private List<PersonData> _personData = new List<PersonData>();

		#endregion

		#region методы

		public void PrintDifferences()
		{
			var officeService = OfficeHelper.CreateOfficeService(_managersCommon.Options);

			try
			{
				using (var book = officeService.CreateWorkbook())
				{
					// The workbook is reduced to one sheet, so sheet 1 becomes the first month
					// sheet.
					while (book.WorksheetsCount > 1)
					{
						book.DeleteWorksheet(1);
					}

					book.Caption =
						$"Результат сверки данных за период {_optionsDialog.PeriodBegin:MM.yyyy} - {_optionsDialog.PeriodEnd:MM.yyyy}";

					// When no month has a mismatch, the workbook is never shown and the using
					// block disposes it.
					if (!PrintPersonData(book))
					{
						MsgBox.ShowInfo("Сверка данных не обнаружила ошибок");
						return;
					}

					book.GetWorksheet(1).Activate();
					book.Visible = true;
					// The workbook is shown and detached before the using block disposes it.
					book.Detach();
				}
			}
			catch (Exception ex)
			{
				MsgBox.ShowError(ex.AllMessages() ?? "",
					"Не удалось сформировать Excel с отличиями");
			}
		}

		private bool PrintPersonData(IWorkbook book)
		{
			var beginMonth = _optionsDialog.PeriodBegin.Month;
			// Months are counted within one year, e.g. March to June gives 6 - 3 + 1 = 4; the year
			// always comes from PeriodBegin.
			var countMonth = _optionsDialog.PeriodEnd.Month - beginMonth + 1;
			var flPrinted = false;

			var sheet = book.GetWorksheet(1);
			using (var pm = new Progress((uint) countMonth, $"Формирование отчета за период {_optionsDialog.PeriodBegin:MM.yyyy} - {_optionsDialog.PeriodEnd:MM.yyyy}"))
			{
				for (var iMonth = 0; iMonth < countMonth; iMonth++)
				{
					var date = new DateTime(_optionsDialog.PeriodBegin.Year, beginMonth + iMonth, 1);
					var month = new DateRange(date, date.ToLastDayInMonth());
					// Rows 1 and 2 hold the header, so data starts at row 3 on every sheet.
					int row = 3;
          
					var flSheet = false;
					using (var pm2 = new Progress((uint) (_personData.Count + 1), $"Печать данных за месяц {date: MM.yyyy}"))
					{
						foreach (var person in _personData.OrderBy(p => p.Fio))
						{
							if (pm2.Increment())
								break;
							var exReport = new ExistReport(_optionsDialog, person, month);
							if (!exReport.CheckErrorReport())
							{
								flSheet = true;
								PrintOneRow(sheet, row++, person, exReport);
							}
						}                   
					}

					// A sheet is named and finished only when its month had rows; otherwise the
					// same sheet is reused for the next month. After finishing, a fresh sheet is
					// appended for the next month.
					if (flSheet)
					{
						sheet.Name = $"{date:MM.yyyy}";
						//Шапка таблицы
						PrintHead(sheet, 1);
						sheet.Columns(1, 4).AutoFitWidth();
						//Выравнивание столбцов
						sheet.Columns(5, 8).ColumnWidth = 16;
						sheet.Columns(5, 8).HorizontalAlignment = HorizontalAllignment.Center;
						sheet = book.AppendWorksheet("next");
						flPrinted = true;
					}

					// When Increment returns true, the loop stops, and the last finished sheet's
					// name gets a note that the check was interrupted.
					if (pm.Increment())
					{
						if (sheet.Number > 1)
							book.GetWorksheet(sheet.Number - 1).Name += " Сверка прервана!";
						break;
					}
				}
			}

			// When more than one sheet exists, the current sheet is the last appended one, which
			// has no rows, so it is hidden.
			if (book.WorksheetsCount > 1)
				sheet.Visible = false;
         
			return flPrinted;
		}
    
		private void PrintHead(IWorksheet sheet, int row)
		{
			// The merge always covers row 1, columns 1 to 6, whatever row is passed.
			sheet.Range(1, 1, 1, 6).CellsMerged = true;
			sheet.Cell(row, 1).Value = "Предупреждение! Найдены несоответствия по следующим ЛС";
			sheet.Cell(row, 1).Font.Color = Color.Red.ToArgb();
			row++;
			sheet.Cell(row, 1).Value = "Фамилия";
			sheet.Cell(row, 2).Value = "Имя";
			sheet.Cell(row, 3).Value = "Отчество";
			sheet.Cell(row, 4).Value = "СНИЛС";
			// Report columns start at 5 and follow the selected types in the same order
			// PrintOneRow writes them; RSV takes two columns.
			var col = 5;
			if(_optionsDialog.NeedCompareSzvM)
				sheet.Cell(row, col++).Value = "СЗВ-М";
			if(_optionsDialog.NeedCompareSzvStag)
				sheet.Cell(row, col++).Value = "СЗВ-СТАЖ";
			if(_optionsDialog.NeedCompareRsv)
			{				
				sheet.Cell(row, col++).Value = "РСВ суммы за месяц";
				sheet.Cell(row, col).Value = IsRsv2020 ? "РСВ присутствует в квартале" : "РСВ застрахован за квартал";
				sheet.Row(2).RowHeight = 30.0;
				sheet.Row(2).WrapText = true;
			}

			sheet.Rows(1, 2).Font.Bold = true;
			sheet.Rows(1, 2).HorizontalAlignment = HorizontalAllignment.Center;
		}

		private void PrintOneRow(IWorksheet sheet, int row, PersonData person, ExistReport exReport)
		{
			sheet.Cell(row, 1).Value = person.Surname?.ToUpper() ?? "";
			sheet.Cell(row, 2).Value = person.Name?.ToUpper() ?? "";
			sheet.Cell(row, 3).Value = person.Patronymic?.ToUpper() ?? "";
			sheet.Cell(row, 4).Value = person.Snils ?? "";
			var i = 5;
			if(_optionsDialog.NeedCompareSzvM)
				sheet.Cell(row, i++).Value = exReport.Szvm ? "Да" : "Нет";
			if(_optionsDialog.NeedCompareSzvStag)
				sheet.Cell(row, i++).Value = exReport.Szvstag ? "Да" : "Нет";
			if(_optionsDialog.NeedCompareRsv)
			{
				sheet.Cell(row, i++).Value = exReport.Rsv ? "Да" : "Нет";
				sheet.Cell(row, i).Value = exReport.RsvQ ? "Да" : "Нет";
			}
		}

		#endregion
	}

	class ExistReport
	{
		private readonly ReportsCompareOptions _options;
		public readonly bool Szvm;
		public readonly bool Szvstag;
		public readonly bool Rsv;
		public readonly bool RsvQ;
		public ExistReport(ReportsCompareOptions options, PersonData person, DateRange month)
		{
			// Each flag is true when any of the person's periods of that kind overlaps the month;
			// a null list gives false.
			Szvm = person.SzvmPeriod != null && person.SzvmPeriod.Any(period => period.IsOverlaps(month));
			Szvstag = person.SzvstagPeriod != null && person.SzvstagPeriod.Any(period => period.IsOverlaps(month));
			Rsv = person.RsvPeriod != null && person.RsvPeriod.Any(period => period.IsOverlaps(month));
			RsvQ = person.RsvQuarter != null && person.RsvQuarter.Any(period => period.IsOverlaps(month));
			this._options = options;
		}
		public bool CheckErrorReport()
		{
			// Bits are SZV-M 1, SZV-STAZH 2, RSV month 4 and RSV quarter 8. With all three types
			// selected, validStatus is 15. A person with SZV-M and RSV month but no quarter gives
			// status 5, which is neither 0 nor 15, so the method returns false and the row is
			// printed.
			var validStatus = (_options.NeedCompareSzvM ? 0x01 : 0) +
							  (_options.NeedCompareSzvStag ? 0x02 : 0) +
							  (_options.NeedCompareRsv ? 0x04 + 0x08 : 0);
			var status = (Szvm ? 0x01 : 0) + (Szvstag ? 0x02 : 0) + (Rsv ? 0x04 : 0) + (RsvQ ? 0x08 : 0);
			//Проверяем, что либо ничего не отражено, либо отражено все
			return !((status != 0) && (status != validStatus));
		}
	}
}
