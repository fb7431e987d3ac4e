/*
 * Provides the common base for a bank's business manager. It holds the bank and host contexts
 * along with the global options, dialog options and references. Its virtual members give no-op
 * defaults for naming, writing, importing, printing and validating, which a derived bank
 * overrides. Protected helpers run a script function between loading and unloading its module, and
 * turn a 1C account-opening XML file into import rows wrapped in a Result. With the two-argument
 * constructor the three option objects start null, and their setters let them be filled in later.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CSharpFunctionalExtensions;
using TelnoVik.KZ.COM.Bank.Common.Fuf_1C.ImportCard;
using TelnoVik.KZ.COM.Bank.Common.Helpers;
using TelnoVik.KZ.Common;
using TelnoVik.KZ.Common.XmlSerialization;
using TelnoVik.KZ.COM.Bank.Common.Interfaces;
using TelnoVik.KZ.COM.Checks.Helpers;
using TelnoVik.KZ.Core;
using TelnoVik.KZ.Core.Reporting;

namespace TelnoVik.KZ.COM.Bank.Common
{
    public class BankBusinessManagerBase<TPersData, TDialogOptions, TGlobalOptions, TReference> : IBankBusinessManager<TPersData, TDialogOptions, TGlobalOptions, TReference>
        where TPersData : IPersonData
        where TDialogOptions : BaseNotifyPropertyChanged, IBankDialogOptions, new()
        where TGlobalOptions : class, IBankOptions, new()
        where TReference : References, new()
    {
        /// <summary>
        /// Passes default values, which are null here because all three type parameters are
        /// constrained to classes.
        /// </summary>
        public BankBusinessManagerBase(BankCommon bankCommon, ManagersCommon managersCommon) : this(bankCommon, managersCommon, default(TGlobalOptions), default(TDialogOptions), default(TReference))
        {
        }

        public BankBusinessManagerBase(BankCommon bankCommon, ManagersCommon managersCommon, TGlobalOptions globalOptions, TDialogOptions dialogOptions, TReference references)
        {
            BankCommon = bankCommon;
            ManagersCommon = managersCommon;
            GlobalOptions = globalOptions;
            DialogOptions = dialogOptions;
            References = references;
            // Built from the host's script machine, so managersCommon must not be null when this
            // runs.
            ScriptHelper = new ScriptHelper(ManagersCommon.XMachine);
        }

        public ScriptHelper ScriptHelper { get; }

        public ManagersCommon ManagersCommon { get; }

        public BankCommon BankCommon { get; }

        public TGlobalOptions GlobalOptions { get; set; }

        public TDialogOptions DialogOptions { get; set; }

        public TReference References { get; set; }

        /// <summary>
        /// Loads the module, runs the named function on the current table position, then returns
        /// the path from the transfer options; the finally block unloads the module even when the
        /// call throws.
        /// </summary>
        protected string GenerateFileNameS(string module, string scriptFunc)
        {
            try
            {
                // The module has to be loaded before its function can be called by name.
                ScriptHelper.Call<object>("ReLoadScriptModule", module);
                // The function receives the table address, the address of its list and the record
                // in that list, so it runs against whatever record is current.
                ScriptHelper.Call<object>(scriptFunc, BankCommon.Table.GetAdr(), BankCommon.Table.GetAdrListTabl(), BankCommon.Table.GetRcrInListTabl());
                return new PathHelper(ManagersCommon.Options).TransferPath();
            }
            finally
            {
                ScriptHelper.Call<object>("UnLoadScriptModule", module);
            }
        }

        /// <summary>
        /// By default the file goes where the host's transfer options point.
        /// </summary>
        public virtual string GenerateFileName()
        {
            return new PathHelper(ManagersCommon.Options).TransferPath();
        }

        /// <summary>
        /// A dialog type without a file of its own writes nothing.
        /// </summary>
        public virtual void GenerateFile(string path, IEnumerable<TPersData> persons)
        {
        }

        /// <summary>
        /// A dialog type without an import reads nothing; null leaves the table untouched.
        /// </summary>
        public virtual List<TPersData> ImportData()
        {
            return null;
        }

        /// <summary>
        /// Only the banks with a print template print.
        /// </summary>
        public virtual void PrintReport(object partData, IEnumerable<TPersData> persons, int personsCount, string xltPath)
        {
        }

        /// <summary>
        /// The default accepts every set of persons, including an empty one.
        /// </summary>
        public virtual bool AllDataValid(IEnumerable<TPersData> persons)
        {
            return true;
        }

        public int EnterpriseId
        {
            // A MainId that ToInt turns into zero or a negative number falls back to the base
            // enterprise; for example MainId "15" gives 15, and "0" gives EnterpriseList.BaseId.
            get { return BankCommon.MainId.ToInt() <= 0 ? ManagersCommon.EnterpriseList.BaseId : BankCommon.MainId.ToInt(); }
        }

        protected string TransferDirectory
        {
            // Recomputed on each read from the host options, the bank context and the script
            // machine, so option changes show up at once.
            get { return new PathHelper(ManagersCommon.Options).TransferDirectory(BankCommon, ManagersCommon.XMachine); }
        }

        /// <summary>
        /// Reads a 1C "СчетаПК" XML file in Windows-1251 and keeps only employees whose result is
        /// "счетОткрыт"; any exception, including a null path, becomes a failed Result instead of
        /// propagating.
        /// </summary>
        protected Result<List<ImportPersonData>> Fuf_1C_GetOpenAccountResult(string path, string rootElementNamespace = null)
        {
            try
            {
                // Throwing here, rather than returning, sends a null path through the same catch
                // block, so it produces the same failure message.
                if (path == null)
                {
                    throw new ArgumentNullException(nameof(path));
                }
                // A missing personnel number maps to Tn 0, and a missing identity document passes
                // null series and number to the helper through the null-conditional access.
                return Result.Ok(GenericSerializer.CreateSerializer<ImportCardFuf>("СчетаПК", rootElementNamespace, SerializeEncoding.Windows1251, AppendXmlDeclaration.Always).ReadFile(path).РезультатОткрытияСчетов.Сотрудник
                    .Where(p => p.Результат == "счетОткрыт").Select(
                        сотрудник => new ImportPersonData()
                        {
                            Tn = сотрудник.ТабельныйНомер == null ? 0 : сотрудник.ТабельныйНомер.ToInt(),
                            CardNumber = сотрудник.ЛицевойСчет,
                            Fio = ImportCardNumberHelper.GetFio(сотрудник.Фамилия, сотрудник.Имя, сотрудник.Отчество),
                            PasportSeriesAndNumber = ImportCardNumberHelper.GetPasportSeriesAndNumber(сотрудник.УдостоверениеЛичности?.Серия, сотрудник.УдостоверениеЛичности?.Номер),
                        }).ToList());
            }
            catch (Exception e)
            {
                // The message joins the path with the messages of the whole exception chain, so
                // the caller sees the underlying cause.
                return Result.Fail<List<ImportPersonData>>("Не удалось получить номера карт из файла " + path + "\n" + ExceptionHelpers.AllExceptionMessages(e));
            }
        }
    }
}
