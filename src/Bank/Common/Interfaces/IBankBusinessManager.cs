/*
 * Contract for a bank business manager: shared services, global, dialog and reference settings,
 * and the bank work of importing people, validating them, naming and writing the output file and
 * printing a report. The type parameters tie person type, options and references together, as the
 * Alfa BusinessManager does.
 */
namespace TelnoVik.KZ.COM.Bank.Common.Interfaces
{
  using System.Collections.Generic;
  using KZ.Core.Reporting;

  public interface IBankBusinessManager<TPersData, TDialogOptions, TGlobalOptions, TReference>
    where TPersData : IPersonData
    where TDialogOptions : class, IBankDialogOptions, new()
    where TGlobalOptions : class, IBankOptions, new()
    where TReference : References, new()
  {
    ManagersCommon ManagersCommon { get; }

    BankCommon BankCommon { get; }

    TGlobalOptions GlobalOptions { get; set; }

    TDialogOptions DialogOptions { get; set; }

    TReference References { get; set; }

    void PrintReport(object partData, IEnumerable<TPersData> persons, int personsCount, string xltPath);

    string GenerateFileName();

    void GenerateFile(string path, IEnumerable<TPersData> persons);

    bool AllDataValid(IEnumerable<TPersData> persons);

    List<TPersData> ImportData();

    int EnterpriseId { get; }
  }
}
