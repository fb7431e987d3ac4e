/*
 * Code-behind for the transfer-spec dialog, with the view model as data context. OK closes with
 * DialogResult true; Esc closes without it, so ShowDialog reports false.
 */
using System.Windows;

namespace TelnoVik.KZ.COM.Bank.Tinkoff.TransferSummSpec
{
    public partial class TinkoffTransferSummSpecWindow
    {
        public TinkoffTransferSummSpecWindow(TinkoffTransferSummSpecWindowsVm vm)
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
