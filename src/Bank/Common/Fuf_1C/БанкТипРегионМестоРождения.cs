/*
 * Region name only, used as a part of a birthplace.
 */
namespace TelnoVik.KZ.COM.Bank.Common.Fuf_1C
{
    public class БанкТипРегионМестоРождения
    {
        public string РегионНазвание { get; set; }
    }
}
