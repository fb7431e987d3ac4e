/*
 * Dialog window in which OK maps one of four radio buttons to a regime code from 0 to 3, sets the
 * return code to 1 and closes. Esc closes and leaves the return code at 27.
 */
using System.Windows;
using System.Windows.Controls;

namespace TelnoVik.KZ.User
{
    /// <summary>
    /// Interaction logic for PanelSzvm.xaml
    /// </summary>
    public partial class PanelSzvm
    {
        private int _retCode = 27; // исходное значение = escape
        public PanelSzvm()
        {
            InitializeComponent();
        }

        private void buttonOk_Click(object sender, RoutedEventArgs e)
        {
            if (RbPrint.IsChecked == true)
                _checkedRegime = 0;
            else if (RbTransfer.IsChecked == true)
                _checkedRegime = 1;
            else if (RbImport.IsChecked == true)
                _checkedRegime = 2;
            else if (RbExcluded.IsChecked == true)
                _checkedRegime = 3;

            _retCode = 1;
            Close();
        }

        private void buttonEsc_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        public int GetRetCode()
        {
            return _retCode;
        }

        /// <summary>
        /// Defaults to 0, so pressing OK with no button checked reports the same regime as RbPrint.
        /// </summary>
        private int _checkedRegime;

        public int GetCheckedRegime()
        {
            return _checkedRegime;
        }
    }
}
