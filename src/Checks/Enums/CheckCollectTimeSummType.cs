/*
 * Flags choosing sums, times or both (value 3) collected by Mv.
 */
namespace TelnoVik.KZ.COM.Checks.Enums
{
  using System;

  [Flags]
  public enum CheckCollectTimeSummType
  {
    NotDefined = 0,

    SummByMv = 1,
    
    TimeByMv = 2
  }
}
