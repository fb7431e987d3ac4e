/*
 * Reads transfer rows from a table record and picks the richest type whose marker field the record
 * has. A DestBik field gives the SMS-code-and-BIK type, an IncomeType field gives the penalty
 * type, and otherwise the plain PersonData is used. Value turns an exception from the record
 * indexer into a failed Result so that a missing field can act as a probe. Writing records is not
 * supported.
 */
using System;
using CSharpFunctionalExtensions;
using TelnoVik.KZ.Common;
using TelnoVik.KZ.COM.Bank.Common;
using TelnoVik.KZ.Core;

namespace TelnoVik.KZ.COM.Bank.Vtb.TransferSumm
{
    [RegisterService]
    public class SerializerSummToCard : IKTableRecordSerializer<PersonData>
    {
        private const string CardNumber = "Account";
        private const string Surname = "FCf";
        private const string Name = "FCi";
        private const string Patronymic = "FCo";
        private const string Summ = "Summa";

        private const string Snils = "FCstrah_n";
        private const string IncomeTypeCode = "IncomeType";
        private const string PenaltySum = "PenaltySum";
        
        private const string DestBik = "DestBik";
        
        public PersonData Deserialize(IKTableRecord rec)
        {
            // OnSuccess runs the initializer only when reading DestBik succeeded. The remaining
            // fields, including the penalty ones, are then read directly from the record.
            var bik = rec.Value(DestBik).OnSuccess(() => new PersonDataWithSmsCodeAndBik
            {
                CardNumber = rec[CardNumber].TrimEnd(),
                Surname = rec[Surname].TrimEnd(),
                Name = rec[Name].TrimEnd(),
                Patronymic = rec[Patronymic].TrimEnd(),
                Summ = rec[Summ].ToDouble(),
                
                Snils = rec[Snils].TrimEnd(),
                IncomeTypeCode = rec[IncomeTypeCode].Atoi(),
                PenaltySum = rec[PenaltySum].ToDouble(),

                DestBik = rec[DestBik].TrimEnd(),
            });
            if (bik.IsSuccess)
                return bik.Value;
            
            // A record without DestBik but with IncomeType yields a penalty row with no SMS code
            // or BIK.
            var penaltyData = rec.Value(IncomeTypeCode).OnSuccess(() => new PersonDataWithPenaltyInfo
            {
                CardNumber = rec[CardNumber].TrimEnd(),
                Surname = rec[Surname].TrimEnd(),
                Name = rec[Name].TrimEnd(),
                Patronymic = rec[Patronymic].TrimEnd(),
                Summ = rec[Summ].ToDouble(),
                
                Snils = rec[Snils].TrimEnd(),
                IncomeTypeCode = rec[IncomeTypeCode].Atoi(),
                PenaltySum = rec[PenaltySum].ToDouble(),
            });
            if (penaltyData.IsSuccess)
                return penaltyData.Value;
            
            // The fallback reads only name, card and sum, so NdflStatus stays 0.
            return new PersonData
            {
                CardNumber = rec[CardNumber].TrimEnd(),
                Surname = rec[Surname].TrimEnd(),
                Name = rec[Name].TrimEnd(),
                Patronymic = rec[Patronymic].TrimEnd(),
                Summ = rec[Summ].ToDouble(),
            };
        }

        public void Serialize(PersonData obj, IKTableRecord rec)
        {
            // Records are only read through this serializer, and any write attempt throws.
            throw new NotSupportedException();
        }
    }

    public static class VtbTableHelper
    {
        /// <summary>
        /// On success the result holds the field text with trailing whitespace trimmed. Any
        /// exception from the indexer, such as one for an absent field, becomes a failure carrying
        /// its message and the exception.
        /// </summary>
        public static Result<string> Value(this IKTableRecord record, string fieldName)
        {
            try
            {
                return Result.Ok(record[fieldName].TrimEnd());
            }
            catch (Exception e)
            {
                return Result.Fail<string>(e.Message, e);
            }
        }
    }
}
