// Stand-in for the KZ host's AddressHelper (TelnoVik.KZ.Core.Helpers): an address written out from its parts.
using System.Collections.Generic;
using System.Linq;

namespace TelnoVik.KZ.Core.Helpers
{
    public static class AddressHelper
    {
        /// <summary>
        /// "620014, Россия, Свердловская обл, Екатеринбург г, Ленина ул, д. 5, корп. 2, кв. 10": the parts in this order,
        /// empty ones (and an index of 0) left out. The host formats through its scripts; the stand-in needs none.
        /// </summary>
        public static string MakeAddressStr(IScriptService scriptService, int index, string region, string district, string city,
            string colony, string street, string house, string building, string flat, string country)
        {
            var parts = new List<string>
            {
                index > 0 ? index.ToString("000000") : "",
                country,
                region,
                district,
                city,
                colony,
                street,
                Prefixed("д. ", house),
                Prefixed("корп. ", building),
                Prefixed("кв. ", flat)
            };
            return string.Join(", ", parts.Select(p => (p ?? "").Trim()).Where(p => p.Length > 0));
        }

        private static string Prefixed(string prefix, string value)
        {
            return string.IsNullOrWhiteSpace(value) ? "" : prefix + value.Trim();
        }
    }
}
