/*
 * Reads SZV-M, SZV-STAZH and RSV XML files from a chosen directory into one shared per-person
 * list, then passes that list to ExcelResult for a month-by-month comparison. ShowComparatorDialog
 * or ReadInfFromFilesWithParameters must set options first. ReadInfFromFiles then validates them
 * and scans every .xml file under the directory in FileNameForOrder order. Each matching helper
 * adds data from files inside the period, and the method tracks which selected types produced no
 * file. The last confirmed period is kept in a static field, so the next dialog opens with it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using TelnoVik.KZ.Common;
using TelnoVik.KZ.Core;
using TelnoVik.KZ.Core.Helpers;
using TelnoVik.KZ.Core.Reporting;
using TelnoVik.KZ.COM.SzvmRsvComparator.Form;
using TelnoVik.KZ.Controls;
using TelnoVik.KZ.Forms;
using MessageBox = System.Windows.Forms.MessageBox;

namespace TelnoVik.KZ.COM.SzvmRsvComparator
{
	class ComparatorReport
	{
		private readonly ManagersCommon managersCommon;
		private ReportsCompareOptions options;
		/// <summary>
		/// Shared by all instances; set to the system month on the first dialog and afterwards
		/// changed only when the user confirms.
		/// </summary>
		private static DateRange prevPeriod;

		public ComparatorReport(ManagersCommon managers)
		{
			this.managersCommon = managers;
		}

		private bool InitDirectory
		{
			get { return !string.IsNullOrEmpty(options.PackDirectory); }
		}

		private bool InitOneYear
		{
			get { return options.PeriodBegin.Year == options.PeriodEnd.Year; }
		}

		/// <summary>
		/// True only when at least two types are selected: each flag converts to 0 or 1, so SZV-M
		/// plus RSV gives 2 &gt; 1, while a single flag gives 1 and fails.
		/// </summary>
		private bool InitCheckForms()
		{
			var j = Convert.ToInt16(options.NeedCompareSzvM) + Convert.ToInt16(options.NeedCompareSzvStag) +
			        Convert.ToInt16(options.NeedCompareRsv);
			return j > 1;
		}

		private List<PersonData> _personData = new List<PersonData>();

		public void ReadInfFromFiles()
		{
			CheckInitialized();
			using (var progress = new Progress(
				4,
				"Подготовка",
				stage: "Сверка данных СЗВ-М, СЗВ-СТАЖ, РСВ..."
				))
			{
				// Names of the selected types still without a matching file; a name is removed
				// once a file of that type falls in the period.
				List<string> require = new List<string>();
				int countCheckType = new[] {options.NeedCompareSzvM, options.NeedCompareSzvStag, options.NeedCompareRsv}
					.Count(x => x);

				if (options.NeedCompareSzvM)
					require.Add("СЗВ-М");
				if (options.NeedCompareSzvStag)
					require.Add("СЗВ-СТАЖ");
				if (options.NeedCompareRsv)
					require.Add("РСВ");
				var period = new DateRange(options.PeriodBegin, options.PeriodEnd);
				// The scan is recursive and the extension match ignores case. Sorting calls
				// FileNameForOrder, which reads the SZV files and rethrows on failure, so one
				// unreadable file stops the whole run here.
				var files = new DirectoryInfo(options.PackDirectory)
					.EnumerateFiles("*", SearchOption.AllDirectories).Where(f => f.Extension.Equals(".xml", StringComparison.OrdinalIgnoreCase))
					.OrderBy(FileNameForOrder)
					.ToList();
				if (files.Count < 1)
					throw new Exception("В каталоге нет файлов для сверки");
				var fileCount = 0;
				using (var progress2 = new Progress((uint) files.Count, $"Обработано файлов: {fileCount} из {files.Count}"))
				{
					foreach (FileInfo fi in files)
					{
						// Each file is handled by the first selected type it matches. SZV-M is
						// matched by its report month in absolute months against the period
						// bounds. SZV-STAZH and RSV only need their reporting period to overlap
						// the period.
						if (options.NeedCompareSzvM && SzvmHelper.IsFileSzvm(fi)) 
						{
							SzvmHelper.GetNameSpaceSzvm(fi);
							if (SzvmHelper.ReportMonthAbs(fi) >= options.PeriodBegin.ToAbsMonth() && SzvmHelper.ReportMonthAbs(fi) <= options.PeriodEnd.ToAbsMonth())
							{		
								SzvmHelper.GetSzvm(fi, this._personData);
								require.Remove("СЗВ-М");
							}
						}
						else if (options.NeedCompareSzvStag && SzvstagHelper.IsFileSzvstag(fi))
						{
							SzvstagHelper.GetNameSpaceSzvstag(fi);
							var pSzvstag = SzvstagHelper.ReportPeriodSzvstag(fi);
							if (pSzvstag.IsOverlaps(period))
							{
								SzvstagHelper.GetSzvstag(fi, this._personData, period);
								require.Remove("СЗВ-СТАЖ");
							}
						}			
						else if (options.NeedCompareRsv && RsvHelper.IsFileRsv(fi))
						{
							var reportPeriod = RsvHelper.ReportPeriod(fi);				
							if (reportPeriod.IsOverlaps(period))
							{
								RsvHelper.GetRsv(fi, this._personData, period);
								require.Remove("РСВ");
							}
						}
						// Every file advances the counter, whether or not it matched a type.
						progress2.Update($"Обработано файлов: {++fileCount} из {files.Count}");
						progress2.Increment();
					}
				}

				progress.Update("Сверка данных");

				// The message ending switches between one and several missing types. When every
				// selected type is missing, an error is shown; otherwise a yes/no warning is
				// shown. The comparison continues only if the returned button is Yes.
				if (require.Any())
				{
					var message = "Не найдены файлы тип" + (require.Count > 1 ? "ов" : "а") + " " +
					              String.Join(", ", require) + " за указанный период.";
					var button = require.Count == countCheckType
						? MsgBox.ShowError(message + " Сверка невозможна!")
						: MsgBox.ShowYesNoWarning(message + " Выполнить сверку данных?");
					if (button != MessageBoxResult.Yes)
						return;
				}

				// All processed files have written into the same _personData, which ExcelResult
				// reads.
				ExcelResult excelResult = new ExcelResult(managersCommon, options, _personData);
				excelResult.PrintDifferences();

				progress.Increment();
			}
		}

		public void ReadInfFromFilesWithParameters(ReportsCompareOptions compareOptions)
		{
			// Sets options without the dialog; CheckInitialized still applies the same checks.
			options = compareOptions;
			ReadInfFromFiles();
		}

		/// <summary>
		/// Sort key. Files of the RSV type keep their plain name. For the other types, the last "_"
		/// segment is replaced with the file's creation date and time, so that files with the same
		/// prefix sort by creation. For example, "A_B_C.xml" created 05.03.2021 at 10:05 becomes
		/// "A_B_20210305100500".
		/// </summary>
		private static string FileNameForOrder(FileInfo fi)
		{
			try
			{
				var name = fi.Name;
				if (RsvHelper.IsFileRsv(fi))
				{
					return name;
				}

				DateTime createFile;
				if (SzvmHelper.IsFileSzvm(fi))
				{
					SzvmHelper.GetNameSpaceSzvm(fi);
					createFile = SzvmHelper.FileCreation(fi);
				}
				else if (SzvstagHelper.IsFileSzvstag(fi))
				{
					SzvstagHelper.GetNameSpaceSzvstag(fi);
					createFile = SzvstagHelper.FileCreation(fi);
				}
				else
				{
					return name;
				}

				// Only the last segment is dropped. A name without '_' keeps its whole text, so
				// "ABC.xml" becomes "ABC.xml_" followed by the timestamp.
				var parts = name.Split('_');
				name = parts[0];
				for (int i = 1; i < parts.Length - 1; i++)
					name = $"{name}_{parts[i]}";
				name = name + "_" + createFile.ToString("yyyyMMddHHmmss");
				return name;
			}
			catch (Exception)
			{
				// The error names the file and its folder, then the exception is rethrown to the
				// sort in ReadInfFromFiles.
				MsgBox.ShowError(
					"Ошибка при обработке файла:" + Environment.NewLine +
					fi.Name + Environment.NewLine +
					"в каталоге" + Environment.NewLine +
					fi.DirectoryName);
				throw;
			}
		}

		/// <summary>
		/// Checks run in this order: directory, at least two types, one calendar year. ExcelResult
		/// builds its months from PeriodBegin's year, so the last check keeps every month inside
		/// that year.
		/// </summary>
		private void CheckInitialized()
		{
			if (!InitDirectory)
				throw new Exception("Перед выполнением сверки необходимо выбрать каталог с данными");
			if (!InitCheckForms())
				throw new Exception("Перед выполнением сверки необходимо выбрать типы отчетов");
			if (!InitOneYear)
				throw new Exception("Сверка осуществляется за один календарный год");
		}

		public bool ShowComparatorDialog()
		{
			// On first use in the process, the period falls back to the current system month.
			if (prevPeriod == null)
				prevPeriod = new DateRange(managersCommon.Options.SystemMonth.AbsMonthToDate(),
					managersCommon.Options.SystemMonth.AbsMonthToDate().ToLastDayInMonth());
			var cd = new ComparatorDialogVm
			{
				DateBegin = prevPeriod.Start,
				DateEnd = prevPeriod.End,
				FlSzvm = true,
				FlSzvstag = true,
				FlRsv = true,
				PackDirectory = Properties.Settings.Default.ComparatorImportPath
			};
			var comparatorDialog = new ComparatorDialog(cd);
			comparatorDialog.SetActiveWindowAsOwner();
			comparatorDialog.ShowDialog();
			// The import path is saved and the remembered period updated only on confirmation.
			if (comparatorDialog.DialogResult == true)
			{
				KZ.COM.Properties.Settings.Default.ComparatorImportPath = cd.PackDirectory;
				KZ.Core.UserConfigHelper.SaveSettings(KZ.COM.Properties.Settings.Default);
				prevPeriod.Start = cd.PeriodBegin;
				prevPeriod.End = cd.PeriodEnd;
			}		 
			// options is built from the view model even when the dialog is cancelled; the return
			// value tells whether it was confirmed.
			options =  new ReportsCompareOptions
			{
				NeedCompareRsv = cd.FlRsv,
				NeedCompareSzvM = cd.FlSzvm,
				NeedCompareSzvStag = cd.FlSzvstag,
				PackDirectory = cd.PackDirectory,
				PeriodBegin = cd.PeriodBegin,
				PeriodEnd = cd.PeriodEnd
			};
			return comparatorDialog.DialogResult == true;
		}
	}
}
