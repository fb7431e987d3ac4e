/*
 * Code-behind for the 6-NDFL/RSV dialog. It binds to the view-model it is given, confirms with a
 * true result on OK, and lets the user choose the pack folder through a Windows Forms folder
 * browser.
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
    public partial class NdflRsvDialog
    {
        public NdflRsvDialog(NdflRsvDialogVm vm)
        {
            InitializeComponent();
            DataContext = vm;
        }

        private void buttonOk_Click(object sender, RoutedEventArgs e)
        {
            // NdflRsvComparator.ShowComparatorDialog treats only a true DialogResult as
            // confirmation.
            DialogResult = true;
            Close();
        }

        private void ButtonPackDirectory_Click(object sender, RoutedEventArgs e)
        {
            var vm = DataContext as NdflRsvDialogVm;
            if (vm == null) return;
            var dialog = new FolderBrowserDialog { Description = @"Укажите путь до каталога с пачками", SelectedPath = vm.PackDirectory };
            var resultDlg = dialog.ShowDialog();
            // Cancelling the browser leaves the current folder unchanged.
            if (resultDlg != System.Windows.Forms.DialogResult.OK) return;
            vm.PackDirectory = dialog.SelectedPath;
        }
    }
}
