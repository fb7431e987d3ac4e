/*
 * Wraps the check (pay slip) view model for COM callers. The constructor builds default
 * CheckOptions from the "квиток" and "блист" option sections. Init then applies the caller's
 * settings map and creates the CheckVm; every later call depends on that object.
 * GetChecksRegistryItem, GetCheckRows and PrintCheck each regenerate data for the given month,
 * then read the shared CheckContext. GetCheckFilePath returns the path left by the last print, and
 * EndPrint finishes printing.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using TelnoVik.KZ.Core.Reporting;
using TelnoVik.KZ.COM.Bank.Common.Helpers;
using TelnoVik.KZ.COM.ChecksRegistry;
using TelnoVik.KZ.COM.ChecksRegistry.Interfaces;
using TelnoVik.KZ.COM.Checks.CheckData;
using TelnoVik.KZ.COM.Checks.Enums;
using TelnoVik.KZ.COM.Checks.Helpers;
using TelnoVik.KZ.Common;
using TelnoVik.KZ.Common.Utilities;
using TelnoVik.KZ.OfficeInterop;
using KZClasses.Fss;
using usefulLib;

namespace TelnoVik.KZ.COM.Checks
{
	/// <summary>
	/// Flat COM-visible copy of one printable row, filled field by field in GetCheckRows.
	/// </summary>
	[ComVisible(true)]
	[ClassInterface(ClassInterfaceType.None)]
	public class CheckInfoRow
	{
		/// <summary> Наименование. </summary>
		public string Name { get; set; }

		/// <summary> Внешний код. </summary>
		public int ExtCode { get; set; }

		/// <summary> Внутренний код. </summary>
		public double IntCodeE { get; set; }

		/// <summary> Месяц начисления. </summary>
		public int Month { get; set; }

		/// <summary> Месяц выплаты. </summary>
		public int MonthV { get; set; }

		/// <summary> Сумма. </summary>
		public double Summ { get; set; }

		/// <summary> РВ. </summary>
		public double Rv { get; set; }

		/// <summary>
		/// Приоритет сортировки.
		/// </summary>
		public int OrderKey { get; set; }
	}

	/// <summary>
	/// Exposes the row list to COM callers through the IListS interface.
	/// </summary>
	[ComVisible(true)]
	[ClassInterface(ClassInterfaceType.None)]
	[ComDefaultInterface(typeof(IListS))]
	public class CheckRows : ListS<CheckInfoRow>
	{
	}

	/// <summary>
	/// Основной класс, предназначенный для всей работы с квитками.
	/// </summary>
	[ComVisible(true)]
	[Guid("4C74C4F4-42BE-4DFC-B8AD-9E49399B64D5")]
	[ClassInterface(ClassInterfaceType.AutoDispatch)]
	public class CheckManager
	{
		/// <summary>
		/// Stays null until Init runs, so calling any month method first fails with a null
		/// reference.
		/// </summary>
		private CheckVm _vm;

		/// <summary>
		/// Настройки.
		/// </summary>
		private CheckOptions CheckOptions { get; set; }

		public CheckManager(ManagersCommon managersCommon)
		{
			ManagersCommon = managersCommon;
			InitSettings(managersCommon);
		}

		private void InitSettings(ManagersCommon managersCommon)
		{
			// noPrintNul is a bit mask: bit 1 suppresses the zero check and bit 2 suppresses the
			// zero signature part. A value of 3 turns both off. prPayDate picks exactly one mode,
			// 1, 2 or 3. ShCntRow 0 falls back to 70. KV_MOD1 merges rows when nonzero and merges
			// by property only when it is 1.
			var options = new CheckOptions
			{
				RTaxCodes = managersCommon.Options.Get("ndflInfo", "квиток").TrimEnd(),
				PrintNullCheck = !Helper.HasFlag(managersCommon.Options.Get("noPrintNul", "квиток").ToInt(), 1),
				PrintNullPartCheck = !Helper.HasFlag(managersCommon.Options.Get("noPrintNul", "квиток").ToInt(), 2),
				PrintPayDateInNextRow = (managersCommon.Options.Get("prPayDate", "квиток").ToInt()) == 1,
				PrintPayDateInsteadCodeName = (managersCommon.Options.Get("prPayDate", "квиток").ToInt()) == 2,
				PrintPayDateAfterCodeName = (managersCommon.Options.Get("prPayDate", "квиток").ToInt()) == 3,
				Orientation = (managersCommon.Options.Get("ShOrient", "квиток").ToInt() == 0) ? PageOrientation.Portrait : PageOrientation.Landscape,
				LongNuName = managersCommon.Options.Get("FullNameNU", "квиток").ToInt() != 0,
				WshCountRow = (managersCommon.Options.Get("ShCntRow", "квиток").ToInt() == 0) ? 70 : managersCommon.Options.Get("ShCntRow", "квиток").ToInt(),
				MergeRows = managersCommon.Options.Get("KV_MOD1", "квиток").ToInt() != 0,
				MergeRowsByProp = managersCommon.Options.Get("KV_MOD1", "квиток").ToInt() == 1,
				NotMergedNuList = managersCommon.Options.Get("CllNU_NoM", "квиток").ToNuList().ToList(),
				RvFromMainPropNuList = managersCommon.Options.Get("CllNU_Main", "квиток").ToNuList().ToList(),
				RvTvhColumn = managersCommon.Options.Get("CTVH_KvRV", "квиток").ToInt(),
				FssPaysNuCodes = managersCommon.Options.Get("KOD_BL_FSS", "блист").Split(',').Select(item => item.ToInt()).Distinct().ToList(),
			};

			CheckOptions = options;
		}

		public void Init(object nastr)
		{
			// Overrides the defaults with values from the caller's map. An argument that is not an
			// IMapVariant throws on the cast.
			CheckOptions.Init((IMapVariant)nastr);
			// A missing or null ChecksCount is treated as "1".
			var checksCount = ((IMapVariant)nastr).GetValue("ChecksCount")?.ToString() ?? "1";
			// The view model receives the options after the map has been applied, so it sees the
			// final settings.
			_vm = new CheckVm(ManagersCommon, CheckOptions);
			_vm.SomeData.ChecksCount = checksCount.ToInt();
		}

		public ChecksRegistryItem GetChecksRegistryItem(int month)
		{
			// Regenerates the context for this month, replacing whatever an earlier call produced.
			_vm.GenerateData(month);
			// Keeps only rows paid in this month and merges rows with the same external code, long
			// name and row type. For example, two rows of 100 and 50 become one row of 150, with
			// Rv summed the same way.
			return new ChecksRegistryItem()
			{
				PersonData = new ChecksRegistryPersonData()
				{
					Tn = _vm.CheckContext.Head.Tn.ToString(),
					Fio = _vm.CheckContext.Head.Fio,
					Department = _vm.CheckContext.Head.DepartmentName,
					Position = _vm.CheckContext.Head.MainDolgnName,
				},
				CheckRows = _vm.CheckContext.RowsForPrint
					.Where(checkRow => checkRow.MonthV == month)
					.GroupBy(group => new { group.ExtCode, group.CodeLongName, group.CheckRowType })
					.Select(groupedRows => new ChecksRegistryCheckRow()
					{
						ExtCode = groupedRows.Key.ExtCode,
						Name = groupedRows.Key.CodeLongName,
						Summ = groupedRows.Sum(p => p.Summ),
						Rv = groupedRows.Sum(p => p.Rv),
						CheckRowType = groupedRows.Key.CheckRowType
					})
					.ToList<IChecksRegistryCheckRow>()
			};
		}

		public CheckRows GetCheckRows(int month)
		{
			_vm.GenerateData(month);
			var result = new CheckRows();
			// Unlike the registry item, this copies every printable row with no month filter,
			// keeping both accrual and payment months.
			foreach (var row in _vm.CheckContext.RowsForPrint)
			{
				var ret = new CheckInfoRow()
				{
					Name = row.CodeLongName,
					ExtCode = row.ExtCode,
					IntCodeE = row.IntCodeE,
					Month = row.Month,
					MonthV = row.MonthV,
					Rv = row.Rv,
					Summ = row.Summ,
					OrderKey = row.OrderKey
				};
				result.Add(ret);
			}
			return result;
		}

		public void PrintCheck(int month)
		{
			_vm.GenerateData(month);
			// A zero check is skipped only when zero checks are disabled. Clearing the path makes
			// GetCheckFilePath return null for this month instead of a stale file.
			if (_vm.CheckContext.CheckIsNull && !CheckOptions.PrintNullCheck)
			{
				_vm.SomeData.CheckFilePath = null;
				return;
			}
			_vm.Print();
		}

		public void EndPrint()
		{
			_vm.EndPrint();
		}

		public string GetCheckFilePath()
		{
			return _vm.SomeData.CheckFilePath;
		}

		public ManagersCommon ManagersCommon { get; }
	}
}
