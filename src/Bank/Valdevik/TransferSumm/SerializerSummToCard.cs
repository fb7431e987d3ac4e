/*
 * Reads PersonData from table records by fixed field names, which the constants hold. The class is
 * registered as a service. Writing back into a record is not supported.
 */
using System;
using TelnoVik.KZ.Common;
using TelnoVik.KZ.Core;

namespace TelnoVik.KZ.COM.Bank.Valdevik.TransferSumm
{
    [RegisterService]
    public class SerializerSummToCard : IKTableRecordSerializer<PersonData>
    {
        private const string CardNumber = "P002";
        private const string Surname = "NAM3";
        private const string Name = "NAM1";
        private const string Patronymic = "NAM2";
        private const string Summ = "ITRA";
        private const string PaymentName = "NAZN";
        private const string Month = "MONTH";
        private const string NdflStatus = "FCstatus";
        private const string IncomeType = "IncomeType";
        private const string PenaltySum = "PenaltySum";

        public PersonData Deserialize(IKTableRecord rec)
        {
            var pd = new PersonData
            {
                CardNumber = rec[CardNumber].TrimEnd(),
                Surname = rec[Surname].TrimEnd(),
                Name = rec[Name].TrimEnd(),
                Patronymic = rec[Patronymic].TrimEnd(),
                Summ = rec[Summ].ToDouble(),
                PaymentName = rec[PaymentName].TrimEnd(),
                Month = rec[Month].TrimEnd(),
                NdflStatus = rec[NdflStatus].ToInt()
            };

            // Both fields are read in one block: if either read throws, both are reset, so an
            // income type already read is dropped too and PenaltySum becomes 0.
            try
            {
                pd.IncomeType = rec[IncomeType].TrimEnd();
                pd.PenaltySum = rec[PenaltySum].ToDouble();
            }
            catch (Exception)
            {
                pd.IncomeType = null;
                pd.PenaltySum = 0;
            }

            return pd;
        }

        public void Serialize(PersonData obj, IKTableRecord rec)
        {
            // Always throws; records are only read, never written.
            throw new NotSupportedException();
        }
    }
}
