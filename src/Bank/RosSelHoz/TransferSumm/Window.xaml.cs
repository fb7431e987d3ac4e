/*
 * Code-behind of the transfer dialog: it sets the view model as DataContext and closes on either
 * button, but only OK sets DialogResult to true.
 */
using System.Windows;

namespace TelnoVik.KZ.COM.Bank.RosSelHoz.TransferSumm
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
            DialogResult = true;
            Close();
        }

        private void buttonEsc_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
