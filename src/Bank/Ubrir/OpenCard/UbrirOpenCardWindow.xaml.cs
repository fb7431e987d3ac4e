/*
 * Code-behind for the open-card dialog, bound to the view model it receives. OK sets DialogResult
 * to true before closing, while Esc closes without setting it, which WPF reports as false.
 */
using System.Windows;
using System.Windows.Controls;

namespace TelnoVik.KZ.COM.Bank.Ubrir.OpenCard
{
    /// <summary>
    /// Interaction logic for UbrirOpenCardWindow.xaml
    /// </summary>
    public partial class UbrirOpenCardWindow : Window
    {
        public UbrirOpenCardWindow(UbrirOpenCardWindowsVm vm)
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
