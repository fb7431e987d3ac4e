/*
 * Code-behind of the transfer dialog: it binds the given view model, and either button closes the
 * window, with OK also setting DialogResult to true.
 */
using System.Windows;

namespace TelnoVik.KZ.COM.Bank.Tinkoff.TransferSumm
{
    public partial class TinkoffTransferSummWindow
    {
        public TinkoffTransferSummWindow(TinkoffTransferSummWindowsVm vm)
        {
            InitializeComponent();
            DataContext = vm;
        }

        private void buttonOk_Click(object sender, RoutedEventArgs e)
        {
            // WPF allows setting DialogResult only on a window opened with ShowDialog; Esc leaves
            // it unset.
            DialogResult = true;
            Close();
        }

        private void buttonEsc_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
