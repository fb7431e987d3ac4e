/*
 * Turns one report table row into a person's average-income data and produces the date strings
 * printed for each period. Deserialize reads the named columns and trims trailing spaces. It then
 * sets an optional period to null when neither of its dates parses. Each Beg/End property is
 * recomputed from its raw period text on every read, so a null period prints as an empty string
 * rather than a placeholder.
 */
using CSharpFunctionalExtensions;
using TelnoVik.KZ.Common;
using TelnoVik.KZ.Core;
using TelnoVik.KZ.Core.Reporting;

namespace TelnoVik.KZ.COM.Reporting.AverageIncomeForEmploymentService;

public class AverageIncomePersonData
{
    /// <summary>
    /// Returns Ok whenever the row can be read; a missing column or an exception from a helper
    /// propagates to the caller instead of becoming a failed Result. PeriodWork is never nulled, so
    /// its getters always produce text.
    /// </summary>
    public static Result<AverageIncomePersonData> Deserialize(IKTableRecord record)
    {
        var data = new AverageIncomePersonData
            {
                Fio = FIO.CreateFromString(record["FIO"].TrimEnd()),
                AverageIncomeSum = StringHelpers.Atof(record["Sum"]),
                PeriodWork = record["workPer"].TrimEnd(),
                PeriodBir = record["birPer"].TrimEnd(),
                PeriodChildCare = record["carePer"].TrimEnd(),
                PeriodWithOutPay = record["APer"].TrimEnd(),
                Passport = record["FCpasport"].TrimEnd(),
                AddressRegistration = record["FCadres"].TrimEnd(),
                Snils = record["FCstrah_n"].TrimEnd()
            };
        // Nulling these periods makes their Beg/End getters return "" and clears the cells,
        // instead of printing the dotted placeholder and the open-end marker.
        if (data.isEmptyPeriod(data.PeriodBir))
        {
            data.PeriodBir = null;
        }
        if (data.isEmptyPeriod(data.PeriodChildCare))
        {
            data.PeriodChildCare = null;
        }
        if (data.isEmptyPeriod(data.PeriodWithOutPay))
        {
            data.PeriodWithOutPay = null;
        }
        return Result.Ok(data);
    }

    public FIO Fio { get; set; }
    /// <summary>
    /// Read straight through Fio, so it depends on Fio having been set by Deserialize.
    /// </summary>
    public string Surname{get{return Fio.Surname;}}
    public double AverageIncomeSum { get; set; }
    public string PeriodWork { get; set; }
    public string PeriodWorkBeg { get { return ExtractDateBeg(PeriodWork); } }
    public string PeriodWorkEnd { get { return ExtractDateEnd(PeriodWork); } }
    public string PeriodBir { get; set; }
    public string PeriodBirBeg { get { return ExtractDateBeg(PeriodBir); } }
    public string PeriodBirEnd { get { return ExtractDateEnd(PeriodBir); } }
    public string PeriodChildCare { get; set; }
    public string PeriodChildCareBeg { get { return ExtractDateBeg(PeriodChildCare); } }
    public string PeriodChildCareEnd { get { return ExtractDateEnd(PeriodChildCare); } }
    public string PeriodWithOutPay { get; set; }
    public string PeriodWithOutPayBeg { get { return ExtractDateBeg(PeriodWithOutPay); } }
    public string PeriodWithOutPayEnd { get { return ExtractDateEnd(PeriodWithOutPay); } }
    public string Passport { get; set; }
    public string AddressRegistration { get; set; }
    public string Snils { get; set; }

    /// <summary>
    /// Periods are "start-end" text split on '-'. A period counts as empty only when the start is
    /// not a valid date and the end is missing or also invalid. For example, a valid start with a
    /// blank end is kept, because that is an open-ended period.
    /// </summary>
    private bool isEmptyPeriod(string period)
    {
        var dates = period.Split('-');
        var first = dates[0].ToKDate();
        return !first.IsValid() && (dates.Length < 2 || !dates[1].ToKDate().IsValid());
    }

    /// <summary>
    /// Null gives "" (an unused period). An unparsable start gives a fixed dotted placeholder.
    /// Otherwise the start date is formatted with the month name in the genitive.
    /// </summary>
    private string ExtractDateBeg(string period)
    {
        if (period == null)
        {
            return "";
        }
        var dates = period.Split('-');
        var kdate = dates[0].ToKDate();
        if (!kdate.IsValid())
        {
            return "  .  .    ";
        }
        return kdate.ToDateWithMonthNameGenitive();
    }

    /// <summary>
    /// A missing or invalid end date prints the fixed "н.в." marker, so an open-ended period shows
    /// that text rather than a blank.
    /// </summary>
    private string ExtractDateEnd(string period)
    {
        if (period == null)
        {
            return "";
        }
        var dates = period.Split('-');
        var str = dates.Length > 1 ? dates[1] : "";
        var kdate = str.ToKDate();
        if (!kdate.IsValid())
        {
            return "н.в.";
        }
        return kdate.ToDateWithMonthNameGenitive();
    }
}
