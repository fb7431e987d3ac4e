/*
 * Country name only, used as a part of a birthplace.
 */
namespace TelnoVik.KZ.COM.Bank.Common.Fuf_1C
{
    public class БанкТипСтранаМестоРождения
    {
        public string СтранаНазвание { get; set; }
    }
}
