/*
 * Design-time sample: value 55 with three digits, so ValueAsString gives "055".
 */
namespace TelnoVik.KZ.COM.Bank.Common.Controls
{
    public class CounterWithSettingsVmMock : CounterWithSettingsVm
    {
        public CounterWithSettingsVmMock()
        {
            Counter.Caption = "Порядковый номер файла";
            Counter.Value = 55;
            CounterSettings.Value = 3;
        }
    }
}
