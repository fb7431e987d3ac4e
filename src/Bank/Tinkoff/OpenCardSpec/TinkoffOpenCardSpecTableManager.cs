using usefulLib;
using TelnoVik.KZ.COM.Bank.Common;

namespace TelnoVik.KZ.COM.Bank.Tinkoff.OpenCardSpec
{
    /// <summary>
    ///     Менеджер работы с таблицей, хранящей данные о реестре
    /// </summary>
    public class TinkoffOpenCardSpecTableManager : TableManagerBase<KeysHelper, TinkoffOpenCardSpecPersonData>
        
    {
        /// <summary>
        /// Adds no behaviour; binds the base table manager to this record type.
        /// </summary>
        public TinkoffOpenCardSpecTableManager(IPrnTable table, KeysHelper keysHelper, string mainId)
            : base(table, keysHelper, mainId)
        {
        }
    }
}
