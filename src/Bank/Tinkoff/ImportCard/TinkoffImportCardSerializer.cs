/*
 * Moves TinkoffImportCardPersonData to and from a table record under fixed column names. Reading
 * trims trailing white space from every text column; writing stores Tn as text along with the
 * trimmed strings.
 */
using System;
using TelnoVik.KZ.Common;
using TelnoVik.KZ.Core;

namespace TelnoVik.KZ.COM.Bank.Tinkoff.ImportCard
{
    [RegisterService]
    public class TinkoffImportCardSerializer : IKTableRecordSerializer<TinkoffImportCardPersonData>
    {
        private const string Npp = "Order";
        private const string Tn = "C_FIO";
        private const string Fio = "FIO";
        private const string PasportSeriesAndNumber = "NOMPASP";
        private const string Date = "DATE";
        private const string CardNumber = "BANKCARD";
        
        public TinkoffImportCardPersonData Deserialize(IKTableRecord rec)
        {
            // BirthDate and the separate name parts have no column here and stay null after
            // reading.
            return new TinkoffImportCardPersonData
            {
                Npp = StringHelpers.ToInt(rec[Npp]),
                Tn = StringHelpers.ToInt(rec[Tn]),
                Fio = rec[Fio].TrimEnd(Array.Empty<char>()),
                PasportSeriesAndNumber = rec[PasportSeriesAndNumber].TrimEnd(Array.Empty<char>()),
                Date = rec[Date].TrimEnd(Array.Empty<char>()),
                CardNumber = rec[CardNumber].TrimEnd(Array.Empty<char>())
            };
        }

        public void Serialize(TinkoffImportCardPersonData obj, IKTableRecord rec)
        {
            // Npp and BirthDate are not written. The null-conditional calls pass null through for
            // missing values instead of throwing.
            rec[Tn] = obj.Tn.ToString();
            rec[Fio] = obj.Fio?.TrimEnd(Array.Empty<char>());
            rec[PasportSeriesAndNumber] = obj.PasportSeriesAndNumber?.TrimEnd(Array.Empty<char>());
            rec[Date] = obj.Date?.TrimEnd(Array.Empty<char>());
            rec[CardNumber] = obj.CardNumber?.TrimEnd(Array.Empty<char>());
        }
    }
}
