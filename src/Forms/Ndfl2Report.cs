/*
 * Exposes reporting code to COM. Report prints from an XML file through an office service built
 * from the application options. DivideMonthIncome13To15AllRecords applies a per-record income
 * split to every record of a COM table. PrintNdfl2ForPerson prints from a person table. Each
 * method builds its own KZApp to resolve the services it needs.
 */
using System;
using System.Runtime.InteropServices;
using usefulLib;

namespace TelnoVik.KZ.COM.Forms
{
    using Reporting = TelnoVik.KZ.Reporting;

    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDispatch)]
    public class Ndfl2Report
    {
        private Reporting.Ndfl2.Ndfl2Printer _ndfl2Printer;

        public void Report(string xmlName, string xltName, int prefOffice, int maxSheets)
        {
            var kzApp = new KZApp(false);

            var officeService = Core.Helpers.OfficeHelper.CreateOfficeService(kzApp.GetService<Core.IOptions>(), null);

            // The printer is stored in a field, and each call to Report replaces it with a new
            // one.
            _ndfl2Printer = new Reporting.Ndfl2.Ndfl2Printer
            {
               OfficeService   = officeService,
               MaxSheets       = maxSheets,
               XltFilePath     = xltName
            };
            _ndfl2Printer.Ndfl2PrintFns(xmlName);
        }

        /// <summary>
        /// Расчитывает суммы месячных доходов раздела 1.3 в закладку 1.4 и 1.5 для всех записей COM-таблицей
        /// </summary>
        /// <param name="table"></param>
        public void DivideMonthIncome13To15AllRecords(object table)
        {
            // The table argument must implement IPrnTable, or the cast throws.
            var prnTable = (IPrnTable) table;
            for (var rcr = 0; rcr < prnTable.Count_Rcr(); rcr++)
            {
                // Both lambdas capture rcr, which C# shares across all iterations of a for loop.
                // They therefore address the current record only while they are invoked before the
                // loop moves on.
                Action<string, string> setValue = (name, value) => prnTable.STextS(name, rcr, value, 1); 
                Reporting.Ndfl2.Ndfl6.Ndfl6v2021BusinessManager.DivideMonthIncome13To15(name => prnTable.TextS(name, rcr), setValue);
            }
        }

        public void PrintNdfl2ForPerson(object table)
        {
            var kzApp = new KZApp(false);
            var options = kzApp.GetService<Core.IOptions>();
            var userInteraction = kzApp.GetService<Core.IUserInteraction>();
            var personApp = (IPrnTable)table;
            var ndfl2PrintForPerson = new Reporting.Ndfl2.Ndfl2PrinterForPerson(options, userInteraction);
            ndfl2PrintForPerson.PrintByTable(personApp);

        }
    }
}
