/*
 * A street's name and abbreviation, used inside a bank address.
 */
namespace TelnoVik.KZ.COM.Bank.Common.Fuf_1C
{
    public class БанкТипУлица
    {
        public string УлицаНазвание { get; set; }
        public string УлицаСокращение { get; set; }
    }
}
