using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using TelnoVik.KZ;
using TelnoVik.KZ.COM.Bank.Common;
using TelnoVik.KZ.COM.Bank.Common.Helpers;
using TelnoVik.KZ.Core.Reporting;
using usefulLib;

namespace TelnoVik.KZ.COM.Tests.Bank
{
    /// <summary>
    /// A KZ_HOME for the bank jobs (options, one enterprise, the add-in's settings tables and templates) and the
    /// host services as BankMainManager gathers them for GetManager.
    /// </summary>
    internal sealed class BankHome : IDisposable
    {
        private readonly TestKzHome _home = new TestKzHome();

        public BankHome(string options = "", string enterprise = "")
        {
            TransferFile = _home.PathOf("transfer.dat");
            _home.Write("options.ini", "[system]\nCurrentDate=15.01.2025\nSystemMonth=421\nBaseEnterprise=1\n" +
                                       "[transfer]\nNameFile=" + TransferFile + "\n" + options);
            _home.Write("enterprises.ini", "[1]\nИМЯП=ООО \"Ромашка\"\nИНН=6658000001\nРСЧ=40702810900000000001\nБИК=046577001\n" +
                                           "РУКП=Петров П.П.\nГЛБУХ=Сидорова С.С.\n" + enterprise);
            var mainManager = new BankMainManager(new KZApp(true));
            Common = (ManagersCommon)typeof(BankMainManager).GetField("_managersCommon", BindingFlags.NonPublic | BindingFlags.Instance)
                                                           .GetValue(mainManager);
        }

        public ManagersCommon Common { get; }

        /// <summary>[transfer] NameFile: where GenerateFile writes (IOptions.TableTransferOptions.GetNameFile()).</summary>
        public string TransferFile { get; }

        public string PathOf(string relative) => _home.PathOf(relative);

        public string Write(string relative, string text, Encoding encoding = null) => _home.Write(relative, text, encoding);

        /// <summary>The host's print table, from a print-table text file under KZ_HOME.</summary>
        public IPrnTable Table(string text, string name = "table.txt")
        {
            return PrnTable.Load(_home.Write(name, text));
        }

        /// <summary>
        /// The options as the Manager loads them before a job (BankManagerBase.LoadGlobal): defaults, then the bank's
        /// settings table under ZPL/T_CNFPRN, then the print table's key/value collections, each read replacing the
        /// one before.
        /// </summary>
        public static void LoadOptions<TPers, TGlobal, TDialog>(ManagersCommon common, BankCommon bankCommon, TableManagerBase<KeysHelper, TPers> tableManager,
                                                                 out TGlobal global, out TDialog dialog)
            where TPers : IPersonData where TGlobal : class, new() where TDialog : class, new()
        {
            global = new TGlobal();
            dialog = new TDialog();
            var nastr = new NastrHelper<KeysHelper>(common, bankCommon, new KeysHelper());
            foreach (var data in new[] { nastr.LoadGlobalOptions(), tableManager.LoadGlobalOptions() }.Where(d => !string.IsNullOrWhiteSpace(d)))
                global = SaveGenericSerializer<TGlobal>.Deserialize(data);
            foreach (var data in new[] { nastr.LoadDialogOptions(bankCommon.DialogType), tableManager.LoadGlobalOptions(bankCommon.DialogType) }
                         .Where(d => !string.IsNullOrWhiteSpace(d)))
                dialog = SaveGenericSerializer<TDialog>.Deserialize(data);
        }

        /// <summary>The lines of a text file written in the encoding.</summary>
        public static string[] Lines(string path, Encoding encoding)
        {
            return File.ReadAllText(path, encoding).Replace("\r\n", "\n").TrimEnd('\n').Split('\n');
        }

        /// <summary>A path as the add-in builds it with '\', for comparing.</summary>
        public static string Normalize(string path) => path.Replace('\\', '/').Replace("//", "/");

        /// <summary>Calls a method of the add-in's own class that the public job reaches only through a WPF message box.</summary>
        public static object Call(object target, string method, params object[] args)
        {
            var info = target.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
            try
            {
                return info.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                throw e.InnerException;
            }
        }

        public void Dispose() => _home.Dispose();
    }
}
