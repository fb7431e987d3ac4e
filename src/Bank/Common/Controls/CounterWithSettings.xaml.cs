using System.Windows.Controls;

namespace TelnoVik.KZ.COM.Bank.Common.Controls
{
    /// <summary>
    /// Counter with settings - caption, textbox and two buttons up and down.
    /// Also settings - MinimumNumberOfChar. In this settings the minimum number of digits is set. 
    /// Buttons can change counter value between min and max. Settings can be configurated.
    /// </summary>
    public partial class CounterWithSettings : UserControl
    {
        public CounterWithSettings() : this(new CounterWithSettingsVm())
        {
        }

        public CounterWithSettings(CounterWithSettingsVm vm)
        {
            InitializeComponent();
            DataContext = vm;
        }
    }
}
