// Stand-in for the KZ host's Ndfl2PrinterForPerson (TelnoVik.KZ.Reporting.Ndfl2): a plain stand-in for the host's print engine that holds what it is given and prints nothing.
using System;
using TelnoVik.KZ.Core;
using usefulLib;

namespace TelnoVik.KZ.Reporting.Ndfl2
{
    /// <summary>
    /// Prints the 2-NDFL certificate of the person in the host's print table. The table's field
    /// layout is the host's own and nothing in the add-in names it, so this stand-in reads nothing
    /// from the table: it says on stdout that the certificate is not printed.
    /// </summary>
    public class Ndfl2PrinterForPerson
    {
        private readonly IOptions _options;
        private readonly IUserInteraction _userInteraction;

        public Ndfl2PrinterForPerson(IOptions options, IUserInteraction userInteraction)
        {
            _options = options;
            _userInteraction = userInteraction;
        }

        public void PrintByTable(IPrnTable table)
        {
            if (table == null)
                throw new ArgumentNullException(nameof(table));
            Console.WriteLine("Печать справки 2-НДФЛ по таблице: в стенде хоста не выполняется");
        }
    }
}
