/*
 * Registry settings: month, whether only selected records are processed, which extra sums to
 * include, target folder, bank and checks per file.
 */
namespace TelnoVik.KZ.COM.ChecksRegistry.Interfaces
{
  using KZ.COM.Bank.Common;

  internal interface IChecksRegistryOptions
  {
    int SelectedMonth { get; set; }

    bool ProcessSelectedLs { get; set; }

    bool IncludeMnimSum { get; set; }

    bool IncludeOstDolg { get; set; }

    string DestDirectory { get; set; }

    Bank SelectedBank { get; set; }

    string OneFileChecksCount { get; set; }
  }
}
