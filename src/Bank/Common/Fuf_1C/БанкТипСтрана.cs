/*
 * A country's name and code, used inside a bank address.
 */
namespace TelnoVik.KZ.COM.Bank.Common.Fuf_1C
{
    public class БанкТипСтрана
    {
        public string СтранаНазвание { get; set; }
        public string СтранаКод { get; set; }
    }
}
