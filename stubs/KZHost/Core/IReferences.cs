// Stand-in for the KZ host's IReferences, IVidInfo and IDepartment (TelnoVik.KZ.Core): the host's references.
using TelnoVik.KZ.Core.SharedEnums;

namespace TelnoVik.KZ.Core
{
    public interface IReferences
    {
        /// <summary>The kinds of calculation rows (виды начислений/удержаний) by internal code.</summary>
        IReference<ushort, IVidInfo> Tvx { get; }

        IReference<int, IDepartment> Departments { get; }

        IReference<int, IEnterprise> Enterprises { get; }

        /// <summary>The external codes of the sources of financing by internal code.</summary>
        IReference<int, string> Sources { get; }

        /// <summary>The external codes of the cost objects by internal code.</summary>
        IReference<int, string> Subjects { get; }

        /// <summary>The names of the identity document kinds by code.</summary>
        IReference<int, string> TypeDocs { get; }
    }

    /// <summary>A kind of calculation row.</summary>
    public interface IVidInfo
    {
        int IntCode { get; }

        /// <summary>The calculation algorithm.</summary>
        int Alg { get; }

        /// <summary>The place of the kind in the calculation order.</summary>
        int CalcOrder { get; }
    }

    public interface IDepartment
    {
        string Name { get; }

        /// <summary>The enterprise the department belongs to.</summary>
        int OrgId { get; }
    }
}
