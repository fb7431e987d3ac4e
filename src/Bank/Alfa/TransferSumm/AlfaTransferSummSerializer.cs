/*
 * Turns a table record into a payee by reading each value under a fixed record field name.
 * Conversion works in one direction only, because Serialize always throws NotSupportedException.
 */
using TelnoVik.KZ.Common;
using TelnoVik.KZ.Core;

namespace TelnoVik.KZ.COM.Bank.Alfa.TransferSumm {
  [RegisterService(null)]
  public class AlfaTransferSummSerializer : IKTableRecordSerializer<AlfaTransferSummPersonData>, IService {
    private const string Surname = "NAM3";
    private const string Name = "NAM1";
    private const string Patronymic = "NAM2";
    private const string CardNumber = "P002";
    private const string Summ = "ITRA";
    private const string IncomeTypeCode = "IncomeType";
    private const string PenaltySum = "PenaltySum";
    private const string Year = "year";
    private const string Month = "month";

    /// <summary>
    /// First tries to build the richer type with income type and penalty. If any read or conversion
    /// throws, the catch builds a plain AlfaTransferSummPersonData from the base fields.
    /// FillWshPayments then treats that payee as having no penalty info, and if it is the first
    /// record, no penalties are written for any row.
    /// </summary>
    public AlfaTransferSummPersonData Deserialize(IKTableRecord rec) {
      try {
        return new AlfaTransferSummPersonDataWithPenaltyInfo {
          Surname = rec[Surname].TrimEnd(),
          Name = rec[Name].TrimEnd(),
          Patronymic = rec[Patronymic].TrimEnd(),
          CardNumber = rec[CardNumber].TrimEnd(),
          Summ = rec[Summ].ToDouble(),
          IncomeTypeCode = rec[IncomeTypeCode].Atoi(),
          PenaltySum = rec[PenaltySum].ToDouble(),
          Year = rec[Year].TrimEnd(),
          Month = rec[Month].TrimEnd()
        };
      } catch {
        // Nothing catches an exception here, so if a base field was what failed, the second
        // attempt throws to the caller.
        return new AlfaTransferSummPersonData {
          Surname = rec[Surname].TrimEnd(),
          Name = rec[Name].TrimEnd(),
          Patronymic = rec[Patronymic].TrimEnd(),
          CardNumber = rec[CardNumber].TrimEnd(),
          Summ = rec[Summ].ToDouble(),
          Year = rec[Year].TrimEnd(),
          Month = rec[Month].TrimEnd()
        };
      }
    }

    public void Serialize(AlfaTransferSummPersonData obj, IKTableRecord rec) {
      throw new System.NotSupportedException();
    }
  }
}
