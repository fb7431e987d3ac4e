/*
 * Code-behind for a WPF window bound to a ComparatorVm. OK closes the window with DialogResult
 * true, Esc closes it without setting a result, and a folder picker writes the chosen path into
 * the view model.
 */
namespace TelnoVik.KZ.COM.SzvmRsvComparator.Form
{
	using System.Windows;

	///<summary>
	/// Логика взаимодействия для ComparatorForm.xaml
	///</summary>
	public partial class ComparatorForm
	{
		public ComparatorForm(ComparatorVm vm)
		{
			InitializeComponent();

			DataContext = vm;
		}

		private void buttonOk_Click(object sender, RoutedEventArgs e)
		{
			DialogResult = true;
			Close();
		}

		private void buttonEsc_Click(object sender, RoutedEventArgs e)
		{
			// DialogResult is left unset here, so a modal caller's ShowDialog returns false.
			Close();
		}

		private void ButtonPackDirectory_Click(object sender, RoutedEventArgs e)
		{
			var vm = DataContext as ComparatorVm;
			if (vm == null)
			{
				return;
			}
			var dialog = new System.Windows.Forms.FolderBrowserDialog
			{
				Description = "Укажите путь до каталога с пачками РСВ и СЗВ-М",
				SelectedPath = vm.PackDirectory
			};
			var res = dialog.ShowDialog();
			// Only an OK result replaces PackDirectory. On cancel, the path that seeded
			// SelectedPath is kept.
			if (res == System.Windows.Forms.DialogResult.OK)
			{
				vm.PackDirectory = dialog.SelectedPath;
			}
		}
	}
}
