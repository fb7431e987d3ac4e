/*
 * Reads one table row into a flat person-and-payment record for this report. Every field is
 * trimmed and converted inside one try. Any bad value, such as an unparsable GUID, turns into a
 * failed Result carrying only the exception message. UsingSign is not read from the row and stays
 * false.
 */
using System;
using CSharpFunctionalExtensions;
using TelnoVik.KZ.COM.Bank.Common.Helpers;
using TelnoVik.KZ.COM.Reporting.TABLs;
using TelnoVik.KZ.Common;
using TelnoVik.KZ.Core;

namespace TelnoVik.KZ.COM.Reporting.Egisso;

internal class EgissoTableRecord
{
    public string Surname { get; set; }
    public string Name { get; set; }
    public string Patronymic { get; set; }
    public string Snils { get; set; }
    public DateTime BirthDate { get; set; }
    public string Gender { get; set; }
    public Guid CategoryGuid { get; set; }
    public Guid MszGuid { get; set; }
    public DateTime DecisionDate { get; set; }
    public DateTime StartDate { get; set; }
    public DateTime FinishDate { get; set; }
    public double Summ { get; set; }
    public bool UsingSign { get; set; }

    public static Result<EgissoTableRecord> Deserialize(IKTableRecord record)
    {
        try
        {
            return Result.Ok(new EgissoTableRecord
                {
                    Surname = record["FCf"].TrimEnd(),
                    Name = record["FCi"].TrimEnd(),
                    Patronymic = string.IsNullOrWhiteSpace(record["FCo"].TrimEnd()) ? null : record["FCo"].TrimEnd(),
                    Gender = record["FCpol"].TrimEnd().ToUpperInvariant().Contains("М") ? "Male" : "Female",
                    Snils = record["FCstrah_n"].GetDigits(),
                    BirthDate = record["FCdata_r"].TrimEnd().ToKDate(),
                    Summ = StringHelpers.Atof(record["summ"]),
                    CategoryGuid = Guid.Parse(record["catGuid"].TrimEnd()),
                    MszGuid = Guid.Parse(record["mszGuid"].TrimEnd()),
                    DecisionDate = record["decisDate"].TrimEnd().ToKDate(),
                    StartDate = record["dateStart"].TrimEnd().ToKDate(),
                    FinishDate = record["dateFinish"].TrimEnd().ToKDate(),
                });
        }
        catch (Exception ex)
        {
            return Result.Fail<EgissoTableRecord>(ex.Message);
        }
    }
}
