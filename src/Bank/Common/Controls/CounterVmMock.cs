/*
 * Design-time sample: the value 123 with format D5 displays as "00123".
 */
namespace TelnoVik.KZ.COM.Bank.Common.Controls
{
    public class CounterVmMock : CounterVm
    {
        public CounterVmMock()
        {
            Value = 123;
            Caption = "Порядковый номер файла за день";
            Format = "D5";
        }
    }
}
