/*
 * Code-behind for a window bound to a WindowsVm, with the view model set as its DataContext. OK
 * closes the window with DialogResult true, and cancel closes it without setting a result.
 */
using TelnoVik.KZ.COM.Bank.Vtb.ImportCard;

namespace TelnoVik.KZ.COM.Bank.Common.Forms
{
	/// <summary>
	/// Логика взаимодействия для WindowBase.xaml
	/// </summary>
	public partial class WindowBase
	{
		#region public methods

		public WindowBase(WindowsVm vm)
		{
			InitializeComponent();
			DataContext = vm;
		}

		#endregion

		#region private methods
		private void ButtonFilePath_Click(object sender, System.Windows.RoutedEventArgs e)
		{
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
