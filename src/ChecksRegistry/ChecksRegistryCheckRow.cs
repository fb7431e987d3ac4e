/*
 * One slip line in a registry: row type, name, external code, sum and Rv. ToString formats the sum
 * and Rv with ToStringF2, ahead of the type.
 */
using TelnoVik.KZ.Common;
using TelnoVik.KZ.COM.Checks.Enums;
using TelnoVik.KZ.COM.ChecksRegistry.Interfaces;

namespace TelnoVik.KZ.COM.ChecksRegistry
{
    public class ChecksRegistryCheckRow : IChecksRegistryCheckRow
    {
        public CheckRowType CheckRowType { get; set; }

        public string Name { get; set; }

        public int ExtCode { get; set; }

        public double Summ { get; set; }

        public double Rv { get; set; }

        public override string ToString()
        {
            return string.Format("Code:{0} Name:{1} Summ:{2} Rv:{3} Type:{4}", ExtCode, Name, Summ.ToStringF2(), Rv.ToStringF2(), CheckRowType);
        }
    }
}
