/*
 * Supplies the fixed lookup lists for this bank: card type names, one Excel file type, and
 * payment-system codes with captions, all filled in the constructor. GetCardTypesSuffix maps a
 * card type name from the CardTypes list to a two-letter suffix.
 */
using System.Collections.Generic;
using TelnoVik.KZ.COM.Bank.Common;

namespace TelnoVik.KZ.COM.Bank.Gpb
{

    public class GpbReferences : References
    {
        /// <summary>
        /// Payment-system codes paired with captions; the first entry has an empty code.
        /// </summary>
        public List<ReferenceItem> PaySystems { get; set; }
        public GpbReferences()
        {
            // Each card type entry uses the same text for its code and its caption.
            CardTypes = new List<ReferenceItem>
                {
                    new ReferenceItem("Classic", "Classic"),
                    new ReferenceItem("Standart", "Standart"),
                    new ReferenceItem("Gold", "Gold"),
                    new ReferenceItem("Platinum", "Platinum"),
                    new ReferenceItem("Premium", "Premium"),
                    new ReferenceItem("Unembossed", "Unembossed")
                };
            FileTypes = new List<ReferenceItem>
                {
                    new ReferenceItem(((int)FileType.Xls).ToString(), "Excel")
                };

            PaySystems = new List<ReferenceItem>
            {
                new ReferenceItem("", "Международная платежная система"),
                new ReferenceItem("M", "Национальная платежная система \"МИР\""),
                new ReferenceItem("MM", "Карты МИР-Maestro"),
                new ReferenceItem("MJ", "Карты МИР-JCB"),
                new ReferenceItem("MIRRZD", "Кампусные карты МИР-Maestro РЖД"),
                new ReferenceItem("MIRRSM", "Кампусные карты МИР-Maestro РСМ РЖД"),
            };
        }

        /// <summary>
        /// Matching is exact and case-sensitive, so "Gold" gives "GL", while "gold", null or any
        /// unknown name leaves the suffix empty.
        /// </summary>
        public static string GetCardTypesSuffix(string value)
        {
            var suffix = string.Empty;
            switch (value)
            {
                case "Classic":
                    suffix = "CL";
                    break;
                case "Standart":
                    suffix = "ST";
                    break;
                case "Gold":
                    suffix = "GL";
                    break;
                case "Platinum":
                    suffix = "PL";
                    break;
                case "Premium":
                    suffix = "PR";
                    break;
                case "Unembossed":
                    suffix = "UN";
                    break;
            }
            return suffix;
        }
    }
}
