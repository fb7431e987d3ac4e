/*
 * Base view model for import windows, built from dialog options, global options, references and an
 * absolute month mtek. The constructor offers the years from one before to one after mtek's year,
 * plus all twelve month names, and presets the options' Year and Month from mtek. It also
 * subscribes to the options' change events, so that picking a format type rebuilds the open-file
 * Filter. It calls the handler once itself, so Filter matches the starting format.
 * AllValuesIsValid and AskFileName then read and write the same DialogOptions.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using Microsoft.Win32;
using TelnoVik.KZ.COM.Bank.Common.Helpers;
using TelnoVik.KZ.COM.Bank.Common.Interfaces;
using TelnoVik.KZ.Core;


namespace TelnoVik.KZ.COM.Bank.Common.Forms
{
	public class ImportWindowVmBase<TDialogOptions, TGlobalOptions, TReference> : WindowsVmBase<TDialogOptions, TGlobalOptions, TReference>
		where TDialogOptions : class, IBankDialogOptions, IImportDialogOptions
		where TGlobalOptions : IBankOptions
		where TReference : References
	{
		#region public methods

		public ImportWindowVmBase(TDialogOptions dialogOptions, TGlobalOptions globalOptions, TReference references, int mtek)
			: base(dialogOptions, globalOptions,
				references)
		{
			const int yearsCnt = 1;
			Years = new Dictionary<int, string>();
			// With mtek in year Y the loop adds Y-1, Y and Y+1; the ContainsKey check keeps Add
			// from throwing on a repeated key.
			for (int year = DateTimeHelpers.AbsMonthToDate(mtek).Year - yearsCnt; year <= DateTimeHelpers.AbsMonthToDate(mtek).Year + yearsCnt; year++)
			{
				if (!Years.ContainsKey(year))
					Years.Add(year, year.ToString());
			}
			Months = new Dictionary<int, string>();
			for (int i = 1; i <= 12; i++)
				Months.Add(i, DateTimeHelpers.GetMonthName(i, true));

			// Year is assigned before Month, and options that rebuild a combined period from both,
			// as ImportDialogOptionsBase does, wait until both are positive.
			DialogOptions.Year = DateTimeHelpers.AbsMonthToDate(mtek).Year;
			DialogOptions.Month = DateTimeHelpers.AbsMonthToDate(mtek).Month;
			// Only options derived from BaseNotifyPropertyChanged are watched; for any others,
			// Filter keeps the value computed below.
			if (DialogOptions is BaseNotifyPropertyChanged v)
				v.PropertyChanged += DialogOptions_PropertyChanged;

			 // This direct call with the SelectedFormatType name sets Filter before any real
			 // change event arrives.
			 DialogOptions_PropertyChanged(this, new PropertyChangedEventArgs(nameof(ICanChooseFormatType.SelectedFormatType)));
		}

		private void DialogOptions_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (DialogOptions is ICanChooseFormatType formatTypeOptions && e.PropertyName == nameof(ICanChooseFormatType.SelectedFormatType))
			{
				// An int with no matching FileType member falls back to FileType.NotSet.
				Filter = FileTypeHelper.GetFilter(formatTypeOptions.SelectedFormatType.ToEnum(FileType.NotSet));
			}
		}

		public string Filter { get; set; }

		public IDictionary<int, string> Years { get; }

		public IDictionary<int, string> Months { get; }

		public override bool AllValuesIsValid()
		{
			if (!string.IsNullOrWhiteSpace(DialogOptions.FilePath))
			{
				// If the options do not implement IDataErrorInfo, the error is null, and that
				// counts as valid.
				return string.IsNullOrWhiteSpace((DialogOptions as IDataErrorInfo)?.Error);
			}
			return false;
		}

		public void AskFileName(Window owner)
		{
			var dialog = new OpenFileDialog
				{
					RestoreDirectory = true,
					Filter = Filter
				};
			bool? dialogResult = dialog.ShowDialog(owner);
			if (dialogResult != null && dialogResult.Value)
				DialogOptions.FilePath = dialog.FileName;
		}

		/// <summary>
		/// The format choice is shown only when the options implement ICanChooseFormatType.
		/// </summary>
		public bool FormatTypeVisibile => DialogOptions is ICanChooseFormatType;

		#endregion
	}
}
