/*
 * Code-behind for the shared bank dialog window; the given view model becomes its data context, OK
 * closes with a true result, and the path button fills in the import file for the import dialog.
 */
using System.Windows;
using Microsoft.Win32;

namespace TelnoVik.KZ.COM.Bank.Valdevik.Forms
{
    public partial class Window
    {
        public Window(VmBase vm)
        {
            InitializeComponent();
            DataContext = vm;
        }

        private void buttonOk_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			// Setting DialogResult to true is what makes ShowDialog return true to the caller.
			DialogResult = true;
			Close();
		}

		private void buttonEsc_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			// Closing without setting DialogResult tells the caller the dialog was cancelled.
			Close();
		}

        private void ButtonFilePath_Click(object sender, RoutedEventArgs e)
        {
            // The file picker applies only to the import dialog; the other view models leave the
            // path alone.
            var vm = this.DataContext as ImportCardVm;
            if (vm == null)
                return;
            var fileDialog = new OpenFileDialog {RestoreDirectory = true};
            // Value is true only when the user confirmed a file.
            if (fileDialog.ShowDialog(this).Value)
            {
                vm.DialogOptions.FilePath = fileDialog.FileName;
            }
        }
    }
}
