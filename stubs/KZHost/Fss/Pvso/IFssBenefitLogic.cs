// Stand-in for the KZ host's IFssBenefitLogic (TelnoVik.KZ.Fss.Pvso): the benefits engine's SEDO export of insured
// persons and its printing of PVSO documents for chosen persons.
using System;
using System.Collections.Generic;
using CSharpFunctionalExtensions;
using TelnoVik.KZ.Core;
using TelnoVik.KZ.FSS.ELN.Sedo.Messages;

namespace TelnoVik.KZ.Fss.Pvso
{
    public interface IFssBenefitLogic
    {
        /// <summary>
        /// The SEDO data of the person of the personal account; fails on missing or wrong data, succeeds with a warning
        /// on doubtful data (messages one a line).
        /// </summary>
        Result<InsuredPersonType> GenerateSedoInsuredPerson(ILSData ls, DateTime fireDate, SedoExportOptions options);

        /// <summary>Writes the person's SEDO file into the folder path and gives its full name.</summary>
        Result<string> ExportSedoInsuredPerson(InsuredPersonWithTn person, int idOrg, string path);

        Result PrintPvsoDocumentByPersons(IList<int> tns, int idOrg, FssBenefitKind kind, FssBenefitPrintType printType);
    }
}
