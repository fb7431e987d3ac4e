// Stand-in for the KZ host's Ndfl6v2021BusinessManager (TelnoVik.KZ.Reporting.Ndfl2.Ndfl6): a plain stand-in for part of the host's 6-NDFL engine; it leaves the record as it is.
using System;

namespace TelnoVik.KZ.Reporting.Ndfl2.Ndfl6
{
    public class Ndfl6v2021BusinessManager
    {
        /// <summary>
        /// In the host: spreads a record's monthly incomes of section 1.3 over sections 1.4 and 1.5,
        /// reading fields with getValue and writing them with setValue. The field names are the
        /// host's print-table layout, which nothing in the add-in names, so this stand-in reads and
        /// writes no field.
        /// </summary>
        public static void DivideMonthIncome13To15(Func<string, string> getValue, Action<string, string> setValue)
        {
            if (getValue == null)
                throw new ArgumentNullException(nameof(getValue));
            if (setValue == null)
                throw new ArgumentNullException(nameof(setValue));
        }
    }
}
