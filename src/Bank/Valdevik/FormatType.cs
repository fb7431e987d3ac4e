/*
 * Valdevik file format choices; values are explicit and 1 is unused.
 */
namespace TelnoVik.KZ.COM.Bank.Valdevik
{
  using System;

  [Serializable]
  public enum FormatType
  {
    NotDefined = 0,

    Old = 2,

    Format201706 = 3
  }
}
