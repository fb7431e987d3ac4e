/*
 * One check row in the registry: its row type, name, code, sum and Rv.
 */
namespace TelnoVik.KZ.COM.ChecksRegistry.Interfaces
{
  using TelnoVik.KZ.COM.Checks.Enums;

  public interface IChecksRegistryCheckRow
  {
    CheckRowType CheckRowType { get; }

    string Name { get; }

    int ExtCode { get; }

    double Summ { get; }

    double Rv { get; }
  }
}
