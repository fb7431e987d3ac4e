/*
 * A locality's name and abbreviation, used inside a bank address.
 */
namespace TelnoVik.KZ.COM.Bank.Common.Fuf_1C
{
    public class БанкТипНаселенныйПункт
    {
        public string НаселенныйПунктНазвание { get; set; }
        public string НаселенныйПунктСокращение { get; set; }
    }
}
