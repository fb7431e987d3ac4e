using TelnoVik.KZ.COM.Bank.Gpb.Helpers;
using TelnoVik.KZ.Core;
using TelnoVik.KZ.Common;
using System;
namespace TelnoVik.KZ.COM.Bank.Gpb.TransferSummSpec
{
    [RegisterService(null)]
    public class SerializerSummToCard : IKTableRecordSerializer<GpbTransferSummSpecPersonData>, IService
    {
        #region ColumnNames
        /// <summary>
        /// These constants are the column names in the source table, not property names; e.g. the
        /// surname comes from column "F", so renaming a column in the table requires the matching
        /// constant to change.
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

        private const string DestinationBankBik        = "DestBik";
        private const string DestinationPayment        = "DestPaymen";
        private const string DestinationBankInn        = "DestInn";
        private const string DestinationBankCardNumber = "DestCard";
        private const string DestinationBankCardNumberName = "DestCardN";
        #endregion

        #region Implementation of IKTableRecordSerializer<GpbTransferSummSpecPersonData>
        public GpbTransferSummSpecPersonData Deserialize(IKTableRecord rec)
        {
            // Only trailing spaces are removed; leading spaces stay. Name parts are converted
            // before trimming, so case conversion and trimming act on the same text.
            return new GpbTransferSummSpecPersonData
                   {
                           Summ = rec[Summ].ToDouble(),
                           PasportDocCode = rec[PasportDocCode].ToInt(),
                           PasportSeries = rec[PasportSeries].TrimEnd(),
                           PasportNumber = rec[PasportNumber].TrimEnd(),
                           Surname = rec[Surname].StringToGpbFormat().TrimEnd(),
                           Name = rec[Name].StringToGpbFormat().TrimEnd(),
                           Patronymic = rec[Patronymic].StringToGpbFormat().TrimEnd(),
                           CardNumber = rec[CardNumber].TrimEnd(),
                           PenaltySum = rec[PenaltySum].ToDouble(),
                           DestinationBankBik = rec[DestinationBankBik].TrimEnd(),
                           DestinationPayment = rec[DestinationPayment].TrimEnd(),
                           DestinationBankInn = rec[DestinationBankInn].TrimEnd(),
                           DestinationBankCardNumber = rec[DestinationBankCardNumber].TrimEnd(),
                           DestinationBankCardNumberName = rec[DestinationBankCardNumberName].TrimEnd()
                   };
        }

        public void Serialize(GpbTransferSummSpecPersonData obj, IKTableRecord rec)
        {
            throw new NotImplementedException();
        }
        #endregion
    }
}
