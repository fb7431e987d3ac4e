/*
 * Code-behind for the card-import dialog: the constructor installs the view model as DataContext,
 * the file button hands file choice to it, OK closes with DialogResult true, and Esc just closes.
 */
using System.Windows;
using System.Windows.Forms;

namespace TelnoVik.KZ.COM.Bank.Tinkoff.ImportCard
{
    /// <summary>
    ///     Interaction logic for TinkoffCardImportWindow.xaml
    /// </summary>
    public partial class TinkoffImportCardWindow
    {
        public TinkoffImportCardWindow(TinkoffImportCardWindowsVm vm)
        {
            InitializeComponent();
            DataContext = vm;
        }

        /// <summary>
        /// The as-cast with ?. makes the click do nothing when DataContext is not this view model.
        /// </summary>
        private void ButtonFilePath_Click(object sender, RoutedEventArgs e)
        {
            (DataContext as TinkoffImportCardWindowsVm)?.AskFileName(this);
        }
        
        private void buttonOk_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
            Close();
        }

        private void buttonEsc_Click(object sender, RoutedEventArgs e)
        {
            // DialogResult stays unset here, so ShowDialog reports false to the caller.
            Close();
        }
    }
}
