/*
 * Turns one table record into a card-transfer payee record. The try block reads six columns and
 * builds the penalty-info subtype. If any of those reads or conversions throws, the catch block
 * reads only the four basic columns and returns the plain type. In that case the income type code
 * and the penalty sum are left out.
 */
using System;
using TelnoVik.KZ.COM.Bank.Common.Helpers;
using TelnoVik.KZ.Common;
using TelnoVik.KZ.Core;

namespace TelnoVik.KZ.COM.Bank.Ubrir.TransferSumm
{
    [RegisterService((string)null)]
    public class SerializerSummToCard : IKTableRecordSerializer<UbrirTransferSummPersonData>
    {
        /// <summary>
        /// Column names looked up in the incoming table record.
        /// </summary>
        private const string Npp = "Order";
        private const string CardNumber = "SBK_NUM";
        private const string Fio = "SBK_FIO";
        private const string Summ = "SBK_SUM";
        private const string IncomeTypeCode = "IncomeType";
        private const string PenaltySum = "PenaltySum";

        public UbrirTransferSummPersonData Deserialize(IKTableRecord rec)
        {

            try
            {
                return new UbrirTransferSummPersonDataWithPenaltyInfo
                    {
                        Npp = rec[Npp].ToInt(),
                        CardNumber = rec[CardNumber].TrimEnd(),
                        Fio = rec[Fio].TrimEnd(),
                        Summ = rec[Summ].ToDouble(),
                        IncomeTypeCode = rec[IncomeTypeCode].ToInt(),
                        PenaltySum = rec[PenaltySum].ToDouble()
                    };
            }
            catch (Exception)
            {
                // The fallback reads the four basic columns again; an exception here is not
                // caught.
                return new UbrirTransferSummPersonData
                    {
                        Npp = rec[Npp].ToInt(),
                        CardNumber = rec[CardNumber].TrimEnd(),
                        Fio = rec[Fio].TrimEnd(),
                        Summ = rec[Summ].ToDouble()
                    };
            }
        }

        public void Serialize(UbrirTransferSummPersonData obj, IKTableRecord rec)
        {
            throw new NotImplementedException();
        }
    }

}
