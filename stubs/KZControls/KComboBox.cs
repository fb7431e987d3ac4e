// Stand-in for the KZ host's KComboBox control (KZControls): a plain combo box.
using System.Windows.Controls;

namespace TelnoVik.KZ.Controls
{
    public class KComboBox : ComboBox
    {
    }
}
