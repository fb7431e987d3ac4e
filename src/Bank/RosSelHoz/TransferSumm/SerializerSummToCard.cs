/*
 * Reads one table record into PersonData for the transfer, using fixed column names. It first
 * builds PersonDataWithPenaltyInfo, including the income type and withholding sum. If any read or
 * conversion throws, it builds a plain PersonData from the basic columns instead. Writing a record
 * back throws NotSupportedException.
 */
using System;
using TelnoVik.KZ.Common;
using TelnoVik.KZ.Core;

namespace TelnoVik.KZ.COM.Bank.RosSelHoz.TransferSumm
{
    [RegisterService]
    public class SerializerSummToCard : IKTableRecordSerializer<PersonData>
    {
        /// <summary>
        /// Column names in the table record, one for each property read.
        /// </summary>
        private const string Npp = "Order";
        private const string CardNumber = "FCBankCard";
        private const string Surname = "FCf";
        private const string Name = "FCi";
        private const string Patronymic = "FCo";
        private const string Summ = "CASHSUM";
        private const string IncomeTypeCode = "IncomeType";
        private const string PenaltySum = "PenaltySum";

        public PersonData Deserialize(IKTableRecord rec)
        {
            try
            {
                return new PersonDataWithPenaltyInfo
                {
                    Npp = StringHelpers.ToInt(rec[Npp]),
                    CardNumber = rec[CardNumber].TrimEnd(Array.Empty<char>()),
                    Surname = rec[Surname].TrimEnd(Array.Empty<char>()),
                    Name = rec[Name].TrimEnd(Array.Empty<char>()),
                    Patronymic = rec[Patronymic].TrimEnd(Array.Empty<char>()),
                    Summ = StringHelpers.ToDouble(rec[Summ]),
                    IncomeTypeCode = StringHelpers.Atoi(rec[IncomeTypeCode]),
                    PenaltySum = StringHelpers.ToDouble(rec[PenaltySum])
                };
            }
            catch (Exception)
            {
                // The fallback repeats the basic reads, so an exception caused by one of those
                // columns is thrown again here and is not caught.
                return new PersonData
                {
                    Npp = StringHelpers.ToInt(rec[Npp]),
                    CardNumber = rec[CardNumber].TrimEnd(Array.Empty<char>()),
                    Surname = rec[Surname].TrimEnd(Array.Empty<char>()),
                    Name = rec[Name].TrimEnd(Array.Empty<char>()),
                    Patronymic = rec[Patronymic].TrimEnd(Array.Empty<char>()),
                    Summ = StringHelpers.ToDouble(rec[Summ])
                };
            }
        }

        public void Serialize(PersonData obj, IKTableRecord rec)
        {
            throw new NotSupportedException();
        }
    }
}
