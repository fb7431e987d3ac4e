/*
 * Code-behind for the export dialog: it binds the given view model, closes with a true
 * DialogResult on OK, and closes without setting it on cancel.
 */
using System.Windows;

namespace TelnoVik.KZ.COM.Bank.Gpb.TransferSumm
{
    public partial class Window : System.Windows.Window
    {
        public Window(WindowsVm vm)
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
