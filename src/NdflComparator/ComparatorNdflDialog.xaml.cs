/*
 * Code-behind for the 2-NDFL/6-NDFL parameter dialog. The window binds to the view-model it is
 * given, closes with a true result on OK, and lets the user pick the pack folder with a Windows
 * Forms folder browser.
 */
using System.Windows;
using System.Windows.Forms;
using TelnoVik.KZ.COM.Properties;
using MessageBox = System.Windows.MessageBox;

namespace TelnoVik.KZ.COM.NdflComparator
{
    /// <summary>
    /// Представление диалогового окна
    /// </summary>
    public partial class ComparatorNdflDialog
    {
        public ComparatorNdflDialog(ComparatorNdflDialogVm vm)
        {
            InitializeComponent();
            DataContext = vm;
        }

        private void buttonOk_Click(object sender, RoutedEventArgs e)
        {
            // The caller reads DialogResult after ShowDialog returns and treats only true as
            // confirmation.
            DialogResult = true;
            Close();
        }

        private void ButtonPackDirectory_Click(object sender, RoutedEventArgs e)
        {
            var vm = DataContext as ComparatorNdflDialogVm;
            if (vm == null) return;
            // The browser opens at the folder already chosen. Only an OK result writes the new
            // path back, through the setter that also refreshes the OK button.
            var dialog = new FolderBrowserDialog { Description = @"Укажите путь до каталога с пачками", SelectedPath = vm.PackDirectory };
            var resultDlg = dialog.ShowDialog();
            if (resultDlg != System.Windows.Forms.DialogResult.OK) return;
            vm.PackDirectory = dialog.SelectedPath;
        }

    }
}
