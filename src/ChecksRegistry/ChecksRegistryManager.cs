/*
 * Builds bank registry files of pay checks for personal accounts (LS). The constructor fills the
 * shared DataContext with organization data from the base enterprise and picks a file generator by
 * bank. CollectLsData then opens each account, keeps items with non-zero sums and adds the card
 * number and, for Vtb, the salary. GenerateFiles splits the collected items into files of
 * OneFileChecksCount items each. ShowExportResult reports the written files and validates Sber
 * output against an XSD schema. DataContext.Items is only appended to here and never cleared.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using CSharpFunctionalExtensions;
using NLog;
using TelnoVik.KZ.Common;
using TelnoVik.KZ.Core;
using TelnoVik.KZ.Core.Helpers;
using TelnoVik.KZ.Core.Reporting.Checks;
using TelnoVik.KZ.Forms;
using TelnoVik.KZ.COM.Bank.Common;
using TelnoVik.KZ.COM.Bank.Common.Helpers;
using TelnoVik.KZ.COM.ChecksRegistry.Interfaces;
using TelnoVik.KZ.COM.ChecksRegistry.SberBank;
using TelnoVik.KZ.COM.ChecksRegistry.Vtb;
using TelnoVik.KZ.COM.Checks;
using XMachineLib;

namespace TelnoVik.KZ.COM.ChecksRegistry
{
    internal class ChecksRegistryManager
    {
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        private IChecksRegistryOptions RegistryOptions { get; }

        private ILsList LSList { get; }

        private IOptions Options { get; }

        private IEnterpriseList EnterpriseList { get; }

        public IXMachine XMachine { get; }

        private IChecksRegistryFufGenerator FufGenerator { get; }

        private BankHelper BankHelper { get; }

        private readonly CheckManager _checkManager;
        private ChecksRegistryContext DataContext { get; }

        /// <summary>
        /// DataContext must be built before CreateFufGenerator runs, because the Vtb generator
        /// takes DataContext.OrganizationInn. A bank other than Vtb or Sber makes the constructor
        /// throw NotSupportedException.
        /// </summary>
        public ChecksRegistryManager(IChecksRegistryOptions registryOptions, ILsList lsList, IOptions options, IEnterpriseList enterpriseList, IXMachine xMachine, CheckManager checkManager)
        {
            _checkManager = checkManager;
            RegistryOptions = registryOptions;
            LSList = lsList;
            Options = options;
            EnterpriseList = enterpriseList;
            XMachine = xMachine;
            BankHelper = new BankHelper(xMachine);
            DataContext = new ChecksRegistryContext(RegistryOptions)
            {
                OrganizationName = EnterpriseList[EnterpriseList.BaseId].Var("ИМЯП"),
                OrganizationInn = EnterpriseList[EnterpriseList.BaseId].Var("ИНН"),
            };
            FufGenerator = CreateFufGenerator();
        }

        /// <summary>
        /// In selection mode with nothing selected, it fails before any work is done. Any exception
        /// while processing fails the whole collection. Items added to DataContext before the
        /// exception stay there.
        /// </summary>
        public Result CollectLsData()
        {
            try
            {
                if (RegistryOptions.ProcessSelectedLs && !LSList.Selected().Any())
                {
                    return Result.Fail("Нет выделенных ЛС");
                }

                var selectedList = (RegistryOptions.ProcessSelectedLs) ? LSList.Selected().ToList() : LSList.Full.ToList();

                // The check manager is initialised once, with a new script object, before the
                // per-account loop that calls GetChecksRegistryItem.
                var context = _checkManager.ManagersCommon.ScriptService.CreateScriptObject<usefulLib.IMapVariant>();
                _checkManager.Init(context);
                // The card-number key is resolved once from the selected bank's TransferSumm
                // template and reused for every account.
                var templateNumber = BankHelper.TemplateNumber(RegistryOptions.SelectedBank, DialogType.TransferSumm);
                var kchPseudo = BankHelper.GetBankCardKchPseudo(templateNumber);
                foreach (var lsListElem in selectedList)
                {
                    ProcessOneLs(lsListElem, kchPseudo);
                }
            }
            catch (Exception exc)
            {
                // Не просто игнорируем ЛС, полученные данные неверны
                Logger.Error(ExceptionHelpers.AllMessages(exc));
                return Result.Fail("Не удалось получить данные для реестра:\n" + exc.Message);
            }
            return Result.Ok();
        }

        private void ProcessOneLs(LsListElem lsListElem, string kchPseudo)
        {
            // All reads for the item run while the account is open. The using block disposes the
            // handle on every exit, including the early return for zero-sum items.
            using (LSList.ReadLS(lsListElem.Id, LSReadFlags.Principal | LSReadFlags.DontLoadDismiss))
            {
                var item = _checkManager.GetChecksRegistryItem(RegistryOptions.SelectedMonth);
                if (item.AllSummZero(RegistryOptions.IncludeOstDolg, RegistryOptions.IncludeMnimSum))
                {
                    return;
                }

                var salaryDate = DateTimeHelpers.ToLastDayInMonth(DateTimeHelpers.AbsMonthToDate(RegistryOptions.SelectedMonth)); // Не RegistryOptions.SelectedDate, потому что её может не быть в октябре
                // The card number is taken as of the last day of the selected month.
                var account = BankHelper.GetBankCardNumber(kchPseudo, salaryDate);

                item.PersonData.Account = account;
                // Salary is filled only for Vtb; for Sber it keeps its default of 0. The unboxing
                // cast needs the call to return a boxed double; anything else throws and fails the
                // whole CollectLsData.
                if (RegistryOptions.SelectedBank == Bank.Common.Bank.Vtb)
                {
                    item.PersonData.Salary = (double)XMachine.Call("CheckPersonSalary", RegistryOptions.SelectedMonth);
                }

                DataContext.Items.Add(item);
            }
        }

        /// <summary>
        /// The do-while always runs at least once, so an empty Items list still produces one
        /// generated file. With 250 items and 100 per file, the chunks are Skip 0/Take 100, Skip
        /// 100/Take 100 and Skip 200/Take 50. fileId then reaches 250 and the loop stops after
        /// three files.
        /// </summary>
        public Result<List<string>> GenerateFiles()
        {
            try
            {
                if (!Directory.Exists(RegistryOptions.DestDirectory))
                {
                    Directory.CreateDirectory(RegistryOptions.DestDirectory);
                }

                var outFiles = new List<string>();
                var fileId = 0;
                var checksCount = RegistryOptions.OneFileChecksCount.ToInt();
                do
                {
                    var subItems = DataContext.Items.Skip(fileId).Take(checksCount).ToList();
                    var subContext = DataContext.CloneWithoutItems();
                    subContext.Items.AddRange(subItems);
                    // fileId counts items already consumed, not files, and serves as the Skip
                    // offset for the next chunk.
                    fileId += subItems.Count;

                    var fileName = FufGenerator.GenerateFileName();
                    var filename = Path.Combine(RegistryOptions.DestDirectory, fileName);

                    // If the user declines to overwrite, that chunk is neither written nor
                    // returned, but its items still count as consumed and the loop moves on.
                    if (!File.Exists(filename) || MsgBox.Show("Файл " + fileName + " существует. Перезаписать?", "", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                    {
                        outFiles.Add(filename);
                        FufGenerator.GenerateFile(filename, subContext);
                    }
                }
                while (fileId < DataContext.Items.Count);

                return Result.Ok(outFiles);
            }
            catch (Exception exc)
            {
                // The plural message is chosen when the item count exceeds the per-file limit,
                // that is, when more than one file was attempted.
                var message = (DataContext.Items.Count > RegistryOptions.OneFileChecksCount.ToInt()) ? "Не удалось создать файлы с реестрами квитков" : "Не удалось создать файл с реестром квитков";
                return Result.Fail<List<string>>(message + ":\n" + exc.Message);
            }
        }

        private IChecksRegistryFufGenerator CreateFufGenerator()
        {
            switch (RegistryOptions.SelectedBank)
            {
                case Bank.Common.Bank.Vtb:
                    return new ChecksRegistryVtbFufGenerator(DataContext.OrganizationInn);

                case Bank.Common.Bank.Sber:
                    return new SberBankFufGenerator(RegistryOptions.SelectedMonth);
            }
            throw new NotSupportedException();
        }

        /// <summary>
        /// When the schema file is absent, no validation is done, and the result carries only the
        /// first file name. It needs a non-empty list, which ShowExportResult guarantees by
        /// returning early.
        /// </summary>
        private Result<XsdCheckResult> CheckByXsd(List<string> files, string xsdSchemaFilename)
        {
            var checkResult = File.Exists(xsdSchemaFilename) ? XsdSimpleChecker.CheckByXsd(files, xsdSchemaFilename, true) : new XsdCheckResult() { XmlFilename = files[0] };
            return Result.Ok(checkResult);
        }

        /// <summary>
        /// An empty list returns Ok and shows nothing. For Sber, the files are checked against the
        /// Payslip09 schema under Options.LocalZPL. For other banks, an open-folder message appears
        /// only if the first file exists. Exceptions become a failed Result.
        /// </summary>
        public Result ShowExportResult(IUserInteraction userInteraction, List<string> files)
        {
            try
            {
                if (files.Count == 0)
                {
                    return Result.Ok();
                }

                var message = (files.Count > 1) ? "Реестры сформированы" : "Файл " + files[0] + " создан";
                if (RegistryOptions.SelectedBank == Bank.Common.Bank.Sber)
                {
                    var xsdSchemaFilename = Path.Combine(Options.LocalZPL, @"XSL\Banks\Payslip09.xsd");
                    var checkResult = CheckByXsd(files, xsdSchemaFilename);
                    XsdSimpleChecker.ShowExportResult(userInteraction, checkResult, message, "Выгрузка реестра с квитками");
                }
                else
                {
                    if (File.Exists(files[0]))
                    {
                        MsgBox.ShowOpenFolderMsg(message, files[0]);
                    }
                }

                return Result.Ok();
            }
            catch (Exception exc)
            {
                return Result.Fail(exc.Message);
            }
        }
    }
}
