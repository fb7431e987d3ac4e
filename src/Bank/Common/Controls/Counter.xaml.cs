using System.Windows;
using System.Windows.Controls;

namespace TelnoVik.KZ.COM.Bank.Common.Controls
{
    /// <summary>
    /// Simple counter with caption, textbox and two buttons up and down. Buttons can change counter value between min and max
    /// </summary>
    public partial class Counter : UserControl
    {
        /// <summary>
        /// The parameterless constructor lets the control be placed in XAML. The DataContext can
        /// still be replaced by a binding, as CounterWithSettings does.
        /// </summary>
        public Counter() : this(new CounterVm())
        {
        }

        public Counter(CounterVm vm)
        {
            InitializeComponent();
            DataContext = vm;
        }

        /// <summary>
        /// Steps only while inside the range, so the buttons never push Value past MaxValue or
        /// below MinValue.
        /// </summary>
        private void ButtonUp_OnClick(object sender, RoutedEventArgs e)
        {
            var vm = DataContext as CounterVm;
            if (vm == null || vm.Value >= vm.MaxValue) return;
            vm.Value++;
        }

        private void ButtonDown_OnClick(object sender, RoutedEventArgs e)
        {
            var vm = DataContext as CounterVm;
            if (vm == null || vm.Value <= vm.MinValue) return;
            vm.Value--;
        }
    }
}
