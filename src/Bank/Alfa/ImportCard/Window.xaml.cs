/*
 * Code-behind of the card-import dialog: browse asks the view model for a file name, OK closes
 * with DialogResult true, Esc closes without setting it.
 */
using System.Windows;

namespace TelnoVik.KZ.COM.Bank.Alfa.ImportCard
{
  public partial class Window : System.Windows.Window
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
      DialogResult = true;
      Close();
    }

    private void buttonEsc_Click(object sender, RoutedEventArgs e)
    {
      Close();
    }
  }
}
