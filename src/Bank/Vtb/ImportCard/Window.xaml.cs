/*
 * Code-behind for the card-import dialog. The file button is delegated to the view model, OK
 * closes with a true DialogResult, and Esc closes without setting one.
 */
using System.Windows;

namespace TelnoVik.KZ.COM.Bank.Vtb.ImportCard
{
    public partial class Window : System.Windows.Window
    {
        public Window(WindowsVm vm)
        {
            InitializeComponent();
            DataContext = vm;
        }

        /// <summary>
        /// The null-conditional call makes the click do nothing when DataContext is not a
        /// WindowsVm.
        /// </summary>
        private void ButtonFilePath_Click(object sender, RoutedEventArgs e)
        {
            (DataContext as WindowsVm)?.AskFileName(this);
        }

        private void buttonOk_Click(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult to true is what ShowDialog returns to the caller. Esc leaves it
            // unset, so ShowDialog then returns false.
            DialogResult = true;
            Close();
        }

        private void buttonEsc_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
