// Stand-in for the KZ host's IEnterprise and IEnterpriseList (TelnoVik.KZ.Core): the enterprises (организации) and
// their variables (ИМЯП, ИНН, БИК, ...).
using System.Collections.Generic;

namespace TelnoVik.KZ.Core
{
    public interface IEnterprise
    {
        /// <summary>The enterprise's name (its variable ИМЯП).</summary>
        string Name { get; }

        /// <summary>The value of the enterprise's variable; "" when it is not set.</summary>
        string Var(string name);
    }

    public interface IEnterpriseList : IReadOnlyDictionary<int, IEnterprise>
    {
        /// <summary>The id of the main enterprise.</summary>
        int BaseId { get; }
    }
}
