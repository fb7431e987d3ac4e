/*
 * Exposes PVSO printing to COM callers: the constructor starts a KZApp, pulls its services and
 * sets up one PvsoPrinter with the template folder, page limit, print flags, document types and an
 * address formatter. PrintPvsoClaims reads a PVSO file and hands it to that printer, so its output
 * depends on the constructor's settings. The disabled-children and funeral-costs methods first ask
 * the user which documents to print, then run the claim and inventory printers they pick.
 * PrintInfPersons gathers the C_FIO values of the chosen table rows and passes them to the benefit
 * logic for printing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using CSharpFunctionalExtensions;
using usefulLib;
using TelnoVik.KZ.Common;
using TelnoVik.KZ.Core;
using TelnoVik.KZ.Core.Helpers;
using TelnoVik.KZ.Core.Pvso;
using TelnoVik.KZ.Core.SharedEnums;
using TelnoVik.KZ.Fss.Pvso;
using TelnoVik.KZ.Fss.Pvso.ComVisibleData;
using TelnoVik.KZ.Forms;
using TelnoVik.KZ.OfficeInterop;

namespace TelnoVik.KZ.COM.Forms.PvsoReports
{
	/// <summary>
	/// Late-bound COM dispatch with a fixed Guid and ProgId lets script hosts create this class by
	/// name and call its public methods.
	/// </summary>
	[ComVisible(true)]
	[Guid("5EB85078-984B-49BF-92DB-E5C2E6F6AAD2")]
	[ProgId("TelnoVik.KZ.COM.PvsoPrintHelper")]
	[ClassInterface(ClassInterfaceType.AutoDispatch)] //Метод доступен для использования в поздней привязке (Для работы в MacroBuilder).
	public class PvsoPrintHelper
	{
		private IKZ KZ { get; }

		private IOptions _options;
		private IReferences _references;
		private ILsList _lsList;
		private IOfficeService _officeService;
		private PvsoPrinter _printer;
		private IScriptService _scriptService;
		private IRegistries _registries;
		private IUserInteraction _userInteraction;

		public PvsoPrintHelper()
		{
			// Every service field below is resolved from this single application instance.
			KZ = new KZApp(false);
			this._options = KZ.GetService<IOptions>();
			this._references = KZ.GetService<IReferences>();
			this._lsList = KZ.GetService<ILsList>();
			this._scriptService = KZ.GetService<IScriptService>();
			this._registries = KZ.GetService<IRegistries>();
			this._userInteraction = KZ.GetService<IUserInteraction>();

			// The office service is created before the printer, because the printer wraps it and
			// the default page limit checks which office is selected.
			_officeService = OfficeHelper.CreateOfficeService(_options);
			_printer = new PvsoPrinter(_officeService);

			// Print templates are looked up in FssBenefits\PrintTemplates under the folder
			// returned by GetZplPathForLS.
			_printer.Parameters.XltPath = Path.Combine(_options.GetZplPathForLS(), "FssBenefits", "PrintTemplates");
			var maxWorksheetCount = _options.Get("MaxSheets", "печать").ToInt();
			// A MaxSheets value below 1 falls back to a default. For example, 0 with Excel among
			// the selected office flags gives 600, and 0 otherwise gives 200.
			if (maxWorksheetCount < 1) // дефолтное значение для Excel-а
				maxWorksheetCount = _officeService.GetSelectedOffice().HasFlag(OfficeKind.Excel) ? 600 : 200;

			_printer.Parameters.MaxWorksheetCount = maxWorksheetCount;
			// Each flag is on only when its option equals exactly 1, so a value such as 2 leaves
			// it off.
			_printer.Parameters.CanRemoveUnusedRows = _options.Get("DelEmpty", "pvso").ToInt() == 1;
			_printer.Parameters.CanRemoveAllRemarks = _options.Get("DelRemarks", "pvso").ToInt() == 1;
			_printer.Parameters.NotPrintDate = _options.Get("NotPrnDate", "pvso").ToInt() == 1;
			// ToDictionary builds a separate dictionary, so the printer keeps a snapshot of the
			// document types taken when it is constructed.
			_printer.Parameters.TypeDocs = _references.TypeDocs.ToDictionary(x => x.Key, x => x.Value);
			// The lambda captures _scriptService, so every address the printer formats goes
			// through AddressHelper with that service.
			_printer.Parameters.MakeAddressStr =
				(int index, string region, string district, string city, string colony, string street, string house, string building, string flat, string country) =>
					AddressHelper.MakeAddressStr(_scriptService, index, region, district, city, colony, street, house, building, flat, country);
		}

		/// <summary>
		/// Builds a rowset holding cntRow empty extra rows, and a cntRow of zero or less gives
		/// none. ExtraRows is cast to List&lt;PvsoExtraRow&gt; to append rows, and that cast throws
		/// InvalidCastException if the property holds another list type.
		/// </summary>
		public IPvsoExtraRowset CreatePvsoExtraRowset(int cntRow)
		{
			var result = new PvsoExtraRowset();
			for (int i = 0; i < cntRow; i++)
			{
				((List<PvsoExtraRow>)result.ExtraRows).Add(new PvsoExtraRow());
			}
			return result;
		}

		/// <summary>
		/// Печать пакета на доставку
		/// </summary>
		/// <param name="fileName">Имя файла в формате PVSO</param>
		/// <param name="extraRowset">Дополнительный строки для каждой ИЗ (ИЗ под номером 0 - не задействуется)</param>
		public void PrintPvsoClaims(string fileName, object extraRowset)
		{
			var serializer = new PvsoSerializer();
			// Printing runs only when the file was read successfully. COM callers pass the extra
			// rows as a plain object, so it is cast here.
			var result = serializer.ReadFile(fileName)
				.OnSuccess(rowset => _printer.PrintClaims(rowset, (IPvsoExtraRowset) extraRowset));
			// Failures are turned into an exception carrying the error text, while a canceled
			// result returns quietly.
			if (result.IsFailure && !result.IsCanceled)
				throw new Exception(result.Error);
		}

		/// <summary>
		/// Получить заполненного посредника
		/// </summary>
		/// <param name="idOrg">Идентификатор организации</param>
		/// <returns></returns>
		public IPvsoDataInsurer GetDataInsurer(int idOrg)
		{
			// The indexer throws KeyNotFoundException when idOrg is not among the known
			// enterprises.
			var enterprise = ((IDictionary<int, IEnterprise>)_references.Enterprises)[idOrg];
			return new PvsoInsurerDataGetter(enterprise, _lsList, _options, _references);
		}

		public void PrintDisabledChildrenClaims(object table, int idOrg)
		{
			// AskWhatPrint returns an empty list when the dialog is dismissed, so nothing is
			// printed.
			var listSel = AskWhatPrint();
			foreach (var sel in listSel)
			{
				if (sel.IsChecked)
				{
					switch (sel.Id)
					{
						case Claim:
							ClaimDisabledChildrenPrinter claimPrinter = new ClaimDisabledChildrenPrinter();
							claimPrinter.Print(table, idOrg);
							break;
						case Inventory:
							InventoryPrinter printerList = new InventoryPrinter();
							printerList.Print(table, idOrg, TypeClaims.DisabledChildren);
							break;
					}
				}
			}
		}

		public void PrintFuneralCostsClaims(object table, int idOrg, string msg)
		{
			var listSel = AskWhatPrint();
			foreach (var sel in listSel)
			{
				if (sel.IsChecked)
				{
					switch (sel.Id)
					{
						case Claim:
							ClaimFuneralCostsPrinter claimPrinter = new ClaimFuneralCostsPrinter();
							claimPrinter.Print(table, idOrg);
							// The message is reported as information only after the claim has
							// printed and only when it is non-empty.
							if (msg.Length > 0)
							{
								_userInteraction.MakeReport(UserInteractionEventLevel.Information, msg);
							}
							break;
						case Inventory:
							InventoryPrinter printerList = new InventoryPrinter();
							printerList.Print(table, idOrg, TypeClaims.FuneralCosts);
							break;
					}
				}
			}
		}

		/// <summary>
		/// Each constant serves as both the id and the title of a choice, and the switch cases
		/// match on these ids.
		/// </summary>
		private const string Claim = "Заявление";
		private const string Inventory = "Опись документов";

		private IList<SelectBoxElem> AskWhatPrint()
		{
			// The claim is preselected and the inventory is not.
			var listSel = new List<SelectBoxElem>
				{
					new SelectBoxElem {Id = Claim, Title = Claim, Subtitle = "", IsChecked = true},
					new SelectBoxElem {Id = Inventory, Title = Inventory, Subtitle = "", IsChecked = false}
				};
			ISelectBoxElem[] compArr = listSel.ToArray();
			// The array shares its elements with listSel, since array covariance requires
			// reference types, so the user's IsChecked changes show up in the list that is
			// returned.
			if (SelectBox.Show(compArr, "Выберите документы для печати", "", TypeSelectBox.SELECT_BOX))
			{
				return listSel;
			}
			return new List<SelectBoxElem>();
		}

		public void PrintInfPersons(object table, int idOrg)
		{
			var prnTable = (usefulLib.IPrnTable)table;
			var fbReg = _registries.GetFssBenefitRegistry();
			var selectedTn = new List<int>();
			using (var bagFactory = new KTable(prnTable))
			{
				// When no records are marked, every row is taken; otherwise only the marked rows
				// are taken.
				var hasMarkedRecords = prnTable.HasMarkedRecords();

				bagFactory.ForEach((record, rcr) =>
				{
					if (hasMarkedRecords && !prnTable.IsRecordMarked(rcr))
						return;
					selectedTn.Add(record["C_FIO"].Atoi());
				});
			}
			// The collected C_FIO numbers are printed as one Multiple-type InformationPersons job,
			// and any error or warning is shown to the user.
			var result = fbReg.GetBenefitLogic().PrintPvsoDocumentByPersons(selectedTn, idOrg, FssBenefitKind.InformationPersons, FssBenefitPrintType.Multiple);
			UserInteractionHelpers.ReportErrorOrWarning(_userInteraction, result);
		}
	}
}
