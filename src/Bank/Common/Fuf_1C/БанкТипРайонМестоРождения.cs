/*
 * District name only, used as a part of a birthplace.
 */
namespace TelnoVik.KZ.COM.Bank.Common.Fuf_1C
{
    public class БанкТипРайонМестоРождения
    {
        public string РайонНазвание { get; set; }
    }
}
