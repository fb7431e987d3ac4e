/*
 * A region's name and abbreviation, used inside a bank address.
 */
namespace TelnoVik.KZ.COM.Bank.Common.Fuf_1C
{
    public class БанкТипРегион
    {
        public string РегионНазвание { get; set; }
        public string РегионСокращение { get; set; }
    }
}
