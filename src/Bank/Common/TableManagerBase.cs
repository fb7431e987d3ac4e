/*
 * Stores bank option strings and person records in an IPrnTable. KeysHelper builds a two-part key:
 * a main key of "@_Org_" plus the main id, and a sub key of "Global" or the dialog type's name.
 * TableManagerBase reads and writes option strings under those keys in the table's key-value
 * collections. It moves records through a KTable list view, switching the table's code page to
 * TCodePage.KTablePage and restoring it afterwards. RewriteTable decides whether each write calls
 * Table.Rewrite.
 */
using System.Collections.Generic;
using System.Linq;
using TelnoVik.KZ.Common;
using TelnoVik.KZ.Common.XmlSerialization;
using TelnoVik.KZ.Core;
using usefulLib;

namespace TelnoVik.KZ.COM.Bank.Common
{
    public class KeysHelper
    {
        #region Ключи для переменных, в специфичных диалогах

        private string SubKeyGlobalVars => "Global";

        /// <summary>
        /// DialogType.NotSet maps to "Global" and any other type to its enum name, for example
        /// "ImportCard", so global and dialog options share a main key but differ in sub key.
        /// </summary>
        public string SubKeyDialogVars(DialogType dialogType)
        {
            return (dialogType == DialogType.NotSet) ? SubKeyGlobalVars : dialogType.ToString();
        }

        #endregion Ключи для переменных, в специфичных диалогах

        public virtual string MainIdToKey(string mainId) => MainKeyPrefix + MainIdToStr(mainId);

        public virtual string MainIdToStr(string mainId) => mainId;

        /// <summary>
        /// Trims surrounding whitespace; null stays null.
        /// </summary>
        public virtual string MainIdFromStr(string idStr) => idStr?.Trim();

        private readonly string MainKeyPrefix = "@_Org_";
    }

    public class TableManagerBase<TKeysHelper, TPersData>
        where TKeysHelper : KeysHelper, new()
        where TPersData : Core.Reporting.IPersonData
    {
        public IPrnTable Table { get; }

        public bool RewriteTable { get; set; }

        private readonly IKeyValueCollections _allCollections;
        private readonly KeysHelper _keysHelper;
        private readonly string _mainKey;

        /// <summary>
        /// The main key is computed once here, so every load and save goes to the same organization
        /// entry for the life of this object.
        /// </summary>
        public TableManagerBase(IPrnTable table, TKeysHelper keysHelper, string mainId)
        {
            Table = table;
            _allCollections = Table.GetKeyValueCollections(true);
            _keysHelper = keysHelper;
            _mainKey = _keysHelper.MainIdToKey(mainId);
            RewriteTable = true;
        }

        public string LoadGlobalOptions()
        {
            return LoadGlobalOptions(DialogType.NotSet);
        }

        public string LoadGlobalOptions(DialogType dialogType)
        {
            string subKey = _keysHelper.SubKeyDialogVars(dialogType);
            return LoadGlobalOptions(subKey);
        }

        /// <summary>
        /// A missing key pair returns an empty string, which BankManagerBase treats as nothing
        /// loaded.
        /// </summary>
        private string LoadGlobalOptions(string subKey)
        {
            if (!_allCollections.IsKeyExist2(_mainKey, subKey))
            {
                return "";
            }
            return _allCollections.GetValue2(_mainKey, subKey);
        }

        public void SaveGlobalOptions(string value)
        {
            SaveGlobalOptions(value, DialogType.NotSet);
        }

        public void SaveGlobalOptions(string value, DialogType dialogType)
        {
            string subKey = _keysHelper.SubKeyDialogVars(dialogType);
            SaveGlobalOptions(subKey, value);
        }

        /// <summary>
        /// The value is always stored in the collections, but it reaches the table only when
        /// RewriteTable is true.
        /// </summary>
        private void SaveGlobalOptions(string subKey, string value)
        {
            _allCollections.SetValue2(_mainKey, subKey, value);
            if (RewriteTable) Table.Rewrite();
        }

        /// <summary>
        /// With clearBeforeWrite true, the default, the table's records are replaced; with false,
        /// the new ones are appended. The code page is restored even if writing fails.
        /// </summary>
        public void SetRecords(List<TPersData> persons, bool clearBeforeWrite = true)
        {
            if (clearBeforeWrite) Table.Clear();

            var prevTableCp = Table.CodePage;
            try
            {
                Table.CodePage = TCodePage.KTablePage;
                var ttPersonsDatas = KTableHelpers.AsList<TPersData>(new KTable(Table, false, null));
                using (new Progress((uint)persons.Count(), "Пишем в таблицу..."))
                {
                    foreach (var persData in persons)
                    {
                        ttPersonsDatas.Add(persData);
                    }
                }
                if (RewriteTable) Table.Rewrite();
            }
            finally
            {
                Table.CodePage = prevTableCp;
            }
        }

        /// <summary>
        /// Records whose type implements IRequreAfterDeserializeProcessing get
        /// ProcessAfterDeserialize called on each one before being returned; the original code page
        /// is restored afterwards.
        /// </summary>
        public List<TPersData> GetRecords()
        {
            var prevTableCp = Table.CodePage;
            try
            {
                Table.CodePage = TCodePage.KTablePage;
                var datas = KTableHelpers.AsList<TPersData>(new KTable(Table, false, null)).ToList();
                if (typeof(IRequreAfterDeserializeProcessing).IsAssignableFrom(typeof(TPersData)) && datas != null)
                {
                    datas.Cast<IRequreAfterDeserializeProcessing>().ForEach(p => p.ProcessAfterDeserialize());
                }
                return datas;
            }
            finally
            {
                Table.CodePage = prevTableCp;
            }
        }
    }
}
