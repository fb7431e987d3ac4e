/*
 * Builds a registry file's name, then writes the file from a context.
 */
namespace TelnoVik.KZ.COM.ChecksRegistry.Interfaces
{
  internal interface IChecksRegistryFufGenerator
  {
    string GenerateFileName();

    void GenerateFile(string filePath, ChecksRegistryContext checksRegistryContext);
  }
}
