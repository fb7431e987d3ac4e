/*
 * COM-visible helper that pairs НУ codes from a "main" list with codes from a "second" list, both
 * read from the fixNu options section. Init runs once from the constructor and builds two lookup
 * dictionaries from a correspondence table file. It also collects the Tvx codes whose Alg is 256,
 * 257 or 261. Each lookup method first needs the code to exist in Tvx, then tries the table, and
 * then falls back to other codes that share the same Alg. TryMergeNu merges two rows in the global
 * data and shows an error box if the merge fails.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows;
using TelnoVik.KZ.COM.Checks.Helpers;
using TelnoVik.KZ.COM.Helpers;
using TelnoVik.KZ.Common;
using TelnoVik.KZ.Core;
using TelnoVik.KZ.Core.Reporting;
using TelnoVik.KZ.Forms;

namespace TelnoVik.KZ.COM.NalogAutoFix
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDispatch), Guid("BFEDC4BE-5DD8-478E-83B2-27FF34C53DEE")]
    public class NuHelper
    {
        private ManagersCommon ManagersCommon { get; }
        private List<int> _mainNalogList;
        private List<int> _secondNalogList;
        private List<int> _dopVznosiPfList;

        private Dictionary<int, int> _mainToSeconDictionary;
        private Dictionary<int, int> _secondToMainDictionary;
        private ScriptHelper _scriptHelper;

        private IReference<ushort, IVidInfo> Tvh {
            get {
                return ManagersCommon.References.Tvx;
            }
        }

        private IKZ _kzApp;

        public NuHelper(ManagersCommon managersCommon)
        {
            _kzApp = new KZApp(false);
            ManagersCommon = managersCommon;
            _scriptHelper = new ScriptHelper(ManagersCommon.XMachine);
            // Init uses _kzApp and _scriptHelper, so both are set before it runs.
            Init();
        }

        private void Init()
        {
            _mainNalogList = Checks.Helpers.NuHelper.ToNuList(ManagersCommon.Options.Get("CllNU_300", "fixNu")).ToList();
            _secondNalogList = Checks.Helpers.NuHelper.ToNuList(ManagersCommon.Options.Get("CllNU_500", "fixNu")).ToList();
            // The number picks the table file; for example, a value of 3 opens TABLSET2\Tabl3.sum.
            var sootvSetValue = ManagersCommon.Options.Get("SootvSet", "fixNu").ToInt();

            _mainToSeconDictionary = new Dictionary<int, int>();
            _secondToMainDictionary = new Dictionary<int, int>();

            using (IKTable tablefile = _kzApp.GetService<IKTableManager>().OpenTable($"TABLSET2\\Tabl{sootvSetValue}.sum", KTableFlags.Service | KTableFlags.SkipEmpty))
            { 
                foreach (IKTableRecord rec in tablefile)
                {
                    // Columns 0 and 1 hold external codes converted by the script function
                    // Extern_To_Intern, and a pair is kept only if both results are at least 1.
                    var mainNalogCode = _scriptHelper.Call<int>("Extern_To_Intern", rec[0].ToInt());
                    var seconNalogCode = _scriptHelper.Call<int>("Extern_To_Intern", rec[1].ToInt());
                    if (mainNalogCode >= 1 && seconNalogCode >= 1)
                    {
                        // For duplicate codes the first row wins, and later rows with the same key
                        // are ignored.
                        if (!_mainToSeconDictionary.ContainsKey(mainNalogCode))
                            _mainToSeconDictionary.Add(mainNalogCode, seconNalogCode);

                        if (!_secondToMainDictionary.ContainsKey(seconNalogCode))
                            _secondToMainDictionary.Add(seconNalogCode, mainNalogCode);
                    }
                }
            }

            _dopVznosiPfList = new List<int>();

            foreach (var rvd in Tvh)
            {
                // The keys collected here are what IsNalogDopVznosiPf checks against.
                if(rvd.Value.Alg == 256 || rvd.Value.Alg == 257 || rvd.Value.Alg == 261)
                {
                    _dopVznosiPfList.Add(rvd.Key);
                }
            }
        }

        public string GetMainNalogList()
        {
            return NuListToString(_mainNalogList);
        }

        public string GetSecondNalogList()
        {
            return NuListToString(_secondNalogList);
        }

        private string NuListToString(List<int> list)
        {
            // For example, [1, 5, 7] becomes "1, 5, 7", and an empty list becomes "".
            return string.Join(", ", list.ToArray());
        }

        public int GetSecondNalogCode(int mainNalogcode)
        {
            // найти алгоритм по коду НУ
            IVidInfo vidInfo;
            // A code missing from Tvx returns -1 even when the table has a pair for it. The cast
            // wraps values above 65535, so 65537 looks up 1.
            if (!Tvh.TryGetValue((ushort)mainNalogcode, out vidInfo)) return -1;

            int value;
            if (_mainToSeconDictionary.TryGetValue(mainNalogcode, out value)) { return value; }
            // если нашли алгоритм - найти все НУ с таким же алгоритмом за исключением исходного кода
            var nalogList200 = Tvh.Where(p => p.Value.Alg == vidInfo.Alg && p.Value.IntCode != vidInfo.IntCode).OrderBy(p => p.Value.CalcOrder).Select(p => p.Key).ToList();
            foreach (var nu in nalogList200)
            {
                if (_secondNalogList.Contains(nu)) return nu;
            }
            return -1;
        }

        public int GetMailNalogCode(int secondNalogcode)
        {
            // найти алгоритм по коду НУ
            IVidInfo vidInfo;
            if (!Tvh.TryGetValue((ushort)secondNalogcode, out vidInfo)) return -1;

            int value;
            if (_secondToMainDictionary.TryGetValue(secondNalogcode, out value)) { return value; }

            // если нашли алгоритм - найти все НУ с таким же алгоритмом за исключением исходного кода
            var nalogList300 = Tvh.Where(p => p.Value.Alg == vidInfo.Alg && p.Value.IntCode != vidInfo.IntCode).OrderByDescending(p => p.Value.CalcOrder).Select(p => p.Key).ToList();
            foreach (var nu in nalogList300)
            {
                if (_mainNalogList.Contains(nu)) return nu;
            }

            return -1;
        }

        /// <summary>
        /// Any exception from the merge is caught and shown to the user, and the method then
        /// returns false.
        /// </summary>
        public bool TryMergeNu(double rowCodeSource, double rowCodeTarget)
        {
            try
            {
                _kzApp.GetService<ILsList>().TryGetGlobalLsData(true).RowNUList.MergeRows(new RowNUCode(rowCodeSource),
                    new RowNUCode(rowCodeTarget));
                return true;
            }
            catch (Exception)
            {
                MsgBox.ShowError($"Не удалось объединить виды: {rowCodeSource.ToStringF2()}, {rowCodeTarget.ToStringF2()}");
            }
            return false;
        }

        public bool IsNalogDopVznosiPf(int code)
        {
            return _dopVznosiPfList.Contains(code);
        }
    }
}
