// Stand-in for the KZ host's IAPropBE (usefulLib): the set of properties of a calculation code, compared as a whole.
using System;
using System.Collections.Generic;
using System.Linq;

namespace usefulLib
{
    public interface IAPropBE
    {
        /// <summary>1 when other holds the same properties, else 0.</summary>
        int IsEq(IAPropBE other);
    }

    public class APropBE : IAPropBE
    {
        public APropBE()
        {
        }

        public APropBE(IEnumerable<string> properties)
        {
            foreach (var property in properties)
                Properties.Add(property);
        }

        public SortedSet<string> Properties { get; } = new SortedSet<string>(StringComparer.OrdinalIgnoreCase);

        public int IsEq(IAPropBE other)
        {
            return other is APropBE prop && Properties.SetEquals(prop.Properties) ? 1 : 0;
        }

        public override string ToString() => string.Join(" ", Properties);
    }
}
