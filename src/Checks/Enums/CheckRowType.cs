/*
 * Kinds of check rows, such as income, deduction, pay and debt.
 */
namespace TelnoVik.KZ.COM.Checks.Enums
{
  public enum CheckRowType
  {
    NotDefined,

    Income,

    Deduction,

    Pay,

    Ost,

    Debt,

    FssPay,

    NaturIncome
  }
}
