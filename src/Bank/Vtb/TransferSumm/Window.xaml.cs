/*
 * Code-behind for the transfer dialog: binds the given view model and closes with or without
 * confirmation.
 */
using System.Windows;

namespace TelnoVik.KZ.COM.Bank.Vtb.TransferSumm
{
    /// <summary>
    /// Interaction logic for Window.xaml
    /// </summary>
    public partial class Window : System.Windows.Window
    {
        public Window(WindowsVm vm)
        {
            InitializeComponent();
            DataContext = vm;
        }

        private void buttonOk_Click(object sender, RoutedEventArgs e)
        {
            // ShowDialog returns true only through this handler; the Esc handler leaves
            // DialogResult unset.
            DialogResult = true;
            Close();
        }

        private void buttonEsc_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
