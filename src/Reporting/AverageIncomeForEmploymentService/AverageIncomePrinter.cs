/*
 * Fills an Excel certificate template with one copied sheet per employee row, and puts the
 * enterprise details on the template first. Print resolves the template file, opens it and stores
 * the enterprise that PrintEnterprisePart later reads. PrintTable then walks the rows, marked rows
 * only when any are marked. For each row, PrintRecord deserializes it, copies the template sheet
 * and fills the copy. At the end the template is hidden and the first sheet is activated. Failures
 * are carried as Result values. The first failing row or a progress-dialog cancel stops the run.
 */
using CSharpFunctionalExtensions;
using TelnoVik.KZ.Common;
using TelnoVik.KZ.Core;
using TelnoVik.KZ.Core.Helpers;
using TelnoVik.KZ.COM.Reporting.TABLs;
using TelnoVik.KZ.OfficeInterop;
using System;
using System.Linq;
using usefulLib;
using XMachineLib;

namespace TelnoVik.KZ.COM.Reporting.AverageIncomeForEmploymentService;

public class AverageIncomePrinter
{
    private readonly IOptions _options;
    private readonly IReferences _references;
    private readonly IOfficeService _officeService;
    private readonly IXMachine _xMachine;
    private readonly IScriptService _scriptService;

    /// <summary>
    /// The template is found by position as the last sheet on every call, so the code relies on
    /// copies never being placed after it.
    /// </summary>
    private IWorksheet TemplateSheet(IWorkbook book){ return book.GetWorksheet(book.WorksheetsCount);}
    /// <summary>
    /// Set in Print before PrintTable runs. PrintEnterprisePart reads it and would fail if it were
    /// unset.
    /// </summary>
    private IEnterprise Enterprise { get; set; }

    public AverageIncomePrinter(IOptions options,
                                IReferences references,
                                IOfficeService officeService,
                                IXMachine xMachine,
                                IScriptService scriptService)
    {
        _options = options;
        _references = references;
        _officeService = officeService;
        _xMachine = xMachine;
        _scriptService = scriptService;
    }

    /// <summary>
    /// The Enterprises lookup and the cast of table to IPrnTable both sit inside the try, so a bad
    /// id or a wrong object type comes back as a failed Result.
    /// </summary>
    public Result Print(Object table, int idOrg)
    {
        var fileName = DefineTemplatePath("srz_sprav_2023.xltx");
        using (var workBook = _officeService.CreateWorkbook(fileName))
        {
            try
            {
                workBook.Caption = "Справка о среднем заработке в службу занятости";
                Enterprise = _references.Enterprises[idOrg];
                var table2 = (IPrnTable) table;
                return PrintTable(table2, workBook);
            }
            catch (Exception ex )
            {
                return Result.Fail(ex.Message, ex);
            }
            finally
            {
                // The finally runs before the using disposes the workbook, so it is made visible
                // and detached on success, failure and cancel alike.
                workBook.Visible = true;
                workBook.Detach();
            }
        }
    }

    private Result PrintTable(IPrnTable prnTable, IWorkbook workbook)
    {
        try
        {
            // The enterprise part is written onto the template before any copy is made, so every
            // employee sheet inherits those cells. If it fails, no row is printed.
            return PrintEnterprisePart(TemplateSheet(workbook)).OnSuccess(() =>
                {
                    using (var table = new KTable(prnTable))
                    {
                        // When any row is marked, the progress total is GetCountInsertRcr and
                        // unmarked rows are skipped. Otherwise every row counts. For example, with
                        // 5 rows where rows 1 and 3 are marked, rows 0, 2 and 4 are skipped and
                        // two sheets are made.
                        var hasMarkedRecords = prnTable.HasMarkedRecords();
                        using (var progress = new Common.Progress((uint)(hasMarkedRecords ? prnTable.GetCountInsertRcr() : prnTable.Count_Rcr()), "Печать справки о среднем"))
                        {
                            int index = 0;
                            foreach (var record in table)
                            {
                                if (hasMarkedRecords)
                                {
                                    // index advances for every row, skipped or not, so it stays
                                    // aligned with the row position that IsRecordMarked expects.
                                    if (!prnTable.IsRecordMarked(index++))
                                    {
                                        continue;
                                    }
                                }
                                // Increment returning true means the user cancelled. Returning
                                // early here skips the final hiding of the template.
                                if (progress.Increment())
                                {
                                    return Result.Cancel("Печать прервана пользователем");
                                }
                                var printRecordResult = PrintRecord(record, workbook);
                                if (printRecordResult.IsFailure)
                                {
                                    return printRecordResult;
                                }
                            }
                        }
                    }
                    // Reached only after every selected row succeeded. Sheet 1 gets focus and the
                    // template is hidden so that only the filled copies show.
                    var sheet = workbook.GetWorksheet(1);
                    sheet.Activate();
                    sheet.Cell(1, 1).Activate();
                    TemplateSheet(workbook).Visible = false;
                    return Result.Ok();
                });
        }
        catch (Exception ex )
        {
            return Result.Fail(ex.Message, ex);
        }
    }

    private Result PrintRecord(IKTableRecord record, IWorkbook workbook)
    {
        // Starts as the raw FIO so that a Deserialize failure still names the person in the error
        // text.
        var newSheetName = record["FIO"].TrimEnd();
        return AverageIncomePersonData.Deserialize(record)
                                                .OnSuccess(personData =>
                                                    {
                                                        // WorksheetsCount is read before the copy, so with
                                                        // only the template present the first copy is named
                                                        // "1. <surname>", the next "2. <surname>", and so
                                                        // on.
                                                        newSheetName = $"{workbook.WorksheetsCount}. {personData.Surname}";
                                                        return CopyTemplateSheet(workbook, newSheetName)
                                                         .OnSuccess(sheet => PrintEmployeeData(sheet, personData));
                                                    })
                                                .DecorateFailureString(err => "Ошибка при печати справки " + newSheetName + ":\r\n" + err);
    }

    private Result PrintEmployeeData(IWorksheet sheet, AverageIncomePersonData personData)
    {
        try
        {
            sheet.SetRangeValue("EmployeeFio1", personData.Fio.ToString().TrimEnd());
            PrintEmployeePassport(sheet, new Passport(_references) { StringValue = personData.Passport });
            PrintEmployeeAdress(sheet, personData.AddressRegistration);
            sheet.SetRangeValue("EmployeeSnils", personData.Snils);
            PrintPeriods(sheet, personData);
            // The amount in words is written only when the template defines this name. Rubles are
            // truncated and kopecks rounded from the fraction: 1234.567 gives 1234 rub and
            // round(56.7) = 57, printed "1234 руб. 57 коп." followed by the MakePropis text in
            // brackets.
            if (sheet.IsNameExist("AverageIncomeSumPropis"))
            {
                var cell = sheet.Range("AverageIncomeSumPropis");
                var rub= (int)personData.AverageIncomeSum;
                var kop = (int)KMath.Round((personData.AverageIncomeSum - rub) * 100, 0);
                var str = $@"{rub} руб. {kop:D2} коп. ({MakePropis(personData.AverageIncomeSum)}) ";
                WritePossibleLongStringInTwoRow(sheet, cell, str);
            }
                
            return Result.Ok();
        }
        catch (Exception ex)
        {
            return Result.Fail(ex.Message, ex);
        }
    }


    /// <summary>
    /// Optional periods nulled during deserialization produce "" here, which writes blanks into
    /// their cells.
    /// </summary>
    private void PrintPeriods(IWorksheet sheet, AverageIncomePersonData personData)
    {
        sheet.SetRangeValue("PeriodWorkBeg", personData.PeriodWorkBeg);
        sheet.SetRangeValue("PeriodWorkEnd", personData.PeriodWorkEnd);
        sheet.SetRangeValue("PeriodBirBeg", personData.PeriodBirBeg);
        sheet.SetRangeValue("PeriodBirEnd", personData.PeriodBirEnd);
        sheet.SetRangeValue("PeriodChildCareBeg", personData.PeriodChildCareBeg);
        sheet.SetRangeValue("PeriodChildCareEnd", personData.PeriodChildCareEnd);
        sheet.SetRangeValue("PeriodWithOutPayBeg", personData.PeriodWithOutPayBeg);
        sheet.SetRangeValue("PeriodWithOutPayEnd", personData.PeriodWithOutPayEnd);
    }

    /// <summary>
    /// The address text is parsed by a script object. The code page is set before Initial so that
    /// the text is read with it. Each part is written only when non-blank, so template cells keep
    /// their content for missing parts.
    /// </summary>
    private void PrintEmployeeAdress(IWorksheet sheet, string address)
    {
        var adres = _scriptService.CreateScriptObject<IAdres>();
        adres.CodePage = TCodePage.cpANSI;
        adres.Initial(address, 0);
        // Value and type are joined with a space, so when both are empty the result is " ", which
        // the whitespace check below skips.
        var region = adres.GetAdres("РЕГИОН", "ЗНАЧ") + " " + adres.GetAdres("РЕГИОН", "ТИП");
        if (!string.IsNullOrWhiteSpace(region))
        {
            sheet.SetRangeValue("AdressSubject",  region);
        }
        var city = adres.GetAdres("ГОРОД", "ЗНАЧ");
        if (!string.IsNullOrWhiteSpace(city))
        {
            sheet.SetRangeValue("AdressCity",  city);
        }
        var street = adres.GetAdres("УЛИЦА", "ЗНАЧ");
        if (!string.IsNullOrWhiteSpace(street))
        {
            sheet.SetRangeValue("AdressStreet",  street);
        }
        var home = adres.GetAdres("ДОМ", "ЗНАЧ");
        if (!string.IsNullOrWhiteSpace(home))
        {
            sheet.SetRangeValue("AdressHome",  home);
        }
        var builing = adres.GetAdres("КОРПУС", "ЗНАЧ");
        if (!string.IsNullOrWhiteSpace(builing))
        {
            sheet.SetRangeValue("AdressBuilding",  builing);
        }
        var flat = adres.GetAdres("КВ-РА", "ЗНАЧ");
        if (!string.IsNullOrWhiteSpace(flat))
        {
            sheet.SetRangeValue("AdressFlat",  flat);
        }
    }

    private void PrintEmployeePassport(IWorksheet sheet, Passport passport)
    {
        sheet.SetRangeValue("EmployeePassportSeria", passport.Ser);
        sheet.SetRangeValue("EmployeePassportNumber", passport.Num);
        var kem = passport.Kem?.TrimEnd();
        // The code is appended only when present and its numeric value is above zero. A null
        // KodPodr makes the comparison false, so nothing is added.
        var kodPodr = (passport.HasKodPodr && passport.KodPodr?.Atoi() > 0)
                          ? " " + passport.KodPodr?.TrimEnd()
                          : "";
        var parts = StringHelpers.SplitBySize($"{kem}{kodPodr}, выдан " + passport.Date.ToKDateString(), 30, " .,;-".ToCharArray());
        sheet.SetRangeValue("EmployeePassportWhoAndWhen1", parts[0]);
        var str = $"{parts.Skip(1).Aggregate("", (current, s) => current + s + " ")}".TrimEnd();
        sheet.SetRangeValue("EmployeePassportWhoAndWhen2", str);
    }

    /// <summary>
    /// Turns an exception from MakeCopy into a failed Result so that the row chain in PrintRecord
    /// stops cleanly.
    /// </summary>
    private Result<IWorksheet> CopyTemplateSheet(IWorkbook workbook, string sheetName)
    {
        try
        {
            return Result.Ok(TemplateSheet(workbook).MakeCopy(sheetName));
        }
        catch (Exception ex )
        {
            return Result.Fail<IWorksheet>(ex.Message, ex);
        }
    }

    private Result PrintEnterprisePart(IWorksheet sheet)
    {
        try
        {
            // The name and address are optional named ranges and are written over two rows. The
            // other ranges are set unconditionally.
            sheet.SetRangeValue("ReportDate", _options.CurrentDate.ToDateWithMonthNameGenitive());
            if (sheet.IsNameExist("EnterpriseName"))
            {
                var enterpriseName = sheet.Range("EnterpriseName");
                var enterpriseNameStr = Enterprise.Var("ИМЯП");
                WritePossibleLongStringInTwoRow(sheet, enterpriseName, enterpriseNameStr);
            }
            if (sheet.IsNameExist("EnterpriseAddress"))
            {
                var enterpriseAddress = sheet.Range("EnterpriseAddress");
                var enterpriseAddressStr = Enterprise.Var("АДРПФ");
                WritePossibleLongStringInTwoRow(sheet, enterpriseAddress, enterpriseAddressStr);
            }
            sheet.SetRangeValue("EnterpriseInn", Enterprise.Var("ИНН"));
            sheet.SetRangeValue("EnterpriseKpp", Enterprise.Var("КОДПОСУЧ"));
            var phone = Enterprise.Var("ТЕЛП");
            // When no main number can be extracted, the raw phone text is written as is. Otherwise
            // the formatted main number is used, and the operator code goes to its own cell only
            // if found.
            var phoneNumber = string.IsNullOrWhiteSpace(phone.GetPhoneMainNumber()) ? phone : phone.GetPhoneMainNumberBeautiful();
            sheet.SetRangeValue("EnterprisePhoneNumber", phoneNumber);
            var phoneCode = phone.GetPhoneOperatorCode();
            if (!string.IsNullOrWhiteSpace(phoneCode))
            {
                sheet.SetRangeValue("EnterprisePhoneCode", phoneCode);
            }
            sheet.SetRangeValue("DirectorPosition", Enterprise.Var("ДОЛЖ"));
            sheet.SetRangeValue("DirectorFio", Enterprise.Var("РУКПП"));
            return Result.Ok();
        }
        catch (Exception ex )
        {
            return Result.Fail(ex.Message, ex);
        }
    }

    /// <summary>
    /// Splits at 80 characters on separators. Part one goes into the range's top-left cell, and
    /// every further part, space-joined, goes into the cell directly below. Text longer than two
    /// parts therefore all lands in the second row.
    /// </summary>
    private void WritePossibleLongStringInTwoRow(IWorksheet sheet, IRange range, string str)
    {
        var parts = StringHelpers.SplitBySize(str, 80, " .,;-".ToCharArray());
        sheet.Cell(range.FirstRow, range.FirstColumn).Value = parts[0];
        if (parts.Length > 1)
        {
            var partStr = parts.Skip(1).Aggregate("", (current, s) => current + s + " ").TrimEnd();
            sheet.Cell(range.FirstRow + 1, range.FirstColumn).Value = partStr;
        }
    }

    /// <summary>
    /// Runs a script in the XMachine with sum bound by name. The script formats sum to two decimals
    /// into a 256-byte buffer, passes it to R_MAKE_SCRIPT with a limit of 255 and returns the
    /// OemToAnsi-converted buffer, which is then trimmed.
    /// </summary>
    private string MakePropis(double sum)
    {
        return ((string)_xMachine.Evaluate("char buf[256];sprintf(buf,\"%.2f,1,1\",sum);R_MAKE_SCRIPT(buf,buf,255,0);return OemToAnsi(buf);",
                                           new object[] { "sum", sum })).TrimEnd();
    }
    
    /// <summary>
    /// The base folder is local or remote, depending on where the TAB_LS resource is configured. A
    /// "user_" copy takes precedence: for "srz_sprav_2023.xltx", "TAB_LS/user_srz_sprav_2023.xltx"
    /// is used if it exists, and the plain name otherwise.
    /// </summary>
    private string DefineTemplatePath(string templateFileName)
    {
        var basePath = _options.GetResourceLocation("TAB_LS") == TelnoVik.KZ.Core.SharedEnums.ResourceLocation.Local ? _options.LocalZPL : _options.RemoteZPL;
        var templatePath = System.IO.Path.Combine(basePath, "TAB_LS");
        var customTemplate = System.IO.Path.Combine(templatePath, "user_" + templateFileName);
        if (!System.IO.File.Exists(customTemplate))
        {
            customTemplate = System.IO.Path.Combine(templatePath, templateFileName);
        }
        return customTemplate;
    }
}
