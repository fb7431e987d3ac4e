/*
 * Sets the given view model as the data context. OK sets DialogResult to true and closes the
 * window. Esc closes it without setting the result, so the caller does not get true.
 */
using System.Windows;

namespace TelnoVik.KZ.COM.Bank.Ubrir.TransferSumm
{
    /// <summary>
    /// Логика взаимодействия для UbrirTransferSummWindow.xaml
    /// </summary>
    public partial class UbrirTransferSummWindow
	{
		public UbrirTransferSummWindow(UbrirTransferSummWindowsVm vm)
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
			Close();
		}
	}
}
