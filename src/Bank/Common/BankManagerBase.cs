/*
 * Runs the bank export operations: each public operation first loads the options, may show the
 * bank-specific window, and then hands the work to the business manager and the table manager.
 * Options come from two stores, the Nastr helper and the table's key-value collections. They are
 * loaded in that order, so non-empty table data overrides Nastr data. After a confirmed dialog
 * they are saved back to both stores. The option objects are shared with BusinessMgr, so every
 * reload must reassign them there. Subclasses supply CreateWindow, and may implement
 * IProcessAfterReceivedData to adjust records as they are read.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using TelnoVik.KZ.COM.Bank.Common.Helpers;
using TelnoVik.KZ.COM.Bank.Common.Interfaces;
using TelnoVik.KZ.Common;
using TelnoVik.KZ.Controls;
using TelnoVik.KZ.Core;
using TelnoVik.KZ.Core.Reporting;
using TelnoVik.KZ.Forms;

namespace TelnoVik.KZ.COM.Bank.Common
{
    public abstract class BankManagerBase<TPersData, TTableMgr, TBusinessMgr, TKeysHelper, TDialogOptions, TCommonDialogOptions, TReference> :
        IBankManagerS
        where TPersData : Core.Reporting.IPersonData
        where TTableMgr : TableManagerBase<TKeysHelper, TPersData>
        where TBusinessMgr : class, IBankBusinessManager<TPersData, TDialogOptions, TCommonDialogOptions, TReference>
        where TKeysHelper : KeysHelper, new()
        where TDialogOptions : BaseNotifyPropertyChanged, IBankDialogOptions, new()
        where TCommonDialogOptions : class, IBankOptions, new()
        where TReference : References, new()
    {
        #region creation and events

            public event EventHandler OptionsLoaded;
            public event EventHandler OptionsSaved;

            protected virtual void OnOptionsLoaded()
            {
                OptionsLoaded?.Invoke(this, new EventArgs());
            }

            protected virtual void OnOptionsSaved()
            {
                OptionsSaved?.Invoke(this, new EventArgs());
            }

            /// <summary>
            /// Initialize runs inside the base constructor, so the option objects and their
            /// BusinessMgr links exist before a derived constructor body runs; the NastrHelper is
            /// built from BusinessMgr's ManagersCommon and BankCommon, so those must already be set
            /// on businessMgr.
            /// </summary>
            protected BankManagerBase(TTableMgr tableMgr, TBusinessMgr businessMgr)
            {
                TableMgr = tableMgr;
                BusinessMgr = businessMgr;
                _nastrHelper = new NastrHelper<KeysHelper>(BusinessMgr.ManagersCommon, BusinessMgr.BankCommon, new KeysHelper());

                Initialize();
            }

            public abstract Window CreateWindow();

        #endregion

        #region Options

            private IOptions Options => BusinessMgr.ManagersCommon.Options;

            protected TCommonDialogOptions CommonDialogOptions { get; set; }

            protected TDialogOptions DialogOptions { get; set; }

            protected TReference References { get; set; }

        #endregion

        protected readonly TTableMgr TableMgr;

        protected readonly TBusinessMgr BusinessMgr;

        private readonly NastrHelper<KeysHelper> _nastrHelper;

        /// <summary>
        /// Every read fetches the records again from TableMgr and, when this manager implements
        /// IProcessAfterReceivedData, runs that hook on each record, so callers keep a local copy
        /// as GenerateFile and PrintInternal do.
        /// </summary>
        public List<TPersData> Records
        {
            get
            {
                var datas = TableMgr.GetRecords();
                var needProcessAfterReceivedData = this as IProcessAfterReceivedData<TPersData>;
                if (needProcessAfterReceivedData != null)
                {
                    datas.ForEach(p => needProcessAfterReceivedData.ProcessAfterReceivedData(p));
                }
                return datas;
            }
        }

        protected DialogType DialogType => BusinessMgr.BankCommon.DialogType;

        private Bank Bank => BusinessMgr.BankCommon.Bank;

        /// <summary>
        /// Creates default option objects through their parameterless constructors and hands the
        /// same instances to BusinessMgr; References is assigned only here, while LoadGlobal later
        /// reassigns the other two.
        /// </summary>
        private void Initialize()
        {
            CommonDialogOptions = new TCommonDialogOptions();
            DialogOptions = new TDialogOptions();
            References = new TReference();

            BusinessMgr.GlobalOptions = CommonDialogOptions;
            BusinessMgr.DialogOptions = DialogOptions;
            BusinessMgr.References = References;
        }

        /// <summary>
        /// When false, ShowDialogImpl reports success without opening a window and LoadGlobal loads
        /// nothing, so the default option objects from Initialize stay in use.
        /// </summary>
        protected bool UseNewDialogs { get; set; } = true;

        #region Dialog stuff

            /// <summary>
            /// Returns null when the dialog is cancelled or when the bank or dialog type is not
            /// set; otherwise the name comes from BusinessMgr using the just-saved options.
            /// </summary>
            public string MakeFileName()
            {
                LoadGlobal();
                return ShowDialogImpl() ? BusinessMgr.GenerateFileName() : null;
            }

            private bool ShowDialogImpl()
            {
                // Сопоставление не выставлено или неподдерживается в данной версии
                if (!UseNewDialogs) return true;

                // Не забыли сказать в кокой банк грузить и/или тип формы?
                if (Bank == Bank.NotSet || DialogType == DialogType.NotSet) return false;

                // A subclass may return null from CreateWindow, which counts as a cancel.
                var window = CreateWindow();
                if (window == null) return false;
                Win32Helpers.SetActiveWindowAsOwner(window);
                var command = window.ShowDialog();
                // ShowDialog returns true only for a confirmed window; null and false both abort
                // without saving anything.
                if (command == null || command == false) return false;

                SaveGlobal();
                return true;
            }

            /// <summary>
            /// Both loads run in sequence, so a non-empty table value replaces a Nastr value loaded
            /// a moment earlier.
            /// </summary>
            private void LoadGlobal()
            {
                // На старых ведомостях и системах мы данные не поднимаем
                if (!UseNewDialogs) return;

                LoadGlobalFromNastr();
                LoadGlobalFromTable();

                // Если не подгрузилось нифига оставляем по умолчанию
                if (CommonDialogOptions.State == BankOptionsState.NotInitialized)
                {
                    var organizationInfo = CommonDialogOptions as IHaveBankOrganizationInfo;
                    if (organizationInfo != null)
                    {
                        InitOrganizationInfo(organizationInfo);
                    }
                }

                // Если настройки диалога не подняты из таблицы, увеличиваем номер
                if (DialogOptions.State != BankOptionsState.InitializedByTableData)
                {
                    var options = DialogOptions as IHaveCounterWithSettings;
                    if (options != null)
                    {
                        if (options.FileNumberVm.UseContinuousNumeration)
                        {
                            options.FileNumberVm.Value++;
                        }
                        else
                        {
                            options.FileNumberVm.Value = 1;
                        }
                    }
                }

                // Deserialization replaced the option objects, so BusinessMgr must be pointed at
                // the new instances before listeners are told the options are loaded.
                BusinessMgr.GlobalOptions = CommonDialogOptions;
                BusinessMgr.DialogOptions = DialogOptions;
                OnOptionsLoaded();
            }

            /// <summary>
            /// Fills only empty fields from the current enterprise's record, keeping any value
            /// already loaded; the correspondent account has no enterprise source, so an empty or
            /// null value becomes an empty string.
            /// </summary>
            private void InitOrganizationInfo(IHaveBankOrganizationInfo bankOrganizationInfo)
            {
                if (string.IsNullOrEmpty(bankOrganizationInfo.OrganizationName))
                {
                    bankOrganizationInfo.OrganizationName = ((IDictionary<int, IEnterprise>)BusinessMgr.ManagersCommon.EnterpriseList)[BusinessMgr.EnterpriseId].Var("ИМЯП");
                }
                if (string.IsNullOrEmpty(bankOrganizationInfo.OrganizationInn))
                {
                    bankOrganizationInfo.OrganizationInn = ((IDictionary<int, IEnterprise>)BusinessMgr.ManagersCommon.EnterpriseList)[BusinessMgr.EnterpriseId].Var("ИНН");
                }
                if (string.IsNullOrEmpty(bankOrganizationInfo.OrganizationBik))
                {
                    bankOrganizationInfo.OrganizationBik = ((IDictionary<int, IEnterprise>)BusinessMgr.ManagersCommon.EnterpriseList)[BusinessMgr.EnterpriseId].Var("БИК");
                }
                if (string.IsNullOrEmpty(bankOrganizationInfo.OrganizationAccount))
                {
                    bankOrganizationInfo.OrganizationAccount = ((IDictionary<int, IEnterprise>)BusinessMgr.ManagersCommon.EnterpriseList)[BusinessMgr.EnterpriseId].Var("РСЧ");
                }
                if (string.IsNullOrEmpty(bankOrganizationInfo.OrganizationCorrespondentAccount))
                {
                    bankOrganizationInfo.OrganizationCorrespondentAccount = "";
                }
            }
            private void SaveGlobal()
            {
                SaveGlobalToNastr();
                SaveGlobalToTable();

                OnOptionsSaved();
            }

            /// <summary>
            /// Empty or whitespace data leaves the current object and its State unchanged, so a
            /// missing entry keeps the defaults.
            /// </summary>
            private void LoadGlobalFromNastr()
            {
                // Глобальные настройки
                string data = _nastrHelper.LoadGlobalOptions();
                if (!string.IsNullOrWhiteSpace(data))
                {
                    CommonDialogOptions = SaveGenericSerializer<TCommonDialogOptions>.Deserialize(data);
                    CommonDialogOptions.State = BankOptionsState.InitializedByNastrData;
                }
                // Настройки диалога
                data = _nastrHelper.LoadDialogOptions(DialogType);
                if (!string.IsNullOrWhiteSpace(data))
                {
                    DialogOptions = SaveGenericSerializer<TDialogOptions>.Deserialize(data);
                    DialogOptions.State = BankOptionsState.InitializedByNastrData;
                }
            }

            /// <summary>
            /// Both option objects are written as their AsString form, the same text that
            /// LoadGlobalFromNastr deserializes.
            /// </summary>
            private void SaveGlobalToNastr()
            {
                // Глобальные настройки
                string opts = CommonDialogOptions.AsString;
                _nastrHelper.SaveGlobalVars(opts);
                // Настройки диалога
                opts = DialogOptions.AsString;
                _nastrHelper.SaveDialogOptions(opts, DialogType);
            }

            /// <summary>
            /// Only this step sets InitializedByTableData, which LoadGlobal, GetGlobalData and
            /// GetDialogData check to tell table data from other sources.
            /// </summary>
            private void LoadGlobalFromTable()
            {
                // Глобальные настройки
                string data = TableMgr.LoadGlobalOptions();
                if (!string.IsNullOrWhiteSpace(data))
                {
                    CommonDialogOptions = SaveGenericSerializer<TCommonDialogOptions>.Deserialize(data);
                    CommonDialogOptions.State = BankOptionsState.InitializedByTableData;
                }
                // Настройки диалога
                data = TableMgr.LoadGlobalOptions(DialogType);
                if (!string.IsNullOrWhiteSpace(data))
                {
                    DialogOptions = SaveGenericSerializer<TDialogOptions>.Deserialize(data);
                    DialogOptions.State = BankOptionsState.InitializedByTableData;
                }
            }

            /// <summary>
            /// While RewriteTable is true, each of the two calls below rewrites the table.
            /// </summary>
            private void SaveGlobalToTable()
            {
                // Глобальные настройки
                string options = CommonDialogOptions.AsString;
                TableMgr.SaveGlobalOptions(options);
                // Настройки диалога
                options = DialogOptions.AsString;
                TableMgr.SaveGlobalOptions(options, DialogType);
            }
        #endregion

        #region Create file

            /// <summary>
            /// No dialog is shown here; the file is built from the options that were just loaded.
            /// Empty or invalid data stops the method before any file work starts. Declining to
            /// overwrite an existing file also leaves that file untouched.
            /// </summary>
            public void GenerateFile()
            {
                LoadGlobal();

                var records = Records;
                if (IsDataEmpty(records,"Нет данных для формирования файла")) return;
                if (!BusinessMgr.AllDataValid(records)) return;

                var fileName = new PathHelper(Options).TransferPath();
                var path = Path.GetDirectoryName(fileName);
                if (!Directory.Exists(path)) Directory.CreateDirectory(path);
                var fileNameShort = new FileInfo(fileName).Name;
                if (File.Exists(fileName))
                {
                    if (MsgBox.Show("Файл " + fileNameShort + " существует. Перезаписать?", "", MessageBoxButton.YesNo, MessageBoxImage.None, MessageBoxResult.Yes, null) == MessageBoxResult.Yes)
                    {
                        File.Delete(fileName);
                    }
                    else
                    {
                        return;
                    }
                }
                BusinessMgr.GenerateFile(fileName, records);
                // The success message is shown only if BusinessMgr actually produced the file.
                if (File.Exists(fileName))
                {
                    MsgBox.ShowOpenFolderMsg("Файл " + fileNameShort + " создан.", fileName, "Расчёт оплаты труда", MessageBoxImage.Asterisk);
                }
            }

            /// <summary>
            /// Returns true after showing the given warning when there are no records; any record
            /// at all returns false without a message.
            /// </summary>
            private bool IsDataEmpty(IEnumerable<TPersData> data,string message)
            {
                if (data.Any()) return false;
                MsgBox.ShowWarning(message, MessageBoxButton.OK, MessageBoxResult.None);
                return true;
            }

        #endregion

        #region Print

            public void Print()
            {
                LoadGlobal();
                // Пользователь может отказаться от выбора настроек и настройки выбраны по умолчанию.
                if (!ShowDialogImpl()) return;
                PrintInternal();
            }

            /// <summary>
            /// partData is only passed through to PrintReport; Print never supplies it, so it is
            /// null on that path.
            /// </summary>
            private void PrintInternal(object partData = null)
            {
                var records = Records;
                if (IsDataEmpty(records, "Нет данных для печати")) return;
                // A null template name from BankCommon still goes through GetXltPath, and the
                // File.Exists check then decides whether printing goes ahead.
                var xltPath = new PathHelper(Options).GetXltPath(BusinessMgr.BankCommon.GetXltFileName());
                if (!File.Exists(xltPath))
                {
                    MsgBox.ShowError("Не удалось найти файл шаблона:\"" + xltPath + "\"");
                    return;
                }
                BusinessMgr.PrintReport(partData, records, records.Count, xltPath);
            }
        #endregion

        #region Import data

            /// <summary>
            /// With bRewriteTable false, the option saves in ShowDialogImpl and the record write in
            /// SetRecords skip Table.Rewrite; the finally block restores true on every exit,
            /// including the early returns and exceptions.
            /// </summary>
            private void ImportDataInternal(bool bRewriteTable)
            {
                if (!bRewriteTable)
                {
                    TableMgr.RewriteTable = false;
                }
                try
                {
                    // Import runs only for the ImportCard dialog type; any other type returns
                    // silently.
                    if (DialogType != DialogType.ImportCard) return;
                    if (!ShowDialogImpl()) return;

                    using (var progress = new Progress(2, "Импорт данных"))
                    {
                        var datas = BusinessMgr.ImportData();
                        progress.Increment();
                        // A null result from BusinessMgr leaves the table untouched, while a list
                        // replaces its contents because SetRecords clears it first.
                        if (datas == null) return;
                        TableMgr.SetRecords(datas);
                    }
                }
                finally
                {
                    TableMgr.RewriteTable = true;
                }
            }
        #endregion

        #region API

            /// <summary>
            /// The flag arrives as an int; any nonzero value means the table is rewritten on each
            /// write.
            /// </summary>
            public void ImportData(int bRewriteTable)
            {
                LoadGlobal();
                ImportDataInternal(bRewriteTable != 0);
            }

            /// <summary>
            /// Options loaded from the table are returned without a dialog. Options from Nastr or
            /// defaults are returned only when reAskParamsIfEmpty is set and the user confirms the
            /// dialog; otherwise the result is null. Because &amp;&amp; binds tighter than ||, the
            /// dialog never opens for table-loaded options.
            /// </summary>
            public string GetGlobalData(bool reAskParamsIfEmpty)
            {
                LoadGlobal();
                if (CommonDialogOptions.State == BankOptionsState.InitializedByTableData || reAskParamsIfEmpty && ShowDialogImpl())
                {
                    return CommonDialogOptions.AsString;
                }
                return null;
            }

            public string GetDialogData(bool reAskParamsIfEmpty)
            {
                LoadGlobal();
                if (DialogOptions.State == BankOptionsState.InitializedByTableData || reAskParamsIfEmpty && ShowDialogImpl())
                {
                    return DialogOptions.AsString;
                }
                return null;
            }

            /// <summary>
            /// Returns the dialog options rather than the global ones, or null when the window is
            /// cancelled.
            /// </summary>
            public string ShowDialog()
            {
                LoadGlobal();
                if (!ShowDialogImpl()) return null;
                return DialogOptions.AsString;
            }
        #endregion
    }
}
