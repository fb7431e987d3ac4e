/*
 * Compares the people reported in SZV-M files with those in RSV files and shows the differences.
 * ShowDialog collects the period, directory and UseKzData flag into options. CheckData needs a
 * non-empty PackDirectory in those options; it loads both lists through the helpers and then hands
 * over to CheckDataImpl. The two difference lists are computed lazily from the loaded lists and
 * cached in fields, so the extra data lookup and the Excel report work on the same list instances.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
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
	class Comparator
	{
		#region поля
		private readonly  ManagersCommon managersCommon;
		private List<ReportItem> szvmData;
		private List<ReportItem> rsvData;
		private List<ReportItem> isAbsentInRsv;
		private List<ReportItem> isAbsentInSzvm;
		private List<PersonData> personData = new List<PersonData> ();
		#endregion

		#region Конструктор
		public Comparator(ManagersCommon managers)
		{
			this.managersCommon = managers;
		}
		#endregion

		#region методы и свойства
		private List<ReportItem> IsAbsentInSzvm
		{
			// Items present in RSV but not in SZV-M, compared by ReportItem equality through
			// Except; computed on first access and reused by every later access.
			get { return isAbsentInSzvm ?? (isAbsentInSzvm = rsvData.Except(szvmData).ToList()); }
		}

		private bool Initialized
		{
			get { return !string.IsNullOrEmpty(options.PackDirectory); }
		}

		private List<ReportItem> IsAbsentInRsv
		{
			get { return isAbsentInRsv ?? (isAbsentInRsv = szvmData.Except(rsvData).ToList()); }
		}

		private bool FindDifferences
		{
			get { return IsAbsentInRsv.Count > 0 || IsAbsentInSzvm.Count > 0; }
		}

		private bool PrintAdditionalData
		{
			get { return options.UseKzData; }
		}

		private IComparatorOptions options;

		public void CheckData()
		{
			// Initialized reads options, which only ShowDialog assigns.
			if (!Initialized)
				throw new Exception("Checker не инициализирован. Перед выполнением сверки нужно выполнить метод Init()");
			using (var progress = new Progress(
				3,
				"Сверка данных СЗВ-М и РСВ..."
				))
			{
				// The three Increment calls match the progress total of 3: SZV-M load, RSV load,
				// report.
				progress.Update("Сверка данных СЗВ-М и РСВ... Обрабатываются данные СЗВ-М");
				SzvmHelper.FillData(options, out szvmData);
				progress.Increment();
				progress.Update("Сверка данных СЗВ-М и РСВ... Обрабатываются данные РСВ");
				RsvHelper.FillData(options, out rsvData);
				progress.Increment();
				progress.Update("Сверка данных СЗВ-М и РСВ... Формируется отчет");
				CheckDataImpl();
				progress.Increment();
			}
		}
		#endregion

		#region подержка checkdata
		public enum ActionType : int
		{
			Undefined = -1,
			Add,
			Update,
			Delete,
			Insert = Add
		}


		private void CheckDataImpl()
		{
			// An empty source list ends the check with an error before any difference list is
			// built.
			if (szvmData.Count < 1)
			{
				MsgBox.ShowError("Не удалось получить данные из СЗВ-М");
				return;
			}

			if (rsvData.Count < 1)
			{
				MsgBox.ShowError("Не удалось получить данные из РСВ");
				return;
			}

			if (!FindDifferences)
			{
				MsgBox.ShowInfo("Расхождений не найдено");
				return;
			}

			// Extra data is fetched only when requested and at least one RSV person is missing
			// from SZV-M. It runs before the report, which receives the same list instances.
			if (PrintAdditionalData && IsAbsentInSzvm.Count > 0)
			{
				GetKzData();
			}

			new ExcelHelper(managersCommon, IsAbsentInRsv, IsAbsentInSzvm, PrintAdditionalData)
			{
				Caption =
					$"Результат сверки данных за период {options.PeriodBegin:MM.yyyy}-{options.PeriodEnd:MM.yyyy}"
			}.PrintDifferences();
		}

		private void GetKzData()
		{
			var kzData = new KzDataGetter(managersCommon);
			kzData.Fill(IsAbsentInSzvm, IsAbsentInRsv);
		}
		#endregion

		public bool ShowDialog()
		{
			// The dialog opens with the first and last day of the current system month and extra
			// data switched on.
			var comparatorVm = new ComparatorVm
				                   {
					                   DateBegin = managersCommon.Options.SystemMonth.AbsMonthToDate(),
					                   DateEnd = managersCommon.Options.SystemMonth.AbsMonthToDate().ToLastDayInMonth(),
					                   UseKzData = true
				                   };
			var comparatorForm = new ComparatorForm(comparatorVm);
			comparatorForm.SetActiveWindowAsOwner();
			comparatorForm.ShowDialog();
			// options is taken from the view model even when the dialog is cancelled; only the
			// return value tells the two cases apart.
			this.options = comparatorVm;
			return comparatorForm.DialogResult == true;
		}
	}
}
