/*
 * Birthplace model whose constructor creates each part only for a non-blank argument.
 */
using System;

namespace TelnoVik.KZ.COM.Bank.Common.Fuf_1C
{
    public class БанкТипМестоРождения
    {
        /// <summary>
        /// Passing empty strings leaves all four parts null, and XML serialization also relies on
        /// this parameterless constructor.
        /// </summary>
        public БанкТипМестоРождения() : this("", "", "", "")
        {
        }

        public БанкТипМестоРождения(string country, string region, string district, string city)
        {
            // Blank parts stay null and are omitted. Trailing spaces are trimmed, so "X  " becomes
            // "X", while a region of " " yields no Регион.
            if (!String.IsNullOrWhiteSpace(country))
            {
                Страна = new БанкТипСтранаМестоРождения { СтранаНазвание = country.TrimEnd() };
            }
            if (!String.IsNullOrWhiteSpace(region))
            {
                Регион = new БанкТипРегионМестоРождения { РегионНазвание = region.TrimEnd() };
            }
            if (!String.IsNullOrWhiteSpace(district))
            {
                Район = new БанкТипРайонМестоРождения { РайонНазвание = district.TrimEnd() };
            }
            if (!String.IsNullOrWhiteSpace(city))
            {
                НаселенныйПункт = new БанкТипНаселенныйПунктМестоРождения { НаселенныйПунктНазвание = city.TrimEnd() };
            }
        }
        public БанкТипСтранаМестоРождения Страна { get; set; }
        public БанкТипРегионМестоРождения Регион { get; set; }
        public БанкТипРайонМестоРождения Район { get; set; }
        public БанкТипНаселенныйПунктМестоРождения НаселенныйПункт { get; set; }
    }
}
