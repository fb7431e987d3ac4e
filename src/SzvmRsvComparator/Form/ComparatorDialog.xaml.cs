/*
 * Code-behind for a WPF dialog whose DataContext is a ComparatorDialogVm. OK closes the dialog
 * with DialogResult true, and a folder picker writes the chosen path into the view model.
 */
namespace TelnoVik.KZ.COM.SzvmRsvComparator.Form
{
	using System.Windows;

	/// <summary>
	/// Логика взаимодействия для ComparatorDialog.xaml
	/// </summary>
	public partial class ComparatorDialog
	{
		public ComparatorDialog(ComparatorDialogVm vm)
		{
			InitializeComponent();

			DataContext = vm;
		}

		private void buttonOk_Click(object sender, RoutedEventArgs e)
		{
			// DialogResult is set before Close so that the caller's ShowDialog returns true.
			DialogResult = true;
			Close();
		}

		private void ButtonPackDirectory_Click(object sender, RoutedEventArgs e)
		{
			var vm = DataContext as ComparatorDialogVm;
			if (vm == null)
			{
				return;
			}
			var dialog = new System.Windows.Forms.FolderBrowserDialog
			{
				Description = "Укажите путь до каталога с пачками",
				SelectedPath = vm.PackDirectory  
			};

			var res = dialog.ShowDialog();
			// Only an OK result overwrites PackDirectory. Cancelling keeps the previous path,
			// which was also used to seed SelectedPath.
			if (res == System.Windows.Forms.DialogResult.OK)
			{
				vm.PackDirectory = dialog.SelectedPath;
			}
		}
	}
}
