/*
 * Gives COM script callers modal dialogs, data comparisons, logging, file and mail helpers. Each
 * instance builds its own KZApp and resolves services from it. The ManagersCommon object, the NU
 * helper and the log service sit in static fields, so whichever instance creates them first shares
 * them with every later instance. Most dialog methods build a window, show or hide parts of it
 * according to integer flags, show it modally and then copy its results into a return value,
 * ref/out parameters or an object array. All mail sending goes through SendMailImpl, which creates
 * the mail client lazily unless InitSmtp already built one.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Net.Mail;
using System.Net.Mime;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Forms;
using CSharpFunctionalExtensions;
using TelnoVik.KZ.COM.Bank;
using TelnoVik.KZ.COM.Checks;
using TelnoVik.KZ.COM.ChecksRegistry;
using TelnoVik.KZ.COM.ChecksRegistry.Dialog;
using TelnoVik.KZ.COM.CommonLogger;
using TelnoVik.KZ.COM.Forms;
using TelnoVik.KZ.COM.Forms.FSS4;
using TelnoVik.KZ.COM.NalogAutoFix;
using TelnoVik.KZ.COM.NdflComparator;
using TelnoVik.KZ.COM.SzvmRsvComparator;
using TelnoVik.KZ.COM.usefulModules;
using TelnoVik.KZ.Controls;
using TelnoVik.KZ.Core;
using TelnoVik.KZ.Core.Reporting;
using TelnoVik.KZ.User;
using NLog;
using usefulLib;
using XMachineLib;
using Logger = NLog.Logger;
using MailMessage = TelnoVik.KZ.COM.Mail.MailMessage;
using MsgBox = TelnoVik.KZ.Forms.MsgBox;

namespace TelnoVik.KZ.COM
{
    /// <summary>
    ///     Диалоги
    /// </summary>
    [ComVisible(true)]
    [Guid("8A95EE3C-4AFD-42ba-9817-B3BDBAE7E1C2")]
    [ClassInterface(ClassInterfaceType.AutoDispatch)]
    public class DialogsImpl
    {
        /// <summary>
        /// Shared by every instance; the catch blocks and the toLog_ methods all write here.
        /// </summary>
        public static readonly Logger Logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Created on the first GetNuHelper call and kept for the process, because the field is
        /// static.
        /// </summary>
        private static NuHelper _nuHelper;
        /// <summary>
        /// Built from the KZ of whichever instance first calls GetManagersCommon; later instances
        /// reuse it even though each has its own KZ.
        /// </summary>
        private static ManagersCommon _managersCommon;

        /// <summary>
        /// Every service lookup in this class (options, LS list, scripts, user interaction) goes
        /// through this object.
        /// </summary>
        private IKZ KZ { get; }
        /// <summary>
        /// Stays null until InitSmtp or the first SendMailImpl call. InitSmtp passes true as a
        /// second constructor argument and SendMailImpl does not, so the call that runs first
        /// decides how the client is built.
        /// </summary>
        private Mail.Mail _mail;
        /// <summary>
        /// Cached by GetLogger, so the whatLog and dbCode of the first successful call stay in
        /// effect for all later calls.
        /// </summary>
        private static LogService _commonLogger;

        public DialogsImpl()
        {
            // Each DialogsImpl gets its own application object, so services resolved through KZ
            // are per instance while the static caches above are not.
            KZ = new KZApp(false);
        }

        /// <summary>
        ///     Обертка для передачи объекта IWin32Window в .net класс
        /// </summary>
        public class WindowWrapper : IWin32Window
        {
            /// <summary>
            /// Holds a native window handle that a COM caller passes as an int, so WinForms dialogs
            /// can use that window as their owner.
            /// </summary>
            private readonly IntPtr _hwnd;

            public WindowWrapper(int hwnd)
            {
                // The int is widened to IntPtr unchanged; RequestForSberbankOpenCards uses this to
                // parent its panel to the caller's window.
                _hwnd = new IntPtr(hwnd);
            }

            #region IWin32Window Members

            public IntPtr Handle => _hwnd;

            #endregion
        }

        /// <summary>
        /// Тестовая функция
        /// </summary>
        [SuppressMessage("Microsoft.Globalization", "CA1305:SpecifyIFormatProvider", MessageId = "System.String.Format(System.String,System.Object)")]
        public string TestMethodString(string str)
        {
            return str;
        }

        /// <summary>
        /// Positions of values in the object array passed between WpForm2Ndfl and WpPanelNdfl2.
        /// WpPanelNdfl2 reads or writes index i only when cnt &gt; i, so a shorter array leaves the
        /// trailing slots out.
        /// </summary>
        private static class Param
        {
            public const int NewRigim = 0;
            public const int RetRegime = 1;
            public const int RetFprizak = 2;
            public const int RetKorr = 3;
            public const int RetTipSved = 4;
            public const int RealRec = 5;
            public const int ProfitDecl = 6;
            public const int TipSprav = 7;
        }

        /// <summary>
        /// Экспорт контрольных соотношений
        /// </summary>
        public void CreateChecksRegistry()
        {
            // Settings are loaded before the dialog opens so that it starts with the values saved
            // from the previous run.
            var dialogVm = new ChecksRegistryDialogVm(KZ.GetService<IOptions>(), KZ.GetService<ILsList>(), KZ.GetService<IScriptService>().GetXMachine());
            dialogVm.LoadSettings();
            var dialog = new ChecksRegistryDialog(dialogVm);
            // ShowDialog returns bool?; both false and null count as cancel, and in that case the
            // settings are not saved.
            if (dialog.ShowDialog() != true)
            {
                return;
            }

            // Settings are saved only after the user confirms, before the export starts.
            dialogVm.SaveSettings();
            
            var manager = new ChecksRegistryManager(dialogVm,
                                                    KZ.GetService<ILsList>(),
                                                    KZ.GetService<IOptions>(),
                                                    KZ.GetService<IEnterpriseList>(),
                                                    KZ.GetService<IScriptService>().GetXMachine(),
                                                    GetCheckManager());
            // Each OnSuccess step runs only if the one before it succeeded. The files produced by
            // GenerateFiles are passed to ShowExportResult, and the first failure stops the chain
            // and carries its error into result.
            var result = manager
                .CollectLsData()
                .OnSuccess(() => manager.GenerateFiles())
                .OnSuccess(files => manager.ShowExportResult(KZ.GetService<IUserInteraction>(), files));
            // A cancelled run is also a failure, but it ends quietly; any other failure is logged
            // and shown to the user.
            if (result.IsFailure && !result.IsCanceled)
            {
                Logger.Error(result.Error);
                MsgBox.ShowError(result.Error);
            }
        }

        /// <summary>
        ///     Сравнение СЗВ-М С РСВ раздел1
        /// </summary>
        public void CompareSzvmRsv()
        {
            // Any exception from building the comparator, its dialog or the check is shown and
            // logged here and is not passed back to the COM caller.
            try
            {
                var comparator = new Comparator(GetManagersCommon());

                var isDataLoaded = comparator.ShowDialog();
                
                // The check runs only when the dialog reports that data was loaded.
                if (isDataLoaded)
                {
                    comparator.CheckData();
                }
            }
            catch (Exception ex)
            {
                MsgBox.ShowError(ex.Message);
                Logger.Error(ex);
            }
        }

        /// <summary>
        ///     Сравнение СЗВ-М с версией, хранящейся в СЗВ-СТАЖ
        /// </summary>
        public void CompareSzvmSzvstagRsv()
        {
            // Same pattern as CompareSzvmRsv: exceptions are caught here, and file reading runs
            // only if the dialog returns true.
            try
            {
                var comparator = new ComparatorReport(GetManagersCommon());

                var isShow = comparator.ShowComparatorDialog();

                if (isShow)
                {
                    comparator.ReadInfFromFiles();
                }
            }
            catch (Exception ex)
            {
                MsgBox.ShowError(ex.Message);
                Logger.Error(ex);
            }
        }

        /// <summary>
        ///     Сравнение НДФЛ с версией, хранящейся в СЗВ-СТАЖ
        /// </summary>
        public void CompareNdfl()
        {
            // Comparison starts only if the dialog returns true; errors are shown and logged, not
            // rethrown.
            try
            {
                var comparator = new NdflComparator.NdflComparator(GetManagersCommon());

                var isShow = comparator.ShowComparatorDialog();

                if (isShow)
                {
                    comparator.StartCompare();
                }
            }
            catch (Exception ex)
            {
                MsgBox.ShowError(ex.Message);
                Logger.Error(ex);
            }
        }

        /// <summary>
        ///     Сравнение НДФЛ с РСВ
        /// </summary>
        public void CompareNdflRsv()
        {
            // Same catch-and-report pattern; StartCompare runs only after the dialog returns true.
            try
            {
                var comparator = new NdflRsvComparator(GetManagersCommon());

                var isShow = comparator.ShowComparatorDialog();

                if (isShow)
                {
                    comparator.StartCompare();
                }
            }
            catch (Exception ex)
            {
                MsgBox.ShowError(ex.Message);
                Logger.Error(ex);
            }
        }

        public NuHelper GetNuHelper()
        {
            // Creates ManagersCommon first if needed, then caches the helper for all later calls.
            return _nuHelper ?? (_nuHelper = new NuHelper(GetManagersCommon()));
        }

        public ManagersCommon GetManagersCommon()
        {
            // Built once per process from the KZ of the first caller; GetNuHelper and
            // GetCheckManager depend on it.
            return _managersCommon ?? (_managersCommon = ManagersCommonHelper.CreateManagersCommon(KZ));
        }

        /// <summary>
        ///     Редактирование объекта в окне заглушке
        /// </summary>
        public void EditObject(object obj)
        {
            // Shows obj in a 700×700 property grid. Edits in the grid change obj itself, and the
            // call blocks until the form closes.
            Form f = new Form();
            PropertyGrid grid = new PropertyGrid {Dock = DockStyle.Fill};
            f.Controls.Add(grid);
            grid.SelectedObject = obj;
            f.Width = 700;
            f.Height = 700;
            f.ShowDialog();
        }

        /// <summary>
        /// Отобразить коллекции ключ/значение таблицы
        /// </summary>
        public int ShowTableKeyCollections(object table)
        {
            // The argument must be an IPrnTable; any other object makes this cast throw before the
            // try block.
            IPrnTable t = (IPrnTable)table;
            // The table's code page is switched to CP1251 while its key/value collections are
            // read. The finally block restores the old value even if reading or the dialog throws.
            TCodePage oldCodePage = t.CodePage;
            try
            {
                t.CodePage = TCodePage.CP1251;
                var coll = new TableKeyValueCollections(t.GetKeyValueCollections(true));
                coll.ShowDialog();
            }
            finally
            {
                t.CodePage = oldCodePage;
                // Decrements the runtime callable wrapper's reference count, so t must not be used
                // after this line.
                Marshal.ReleaseComObject(t);
            }
            // The result is 0 on every path that completes without an exception.
            return 0;
        }

        /// <summary>
        /// Диалог сохренния
        /// </summary>
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        public string SaveFileDialog(string title, string filter, string initialDir, params object[] dop)
        {
            // Only dop[0] is used, as the default file name through ToString; any further elements
            // are ignored. The method returns null when the user cancels.
            SaveFileDialog d = new SaveFileDialog();

            d.Title = title;
            d.Filter = filter;
            d.InitialDirectory = initialDir;
            // The process current directory is restored after the dialog closes, so browsing does
            // not change later relative paths.
            d.RestoreDirectory = true;
            if (dop.Length > 0)
            {
                d.FileName = dop[0].ToString();
            }

            if (DialogResult.OK == d.ShowDialog())
            {
                return d.FileName;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Диалог открытия
        /// </summary>
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        public string OpenFileDialog(string title, string filter, string initialDir, params object[] dop)
        {
            // dop[0] must be a boxed int holding flags; the (int) cast throws for any other boxed
            // type. Multi-select turns on only when the IsMultiSelect bit is set.
            bool multi = false;
            if (dop.Length > 0)
            {
                //проверка на множественный выбор
                if (Helper.HasFlag((int)dop[0], (int)TMultiSelect.IsMultiSelect))
                {
                    multi = true;
                }
            }

            OpenFileDialog d = new OpenFileDialog();
            d.Multiselect = multi;

            d.Title = title;
            d.Filter = filter;
            d.InitialDirectory = initialDir;
            d.RestoreDirectory = true;
            if (DialogResult.OK == d.ShowDialog())
            {
                // In multi-select mode the chosen paths are joined with '|', for example
                // "a.txt|b.txt"; otherwise a single path comes back. Cancel returns null.
                if (multi == true)
                    return string.Join("|", d.FileNames);
                else
                {
                    return d.FileName;
                }
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Диалог выбора папки
        /// </summary>
        public string ChooseFolder(string title, string initialDir)
        {
            // A null, empty or whitespace-only start folder falls back to the process current
            // directory.
            if (string.IsNullOrWhiteSpace(initialDir))
                initialDir = Directory.GetCurrentDirectory();
            // The window title is left empty and the caller's text is shown inside the dialog
            // through InnerTitle.
            ChooseFolderDialog d = new ChooseFolderDialog(initialDir) { Title = "", InnerTitle = title };
            d.SetActiveWindowAsOwner();
            // ShowDialog returns bool?; a path comes back only for true, and null is returned
            // otherwise.
            if (d.ShowDialog() == true)
            {
                return d.FilePath;
            }
            else
                return null;
        }

        /// <summary>
        /// Запрос параметров для пакетной передачи запросов между Сбербанком и банком(можно расширить)
        /// </summary>
        public string RequestForSberbankOpenCards(int activeWindow)
        {
            PanelRequestForSberbank panelRequest = new PanelRequestForSberbank();
            // The panel is modal and owned by the caller's window. Its value is read after it
            // closes, whatever way it was closed.
            panelRequest.ShowDialog(new WindowWrapper(activeWindow));
            return panelRequest.GetValuePanel();
        }


        /// <summary>
        /// Запрос в нуме имени группы УД 
        /// </summary>
        public void RequestNameForGroopUd(string[] Params)
        {
            var panel = new RequestNameForGroopUd(Params);
        }

        /// <summary>
        /// Вывод отладочных сообщений в лог
        /// </summary>
        public void toLog_Debug(string value)
        {
            // Script code logs through the same static logger, here at Debug level and in the two
            // methods below at Info and Error.
            Logger.Debug(value);
        }

        /// <summary>
        /// Вывод в лог
        /// </summary>
        public void toLog_Info(string value)
        {
            Logger.Info(value);
        }

        /// <summary>
        /// Вывод в лог, с флогом Error
        /// </summary>
        public void toLog_Error(string value)
        {
            Logger.Error(value);
        }

        /// <summary>
        /// Запись строки в файл
        /// </summary>
        public void AddStringToFile(string fileName, string value)
        {
            KFile kFile = new KFile(fileName);
            kFile.WriteLine(value, fileName);
        }

        #region КЗ 4.1

        /// <summary>
        /// Инициализация SMTP
        /// </summary>
        public void InitSmtp()
        {
            Logger.Debug("Запрашиваем данные для SMTP");
            // Replaces any client that already exists, including one created lazily by
            // SendMailImpl.
            _mail = new Mail.Mail(KZ.GetService<IOptions>(), true);
        }

        /// <summary>
        /// Отправка письма
        /// </summary>
        public bool SendMail(string from, string to, string subject, string textbody)
            => SendMailImpl(from, to, subject, textbody, null);

        /// <summary>
        /// Отправка письма в формате HTML
        /// </summary>
        public bool SendMailHtml(string from, string to, string subject, string htmlBody)
            => SendMailImpl(from, to, subject, htmlBody, null, true);

        /// <summary>
        /// Отправка письма с вложением excel
        /// </summary>
        public bool SendMailExcel(string from, string to, string subject, string textbody, string excelFilePath)
            => SendMailImpl(from, to, subject, textbody, new[] {excelFilePath});

        /// <summary>
        /// Отправка письма с любым кол-вом вложений самого разного типа с одним и более получателями
        /// </summary>
        /// <param name="from">Адрес отправителя. Если NULL или пустая строка, то применяется значение из настроек SMTP.</param>
        /// <param name="to">Адреса получателей, разделенные точкой с запятой. Если NULL, отправка невозможна.</param>
        /// <param name="subject">Тема письма.</param>
        /// <param name="textbody">Основной текст письма.</param>
        /// <param name="files">Список путей прикрепляемых файлов. Если NULL или пустой список файлов, то вложения не формируется.
        /// Если массив содержит пустые пути, то соответствующие вложения формируеться не будет</param>
        /// <returns>True - if mail has been send successfully</returns>
        public bool SendMailWithAttachments(string from, string to, string subject, string textbody,
                                            string[] files)
            => SendMailImpl(from, to, subject, textbody, files);

        /// <summary>
        /// Отправка письма
        /// </summary>
        /// <param name="from"> From address. If empty – take from config</param>
        /// <param name="to"> To addresses separated by ';'. If NULL -> Mail WIL not be sent.</param>
        /// <param name="subject"> Mail subject.</param>
        /// <param name="textbody"> Mail body.</param>
        /// <param name="files">Collection of filenames to attach.</param>
        /// <param name="isBodyHtml">Body is HTML Flag. Default is false.</param>
        /// <returns>True - if mail has been send successfully</returns>
        private bool SendMailImpl(string from, string to, string subject, string textbody,
                                 string[] files = null, bool isBodyHtml = false)
        {
            // Every exception, including a missing attachment file or a failed send, is logged and
            // returned as false; callers never see an exception.
            try
            {
                // Created here only when InitSmtp has not run before.
                if (_mail == null) _mail = new Mail.Mail(KZ.GetService<IOptions>());

                // A blank sender falls back to the From value in the SMTP settings. If that is
                // blank as well, nothing is sent and false is returned.
                if (string.IsNullOrWhiteSpace(from))
                    from = _mail.SmtpInfo.From;

                if (string.IsNullOrWhiteSpace(from))
                {
                    Logger.Warn("Не указан адрес отправителя");
                    return false;
                }

                // A blank recipient string ends the call with false before any message is built.
                if (string.IsNullOrWhiteSpace(to))
                {
                    Logger.Warn("Не указан адрес получателя");
                    return false;
                }

                // The message is disposed after Send returns or throws.
                using (var message = new MailMessage(from, to, subject, textbody) { IsBodyHtml = isBodyHtml })
                {
                    if (files != null)
                    {
                        foreach (var f in files)
                        {
                            // Only null entries are skipped; every other entry is attached.
                            if (f == null) continue;
                            // The MIME type comes from the file extension with its dot; for
                            // example, "report.xlsx" gives ".xlsx", which is passed to
                            // Consts.GetMIME.
                            var contentType = new ContentType(Consts.GetMIME(Path.GetExtension(f)));
                            var attach = new Attachment(f, contentType);
                            message.Attachments.Add(attach);
                        }
                    }

                    // The send result is returned as-is.
                    return _mail.Send(message);
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "Исключение при отправке письма");
                return false;
            }
        }

        #endregion
        
        /// <summary>
        /// Создает объект логирования
        /// </summary>
        /// <param name="whatLog">ЧТо логировать</param>
        /// <param name="dbCode">Код базы</param>
        /// <returns>Объект логирования</returns>
        public LogService GetLogger(int whatLog, int dbCode)
        {
            try
            {
                // Later calls return the cached service and ignore their arguments. If the
                // constructor throws, nothing is cached, so the next call tries again.
                return _commonLogger ?? (_commonLogger = new LogService(whatLog, dbCode, KZ));
            }
            catch (Exception ex)
            {
                // The full exception text, stack trace included, is shown to the user; the caller
                // gets null.
                MsgBox.ShowError(ex.ToString());
                Logger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// Получение менеджера проверок для скриптов
        /// </summary>
        /// <returns></returns>
        public CheckManager GetCheckManager()
        {
            // Each call returns a new CheckManager, but all of them share the one cached
            // ManagersCommon.
            return new CheckManager(GetManagersCommon());
        }

        /// <summary>
        /// Панель НДФЛ 2
        /// </summary>
        /// <param name="newRigim">новый режим</param>
        /// <param name="retRegime"> - (ref)</param>
        /// <param name="retFprizak"> - (ref)</param>
        /// <param name="retKorr"> - (ref)</param>
        /// <param name="retTipSved"> - (ref)</param>
        /// <param name="realRec">"Реализовані права на: операції з нерухомим майном; операції з рухомим майном" = 0</param>
        /// <param name="profitDecl">"Декларація про контрольовані угоди`" = 0</param>
        /// <returns></returns>
        public int WpForm2Ndfl(int newRigim, ref int retRegime, ref int retFprizak, ref string retKorr, ref int retTipSved, int realRec = 0, int profitDecl = 0)
        {
            // 8 is one past the highest Param index (TipSprav = 7), so WpPanelNdfl2 reads and
            // writes every slot.
            int cnt = 8;
            // Starts at 0 and is overwritten from the array after the panel runs; it becomes the
            // method's return value.
            int tipSprav = 0;

            var param = new object[cnt];
            param[Param.NewRigim] = newRigim;
            param[Param.RetRegime] = retRegime;
            param[Param.RetFprizak] = retFprizak;
            param[Param.RetKorr] = retKorr;
            param[Param.RetTipSved] = retTipSved;
            param[Param.RealRec] = realRec;
            param[Param.ProfitDecl] = profitDecl;
            param[Param.TipSprav] = tipSprav;

            // The panel writes its results into this same array, and the lines below unbox them
            // back into the ref parameters.
            WpPanelNdfl2(ref param, cnt);

            // For a newRigim other than 0 or 1 no dialog opens, and this reads back the reset
            // values: 0, 0, "", 0 and TipSprav 1. For example, newRigim = 2 returns 1.
            retFprizak = (int)param[Param.RetFprizak];
            retRegime = (int)param[Param.RetRegime];
            retKorr = (string)param[Param.RetKorr];
            retTipSved = (int)param[Param.RetTipSved];
            tipSprav = (int)param[Param.TipSprav];

            return tipSprav;
        }

        /// <summary>
        /// Панель НДФЛ 2
        /// </summary>
        /// <param name="param">массив параметров панели</param>
        /// <param name="cnt">количество параметров</param>
        public void WpPanelNdfl2(ref object[] param, int cnt)
        {
            // Values stay 0 when the array is too short to contain their slot; ret_ftips is taken
            // from the RetFprizak slot.
            int newRigim = 0,
                realRec = 0,
                profitDecl = 0,
                ret_ftips = 0;

            if (cnt > Param.NewRigim)
                newRigim = (int)param[Param.NewRigim];

            if (cnt > Param.RetFprizak)
                ret_ftips = (int)param[Param.RetFprizak];

            if (cnt > Param.RealRec)
                realRec = (int)param[Param.RealRec];

            if (cnt > Param.ProfitDecl)
                profitDecl = (int)param[Param.ProfitDecl];

            Panel2Ndfl panel2 = new Panel2Ndfl();
            panel2.SetActiveWindowAsOwner();
            // newRigim 0: height 595, or 610 when profitDecl is 1. The correction number is preset
            // to "00" and the RbIshod and RbRef buttons are preselected.
            if (newRigim == 0)
            {
                if (profitDecl == 1)
                    panel2.Height = 610;
                else
                    panel2.Height = 595;

                panel2.TextBoxKorr.Text = "00";

                panel2.RbIshod.IsChecked = true;
                panel2.RbRef.IsChecked = true;
            }
            else if (newRigim == 1)
            {
                // newRigim 1: height 360 when ret_ftips is 0; otherwise 260 with the GbTipSpav
                // group hidden. The document-type and form-type groups are hidden either way.
                if (ret_ftips == 0)
                {
                    panel2.Height = 360;
                }
                else
                {
                    panel2.Height = 260;
                    panel2.GbTipSpav.IsEnabled = false;
                    panel2.GbTipSpav.Visibility = Visibility.Collapsed;
                }

                panel2.RbTax.IsChecked = true;
                panel2.GbTipDoc.IsEnabled = false;
                panel2.GbTipDoc.Visibility = Visibility.Collapsed;
                panel2.GbTipForm.IsEnabled = false;
                panel2.GbTipForm.Visibility = Visibility.Collapsed;
            }
            else
            {
                // Any other newRigim shows no window: the output slots are reset, TipSprav is set
                // to 1, and the method returns before the code below.
                if (cnt > Param.RetFprizak)
                    param[Param.RetFprizak] = 0;
                if (cnt > Param.RetRegime)
                    param[Param.RetRegime] = 0;
                if (cnt > Param.RetKorr)
                    param[Param.RetKorr] = "";
                if (cnt > Param.RetTipSved)
                    param[Param.RetTipSved] = 0;

                if (cnt > Param.TipSprav)
                    param[Param.TipSprav] = 1;
                return;
            }

            // Applies in both modes that show the panel; the profit-declaration choice is hidden
            // when profitDecl is 0.
            if (profitDecl == 0)
            {
                panel2.RbProfitDeclaration.IsEnabled = false;
                panel2.RbProfitDeclaration.Visibility = Visibility.Collapsed;
            }

            string sCol = realRec.ToString();

            // A positive count is shown in the label; for example, realRec = 3 gives "Справки ( 3
            // )". With 0 or below, the label keeps its default text.
            if (realRec > 0)
                panel2.RbSpravki.Content = "Справки ( " + sCol + " )";

            panel2.ResizeMode = ResizeMode.NoResize;
            // The panel's results are read after it closes, however it was closed, and written
            // only to slots that fit within cnt.
            panel2.ShowDialog();

            if (cnt > Param.RetFprizak)
                param[Param.RetFprizak] = panel2.GetFpriznak();

            if (cnt > Param.RetRegime)
                param[Param.RetRegime] = panel2.GetCheckedRegime();

            if (cnt > Param.RetKorr)
                param[Param.RetKorr] = panel2.GetNomKorr();

            if (cnt > Param.RetTipSved)
                param[Param.RetTipSved] = panel2.GetTipSved();

            if (cnt > Param.TipSprav)
                param[Param.TipSprav] = panel2.GetTipSprav();
        }

        /// <summary>
        /// Панель СЗВ-М
        /// </summary>
        /// <param name="newReporting">новый режим(если 0 старый режим)</param>
        /// <param name="retRegim"> – (out) Режим группировки СТРАХОВАТЕЛЬ/СТРАХОВОЙ НОМЕР/ПЕРИОД по умолчанию. Рекомендуется установить в 1.</param>
        /// <param name="cntExcluded"> – (in) Количество работников в списке исключенных из отчета </param>
        /// <param name="flImport"> – (in) 1 – наличие загруженных счетов (перевод на электронный обмен) </param>
        /// <returns>0 – отмена диалога, 1 – формируем отчет. Если 0 – заполняем все''некошерные поля: = "" для строчек, = 0 – для цифр.</returns>
        public int WpFormSzvm(int newReporting, out int retRegim, int cntExcluded = 0, int flImport = 0)
        {
            // newReporting != 0 gives a 260-high panel with the transfer and import choices
            // hidden. Otherwise the excluded-list choice is hidden when cntExcluded is 0, and
            // import is hidden when flImport is 0.
            PanelSzvm panelSzvm = new PanelSzvm();
            panelSzvm.SetActiveWindowAsOwner();

            if (newReporting != 0)
            {
                panelSzvm.Height = 260;
                panelSzvm.RbTransfer.IsEnabled = false;
                panelSzvm.RbTransfer.Visibility = Visibility.Collapsed;
                panelSzvm.RbImport.IsEnabled = false;
                panelSzvm.RbImport.Visibility = Visibility.Collapsed;
            }
            else
            {
                if (cntExcluded == 0)
                {
                    panelSzvm.RbExcluded.IsEnabled = false;
                    panelSzvm.RbExcluded.Visibility = Visibility.Collapsed;
                }

                if (flImport == 0)
                {
                    panelSzvm.RbImport.IsEnabled = false;
                    panelSzvm.RbImport.Visibility = Visibility.Collapsed;
                }
            }

            // This runs in both modes, so with newReporting set and cntExcluded = 5 the excluded
            // choice stays visible and reads "(5)".
            if (cntExcluded > 0)
                panelSzvm.RbExcluded.Content = "Список работников, исключенных из отчета (" + cntExcluded + ")";

            panelSzvm.ResizeMode = ResizeMode.NoResize;
            panelSzvm.ShowDialog();
            // The out value and the return code both come from the panel after it closes.
            retRegim = panelSzvm.GetCheckedRegime();

            return panelSzvm.GetRetCode();
        }

        public ParamsFss4 WpForm4Fss(int fFirst, int fTrans, int versionForm)
        {
            // When fTrans is not 0, no panel is shown and this object is returned with RetCode -1
            // and all other fields at their defaults.
            ParamsFss4 retPar = new ParamsFss4 {RetCode = -1};
            if (fTrans == 0)
            {
                retPar.First = fFirst;

                Panel4Fss panel = new Panel4Fss();
                // For versionForm 1 the two correction radio buttons are replaced by the LbKorr
                // label.
                if (versionForm == 1)
                {
                    panel.RbKorr.Visibility = Visibility.Collapsed;
                    panel.RbObr.Visibility = Visibility.Collapsed;
                    panel.LbKorr.Visibility = Visibility.Visible;
                }

                // fFirst picks which group is hidden: GbFprint when it is 0, GbParam otherwise.
                if (fFirst == 0)
                {
                    panel.GbFprint.IsEnabled = false;
                    panel.GbFprint.Visibility = Visibility.Collapsed;
                }
                else
                {
                    panel.GbParam.IsEnabled = false;
                    panel.GbParam.Visibility = Visibility.Collapsed;
                }

                if (retPar.Flv == 0)
                {
                    panel.RbOpenXml.IsEnabled = false;
                    panel.RbOpenXml.Visibility = Visibility.Collapsed;
                }

                // The XML group is always hidden here.
                panel.GbXml.IsEnabled = false;
                panel.GbXml.Visibility = Visibility.Collapsed;

                panel.SetActiveWindowAsOwner();
                panel.ResizeMode = ResizeMode.NoResize;
                panel.ShowDialog();

                // When fFirst is 0, OpenNewXml is forced to 2 whatever the panel holds.
                retPar.OpenNewXml = (fFirst == 0) ? 2 : panel.OpenNewXml;
                // The correction number and the XML file name are trimmed before they are
                // returned.
                retPar.NomKorr = panel.NomKorr.Trim();
                retPar.KorrOrCall = panel.KorrOrCall;
                retPar.StopWork = panel.StopWork;
                retPar.Reestr = panel.Reestr;
                retPar.XmlFileName = panel.XmlFileName.Trim();
                retPar.XmlAddOrReplace = panel.XmlAddOrReplace;
                retPar.XmlDataOrg = panel.DataOrg;
                // The panel's return code replaces the initial -1.
                retPar.RetCode = panel.RetCode;
            }

            return retPar;
        }
    }
}
