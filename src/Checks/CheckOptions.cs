using System;
using System.Collections.Generic;
using System.Linq;
using TelnoVik.KZ.COM.Bank.Common.Helpers;
using TelnoVik.KZ.COM.Checks.Enums;
using TelnoVik.KZ.Common;
using TelnoVik.KZ.OfficeInterop;
using usefulLib;

namespace TelnoVik.KZ.COM.Checks
{
	/// <summary>
	/// Класс настроек.
	/// </summary>
	class CheckOptions
	{
		public List<int> FssPaysNuCodes { get; set; }

		/// <summary> Группа типов начислений. </summary>
		public List<GroupType> GroupList = new List<GroupType>();

		/// <summary> Блок типов начислений, которые выводить как есть.</summary>
		public List<int> NotMergedNuList { get; set; }

		/// <summary> Блок типов начислений, у которых РВ надо брать из колонки "РВ"</summary>
		public List<int> RvFromMainPropNuList { get; set; }

		/// <summary> Колонка из какой таблицы насчислений(Таблица 31, Таблица 36) брать данные по РВ </summary>
		public int RvTvhColumn { get; set; }

		/// <summary> Флаг объединения колонок по внешнему коду.  </summary>
		public bool MergeRows { get; set; }

		/// <summary> Флаг объединения колонок по установленному свойству.  </summary>
		public bool MergeRowsByProp { get; set; }

		/// <summary>
		/// Always true; it is not read from settings.
		/// </summary>
		public bool PrintPartItog { get { return true; } }

		/// <summary>Печать полного квитка с табелем</summary>
		public bool PrintTabel { get; set; }

		public PageOrientation Orientation { get; set; } = PageOrientation.Portrait;

		public bool AutoFitColumnWidth { get; set; } = true;

		/// <summary>Признак печати начислений ФСС</summary>
		public bool PrintFssPays { get; set; }

		public CheckType CheckType { get; set; } = CheckType.Check200;

		public PrintFormat PrintFormat
		{
			// Always Excel; there is no setting for it.
			get { return PrintFormat.Excel; }
		}

		/// <summary>
		/// Использовать Electronic Pay Sheet.
		/// </summary>
		public bool UseEpp { get; set; }

		public bool PrintNuExtCode { get; set; } = true;

		/// <summary>
		/// Режим печати в Excel.
		/// </summary>
		public ExcelPrintMode ExcelPrintMode { get; private set; }

		/// <summary>
		/// Опции сохранения квитков.
		/// </summary>
		public CheckSave CheckSaveOptions { get; set; }

		/// <summary>
		/// Каталог для сохранения.
		/// </summary>
		public string SaveDirectory { get; set; }

		/// <summary>
		/// Коды налогов для расстановки в правой стороне.
		/// </summary>
		public string RTaxCodes { get; set; }

		/// <summary>
		/// Выводить справочную информацию на квитке.
		/// </summary>
		public string NalogSims { get; set; }

		/// <summary>
		/// Печатать нулевой квиток.
		/// </summary>
		public bool PrintNullCheck { get; set; }

		/// <summary>
		/// Печатать нулевую часть квитка (место под подписи директора и бухглалтера).
		/// </summary>
		public bool PrintNullPartCheck { get; set; }

		/// <summary>
		/// Выводить дату выплаты в отдельной строчке.
		/// </summary>
		public bool PrintPayDateInNextRow { get; set; }

		/// <summary>
		/// Выводить дату выплаты вместо тиипа начислений.
		/// </summary>
		public bool PrintPayDateInsteadCodeName { get; set; }

		/// <summary>
		/// Выводить дату выплаты после типа начислений.
		/// </summary>
		public bool PrintPayDateAfterCodeName { get; set; }

		//> не выводит дату выплаты в отдельной строке, заменяет дату выплаты в отдельной строке
		//или допечатывает после текста начисления (только для тех, которые есть) - Rev1.8-01.35.3088

		/// <summary>
		/// Выводить дату выплаты в каком-либо виде.
		/// </summary>
		public bool PrintPayDate
		{
			get { return PrintPayDateInNextRow || PrintPayDateInsteadCodeName || PrintPayDateAfterCodeName; }
		}

		/// <summary>
		/// Признак печати нулевого долга
		/// Rev1.8-01.35.3164I
		/// </summary>
		public bool NoPrintNullDolg { get; set; }

		/// <summary>
		/// Признак длинного внутреннего кода
		/// </summary>
		public bool LongNuName { get; set; }

		/// <summary>
		/// Сколько строк в квитке считается достаточным для вывода закрепительного блока Rev1.8-01.35.3048
		/// </summary>
		public int WshCountRow { get; set; }

		/// <summary>
		/// Page breaks are needed only when every slip goes onto one worksheet and a positive row
		/// threshold is set. InitSettings replaces a zero threshold with 70.
		/// </summary>
		public bool NeedPageBreak { get { return (WshCountRow > 0) && (ExcelPrintMode == ExcelPrintMode.AllChecksOneWsh); } }

		/// <summary>
		/// Служит для перекодировки начислений до их объединения
		/// </summary>
		public Dictionary<int, int> RecodeNuList { get; set; }

		/// <summary>
		/// Always true; it is not read from settings.
		/// </summary>
		public bool GroupByIspDolg { get { return true; } }

		public bool GroupBySource { get { return GroupList.Contains(GroupType.Source); } }

		/// <summary>
		/// Группировка по предмету затрат
		/// </summary>
		public bool GroupBySubject { get { return GroupList.Contains(GroupType.Subject); } }

		/// <summary>
		/// Способ объединения времени в одно значение
		/// </summary>
		public CheckCollectTimeSummType CollectTimeSummType { get; set; }

		/// <summary>
		/// Keys not listed in the switch are ignored. Each cast assumes the caller sends that key
		/// with the matching type, such as an int for "UseEpp" or a bool for "PrintTabel"; a
		/// different type throws InvalidCastException.
		/// </summary>
		public void Init(IMapVariant nastr)
		{
			for (bool ok = nastr.InitIterator(); ok; ok = nastr.Next())
			{
				var key = (string)nastr.GetCurKey();
				var value = nastr.GetCurValue();

				switch (key)
				{
					case "UseEpp": UseEpp = ((int)value > 0); break;
					case "ExcelPrintMode": ExcelPrintMode = (ExcelPrintMode)value; break;
					case "CheckSaveOptions": CheckSaveOptions = (CheckSave)value; break;
					case "SaveDirectory": SaveDirectory = (string)value; break;
					case "NoPrintNullDolg": NoPrintNullDolg = ((int)value > 0); break;
					case "AutoFitColumnWidth": AutoFitColumnWidth = (int)value != 0; break;
					case "PrintNalogInfo": NalogSims = ((string)value).TrimEnd(); break;
					// Each time this key arrives the table is rebuilt. Pairs with a code below 1
					// on either side are dropped. When a source code repeats, the first mapping
					// wins.
					case "RecodeNuBeforeMerge":
						RecodeNuList = new Dictionary<int, int>();
						var recodeIterator = (IMapString)value;
						for (bool okkk = recodeIterator.InitIterator(); okkk; okkk = recodeIterator.Next())
						{
							var from = recodeIterator.GetCurKey().ToInt();
							var to = recodeIterator.GetCurValue().ToInt();
							if ((from >= 1) && (to >= 1) && !RecodeNuList.ContainsKey(from))
							{
								RecodeNuList.Add(from, to);
							}
						}
						break;
					// The value is a ';'-separated list. Empty and unrecognised parts are skipped.
					// GroupList is only appended to, so calling Init again adds duplicate entries,
					// which is harmless for the Contains checks.
					case "GroupType":
						var parts = ((string)value).Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
						for (var j = 0; j < parts.Length; j++)
						{
							var groupType = parts[j].ToEnum(GroupType.NotSet);
							if (groupType != GroupType.NotSet)
							{
								GroupList.Add(groupType);
							}
						}
						break;
					// An int with no matching CheckType falls back to Check200.
					case "CheckType": CheckType = ((int)value).ToEnum(CheckType.Check200); break;
					case "PrintTabel": PrintTabel = (bool)value; break;
					case "PrintFssPays": PrintFssPays = (bool)value; break;
					case "CollectTimeSummType": CollectTimeSummType = (CheckCollectTimeSummType)value; break;
					case "PrintNuExtCode": PrintNuExtCode = (int)value > 0; break;
				}
			}
		}
	}
}
