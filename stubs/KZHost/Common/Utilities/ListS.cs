// Stand-in for the KZ host's ListS (TelnoVik.KZ.Common.Utilities): a list that scripts reach through IListS.
// Collections derive from it (class XListS : ListS<X>); the XML serializer sees a plain list.
using System.Collections.Generic;

namespace TelnoVik.KZ.Common.Utilities
{
    public class ListS<T> : List<T>, IListS
    {
        public ListS()
        {
        }

        public ListS(IEnumerable<T> items) : base(items)
        {
        }

        object IListS.Item(int index) => this[index];

        void IListS.Add(object item) => Add((T)item);
    }
}
