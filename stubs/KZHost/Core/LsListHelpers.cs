// Stand-in for the KZ host's LsListHelpers (TelnoVik.KZ.Core): the usual subsets of the list of accounts.
using System.Collections.Generic;
using System.Linq;

namespace TelnoVik.KZ.Core
{
    public static class LsListHelpers
    {
        /// <summary>The marked accounts in the order they were marked.</summary>
        public static IEnumerable<LsListElem> Selected(this ILsList lsList)
        {
            return lsList.Full.Where(e => e.GlobalSelected).OrderBy(e => e.SelectOrder);
        }

        public static IEnumerable<LsListElem> WithReadAccess(this ILsList lsList)
        {
            return lsList.Full.Where(e => e.HasReadAccess);
        }

        public static IEnumerable<LsListElem> VisibleWithCurrentFilter(this ILsList lsList)
        {
            return lsList.Full.Where(e => e.VisibleWithCurrentFilter);
        }
    }
}
