/*
 * Options dialog for the open-card format bound to the given view model; OK sets DialogResult to
 * true before closing, while Cancel just closes, so a ShowDialog caller sees false.
 */
using System.Windows;

namespace TelnoVik.KZ.COM.Bank.Gpb.OpenCard
{
    /// <summary>
    /// Логика взаимодействия для Window.xaml
    /// </summary>
    public partial class Window : System.Windows.Window
    {
        public Window(WindowsVm vm)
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
