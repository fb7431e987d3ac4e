/*
 * Code-behind for the import window. The given view model becomes the DataContext, and the file
 * button writes the picked file name into that model's DialogOptions.FilePath. OK closes with
 * DialogResult true, while cancel closes without setting it.
 */
using Microsoft.Win32;
using TelnoVik.KZ.COM.Bank.Common.Interfaces;
using TelnoVik.KZ.COM.Bank.Vtb.ImportCard;


namespace TelnoVik.KZ.COM.Bank.Common.Forms
{
	/// <summary>
	/// Логика взаимодействия для ImportWindowBase.xaml
	/// </summary>
	public partial class ImportWindowBase
	{
		#region public methods

		public ImportWindowBase(WindowsVm vm)
		{
			InitializeComponent();
			DataContext = vm;
		}

		#endregion

		#region private methods

		private void ButtonFilePath_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			// Does nothing if the DataContext is not a WindowsVm or has no dialog options.
			IImportDialogOptions dialogOptions = (DataContext as WindowsVm)?.DialogOptions;
			if (dialogOptions == null)
				return;
			// No Filter is set, so the picker lists every file type.
			var dialog = new OpenFileDialog
				{
					RestoreDirectory = true
				};
			// ShowDialog returns a nullable bool, and only true means the user confirmed a file.
			bool? dialogResult = dialog.ShowDialog(this);
			if (dialogResult != null && dialogResult.Value)
				dialogOptions.FilePath = dialog.FileName;
		}

		private void buttonOk_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			DialogResult = true;
			Close();
		}

		private void buttonEsc_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			Close();
		}
		#endregion
	}
}
