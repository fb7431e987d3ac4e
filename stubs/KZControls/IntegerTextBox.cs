// Stand-in for the KZ host's IntegerTextBox control (KZControls): a text box that takes digits only.
using System.Linq;
using System.Windows.Controls;
using System.Windows.Input;

namespace TelnoVik.KZ.Controls
{
    public class IntegerTextBox : TextBox
    {
        protected override void OnPreviewTextInput(TextCompositionEventArgs e)
        {
            e.Handled = !e.Text.All(char.IsDigit);
            base.OnPreviewTextInput(e);
        }
    }
}
