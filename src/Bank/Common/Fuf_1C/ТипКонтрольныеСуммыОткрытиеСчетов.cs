/*
 * Control total for account opening, holding only the record count.
 */
namespace TelnoVik.KZ.COM.Bank.Common.Fuf_1C
{
    public class ТипКонтрольныеСуммыОткрытиеСчетов
    {
        public int КоличествоЗаписей { get; set; }
    }
}
