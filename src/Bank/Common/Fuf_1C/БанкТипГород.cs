/*
 * A city's name and abbreviation, used inside a bank address.
 */
namespace TelnoVik.KZ.COM.Bank.Common.Fuf_1C
{
    public class БанкТипГород
    {
        public string ГородНазвание { get; set; }
        public string ГородСокращение { get; set; }
    }
}
