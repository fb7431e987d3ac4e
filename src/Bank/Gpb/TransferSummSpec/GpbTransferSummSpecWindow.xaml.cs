/*
 * Options dialog for the transfer format, its view model and a design-time mock. OK sets
 * DialogResult to true before closing, while Cancel only closes, so a ShowDialog caller sees
 * false. The view model treats the input as valid only when the organization number is positive
 * and the selected date parses as a valid date; the file-number counter is not checked. The mock
 * fills an organization number, today's date and a fresh counter so the window can be previewed.
 */
using System.Windows;
using TelnoVik.KZ.COM.Bank.Common.Controls;
using TelnoVik.KZ.COM.Bank.Common.Forms;
using TelnoVik.KZ.Core;

namespace TelnoVik.KZ.COM.Bank.Gpb.TransferSummSpec
{
    /// <summary>
    /// Interaction logic for GpbTransferSummSpecWindow.xaml
    /// </summary>
    public partial class GpbTransferSummSpecWindow : Window
    {
        public GpbTransferSummSpecWindow(GpbTransferSummSpecWindowsVm vm)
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

    public class GpbTransferSummSpecWindowsVm : WindowsVmBase<GpbTransferSummSpecDialogOptions, GlobalOptions, GpbReferences>
    {
        public GpbTransferSummSpecWindowsVm(GpbTransferSummSpecDialogOptions dialogOptions, GlobalOptions globalOptions, GpbReferences references) : base(dialogOptions, globalOptions, references)
        {
        }

        public override bool AllValuesIsValid()
        {
            // Organization number 0 or a date that does not parse blocks the dialog, whatever the
            // file number is.
            return Options.OrganizationNumber > 0 &&  DialogOptions.SelectedDate.ToKDate().IsValid();
        }
    }

    public class GpbTransferSummSpecWindowsVmMock : GpbTransferSummSpecWindowsVm
    {
        public GpbTransferSummSpecWindowsVmMock()
            : base(new GpbTransferSummSpecDialogOptions(), new GlobalOptions(), new GpbReferences())
        {
            Options.OrganizationNumber = 1;
            DialogOptions.SelectedDate = System.DateTime.Now.ToKDateString();
            // This new counter replaces the one set up by the options constructor, so it lacks the
            // caption, read-only flag and maximum of 35.
            DialogOptions.FileNumberVm = new CounterVm();
        }
    }
}
