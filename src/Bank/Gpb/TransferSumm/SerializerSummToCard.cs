/*
 * Reads table records into payee objects by fixed field names; writing is not supported.
 * Deserialize first builds a penalty-aware record that includes the penalty field. If anything in
 * that throws, it builds a plain record from the same fields without the penalty.
 */
using System;
using TelnoVik.KZ.Common;
using TelnoVik.KZ.Core;
using TelnoVik.KZ.COM.Bank.Gpb.Helpers;
namespace TelnoVik.KZ.COM.Bank.Gpb.TransferSumm
{
    [RegisterService()]
    public class SerializerSummToCard : IKTableRecordSerializer<PersonData>
    {
        /// <summary>
        /// Field names in the source record; for example, the card number is read from "Account".
        /// </summary>
        private const string CardNumber = "Account";
        private const string Surname = "F";
        private const string Name = "I";
        private const string Patronymic = "O";
        private const string Summ = "Summa";
        private const string PasportDocCode = "paspDoc";
        private const string PasportSeries = "PSSeria";
        private const string PasportNumber = "PSNumber";
        private const string PenaltySum = "PenaltySum";

        public PersonData Deserialize(IKTableRecord rec)
        {
            try
            {
                return new PersonDataWithPenaltyInfo
                {

                    Summ = rec[Summ].ToDouble(),
                    PasportDocCode = rec[PasportDocCode].ToInt(),
                    PasportSeries = rec[PasportSeries].TrimEnd(),
                    PasportNumber = rec[PasportNumber].TrimEnd(),

                    Surname = rec[Surname].StringToGpbFormat().TrimEnd(),
                    Name = rec[Name].StringToGpbFormat().TrimEnd(),
                    Patronymic = rec[Patronymic].StringToGpbFormat().TrimEnd(),
                    CardNumber = rec[CardNumber].TrimEnd(),
                    PenaltySum = rec[PenaltySum].ToDouble()
                };
                
            }
            catch (Exception)
            {
                // The fallback reads the same fields again, so a failure in one of those fields,
                // rather than in the penalty field, is raised from here.
                return new PersonData
                {

                    Summ = rec[Summ].ToDouble(),
                    PasportDocCode = rec[PasportDocCode].ToInt(),
                    PasportSeries = rec[PasportSeries].TrimEnd(),
                    PasportNumber = rec[PasportNumber].TrimEnd(),

                    Surname = rec[Surname].StringToGpbFormat().TrimEnd(),
                    Name = rec[Name].StringToGpbFormat().TrimEnd(),
                    Patronymic = rec[Patronymic].StringToGpbFormat().TrimEnd(),
                    CardNumber = rec[CardNumber].TrimEnd(),
                };

            }
        }

        public void Serialize(PersonData obj, IKTableRecord rec)
        {
            throw new NotSupportedException();
        }
    }
}
