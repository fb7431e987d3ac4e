/*
 * Holds and validates the settings edited in the dialog: a pack directory, a begin date, an end
 * date and three flags that choose which report data to use. Each setter stores a changed value
 * and raises change notifications. The IDataErrorInfo indexer checks one named property, or every
 * property when given null or empty, and ButtonOkIsEnabled is true only when that full check finds
 * nothing. PeriodBegin and PeriodEnd turn the chosen dates into month bounds.
 */
namespace TelnoVik.KZ.COM.SzvmRsvComparator.Form
{
	using System;
	using System.ComponentModel;
	using System.IO;

	using TelnoVik.KZ.Core;

	public class ComparatorDialogVm : BaseNotifyPropertyChanged, IDataErrorInfo
	{
		#region Поля

		private string _packDirectory;

		private System.DateTime _dateBegin;

		private System.DateTime _dateEnd;

		private bool _flSzvm;

		private bool _flSzvstag;

		private bool _flRsv;

		#endregion

		#region Свойства

		/// <summary>
		/// Путь до каталога с пачками РСВ
		/// </summary>
		public string PackDirectory
		{
			get
			{
				return _packDirectory;
			}
			set
			{
				// An equal value returns before any notification, so rebinding the same path
				// raises no events.
				if (value == _packDirectory)
				{
					return;
				}
				_packDirectory = value;
				// ButtonOkIsEnabled has no setter. Announcing it makes the view read it again,
				// which reruns the full validation, including the Directory.Exists check.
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
				// Passing null sets the indexer's all flag, so the first error found among the
				// dates and the directory disables OK.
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
				// Both dates are announced because the indexer's ordering rule links them. Without
				// this, a stale ordering error would stay on the date that did not change.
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
				return DateEnd.ToLastDayInMonth();
			}
		}
		
		/// <summary>
		/// Использовать данные СЗВ-СТАЖ
		/// </summary>
		public bool FlSzvstag
		{
			get
			{
				return _flSzvstag;
			}
			set
			{
				if (value == _flSzvstag)
				{
					return;
				}
				_flSzvstag = value;
				OnPropertyChanged("FlSzvstag");
			}
		}

		/// <summary>
		/// Использовать данные РСВ
		/// </summary>
		public bool FlRsv
		{
			get
			{
				return _flRsv;
			}
			set
			{
				if (value == _flRsv)
				{
					return;
				}
				_flRsv = value;
				OnPropertyChanged("FlRsv");
			}
		}
		public bool FlSzvm
		{
			get
			{
				return _flSzvm;
			}
			set
			{
				if (value == _flSzvm)
				{
					return;
				}
				_flSzvm = value;
				OnPropertyChanged("FlSzvm");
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
				// The checks run in a fixed order and return the first message: begin date, end
				// date, their ordering, then the directory. A null result means every requested
				// check passed.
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
					// The ordering check is skipped while either date is invalid, so only the more
					// specific invalid-date message is shown.
					if (DateBegin.IsValid() && DateEnd.IsValid())
					{
						// Equal dates pass. Only an end date strictly earlier than the begin date
						// is rejected.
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
					// A non-empty path is not enough; the folder must exist. The file system is
					// queried on every validation, so a folder removed after it was selected is
					// reported the next time the view asks.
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
