/*
 * Builds the data for one pay check from the global ILSData and hands it to an Excel print helper,
 * which can then save the workbook. GenerateData fills a new CheckContext in a fixed order:
 * header, filtered and optionally merged rows, tax maps, grouped parts, then per-combine tabel
 * entries. Many values come from script calls through ScriptHelper or the XMachine. Print,
 * EndPrint and SaveCheck rely on a prior GenerateData, and SaveCheck reads CheckContext.Head.
 * SomeData carries the check count in and the saved file path out.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using KZControls;
using TelnoVik.KZ.COM.Checks.CheckData;
using TelnoVik.KZ.COM.Checks.Enums;
using TelnoVik.KZ.COM.Checks.Helpers;
using TelnoVik.KZ.COM.Checks.Interfaces;
using TelnoVik.KZ.COM.Helpers;
using TelnoVik.KZ.Common;
using TelnoVik.KZ.Core;
using TelnoVik.KZ.Core.Reporting;
using TelnoVik.KZ.OfficeInterop;
using usefulLib;
using XMachine37;

namespace TelnoVik.KZ.COM.Checks
{
	/// <summary>
	/// One instance keeps its options and print helper for its whole life, while CheckContext is
	/// replaced on every GenerateData call.
	/// </summary>
	internal class CheckVm
	{
		public readonly ManagersCommon ManagersCommon;

		/// <summary>
		/// The print helper is chosen once here: Check201 gets the 201 Excel helper and any other
		/// check type gets the 200 one. For any non-Excel PrintFormat, PrintHelper stays null, so
		/// Print and EndPrint need the Excel format.
		/// </summary>
		public CheckVm(ManagersCommon managersCommon, CheckOptions options)
		{
			ManagersCommon = managersCommon;
			CheckOptions = options;

			ScriptHelper = new ScriptHelper(ManagersCommon.XMachine);
			if (CheckOptions.PrintFormat == PrintFormat.Excel)
			{
				if (CheckOptions.CheckType == CheckType.Check201)
					PrintHelper = new ExcelPrintHelper_201(this);
				else
					PrintHelper = new ExcelPrintHelper_200(this);
			}
		}

		public CheckOptions CheckOptions { get; }
		/// <summary>
		/// Shared with the print side: SaveCheck reads ChecksCount to name the file and writes
		/// CheckFilePath after saving.
		/// </summary>
		public SomeData SomeData { get; } = new SomeData();
		/// <summary>
		/// Null until the first GenerateData call.
		/// </summary>
		public CheckContext CheckContext { get; private set; }
		public ScriptHelper ScriptHelper { get; }
		private IPrintHelper PrintHelper { get; }

		public PageOrientation Orientation
		{
			get { return CheckOptions.Orientation; }
		}

		//по options определяет тип расчетного листка, генерит данные для него, кладет в соотетствующий объект CheckContext
		public void GenerateData(int month)
		{
			var ls = LsListHelper.TryGetGlobalLsData(ManagersCommon.LSList, true);

			// CheckContext itself is assigned only after the whole initializer has run, so none of
			// the methods called inside it may read CheckContext.
			CheckContext = new CheckContext
			{
				CheckMonth = month,
				Head = GetCheckHead(ls, month),
				RowsForPrint = GetRowsForPrint(month, ls),
				NdlfInfos = FillNdflInfo(),
				NalogInfos = FillNalogInfo()
			};

			// FillCheckParts reads CheckContext.RowsN, and FillTabel's DolgnIsFired reads
			// CheckContext.RowsForPrint, so both must run after the assignment above.
			FillCheckParts();
			CheckContext.TabelInfos = FillTabel(ls, month);
		}

		private List<Row> GetRowsForPrint(int month, ILSData ls)
		{
			var rows = GetCheckRows(ls, month);
			if (CheckOptions.MergeRows)
			{
				BeforeMergeRows(rows);
				MergeRows(rows);
			}
			// Rows absorbed by MergeRows are dropped. OrderKey is month*1000 + CalcOrder, so with
			// month 500 and CalcOrder 12 a row sorts as 500012: by month first, then by calc
			// order.
			return rows.Where(p => !p.Merged).OrderBy(p => p.OrderKey).ToList();
		}

		private List<SummInfo> FillFssPays(int month)
		{
			var fssData = (IMapString)ScriptHelper.Evaluate<object>(@"return FillFssPays(month);", "month", month);

			var retVal = new List<SummInfo>();
			for (bool f = fssData.InitIterator(); f; f = fssData.Next())
			{
				// Each map value must hold name;period;sum. Values with fewer than three parts are
				// skipped, and the name is indented by three spaces.
				var curValues = fssData.GetCurValue().Split(';');
				if (curValues.Length >= 3)
					retVal.Add(new SummInfo
					{
						Name = "   " + curValues[0],
						Period = curValues[1],
						Summ = curValues[2].ToDouble()
					});
			}
			return retVal;
		}

		// Загоняет в список TabelInfo->TabelInfos информацию о дне явки сотрудника в течение отчетного периода. 
		// Игнорирует должности, не связанные с этим КЧ. Игнорирует должности, которые в рассчитываемом периоде не работали ( DolgnIsFired )
		private List<TabelInfo> FillTabel(ILSData ls, int month)
		{
			var retVal = new List<TabelInfo>();
			foreach (var item in ls.IspDoljnList)
			{
				if (item.Value.IdHost != 0) continue; //все подчиненные с одинаковыми таб номерами объединяются в одну
				if (DolgnIsFired(ls, month, item.Key)) continue;
				// The script result is expected to have at least three ';'-separated parts: the
				// tabel text, then Frv and Nrv.
				var infos = ScriptHelper.Evaluate<string>(@"return GetTabelInfo(combine,month,what);", "combine", item.Key, "month", month, "what", 1).Split(';');
				var tabelAsString = infos[0];
				retVal.Add(new TabelInfo
				{
					DolgnCombine = item.Key,
					DolgnExtCode = item.Value.Kod,
					TabelAsString = tabelAsString,
					DolgnName = GetDolgnName(ls, item.Key, month),
					Frv = infos[1].ToDouble(),
					Nrv = infos[2].ToDouble(),
				});
			}
			return retVal;
		}

		//возвращает true, если для должности idCombine в отчетном периоде не определено ни одного результата расчета
		private bool DolgnIsFired(ILSData ls, int month, int combine)
		{
			// The sums are checked only when the Kch date is valid and falls before the check
			// month. For example, with a date month of 498 and a check month of 500, the combine
			// counts as fired when its printed rows sum to under 0.001. Negative rows can offset
			// positive ones in that sum.
			var d = ls.Kch(combine).GetValue(KchNum.DateFIx).Value.ToKDateStrict();
			if (d.IsValid() && d.ToAbsMonth() < month)
				return CheckContext.RowsForPrint.Where(p => p.IspDoljn == combine).Sum(r => r.Summ) < 0.001;
			return false;
		}

		private List<NalogInfo> FillNdflInfo()
		{
			// Returns null, not an empty list, when no codes are configured or month_kv is zero.
			if (string.IsNullOrEmpty(CheckOptions.RTaxCodes)) return null;
			if (!ValidateCheckMonth()) return null;
			return NalogInfosImpl((IMapString)ScriptHelper.Evaluate<object>(@"return FillNdflInfoMap(rTaxCodes);", "rTaxCodes", CheckOptions.RTaxCodes));
		}

		private bool ValidateCheckMonth()
		{
			var checkMonth = ManagersCommon.ScriptService.GetXMachine().Evaluate(@"return month_kv;");
			// Any non-zero script value of month_kv counts as a valid month.
			return (int)checkMonth != 0;
		}

		private List<NalogInfo> FillNalogInfo()
		{
			if (string.IsNullOrEmpty(CheckOptions.NalogSims)) return null;
			if (!ValidateCheckMonth()) return null;
			return NalogInfosImpl((IMapString)ScriptHelper.Evaluate<object>(@"return FillNalogInfoMap(algSims);", "algSims", CheckOptions.NalogSims));
		}

		private static List<NalogInfo> NalogInfosImpl(IMapString nalogData)
		{
			var retVal = new List<NalogInfo>();
			for (bool f = nalogData.InitIterator(); f; f = nalogData.Next())
			{
				// Each value must hold name-monthSum-yearSum. Values with fewer than three parts
				// are skipped.
				var curValues = nalogData.GetCurValue().Split('-');
				if (curValues.Length >= 3)
					retVal.Add(new NalogInfo
					{
						Name = "   " + curValues[0],
						SummMonth = curValues[1].ToDouble(),
						SummYear = curValues[2].ToDouble()
					});
			}
			return retVal;
		}

		private Head GetCheckHead(ILSData ls, int month)
		{
			int enterpriseExtCode = ls.Kch(0).GetValue(KchNum.idOrg).Value.ToInt();
			IDepartment department;
			// When the organization id is not a department key, department stays null. The
			// department name then becomes "", and DefineEnterpriseName falls back to
			// EnterpriseList.BaseId.
			ManagersCommon.References.Departments.TryGetValue(enterpriseExtCode, out department);
			var head = new Head
			{
				OrganizaionName = DefineEnterpriseName(department),
				Month = string.Format("{0} {1}", DateTimeHelpers.GetMonthName(DateTimeHelpers.AbsMonthToDate(month), false), DateTimeHelpers.AbsMonthToDate(month).Year),
				DepartmentName = department == null ? "" : department.Name ?? "",
				MainDolgnName = GetDolgnName(ls, ls.IspDoljnList.BaseCombineId, month),
				Fio = KchHelpers.GetFIO(ls.Kch(0)),
				Tn = ls.Tn
			};
			return head;
		}

		private string DefineEnterpriseName(IDepartment department)
		{
			// A null department falls back to the base enterprise id. If no enterprise is found,
			// the result is "".
			var idOrg = department != null ? department.OrgId : ManagersCommon.EnterpriseList.BaseId;
			IEnterprise enterprise;
			ManagersCommon.EnterpriseList.TryGetValue(idOrg, out enterprise);
			var name = enterprise == null ? null : enterprise.Var("ИМЯП2");
			var name2 = enterprise == null ? null : enterprise.Var("ИМЯП");
			// The "ИМЯП2" value is used only when the enterprise Name is longer than 20 characters
			// and that value is not blank. Otherwise the "ИМЯП" value is used, or "" when it is
			// null.
			return enterprise != null && enterprise.Name.Length > 20 && !String.IsNullOrWhiteSpace(name)
					? name
					: name2 ?? "";
		}

		private void FillCheckParts()
		{
			if (CheckOptions.GroupByIspDolg)
			{
				var ls = LsListHelper.TryGetGlobalLsData(ManagersCommon.LSList, true);
				var dolgnList = ls.IspDoljnList;
				// One part is built per combine. Parts whose IsNull is set are not added.
				var groupsByCombine = CheckContext.RowsN.GroupBy(p => p.IspDoljn);
				foreach (var groupByCombine in groupsByCombine)
				{
					var key = groupByCombine.Key;
					// The base combine's key is shifted down by 1000, so base combine 3 is stored
					// under -997 and cannot clash with another combine's key.
					if (groupByCombine.Key == dolgnList.BaseCombineId)
						key -= 1000;
					var dolgnName = GetDolgnName(ls, groupByCombine.Key, CheckContext.CheckMonth);
					var part = new CheckPart(ManagersCommon.References, dolgnName, groupByCombine.ToList(), CheckOptions.GroupList, GroupType.IspDolgn);
					if (!part.IsNull)
						CheckContext.CheckParts.Add(key, part);
				}
			}
			else
				CheckContext.CheckParts.Add(0, new CheckPart(ManagersCommon.References, "", CheckContext.RowsN, CheckOptions.GroupList, GroupType.IspDolgn));
		}

		private string GetDolgnName(ILSData ls, int idCombine, int month)
		{
			var date = DateTimeHelpers.AbsMonthToDate(month).ToLastDayInMonth().ToKDateString();
			// Read before the script call, so idCombine must exist in IspDoljnList even when the
			// script supplies the name.
			var baseDolgnName = ls.IspDoljnList[idCombine].Name;

			// When ScriptCheckName returns non-zero for UserGetDolgnNameForCheck, that script
			// function names the post for the last day of the month. Otherwise GetKchDoljn fills a
			// 255-character buffer that is converted with OemToAnsi. An empty result falls back to
			// the list name.
			var dolgnName =
				ScriptHelper.Call<int>("ScriptCheckName", "UserGetDolgnNameForCheck") != 0
					? ScriptHelper.Call<string>("UserGetDolgnNameForCheck", date, idCombine)
					: ScriptHelper.Evaluate<string>(@"char s[256];GetKchDoljn(s,255,KDateFromStr(date),idCombine);return OemToAnsi(s);", "date", date, "idCombine", idCombine);
			return dolgnName.Length >= 1 ? dolgnName : baseDolgnName;
		}

		private void BeforeMergeRows(List<Row> rows)
		{
			if (CheckOptions.RecodeNuList == null) return;
			foreach (var row in rows)
			{
				int newExtCode;
				// Rows with no entry in RecodeNuList keep their current ExtCodeRecoded.
				if (CheckOptions.RecodeNuList.TryGetValue(row.ExtCode, out newExtCode))
					row.ExtCodeRecoded = newExtCode;
			}
		}

		private void MergeRows(List<Row> rows)
		{
			// Each unmerged row i absorbs every later row j that matches it, adding j's Summ.
			// Absorbed rows are flagged Merged, so they never act as i and are filtered out after
			// merging.
			for (int i = 0; i < rows.Count; ++i)
				if (!rows[i].Merged)
					for (int j = i + 1; j < rows.Count; ++j)
						if (NeedMergeSumm(rows[i], rows[j]))
						{
							rows[j].Merged = true;
							rows[i].Summ += rows[j].Summ;

							// Rv is added, for example 8 + 4 = 12, unless j's IntCode is in
							// RvFromMainPropNuList. In that case i's Rv is recomputed from the
							// whole list instead.
							if (NeedMergeRv(rows[j]))
								rows[i].Rv += rows[j].Rv;
							else rows[i].Rv = RvFromGeneralAprop(rows, rows[i]);
						}
		}

		//суммирует все награчисления по общей пропуске(табель, часов, бюдж.отродотдел. и пр.) на должности row и даты row
		private double RvFromGeneralAprop(IList<Row> rows, Row row)
		{
			var generalProp = ScriptHelper.Call<IAPropBE>("GetGeneralPropsLS");
			// Sums Rv over every row with the same IntCode and Month whose IntCodeE property
			// equals the general properties, including rows already flagged Merged. It makes one
			// script call per candidate row.
			return rows.Where(p => p.IntCode == row.IntCode && p.Month == row.Month && ScriptHelper.Call<IAPropBE>("GetPropOfCod", p.IntCodeE).IsEq(generalProp) != 0).Sum(p => p.Rv);
		}

		private bool NeedMergeSumm(Row row, Row row2)
		{
			// Rows merge only when ExtCode, Month and CheckRowType match and the IntCode is not in
			// NotMergedNuList. The grouping options below keep apart only accrual rows, judged by
			// the first row's IsNach.
			if (row.ExtCode != row2.ExtCode
				|| row.Month != row2.Month
				|| CheckOptions.NotMergedNuList.Contains(row.IntCode)
				|| row.CheckRowType != row2.CheckRowType)
				return false;
			if (CheckOptions.GroupByIspDolg && row.IspDoljn != row2.IspDoljn && row.IsNach) return false;
			if (CheckOptions.GroupBySource && row.Src != row2.Src && row.IsNach) return false;
			if (CheckOptions.GroupBySubject && row.Subject != row2.Subject && row.IsNach) return false;
			// With PrintPayDate on, pay rows with different dates stay separate, because their
			// names may carry those dates.
			if (CheckOptions.PrintPayDate && row.CheckRowType == CheckRowType.Pay && row.PayDate != row2.PayDate) return false;
			return true;
		}

		private bool NeedMergeRv(Row row2)
		{
			return !CheckOptions.RvFromMainPropNuList.Contains(row2.IntCode);
		}

		private List<Row> GetCheckRows(ILSData ls, int month)
		{
			var rows = new List<Row>();
			foreach (var rowNu in ls.RowNUList)
			{
				var intCode = rowNu.Code.Vid;
				bool viplFlag = GetViplFlag(rowNu);
				CheckRowType checkRowType = DefineCheckRowType(viplFlag, rowNu, intCode);
				if (NeedFiltrRow(rowNu, intCode, checkRowType))
					continue;
				foreach (var sumElem in rowNu.SumVect)
				{
					if (NeedFiltrSumElem(month, sumElem, intCode)) continue;
					var payDate = viplFlag ? GetPayDate(sumElem, rowNu) : Consts.EmptyDate;
					var nuName = ScriptHelper.Call<string>("NuNameForCheck", rowNu.IntCode, CheckOptions.LongNuName).TrimEnd();
					// An invalid pay date leaves the name unchanged. When both options are set,
					// PrintPayDateInsteadCodeName wins.
					if (payDate.IsValid())
						if (CheckOptions.PrintPayDateInsteadCodeName)
							nuName = payDate.ToKDateString();
						else if (CheckOptions.PrintPayDateAfterCodeName)
							nuName += " (" + payDate.ToKDateString() + ")";
					AddRowNuImpl(sumElem, rowNu, rows, nuName, checkRowType, payDate);
				}
			}
			return rows;
		}

		private static bool NeedFiltrSumElem(int month, ISumElem sumElem, int intCode)
		{
			// An element is kept when mv equals the month, or, for codes 1 and 200, when mv is the
			// next month. Near-zero sums are always dropped. For example, with month 500, code 1
			// at mv 501 is kept and code 5 at mv 501 is dropped.
			return sumElem.mv != month && !(sumElem.mv == month + 1 && (intCode == 1 || intCode == 200)) || Math.Abs(sumElem.Sum) < 0.00000001;
		}

		private CheckRowType DefineCheckRowType(bool viplFlag, IRowNU rowNu, int intCode)
		{
			// Codes 1 and 200 are classified before the pay flag is considered. Rows with non-zero
			// IsMnim become FssPay when listed in FssPaysNuCodes, NaturIncome when accruals, and
			// NotDefined otherwise.
			if (intCode == 1)
				return CheckRowType.Ost;
			if (intCode == 200)
				return CheckRowType.Debt;
			if (viplFlag)
				return CheckRowType.Pay;
			if (rowNu.IsMnim == 0)
			{
				if (rowNu.IsNach)
					return CheckRowType.Income;
				if (!rowNu.IsNach)
					return CheckRowType.Deduction;
			}
			else
			{
				if (CheckOptions.FssPaysNuCodes.Contains(intCode))
					return CheckRowType.FssPay;
				if (rowNu.IsNach)
					return CheckRowType.NaturIncome;
			}
			return CheckRowType.NotDefined;
		}

		private bool NeedFiltrRow(IRowNU rowNu, int intCode, CheckRowType checkRowType)
		{
			// Rows are dropped when column 1010 holds "Н", when they are non-accrual with IsMnim
			// above 0, when IsMnim is above 1 and the row is not FssPay, or when the code is above
			// 999.
			if (NuHelper.SimTvh(rowNu, 1010, ScriptHelper) == "Н") return true;
			if (!rowNu.IsNach && rowNu.IsMnim > 0) return true;
			if (rowNu.IsMnim > 1 && checkRowType != CheckRowType.FssPay) return true;
			return intCode > 999;
		}

		private void AddRowNuImpl(ISumElem sumElem, IRowNU rowNu, List<Row> rows, string nuName, CheckRowType checkRowType, DateTime payDate)
		{
			var currentRow = new Row(rowNu)
			{
				CodeLongName = nuName,
				Month = sumElem.m,
				MonthV = sumElem.mv,
				Summ = sumElem.Sum,
				Rv = GetRv(sumElem, rowNu),
				CheckRowType = checkRowType,
				PayDate = payDate,
				OrderKey = DefineOrderKey(sumElem.m, rowNu)
			};

			// Split only when m differs from mv and the sum or rv is non-zero. With neither option
			// flag set, one row stays at m.
			if (sumElem.m != sumElem.mv && Math.Abs(sumElem.Sum) + Math.Abs(sumElem.rv) > 0.00000001)
			{
				if (CheckOptions.CollectTimeSummType.HasFlag(CheckCollectTimeSummType.SummByMv) || CheckOptions.CollectTimeSummType.HasFlag(CheckCollectTimeSummType.TimeByMv))
				{
					if (CheckOptions.CollectTimeSummType.HasFlag(CheckCollectTimeSummType.SummByMv) && CheckOptions.CollectTimeSummType.HasFlag(CheckCollectTimeSummType.TimeByMv))
					{
						// при "переносе по факту" и "переносе по тарифу" в обоих случаях ОСТАВЛЯЕМ только ПЕРВУЮ строку
						// вторую строку не добавляем в заголовок т.к. период уже будет по умолчанию = MonthV
						currentRow.Month = sumElem.mv;
						currentRow.OrderKey = DefineOrderKey(sumElem.mv, rowNu);
					}
					else
					{
						// Exactly one flag is set here. The clone sits at mv. With SummByMv, for m
						// 499, mv 500, sum 1000 and rv 8, the result is 1000/0 at 500 and 0/8 at
						// 499. With TimeByMv, the sum stays at m and the rv moves to mv.
						var row2 = (Row)currentRow.Clone();
						row2.Month = sumElem.mv;
						row2.OrderKey = DefineOrderKey(sumElem.mv, rowNu);
						// при "переносе по факту" ОСТАВЛЯЕМ только ВТОРУЮ строку
						if (CheckOptions.CollectTimeSummType.HasFlag(CheckCollectTimeSummType.SummByMv))
						{
							row2.Rv = 0;
							currentRow.Summ = 0;
						}
						//при "переносе по тарифу" ОСТАВЛЯЕМ только ПЕРВУЮ строку
						if (CheckOptions.CollectTimeSummType.HasFlag(CheckCollectTimeSummType.TimeByMv))
						{
							row2.Summ = 0;
							currentRow.Rv = 0;
						}
						rows.Add(row2);
					}
				}
			}

			rows.Add(currentRow);
		}

		private float GetRv(ISumElem sumElem, IRowNU rowNu)
		{
			// With a column set, rv is kept only when that column's value is not "0".
			if (CheckOptions.RvTvhColumn < 1) return sumElem.rv;
			if (NuHelper.SimTvh(rowNu, CheckOptions.RvTvhColumn, ScriptHelper) != "0") return sumElem.rv;
			return 0.0F;
		}

		private int DefineOrderKey(int month, IRowNU rowNu)
		{
			// The month dominates the key as long as CalcOrder stays below 1000.
			return month*1000 + ManagersCommon.References.Tvx[(ushort)rowNu.IntCode].CalcOrder;
		}

		private DateTime GetPayDate(ISumElem sumElem, IRowNU rowNu)
		{
			// Here IsValid returns an int, compared with 1.
			if (sumElem.Date.IsValid() == 1)
				return sumElem.Date.ToDateTime();
			//бывают случаи когда дата в SumElem не указана, тогда берем дату последней выплаты
			if (NuHelper.IsAvans(rowNu, ScriptHelper) || sumElem.PaysCount() < 1)
				return Consts.EmptyDate;
			// Falls back to the last payment's IdVed. An id below 1, or a GetKassVedInfo text that
			// does not parse to a valid date, yields the empty date.
			var payNum = sumElem.PaysCount() - 1;
			var idvVal = sumElem.GetPay(payNum).IdVed;
			if (idvVal < 1) return Consts.EmptyDate;
			var idv = ScriptHelper.Call<string>("GetKassVedInfo", idvVal, 0);
			return idv.ToKDate().IsValid() ? idv.ToKDate() : Consts.EmptyDate;
		}

		private bool GetViplFlag(IRowNU rowNu)
		{
			// Pay rows are non-accrual, have IsMnim 0, and are either vipl or avans codes.
			return !rowNu.IsNach
				&& rowNu.IsMnim == 0
				&& (NuHelper.IsVipl(rowNu, ScriptHelper) || NuHelper.IsAvans(rowNu, ScriptHelper));
		}

		public void Print()
		{
			PrintHelper.Print();
		}

		public void EndPrint()
		{
			PrintHelper.EndPrint();
		}

		public void SaveCheck(IWorkbook wb, out bool wbClosed)
		{
			wbClosed = false;

			// The subfolder is the system month as yyyy_MM when SaveToSubDirSystemMonth is set,
			// otherwise today's date as yyyy_MM_dd.
			var absMonth = CheckOptions.CheckSaveOptions.HasFlag(CheckSave.SaveToSubDirSystemMonth)
							? DateTimeHelpers.AbsMonthToDate(ManagersCommon.Options.SystemMonth).ToString("yyyy_MM")
							: DateTime.Now.ToString("yyyy_MM_dd");

			// The default base is the parent of the executable's folder, so for an executable in
			// C:\App\bin files go under C:\App\Checks.
			var thisFileDir = Directory.GetParent(Path.GetDirectoryName(Process.GetCurrentProcess().MainModule.FileName)).ToString();

			var saveDir = !string.IsNullOrWhiteSpace(CheckOptions.SaveDirectory)
						? Path.GetFullPath(CheckOptions.SaveDirectory) + @"\" + absMonth
						: thisFileDir + @"\Checks\" + absMonth;

			if (!Directory.Exists(saveDir))
				Directory.CreateDirectory(saveDir);

			// The Tn is used in the file name when each check has its own workbook or only one
			// check was counted, otherwise "All". The seconds-resolution timestamp keeps names
			// apart, and an existing file is overwritten.
			var tn = CheckOptions.ExcelPrintMode == ExcelPrintMode.OneCheckOneWb || SomeData.ChecksCount == 1 ? CheckContext.Head.Tn.ToString() : "All";
			var saveWbName = string.Format("Check_{0}_{1:yyyy_MM_dd_HH_mm_ss}.xlsx", tn, DateTime.Now);

			var filePath = Path.Combine(saveDir, saveWbName);

			wb.SaveAs(filePath, OverwriteMode.Overwrite);
			SomeData.CheckFilePath = filePath;
			// In silent mode the workbook is closed here, and wbClosed tells the caller not to use
			// it again.
			if (CheckOptions.CheckSaveOptions.HasFlag(CheckSave.SilentMode))
			{
				wb.Close();
				wbClosed = true;
			}
		}
	}

	/// <summary>
	/// Result holder shared between CheckVm and its print helper.
	/// </summary>
	public class SomeData
	{
		public string CheckFilePath { get; set; }
		public int ChecksCount { get; set; }
	}
}
