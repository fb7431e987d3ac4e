// Stand-in for the KZ host's IPvsoDataInsurer (TelnoVik.KZ.Fss.Pvso.ComVisibleData): the insurer's data for the PVSO
// documents, as a script reads it.
using System.Runtime.InteropServices;

namespace TelnoVik.KZ.Fss.Pvso.ComVisibleData
{
    [ComVisible(true)]
    public interface IPvsoDataInsurer
    {
        /// <summary>The insurer's FSS registration number.</summary>
        string RegNum { get; }

        /// <summary>The payer's FSS registration number: ФССНОМ0 for a separate division (КПОДЧ ending in 2), else RegNum.</summary>
        string PayerRegNum { get; }

        /// <summary>The subordination code (КПОДЧ).</summary>
        string KodPodch { get; }

        string Inn { get; }
        string Kpp { get; }
        string Name { get; }
        string FullName { get; }

        /// <summary>The name of the FSS office.</summary>
        string FssName { get; }

        string Address { get; }
        string Phone { get; }
        string Email { get; }

        /// <summary>Who signs the documents: position and name.</summary>
        string Signatory { get; }
    }
}
