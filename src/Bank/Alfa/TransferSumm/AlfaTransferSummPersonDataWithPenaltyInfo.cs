/*
 * A payee row that also carries an income type code and a penalty amount. FillWshPayments writes
 * PenaltySum when it exceeds 0.001.
 */
using TelnoVik.KZ.COM.Bank.Common.Interfaces;

namespace TelnoVik.KZ.COM.Bank.Alfa.TransferSumm {
  public class AlfaTransferSummPersonDataWithPenaltyInfo : AlfaTransferSummPersonData, IHavePenaltyInfo {
    public int IncomeTypeCode { get; set; }
    public double PenaltySum { get; set; }
  }
}
