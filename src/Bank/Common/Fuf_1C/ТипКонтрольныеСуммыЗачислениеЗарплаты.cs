/*
 * Payroll control totals: the inherited record count plus the total amount as text.
 */
namespace TelnoVik.KZ.COM.Bank.Common.Fuf_1C
{
    public class ТипКонтрольныеСуммыЗачислениеЗарплаты : ТипКонтрольныеСуммыОткрытиеСчетов
    {
        public string СуммаИтого { get; set; }
    }
}
