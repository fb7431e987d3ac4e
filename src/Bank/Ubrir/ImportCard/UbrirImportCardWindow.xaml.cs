/*
 * Code-behind for the card-import dialog, bound to its view model. The browse button passes this
 * window to the view model's AskFileName and does nothing if the DataContext is another type. OK
 * sets DialogResult to true before closing, while Esc closes without setting it, which WPF reports
 * as false.
 */
using System.Windows;
using System.Windows.Controls;
using TelnoVik.KZ.COM.Bank.Common.Helpers;

namespace TelnoVik.KZ.COM.Bank.Ubrir.ImportCard
{
    /// <summary>
    /// Interaction logic for UbrirImportCardWindow.xaml
    /// </summary>
    public partial class UbrirImportCardWindow : Window
    {
        public UbrirImportCardWindow(UbrirImportCardWindowsVm vm)
        {
            InitializeComponent();
            DataContext = vm;
        }

        private void ButtonFilePath_Click(object sender, RoutedEventArgs e)
        {
            (DataContext as UbrirImportCardWindowsVm)?.AskFileName(this);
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
