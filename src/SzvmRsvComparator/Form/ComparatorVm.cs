/*
 * Holds and validates the main form's settings and exposes them through IComparatorOptions: a pack
 * directory, a begin date, an end date and the UseKzData flag. Each setter stores a changed value
 * and raises notifications. The IDataErrorInfo indexer validates one named property, or all of
 * them when given null or empty, and ButtonOkIsEnabled mirrors that full check. PeriodBegin and
 * PeriodEnd give the month bounds that SzvmHelper.FillData compares as absolute months.
 */
namespace TelnoVik.KZ.COM.SzvmRsvComparator.Form
{
	using System;
	using System.ComponentModel;
	using System.IO;

	using TelnoVik.KZ.Core;

	public class ComparatorVm : BaseNotifyPropertyChanged, IDataErrorInfo, IComparatorOptions
	{
		#region Поля

		private string _packDirectory;

		private System.DateTime _dateBegin;

		private System.DateTime _dateEnd;

		private bool _useKzData;
		#endregion

		#region Свойства

		/// <summary>
		/// Путь до каталога с пачками РСВ и СЗВ-М 
		/// </summary>
		public string PackDirectory
		{
			get
			{
				return _packDirectory;
			}
			set
			{
				if (value == _packDirectory)
				{
					return;
				}
				_packDirectory = value;
				OnPropertyChanged("ButtonOkIsEnabled");
				OnPropertyChanged("PackDirectory");
			}
		}

		/// <summary>
		/// Доступность кнопки OK
		/// </summary>
		public bool ButtonOkIsEnabled
		{
			get
			{
				return string.IsNullOrEmpty(this[null]);
			}
		}

		/// <summary>
		/// Дата начала периода
		/// </summary>
		public DateTime DateBegin
		{
			get
			{
				return _dateBegin;
			}
			set
			{
				if (value.Equals(_dateBegin))
				{
					return;
				}
				_dateBegin = value;
				// Both dates are announced because the ordering rule ties them together, so the
				// view re-reads the errors of each date after either one changes.
				OnPropertyChanged("ButtonOkIsEnabled");
				// IDataErrorInfo DateBegin <-> DateEnd
				OnPropertyChanged("DateEnd");
				OnPropertyChanged("DateBegin");
			}
		}

		public DateTime PeriodBegin
		{
			get
			{
				return DateBegin.ToFirstDayInMonth();
			}
		}
		/// <summary>
		/// Дата окончания периода
		/// </summary>
		public DateTime DateEnd
		{
			get
			{
				return _dateEnd;
			}
			set
			{
				if (value.Equals(_dateEnd))
				{
					return;
				}
				_dateEnd = value;
				OnPropertyChanged("ButtonOkIsEnabled");
				// IDataErrorInfo DateBegin <-> DateEnd
				OnPropertyChanged("DateBegin");
				OnPropertyChanged("DateEnd");
			}
		}

		public DateTime PeriodEnd
		{
			get
			{
				return _dateEnd.ToLastDayInMonth();
			}
		}

		public bool UseKzData
		{
			get
			{
				return _useKzData;
			}
			set
			{
				if (value == _useKzData)
				{
					return;
				}
				_useKzData = value;
				OnPropertyChanged("UseKzData");
			}
		}

		#endregion

		#region Реализация IDataErrorInfo

		/// <summary>
		/// Проверка полей на валидность.
		/// </summary>
		public string this[string columnName]
		{
			get
			{
				// Checks return the first failure in this order: begin date, end date, ordering,
				// then directory. Null means every requested check passed.
				var all = string.IsNullOrEmpty(columnName);
				if (all || columnName == "DateBegin")
				{
					if (!DateBegin.IsValid())
					{
						return "Неверно указана дата начала периода";
					}
				}
				if (all || columnName == "DateEnd")
				{
					if (!DateEnd.IsValid())
					{
						return "Неверно указана дата окончания периода";
					}
				}
				if (all || (columnName == "DateBegin") || (columnName == "DateEnd"))
				{
					// The ordering rule runs only once both dates are valid, and equal dates pass.
					if (DateBegin.IsValid() && DateEnd.IsValid())
					{
						if (DateEnd < DateBegin)
						{
							return "Дата начала периода должна быть ранее даты конца периода";
						}
					}
				}
				if (all || columnName == "PackDirectory")
				{
					if (string.IsNullOrEmpty(PackDirectory))
					{
						return "Не указан каталог с данными для сверки";
					}
					// The path must exist, not just be non-empty, and the file system is queried
					// each time this runs.
					if (!Directory.Exists(PackDirectory))
					{
						return "Указанный каталог не существует";
					}
				}
				return null;
			}
		}

		/// <summary>
		/// Информация об ошибке в связанном объекте (пока не реализуем).
		/// </summary>
		public string Error
		{
			get; private set;
		}

		#endregion
	}
}
