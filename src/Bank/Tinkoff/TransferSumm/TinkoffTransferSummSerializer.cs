/*
 * Reads Tinkoff transfer records from a table row by fixed column names. Writing a record back is
 * not supported and throws NotSupportedException.
 */
using System;
using TelnoVik.KZ.Common;
using TelnoVik.KZ.Core;

namespace TelnoVik.KZ.COM.Bank.Tinkoff.TransferSumm
{
    [RegisterService]
    public class TinkoffTransferSummSerializer : IKTableRecordSerializer<TinkoffTransferSummPersonData>
    {
        private const string Npp = "Order";
        private const string Surname = "FCf";
        private const string Name = "FCi";
        private const string Patronymic = "FCo";
        private const string CardNumber = "FCBankCard";
        private const string Summ = "CASHSUM";

        private const string IncomeTypeCode = "IncomeType";
        private const string PenaltySum = "PenaltySum";

        /// <summary>
        /// First tries to build the penalty-info subtype, which also reads IncomeType and
        /// PenaltySum. If reading or converting any field throws, the catch rebuilds the record
        /// from the base columns only, so the business manager then sees a plain record. An
        /// exception raised by a base column inside the fallback propagates to the caller.
        /// </summary>
        public TinkoffTransferSummPersonData Deserialize(IKTableRecord rec)
        {
            try
            {
                return new TinkoffTransferSummPersonDataWithPenaltyInfo
                    {
                        Npp = StringHelpers.ToInt(rec[Npp]),
                        Surname = rec[Surname].TrimEnd(),
                        Name = rec[Name].TrimEnd(),
                        Patronymic = rec[Patronymic].TrimEnd(),
                        CardNumber = rec[CardNumber].TrimEnd(),
                        Summ = StringHelpers.ToDouble(rec[Summ]),
                        IncomeTypeCode = StringHelpers.Atoi(rec[IncomeTypeCode]),
                        PenaltySum = StringHelpers.ToDouble(rec[PenaltySum]),
                    };
            }
            catch (Exception)
            {
                return new TinkoffTransferSummPersonData
                    {
                        Npp = StringHelpers.ToInt(rec[Npp]),
                        Surname = rec[Surname].TrimEnd(),
                        Name = rec[Name].TrimEnd(),
                        Patronymic = rec[Patronymic].TrimEnd(),
                        CardNumber = rec[CardNumber].TrimEnd(),
                        Summ = StringHelpers.ToDouble(rec[Summ]),
                    };
            }
        }

        public void Serialize(TinkoffTransferSummPersonData obj, IKTableRecord rec)
        {
            throw new NotSupportedException();
        }
    }
}
