/*
 * Registry entry pairing one person's data with that person's check rows.
 */
namespace TelnoVik.KZ.COM.ChecksRegistry.Interfaces
{
  using System.Collections.Generic;

  public interface IChecksRegistryItem
  {
    IChecksRegistryPersonData PersonData { get; set; }

    IList<IChecksRegistryCheckRow> CheckRows { get; set; }
  }
}
