/*
 * Code-behind of the import dialog. The view model arrives through the constructor as DataContext,
 * and the browse button asks it for a file name. OK and cancel both close the window.
 */
using System.Windows;
using TelnoVik.KZ.COM.Bank.Common.Forms;
using TelnoVik.KZ.COM.Bank.Common.Helpers;

namespace TelnoVik.KZ.COM.Bank.Gpb.ImportCard
{
    /// <summary>
    /// Interaction logic for Window.xaml
    /// </summary>
    public partial class Window
    {
        public Window(WindowsVm vm)
        {
            InitializeComponent();
            DataContext = vm;
        }

        private void ButtonFilePath_Click(object sender, RoutedEventArgs e)
        {
            (DataContext as WindowsVm)?.AskFileName(this);
        }

        private void buttonOk_Click(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult before Close makes ShowDialog return true. The cancel button
            // leaves it unset, so ShowDialog returns false.
            DialogResult = true;
            Close();
        }

        private void buttonEsc_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
