/*
 * Reads records for the transfer-to-other-banks registry from a table row, using the same column
 * names as the ordinary transfer serializer. Serialize is not supported and throws.
 */
using System;
using TelnoVik.KZ.COM.Bank.Common.Interfaces;
using TelnoVik.KZ.Common;
using TelnoVik.KZ.Core;

namespace TelnoVik.KZ.COM.Bank.Tinkoff.TransferSummSpec
{
    [RegisterService]
    public class TinkoffTransferSummSerializer : IKTableRecordSerializer<TinkoffTransferSummSpecPersonData>
    {
        private const string Npp = "Order";
        private const string Surname = "FCf";
        private const string Name = "FCi";
        private const string Patronymic = "FCo";
        private const string CardNumber = "FCBankCard";
        private const string Summ = "CASHSUM";

        private const string IncomeTypeCode = "IncomeType";
        private const string PenaltySum = "PenaltySum";

        public TinkoffTransferSummSpecPersonData Deserialize(IKTableRecord rec)
        {
            try
            {
                return new TinkoffTransferSummSpecPersonDataWithPenaltyInfo
                    {
                        Surname = rec[Surname].TrimEnd(),
                        Name = rec[Name].TrimEnd(),
                        Patronymic = rec[Patronymic].TrimEnd(),
                        CardNumber = rec[CardNumber].TrimEnd(),
                        Npp = StringHelpers.ToInt(rec[Npp]),
                        Summ = StringHelpers.ToDouble(rec[Summ]),
                        IncomeTypeCode = StringHelpers.Atoi(rec[IncomeTypeCode]),
                        PenaltySum = StringHelpers.ToDouble(rec[PenaltySum]),
                    };
            }
            catch (Exception)
            {
                return new TinkoffTransferSummSpecPersonData
                    {
                        Surname = rec[Surname].TrimEnd(),
                        Name = rec[Name].TrimEnd(),
                        Patronymic = rec[Patronymic].TrimEnd(),
                        CardNumber = rec[CardNumber].TrimEnd(),
                        Npp = StringHelpers.ToInt(rec[Npp]),
                        Summ = StringHelpers.ToDouble(rec[Summ]),
                    };
            }
        }

        public void Serialize(TinkoffTransferSummSpecPersonData obj, IKTableRecord rec)
        {
            throw new NotSupportedException();
        }
    }
}
