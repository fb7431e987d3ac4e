/*
 * Flags for saving checks; subdirectory choices and silent mode combine, NoSave is 0.
 */
using System;

namespace TelnoVik.KZ.COM.Checks.Enums
{
  [Flags]
  public enum CheckSave
  {
    NoSave = 0,

    SaveToSubDirSystemMonth = 1,
    
    SaveToSubDirCurrentDate = 2,
    
    SilentMode = 4,
  }
}
