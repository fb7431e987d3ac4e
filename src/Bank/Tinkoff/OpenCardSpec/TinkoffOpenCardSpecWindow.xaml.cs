/*
 * Code-behind of the open-card register dialog: the view model becomes DataContext, OK closes with
 * DialogResult true, and Esc closes leaving it unset, which ShowDialog reports as false.
 */
#region Usings

using System.Windows;
using TelnoVik.KZ.COM.Bank.Common.Forms;
using TelnoVik.KZ.Forms;

#endregion

namespace TelnoVik.KZ.COM.Bank.Tinkoff.OpenCardSpec
{
    /// <summary>
    ///     Interaction logic for TinkoffOpenCardSpecWindow.xaml
    /// </summary>
    public partial class TinkoffOpenCardSpecWindow : Window
    {
        public TinkoffOpenCardSpecWindow(TinkoffOpenCardSpecWindowsVm vm)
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
