/*
 * Backs the checks-registry export dialog. It holds the month, bank, output folder, checks per
 * file and two inclusion flags, validates them through IDataErrorInfo and stores them in the user
 * config section. The constructor seeds the month from the system month and the selection state
 * from the account list. LoadSettings needs a non-null options object, and SaveSettings writes the
 * same keys back. SelectLs marks accounts that have a card for the chosen bank and month, then
 * recounts the selection so the checkbox label and its enabled state follow.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using TelnoVik.KZ.COM.Bank.Common;
using TelnoVik.KZ.COM.Bank.Common.Helpers;
using TelnoVik.KZ.COM.ChecksRegistry.Interfaces;
using TelnoVik.KZ.COM.Helpers;
using TelnoVik.KZ.Common;
using TelnoVik.KZ.Core;
using XMachineLib;

namespace TelnoVik.KZ.COM.ChecksRegistry.Dialog
{
    public class ChecksRegistryDialogVm : BaseNotifyPropertyChanged, IDataErrorInfo, IChecksRegistryOptions
    {
        /// <summary>
        /// The option constants equal the property names. The indexer's column checks and the
        /// change notifications raised with these constants therefore match the names that bindings
        /// use.
        /// </summary>
        private const string CfgSectionChecksRegistry   = "ChecksRegistry";
        private const string CfgOptionDestDirectory     = "DestDirectory";
        private const string CfgOptionIncludeMnimSum    = "IncludeMnimSum";
        private const string CfgOptionIncludeOstDolg    = "IncludeOstDolg";
        private const string CfgOptionOneFileChecksCount= "OneFileChecksCount";
        private const string CfgOptionSelectedBank      = "SelectedBank";

        private string _destDirectory;
        private int _selectedMonth;
        private bool _processSelectedLs;
        private int _mtek;
        private int _selectedLsCount;
        private bool _includeMnimSum;
        private bool _includeOstDolg;
        private string _oneFileChecksCount;

        private IOptions Options { get; }
        private ILsList LSList { get; }
        private IXMachine XMachine { get; }
        private BankHelper BankHelper { get; }

        /// <summary>
        /// Parameterless constructor passes nulls; the main constructor then skips the
        /// options-based setup, so only a subclass that fills the state itself should use it.
        /// </summary>
        public ChecksRegistryDialogVm()
            : this(null, null, null)
        {
        }

        public ChecksRegistryDialogVm(IOptions options, ILsList lsList, IXMachine xMachine)
        {
            Options = options;
            LSList = lsList;
            XMachine = xMachine;
            // Without options nothing else is set up, BankHelper included. SelectLs, LoadSettings
            // and SaveSettings therefore need the three-argument form with a real options object.
            if (Options == null) return;

            Mtek = Options.SystemMonth;
            ProcessSelectedLs = LsListHelpers.Selected(LSList).Any();
            SelectedLsCount = LsListHelpers.Selected(LSList).Count();
            BankHelper = new BankHelper(xMachine);
        }

        /// <summary>
        /// Changing the system month also moves SelectedMonth to the same value. So the dialog
        /// opens on the system month, and the up button (SelectedMonth &lt; Mtek) starts disabled.
        /// </summary>
        public int Mtek
        {
            get { return _mtek; }
            set
            {
                if (SetProperty(ref _mtek, value, nameof(Mtek)))
                {
                    SelectedMonth = value;
                }
            }
        }

        public string DestDirectory
        {
            get { return _destDirectory; }
            set
            {
                if (value == _destDirectory) return;
                _destDirectory = value;

                // Folder validity decides the OK button, so its state is re-announced whenever the
                // path changes.
                OnPropertyChanged(nameof(ButtonOkIsEnabled));
                OnPropertyChanged(CfgOptionDestDirectory);
            }
        }

        public Bank.Common.Bank SelectedBank { get; set; }

        /// <summary>
        /// OK stays enabled only while the full validation (Error, the indexer with no column)
        /// returns nothing.
        /// </summary>
        public bool ButtonOkIsEnabled => string.IsNullOrEmpty(Error);

        public int SelectedMonth
        {
            get { return _selectedMonth; }
            set
            {
                if (SetProperty(ref _selectedMonth, value, nameof(SelectedMonth)))
                {
                    OnPropertyChanged(nameof(SelectedMonthAsString));
                    OnPropertyChanged(nameof(ButtonUpIsEnabled));
                    OnPropertyChanged(nameof(ButtonDownIsEnabled));
                }
            }
        }

        public string SelectedMonthAsString => DateTimeHelpers.AbsMonthToDate(SelectedMonth).ToKMonthString();
        /// <summary>
        /// Stepping up stops at the system month, and stepping down stops once the value reaches
        /// 100.
        /// </summary>
        public bool ButtonUpIsEnabled => SelectedMonth < Mtek;
        public bool ButtonDownIsEnabled => SelectedMonth > 100;
        public bool CheckBoxProcessSelectedLsIsEnabled => SelectedLsCount > 0;

        public bool ProcessSelectedLs
        {
            get { return _processSelectedLs; }
            set
            {
                if (SetProperty(ref _processSelectedLs, value, nameof(ProcessSelectedLs)))
                {
                    OnPropertyChanged(nameof(ProcessSelectedLs));
                }
            }
        }

        public string SelectedLsText => $"(выделено ЛС: {SelectedLsCount})";

        public int SelectedLsCount
        {
            get { return _selectedLsCount; }
            set
            {
                if (SetProperty(ref _selectedLsCount, value, nameof(SelectedLsCount)))
                {
                    _selectedLsCount = value;
                    // The count feeds both the label text and whether the checkbox can be ticked,
                    // so both are re-announced on change.
                    OnPropertyChanged(nameof(SelectedLsText));
                    OnPropertyChanged(nameof(CheckBoxProcessSelectedLsIsEnabled));
                }

            }
        }

        public bool IncludeMnimSum
        {
            get { return _includeMnimSum; }
            set
            {
                if (SetProperty(ref _includeMnimSum, value, CfgOptionIncludeMnimSum))
                {
                    OnPropertyChanged(CfgOptionIncludeMnimSum);
                }
            }
        }

        public bool IncludeOstDolg
        {
            get { return _includeOstDolg; }
            set
            {
                if (SetProperty(ref _includeOstDolg, value, CfgOptionIncludeOstDolg))
                {
                    OnPropertyChanged(CfgOptionIncludeOstDolg);
                }
            }
        }

        /// <summary>
        /// A new dictionary is built on each read. It maps the two supported bank values to their
        /// display labels, so offering another bank in the dialog means adding an entry here.
        /// </summary>
        public static Dictionary<Bank.Common.Bank, string> AllowedBanks => new Dictionary<Bank.Common.Bank, string>
        {
            { Bank.Common.Bank.Sber, "Сбербанк" },
            { Bank.Common.Bank.Vtb,  "ВТБ" },
        };

        /// <summary>
        /// The value is kept as text so the field can hold unparsed input. The indexer parses it,
        /// and only whole numbers of 1 or more pass: "400" passes, while "0" and "abc" fail.
        /// </summary>
        public string OneFileChecksCount
        {
            get { return _oneFileChecksCount; }
            set
            {
                if (SetProperty(ref _oneFileChecksCount, value, CfgOptionOneFileChecksCount))
                {
                    OnPropertyChanged(nameof(ButtonOkIsEnabled));
                    OnPropertyChanged(CfgOptionOneFileChecksCount);
                }
            }
        }

        /// <summary>
        /// With a null or empty column, every rule runs in order and the first failure wins: an
        /// empty folder together with count "abc" reports only the folder message. A named column
        /// runs only its own rule, and unknown columns return null.
        /// </summary>
        public string this[string columnName]
        {
            get
            {
                if (string.IsNullOrEmpty(columnName) || columnName == CfgOptionDestDirectory)
                {
                    if (string.IsNullOrEmpty(DestDirectory)) return "Не указан каталог для выгрузки";
                    if (!Directory.Exists(DestDirectory)) return "Указанный каталог не существует";
                }

                if (string.IsNullOrEmpty(columnName) || columnName == CfgOptionOneFileChecksCount)
                {
                    if (!int.TryParse(OneFileChecksCount, out var checksCount)) return "Не удалось определить значение";
                    if (checksCount < 1) return "Значение должно быть больше нуля";
                }

                return null;
            }
        }

        public string Error => this[null];

        /// <summary>
        /// Missing keys fall back to an empty folder, Sber as the default passed to ToEnum, both
        /// flags off and 400 checks per file. A flag counts as on only when stored as 1, matching
        /// the "1"/"0" that SaveSettings writes.
        /// </summary>
        public void LoadSettings()
        {
            DestDirectory = Options.GetFromCfg(CfgSectionChecksRegistry, CfgOptionDestDirectory, string.Empty, CfgFile.User);
            SelectedBank = Options.GetFromCfg(CfgSectionChecksRegistry, CfgOptionSelectedBank, string.Empty, CfgFile.User).ToEnum(Bank.Common.Bank.Sber);
            IncludeMnimSum = Options.GetFromCfg(CfgSectionChecksRegistry, CfgOptionIncludeMnimSum, "0", CfgFile.User).ToInt() == 1;
            IncludeOstDolg = Options.GetFromCfg(CfgSectionChecksRegistry, CfgOptionIncludeOstDolg, "0", CfgFile.User).ToInt() == 1;
            OneFileChecksCount = Options.GetFromCfg(CfgSectionChecksRegistry, CfgOptionOneFileChecksCount, "400", CfgFile.User);
        }

        /// <summary>
        /// Every persisted value goes under the same section and keys that LoadSettings reads, so a
        /// save followed by a load restores the dialog. The bank is stored by its enum name.
        /// </summary>
        public void SaveSettings()
        {
            Options.SetToCfg(CfgFile.User, CfgSectionChecksRegistry, CfgOptionDestDirectory, DestDirectory);
            Options.SetToCfg(CfgFile.User, CfgSectionChecksRegistry, CfgOptionSelectedBank, SelectedBank.ToString());
            Options.SetToCfg(CfgFile.User, CfgSectionChecksRegistry, CfgOptionIncludeMnimSum, IncludeMnimSum ? "1": "0");
            Options.SetToCfg(CfgFile.User, CfgSectionChecksRegistry, CfgOptionIncludeOstDolg, IncludeOstDolg ? "1": "0");
            Options.SetToCfg(CfgFile.User, CfgSectionChecksRegistry, CfgOptionOneFileChecksCount, OneFileChecksCount);
        }

        public void SelectLs()
        {
            // The card lookup key comes from the transfer-sum template of the selected bank, and
            // cards are checked as of the last day of the selected month.
            var templateNumber = BankHelper.TemplateNumber(SelectedBank, DialogType.TransferSumm);
            var kchPseudo = BankHelper.GetBankCardKchPseudo(templateNumber);
            var date = DateTimeHelpers.AbsMonthToDate(SelectedMonth).ToLastDayInMonth();

            // After this pass the selection is recounted, which updates the label and the checkbox
            // state through the SelectedLsCount setter.
            SelectLsImpl(kchPseudo, date);

            // пересчитаем выделенные
            SelectedLsCount = LsListHelpers.Selected(LSList).Count();
        }

        /// <summary> Выделить ЛС, у которых заполнена перечисленная карта</summary>
        private void SelectLsImpl(string kchPseudo, DateTime date)
        {
            var lsSelectHelper = new LsSelectHelper(LSList, XMachine);

            var refreshFlag = false;
            // Progress is sized to the full list while the loop walks the read-access view. When
            // Increment returns true the loop stops early, and accounts marked so far stay marked.
            using (var progress = new Progress((uint)LSList.Full.Count, "Отметка ЛС"))
            {
                foreach (var item in LSList.WithReadAccess())
                {
                    if (progress.Increment())
                    {
                        break;
                    }

                    // Already selected accounts are skipped, so repeated runs only add to the
                    // selection and never clear it.
                    if (item.GlobalSelected) continue;

                    using (var ls = LSList.ReadLS(item.Id, LSReadFlags.MiscCheck | LSReadFlags.SkipVtb))
                    {
                        // Accounts with a blank card number for this key and date are left
                        // unmarked.
                        if (string.IsNullOrWhiteSpace(BankHelper.GetBankCardNumber(kchPseudo, date))) continue;

                        if (lsSelectHelper.Select(ls.Tn))
                        {
                            if (!refreshFlag) refreshFlag = true;
                        }
                    }
                }
            }

            // The list is refreshed once after the loop, and only if at least one Select call
            // returned true, rather than once per account.
            if (refreshFlag)
            {
                lsSelectHelper.LsListRefresh();
            }
        }
    }

    /// <summary>
    /// Design-time instance built through the parameterless constructor, so no options, list or
    /// machine exist and only the bound properties are filled. Mtek is set after SelectedMonth, so
    /// the two end up equal.
    /// </summary>
    public class ChecksRegistryDialogVmMock : ChecksRegistryDialogVm
    {
        public ChecksRegistryDialogVmMock()
        {
            DestDirectory = @"D:\_temp2";
            SelectedMonth = "01.2021".ToKDate().ToAbsMonth();
            Mtek = SelectedMonth;
            ProcessSelectedLs = true;
            SelectedBank = Bank.Common.Bank.Sber;
            SelectedLsCount = 3;
            OneFileChecksCount = "99";
        }
    }
}
