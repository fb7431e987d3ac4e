/*
 * Builds and exports insured-person data for Sedo, reading per-row settings from a print table
 * passed in over COM. CheckSedoInsuredPersonForCurrentLs checks generation for the global LS,
 * using only the fire date and address overrides from the given row. ExportSedoInsuredPersonsImpl
 * works in two passes. First it generates data for each chosen row, collects the successes and
 * writes the row's error or warning into the Errors column. Then it exports each collected person
 * to a file under the given path and checks the files against an XSD when the schema exists.
 * Column positions come from GetFieldsIndexes, and BuildRecordExportOptions lays per-row address
 * choices over the configured defaults.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using CSharpFunctionalExtensions;
using TelnoVik.KZ.Common;
using TelnoVik.KZ.Core;
using TelnoVik.KZ.Core.Pvso;
using TelnoVik.KZ.Core.Reporting.Checks;
using TelnoVik.KZ.Fss.Pvso;
using TelnoVik.KZ.FSS.ELN.Sedo.Messages;
using VariableType = usefulLib.VariableType;


namespace TelnoVik.KZ.COM.Forms.PvsoReports
{
	/// <summary>
	/// Вспомогательный класс для работы с Сведениями о застрахованных лицах (Sedo).
	/// Должен содержать только комстабильные типы, чтобы к нему можно было обратиться из Power Spreadsheets.
	/// </summary>
	[ComVisible(true)]
	[Guid("4a5a226f-dd27-461d-8579-b3eda802b654")]
	[ProgId("TelnoVik.KZ.COM.SedoHelper")]
	[ClassInterface(ClassInterfaceType.AutoDispatch)] //Метод доступен для использования в поздней привязке (Для работы в MacroBuilder).
	public class SedoHelper
	{
		private readonly IKZ KZ;
		private readonly ILsList _lsList;
		private readonly IRegistries _registries;
		private readonly IUserInteraction _userInteraction;
		private readonly IOptions _options;

		public SedoHelper()
		{
			KZ = new KZApp(false);
			this._lsList = KZ.GetService<ILsList>();
			this._registries = KZ.GetService<IRegistries>();
			this._userInteraction = KZ.GetService<IUserInteraction>();
			this._options = KZ.GetService<IOptions>();
		}

		/// <summary>
		/// Generates data for the global LS, not for the row's C_FIO. The row at rcr only supplies
		/// the fire date and address overrides. Returns the error text, the warning text, or an
		/// empty string when there is neither.
		/// </summary>
		public string CheckSedoInsuredPersonForCurrentLs(object table, int rcr)
		{
			var prnTable = (usefulLib.IPrnTable)table;
			var ls = _lsList.GetGlobalLSData();

			SedoExportOptions exportOptions;
			// определяем, следует ли экспортировать адрес по умолчанию (по месту регистрации) или временный (фактический)
			exportOptions = SedoExportOptionsHelper.BuildSedoExportOptions(_options);
			DateTime fireDate;
			// The table wrapper is disposed once the row values are read, and generation runs
			// after that.
			using (var bagWithJobs = new KTable(prnTable))
			{
				IKTableRecord record = bagWithJobs[rcr];
				int fireDateFldIdx, adrOutFldIdx, adrGuidOutFldIdx, errorsFldIdx;
				GetFieldsIndexes(bagWithJobs, out fireDateFldIdx, out adrOutFldIdx, out adrGuidOutFldIdx, out errorsFldIdx);
				exportOptions = BuildRecordExportOptions(exportOptions, record, adrOutFldIdx, adrGuidOutFldIdx);
				// Without a FireDate column the fire date is Consts.EmptyDate.
				fireDate = fireDateFldIdx >= 0 ? ((string)record[fireDateFldIdx]).ToKDate() : Consts.EmptyDate;
			}
			IFssBenefitLogic lsGenLogic = _registries.GetFssBenefitRegistry().GetBenefitLogic();
			var generateResult = lsGenLogic.GenerateSedoInsuredPerson(ls, fireDate, exportOptions);
			return GetWarningOrErrorText(generateResult);
		}


		/// <summary>
		/// Экспортирует свдения о застрахованных лицах для отбора.
		/// </summary>
		/// <param name="table"></param>
		/// <param name="idOrg"></param>
		public void ExportSedoInsuredPersons(object table, int idOrg, string path)
		{
			// The path is trimmed before use, and the outcome is shown to the user instead of
			// being returned.
			var result = ExportSedoInsuredPersonsImpl(table, idOrg, path.Trim());
			XsdSimpleChecker.ShowExportResult(_userInteraction, result, "Cведения о застрахованных лицах экспортированы.", "Cведения о застрахованных лицах");
		}

		public Result<XsdCheckResult> ExportSedoInsuredPersonsImpl(object table, int idOrg, string path)
		{
			var prnTable = (usefulLib.IPrnTable)table;
			prnTable.CodePage = VariableType.CodePageUnicodeUTF16LittleEndian;
			IFssBenefitLogic fbLogic = _registries.GetFssBenefitRegistry().GetBenefitLogic();
			SedoExportOptions opt = SedoExportOptionsHelper.BuildSedoExportOptions(_options);
			// The progress total is the row count plus one, to cover the final saving step. For
			// example, 3 rows give a total of 4: updates 0, 1 and 2 for the rows, then 3 for
			// saving.
			using (var progress = new Progress((uint)(prnTable.Count_Rcr() + 1), "Экспорт сведений о застрахованных лицах"))
			{
				using (var bagWithJobs = new KTable(prnTable))
				{
					var persons = new List<InsuredPersonWithTn>(bagWithJobs.Count);
					var isErrors = false;
					var isWarnings = false;

					var someRowsMarked = prnTable.HasMarkedRecords();
					int fireDateFldIdx, adrOutFldIdx, adrGuidOutFldIdx, errorsFldIdx;
					GetFieldsIndexes(bagWithJobs, out fireDateFldIdx, out adrOutFldIdx, out adrGuidOutFldIdx, out errorsFldIdx);
					for (var rcr = 0; rcr < bagWithJobs.Count; rcr++)
					{
						var record = bagWithJobs[rcr];
						// When no rows are marked every row is processed; otherwise only marked
						// rows are.
						var isRowMarked = !someRowsMarked || prnTable.IsRecordMarked(rcr);
						// Unmarked rows get TN 0 and a generic step label, but they still advance
						// the progress bar.
						var tn = isRowMarked ? record["C_FIO"].Atoi() : 0;
						string stepName = isRowMarked ? $"Генерация сведений по ЛС (ТН={tn})" : "Генерация сведений";
						// A true result from Update is treated as cancellation and returns before
						// any file is exported. Errors cells written for earlier rows stay as
						// written.
						if (progress.Update((uint)rcr, stepName))
							return Result.Cancel<XsdCheckResult>("Экспорт отменен.");

						if (isRowMarked)
						{
							var fireDate = fireDateFldIdx >= 0 ? ((string)record[fireDateFldIdx]).ToKDate() : Consts.EmptyDate;

							SedoExportOptions recordSedoExportOptions;
							recordSedoExportOptions = BuildRecordExportOptions(opt, record, adrOutFldIdx, adrGuidOutFldIdx);

							// The TN is mapped to an id and the LS is read. A failed read becomes
							// a failure result for this row instead of stopping the loop.
							using (var ls = _lsList.ReadLS(_lsList.IdFromTn(tn)))
							{
								Result<InsuredPersonType> generateResult;
								if (ls == null)
									generateResult = Result.Fail<InsuredPersonType>("Не удалось прочитать ЛС");
								else
									generateResult = fbLogic.GenerateSedoInsuredPerson(ls, fireDate, recordSedoExportOptions)
										.OnSuccess(x => persons.Add(new InsuredPersonWithTn(x, tn)));
								if (generateResult.IsFailure)
									isErrors = true;
								if (generateResult.IsWarning)
									isWarnings = true;

								// The Errors cell is overwritten for every processed row, so a row
								// with no errors or warnings is set to an empty string.
								if (errorsFldIdx >= 0)
									record[errorsFldIdx] = GetWarningOrErrorText(generateResult);
							}
						}
					}

					if (progress.Update((uint)bagWithJobs.Count, "Сохранение файлов"))
						return Result.Cancel<XsdCheckResult>("Экспорт отменен.");

					// Sums up the per-row flags as a notification whose text depends on whether
					// there were errors, warnings or both.
					Result GetResultMessage()
					{
						if (isErrors && isWarnings)
							return Result.Notification("При экспорте были ошибки и предупреждения.");
						if (isErrors)
							return Result.Notification("При экспорте были ошибки.");
						if (isWarnings)
							return Result.Notification("При экспорте были предупреждения.");
						return Result.Ok();
					}

					var listPersons = persons.AsListOrToList();
					// The counter starts at 1 and is post-incremented, so the first person is
					// shown as step 1 and the last as step Count.
					var cntProgress = 1;
					using (var progress2 = new Progress((uint)listPersons.Count, "Экспорт сведений о застрахованных лицах"))
					{
						var result = GetResultMessage()
							.OnSuccess(() => {
								var exportedFilenames = new List<string>();
								foreach (var person in listPersons)
								{
									if (progress2.Update((uint)cntProgress++, $"Экспорт данных по ЛС (ТН={person.Tn})"))
									{
										// A cancel before any file is written gives a Cancel
										// result. A cancel after that gives a Notification that
										// still carries the files already written.
										if (exportedFilenames.Count == 0)
											return Result.Cancel<List<string>>("Экспорт прерван пользователем.");
										else
											return Result.Notification(exportedFilenames, "Экспорт прерван пользователем.");
									}

									var exportResult = fbLogic.ExportSedoInsuredPerson(person, idOrg, path);
									// Export stops at the first failing person. With no files
									// written yet it is a failure; otherwise it is a notification
									// carrying the written files and the message.
									if(exportResult.IsFailure)
									{
										var message = $"Ошибка при экспорте данных по ЛС (ТН={person.Tn}) {exportResult.Error}";
										if (exportedFilenames.Count==0)
											return Result.Fail<List<string>>(message);
										else
											return Result.Notification(exportedFilenames, message);
									}

									exportedFilenames.Add(exportResult.Value);
								}
								return Result.Ok(exportedFilenames);
							})
							.OnSuccess(filenames =>
							{
								// The XSD is looked up under LocalZPL. If it is missing,
								// validation is skipped and only the first exported filename is
								// reported.
								var pathXsd = Path.Combine(_options.LocalZPL, @"XSL\Sedo\xsd\v01\rpu\InsuredPerson.xsd");
								if (!File.Exists(pathXsd))
									return Result.Ok(new XsdCheckResult {XmlFilename = filenames[0]});
								return Result.Ok(XsdSimpleChecker.CheckByXsd(filenames, pathXsd, true));
							});
						return result;
					}
				}
			}
		}

		private string GetWarningOrErrorText(Result<InsuredPersonType> generateResult)
		{
			// An error takes priority over a warning. Newlines are replaced so the text fits one
			// cell, for example "a\nb" becomes "a; b".
			return (generateResult.IsFailure ? generateResult.Error : generateResult.IsWarning ? generateResult.Warning : "").Replace("\n", "; ");
		}

		/// <summary>
		/// Создает на основе cnfExportOpt новый опцию экспорта и задает значения в зависимости от свойств row
		/// </summary>
		/// <param name="cnfExportOpt"></param>
		/// <param name="adrOutFldIdx"></param>
		/// <returns></returns>
		private SedoExportOptions BuildRecordExportOptions(SedoExportOptions cnfExportOpt, IKTableRecord record, int adrOutFldIdx, int adrGuidOutFldIdx)
		{
			SedoExportOptions recordSedoExportOptions;
			// Copies the configured options, then sets each address choice from its column. A
			// missing column passes null to ToEnum, with the configured value as its fallback.
			recordSedoExportOptions = new SedoExportOptions(cnfExportOpt)
				{
					ExportAddress = (adrOutFldIdx >= 0 ? (string)record[adrOutFldIdx] : null).ToEnum(cnfExportOpt.ExportAddress),
					ExportAddressGuid = (adrGuidOutFldIdx >= 0 ? (string)record[adrGuidOutFldIdx] : null).ToEnum(cnfExportOpt.ExportAddressGuid),
				};
			return recordSedoExportOptions;
		}

		private void GetFieldsIndexes(KTable recordList, out int fireDateFldIdx, out int adrOutFldIdx, out int adrGuidOutFldIdx, out int errorsFldIdx)
		{
			// Indexes are read from the first record only, so every record is taken to share that
			// layout. An empty table or a missing column gives -1, which callers check before
			// reading the field.
			if (recordList.Count <= 0 || !recordList[0].TryGetFieldIndex("FireDate", out fireDateFldIdx))
				fireDateFldIdx = -1;
			if (recordList.Count <= 0 || !recordList[0].TryGetFieldIndex("AdrOut", out adrOutFldIdx))
				adrOutFldIdx = -1;
			if (recordList.Count <= 0 || !recordList[0].TryGetFieldIndex("AdrGuidOut", out adrGuidOutFldIdx))
				adrGuidOutFldIdx = -1;
			if (recordList.Count <= 0 || !recordList[0].TryGetFieldIndex("Errors", out errorsFldIdx))
				errorsFldIdx = -1;
		}

	}
}
