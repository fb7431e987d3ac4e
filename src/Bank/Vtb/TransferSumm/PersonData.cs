/*
 * A transfer-to-card row whose TxtFile attributes number the output columns, running from 1 up to
 * 8 as subclasses add fields. The subclasses add penalty and income data, then an SMS code, then a
 * destination BIK. CastToDestType chooses which of these types a row is written as.
 */
using System.Globalization;
using TelnoVik.KZ.COM.Bank.Common;
using TelnoVik.KZ.COM.Bank.Common.Interfaces;
using TelnoVik.KZ.Core.Reporting;

namespace TelnoVik.KZ.COM.Bank.Vtb.TransferSumm
{
    public class PersonData : IPersonData
    {
        /// <summary>
        /// Returns a new culture-independent format on each access, with a comma as the decimal
        /// separator.
        /// </summary>
        public static NumberFormatInfo NumberFormat => new NumberFormatInfo
        {
            NumberDecimalSeparator = ",",
        };

        [TxtFile(1, 20)]
        public string CardNumber { get; set; }

        public string Surname { get; set; }

        public string Name { get; set; }

        public string Patronymic { get; set; }

        [TxtFile(2, 15)]
        public string SummAsString => DoubleToString(Summ);
        
        public double Summ { get; set; }

        /// <summary>
        /// Uses two fixed decimals with a comma. For example, 1234.5 becomes "1234,50" and 0.005
        /// rounds to two places.
        /// </summary>
        public static string DoubleToString(double summ) => summ.ToString("F2", NumberFormat) ?? "";
        public int NdflStatus { get; set; }

        /// <summary>
        /// Null parts interpolate as empty text. For example, Surname "Ab", Name "Cd" and
        /// Patronymic null give "Ab Cd " with a trailing space.
        /// </summary>
        [TxtFile(3)]
        public string Fio => $"{Surname} {Name} {Patronymic}";

        /// <summary>
        /// Sets the SMS code only when sending is enabled; a penalty row or a plain row is first
        /// copied into the SMS-code type the writer picks. Without sending, the row is returned
        /// unchanged.
        /// </summary>
        public IPersonData CastToDestType(PersonData person, DialogOptions dialogOptions)
        {
            // The type checks run from most to least derived. The BIK type and the SMS-code type
            // are changed in place and returned. If the penalty check came first, a BIK row would
            // match it, be copied, and lose DestBik. The method uses only its arguments, never
            // this.
            if (dialogOptions.IsCheckedSendSmsCode)
            {
                if (person is PersonDataWithSmsCodeAndBik dataWithSms)
                {
                    dataWithSms.SmsCode = dialogOptions.SmsCode;
                    return dataWithSms;
                }
                if (person is PersonDataWithSmsCode dataWithBik)
                {
                    dataWithBik.SmsCode = dialogOptions.SmsCode;
                    return dataWithBik;
                }
                if (person is PersonDataWithPenaltyInfo dataWithPenalty)
                {
                    var dataWithSmsCode = dataWithPenalty.CastToPersonDataWithSmsCode();
                    dataWithSmsCode.SmsCode = dialogOptions.SmsCode;
                    return dataWithSmsCode;
                }
                // A plain row becomes a new SMS-code row. Its penalty fields keep their defaults:
                // Snils null, IncomeTypeCode 0, and PenaltySum 0, written as "0,00".
                return new PersonDataWithSmsCode
                {
                    CardNumber = person.CardNumber,
                    Name = person.Name,
                    NdflStatus = person.NdflStatus,
                    Patronymic = person.Patronymic,
                    Summ = person.Summ,
                    Surname = person.Surname,
                    SmsCode = dialogOptions.SmsCode,
                };
            }
            return person;
        }
    }

    public class PersonDataWithPenaltyInfo : PersonData, IHavePenaltyInfo
    {
        [TxtFile(4)]
        public string Snils { get; set; }
        
        [TxtFile(5)]
        public int IncomeTypeCode { get; set; }
        
        public double PenaltySum { get; set; }

        [TxtFile(6)]
        public string PenaltySumAsString => DoubleToString(PenaltySum);
    }

    public static class PersonDataWithPenaltyInfoHelper
    {
        /// <summary>
        /// Copies every field of the penalty row into a new SMS-code row and leaves SmsCode for the
        /// caller to set.
        /// </summary>
        public static PersonDataWithSmsCode CastToPersonDataWithSmsCode(this PersonDataWithPenaltyInfo data)
        {
            return new PersonDataWithSmsCode
            {
                CardNumber = data.CardNumber,
                IncomeTypeCode = data.IncomeTypeCode,
                Name = data.Name,
                NdflStatus = data.NdflStatus,
                Patronymic = data.Patronymic,
                PenaltySum = data.PenaltySum,
                Snils = data.Snils,
                Summ = data.Summ,
                Surname = data.Surname,
            };
        }
    }

    public class PersonDataWithSmsCode : PersonDataWithPenaltyInfo
    {
        [TxtFile(7)]
        public string SmsCode { get; set; }
        
    }

    public class PersonDataWithSmsCodeAndBik : PersonDataWithSmsCode
    {
        [TxtFile(8)]
        public string DestBik { get; set; }
        
    }
}
