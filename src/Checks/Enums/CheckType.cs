/*
 * Check kinds whose values equal the numbers in their names.
 */
namespace TelnoVik.KZ.COM.Checks.Enums
{
  public enum CheckType
  {
    Check201 = 201,

    Check200 = 200
  }
}
