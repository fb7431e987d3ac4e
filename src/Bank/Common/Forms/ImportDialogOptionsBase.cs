/*
 * Holds the import dialog's settings as properties that serialize as XML attributes. Each setter
 * goes through the base SetProperty, and its bool result is treated as "value changed". The period
 * is stored as AbsMonth, the only serialized form of it, while Year and Month are unserialized
 * views kept in step with it in both directions. AsString returns the whole object as XML, or null
 * if serialization fails.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using TelnoVik.KZ.Core;
using TelnoVik.KZ.COM.Bank.Common.Helpers;

namespace TelnoVik.KZ.COM.Bank.Common.Forms
{
	public class ImportDialogOptionsBase : BaseNotifyPropertyChanged, Interfaces.IImportDialogOptions, Interfaces.IBankDialogOptions, Interfaces.IBankOptions, Interfaces.ICanChooseFormatType
	{
		#region fields

		private string _filePath;
		private string _encodingName;
		private int _absMonth;
		private int _year;
		private int _month;
		private bool _chbCheckPasportIsChecked;
		private int _selectedFormatType;

		#endregion

		#region public methods

		public ImportDialogOptionsBase()
		{
			// This constructor default stays in place until a later assignment, such as one made
			// while reading saved settings, replaces it.
			EncodingName = "windows-1251";
		}
		[XmlAttribute]
		public string FilePath
		{
			get { return _filePath; }
			set { SetProperty(ref _filePath, value); }
		}

		[XmlAttribute]
		public string EncodingName
		{
			get { return _encodingName; }
			set { SetProperty(ref _encodingName, value); }
		}

		[XmlAttribute]
		public int AbsMonth
		{
			get { return _absMonth; }
			set
			{
				if (SetProperty(ref _absMonth, value))
				{
					// Writes the backing fields rather than the Year and Month properties, so
					// their setters and RecalcAbsMonth do not run again and the two-way sync
					// cannot loop.
					_year = DateTimeHelpers.AbsMonthToDate(_absMonth).Year;
					_month = DateTimeHelpers.AbsMonthToDate(_absMonth).Month;
				}
			}
		}

		[XmlAttribute]
		public bool ChbCheckPasportIsChecked
		{
			get { return _chbCheckPasportIsChecked; }
			set { SetProperty(ref _chbCheckPasportIsChecked, value); }
		}

		[XmlIgnore]
		public int Year
		{
			get { return _year; }
			set
			{
				// Only an actual change recomputes AbsMonth.
				if (SetProperty(ref _year, value))
					RecalcAbsMonth();
			}
		}

		[XmlIgnore]
		public int Month
		{
			get { return _month; }
			set
			{
				if (SetProperty(ref _month, value))
					RecalcAbsMonth();
			}
		}

		private void RecalcAbsMonth()
		{
			// Both parts must be positive. Right after construction both are 0, so setting only
			// Year leaves AbsMonth untouched until Month is set too, and a DateTime is never built
			// with month 0.
			if (_year <= 0 || _month <= 0)
				return;
			// Goes through the AbsMonth setter, which derives the same year and month back into
			// the fields.
			AbsMonth = DateTimeHelpers.ToAbsMonth(new DateTime(_year, _month, 1));
		}

		[XmlIgnore]
		public string ImportDir => Path.GetDirectoryName(_filePath);
		[XmlIgnore]
		public string AsString => SaveGenericSerializer<ImportDialogOptionsBase>.Serialize(this);
		[XmlIgnore]
		public BankOptionsState State { get; set; }

		public DialogType DialogType => DialogType.ImportCard;
		[XmlIgnore]
		public List<ReferenceItem> AvailableFormatTypes { get; set; }
		public int SelectedFormatType
		{
			get { return _selectedFormatType; }
			set { SetProperty(ref _selectedFormatType, value); }
		}

		#endregion
	}
}
