/*
 * A district's name and abbreviation, used inside a bank address.
 */
namespace TelnoVik.KZ.COM.Bank.Common.Fuf_1C
{
    public class БанкТипРайон
    {
        public string РайонНазвание { get; set; }
        public string РайонСокращение { get; set; }
    }
}
