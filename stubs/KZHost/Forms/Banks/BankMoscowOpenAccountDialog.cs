// Stand-in for the KZ host's BankMoscowOpenAccountDialog (TelnoVik.KZ.Forms.Banks): headless, it prints the choices
// of its view model and returns the default answer, OK with them.
using System;
using System.Windows;

namespace TelnoVik.KZ.Forms.Banks
{
    public class BankMoscowOpenAccountDialog : Window
    {
        private readonly BankMoscowOpenAccountVm _vm;

        public BankMoscowOpenAccountDialog(BankMoscowOpenAccountVm vm)
        {
            _vm = vm;
            DataContext = vm;
            Title = "Открытие счетов (Банк Москвы)";
        }

        public new bool? ShowDialog()
        {
            Console.WriteLine(Title + ": " + _vm);
            return true;
        }
    }
}
