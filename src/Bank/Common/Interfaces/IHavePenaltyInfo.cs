/*
 * Holds an income type code together with a penalty sum.
 */
namespace TelnoVik.KZ.COM.Bank.Common.Interfaces
{
  internal interface IHavePenaltyInfo
  {
    int IncomeTypeCode { get; set; }

    double PenaltySum { get; set; }
  }
}
