/*
 * Grouping choices, with NotSet as the default zero value.
 */
namespace TelnoVik.KZ.COM.Checks.Enums
{
  public enum GroupType
  {
    NotSet,

    IspDolgn,

    Source,

    Subject
  }
}
