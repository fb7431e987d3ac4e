/*
 * A WPF window that edits a ChecksRegistryDialogVm bound as its DataContext. Its buttons step the
 * selected month, choose the output folder through a WinForms folder dialog, and ask the view
 * model to select accounts. OK sets DialogResult to true before closing. Esc only closes, so a
 * modal ShowDialog returns false.
 */
using System.Windows;
using System.Windows.Forms;
using TextBox = System.Windows.Controls.TextBox;

namespace TelnoVik.KZ.COM.ChecksRegistry.Dialog
{
    /// <summary>
    /// Interaction logic for ChecksRegistryDialog.xaml
    /// </summary>
    public partial class ChecksRegistryDialog : Window
    {
        public ChecksRegistryDialog(ChecksRegistryDialogVm vm)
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

        /// <summary>
        /// Each handler does nothing if DataContext is not the view model. The folder dialog opens
        /// at the current DestDirectory, and cancelling leaves DestDirectory unchanged.
        /// </summary>
        private void ButtonPackDirectory_Click(object sender, RoutedEventArgs e)
        {
            if (!(DataContext is ChecksRegistryDialogVm vm))
            {
                return;
            }

            var folderDialog = new FolderBrowserDialog()
            {
                Description = "Укажите каталог для выгрузки реестра",
                SelectedPath = vm.DestDirectory
            };
            if (folderDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                vm.DestDirectory = folderDialog.SelectedPath;
            }
        }

        private void ButtonDown_Click(object sender, RoutedEventArgs e)
        {
            if (!(DataContext is ChecksRegistryDialogVm vm))
            {
                return;
            }

            // SelectedMonth is a plain number stepped by one; any limits or side effects belong to
            // the view model's setter.
            vm.SelectedMonth--;
        }

        private void ButtonUp_Click(object sender, RoutedEventArgs e)
        {
            if (!(DataContext is ChecksRegistryDialogVm vm))
            {
                return;
            }

            vm.SelectedMonth++;
        }

        private void ButtonSelectLsWithCard_OnClick(object sender, RoutedEventArgs e)
        {
            (DataContext as ChecksRegistryDialogVm)?.SelectLs();
        }
    }
}
