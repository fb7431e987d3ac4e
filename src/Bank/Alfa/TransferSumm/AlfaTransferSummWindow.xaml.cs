/*
 * Code-behind for the transfer dialog that uses the given view model as its DataContext. OK sets
 * DialogResult to true before closing. Esc only closes, so a modal ShowDialog returns false.
 */
using System.Windows;

namespace TelnoVik.KZ.COM.Bank.Alfa.TransferSumm {
  public partial class AlfaTransferSummWindow : Window {

    public AlfaTransferSummWindow(AlfaTransferSummWindowsVm vm) {
      InitializeComponent();
      DataContext = vm;
    }

    private void buttonOk_Click(object sender, RoutedEventArgs e) {
      DialogResult = true;
      Close();
    }

    private void buttonEsc_Click(object sender, RoutedEventArgs e) {
      Close();
    }
  }
}
