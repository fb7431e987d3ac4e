/*
 * Reads one sheet of a card-number workbook into PersonData rows. GetExcelColumnInfo ties each
 * expected header caption to a GpbColumn value. ReadRow uses those values to pull a row's cells,
 * merging surname, name and patronymic into Fio, and passport series and number into one field.
 * The card-number caption can be replaced before reading.
 */
using System.Collections.Generic;
using TelnoVik.KZ.COM.Bank.Common.Helpers;
using TelnoVik.KZ.COM.Bank.Common.Interfaces;
using TelnoVik.KZ.Common;
using TelnoVik.KZ.OfficeInterop;

namespace TelnoVik.KZ.COM.Bank.Gpb.ImportCard
{
    class GpbImportExcelHelper : ImportExcelHelper<GpbColumn, PersonData>
    {
        /// <summary>
        /// Default header text of the card-number column. BusinessManager may override it from
        /// options, and the new value takes effect only if set before GetExcelColumnInfo runs.
        /// </summary>
        public string ExcelColumnCaptionCardNumber { get; set; } = "Номер Счета карты Держателя";
        public GpbImportExcelHelper(IWorksheet wsh) : base(wsh)
        {
        }

        public override PersonData ReadRow(int row)
        {
            // A row whose Npp cell converts to a number below 1 yields null rather than a
            // PersonData.
            if (ReadCell(row, GpbColumn.Npp).ToInt() < 1)
            {
                return null;
            }

            var personData = new PersonData
            {
                CardNumber = ReadCell(row, GpbColumn.CardNumber),
                Fio = ImportCardNumberHelper.GetFio(ReadCell(row, GpbColumn.Surname), ReadCell(row, GpbColumn.Name),
                    ReadCell(row, GpbColumn.Patronymic)),
                PasportSeriesAndNumber = ImportCardNumberHelper.GetPasportSeriesAndNumber(ReadCell(row, GpbColumn.PasportSeries), ReadCell(row, GpbColumn.PasportNumber))
            };

            return personData;
        }

        /// <summary>
        /// Captions here are matched against the header row. The card-number entry reads
        /// ExcelColumnCaptionCardNumber at call time, so changing the property after this call does
        /// not affect the returned list.
        /// </summary>
        public override List<ExcelColumnInfo> GetExcelColumnInfo()
        {
            return new List<ExcelColumnInfo>
            {
                new ExcelColumnInfo
                {
                    ColumnCaption = "Номер п/п",
                    ColumnPseudo = GpbColumn.Npp.ToString(),
                },
                new ExcelColumnInfo
                {
                    ColumnCaption = "Серия паспорта",
                    ColumnPseudo = GpbColumn.PasportSeries.ToString(),
                },
                new ExcelColumnInfo
                {
                    ColumnCaption = "Номер паспорта",
                    ColumnPseudo = GpbColumn.PasportNumber.ToString(),
                },
                new ExcelColumnInfo
                {
                    ColumnCaption = "Фамилия",
                    ColumnPseudo = GpbColumn.Surname.ToString(),
                },
                new ExcelColumnInfo
                {
                    ColumnCaption = "Имя",
                    ColumnPseudo = GpbColumn.Name.ToString(),
                },
                new ExcelColumnInfo
                {
                    ColumnCaption = "Отчество",
                    ColumnPseudo = GpbColumn.Patronymic.ToString(),
                },
                new ExcelColumnInfo
                {
                    ColumnCaption = ExcelColumnCaptionCardNumber,
                    ColumnPseudo = GpbColumn.CardNumber.ToString(),
                },
            };
        }
    }
}
