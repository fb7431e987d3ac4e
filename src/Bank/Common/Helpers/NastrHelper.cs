/*
 * Reads and writes serialized option strings kept in a settings table. The constructor picks the
 * local or remote base directory by where resource T_CNFPRN is configured and builds the table
 * path from it, the resource name and the bank's settings file name. It throws IOException if that
 * file does not exist at construction time. Each load or save opens the table anew, wraps it in a
 * TableManagerBase with the keys helper and the bank's MainId, makes one call and disposes the
 * table. Global options and per-DialogType options use the same table.
 */
using System.IO;
using TelnoVik.KZ.Core;
using TelnoVik.KZ.Core.Reporting;

namespace TelnoVik.KZ.COM.Bank.Common.Helpers
{
	public class NastrHelper<TKeysHelper>
		where TKeysHelper : KeysHelper, new()
	{
		private readonly TKeysHelper _keysHelper;
		private readonly string _resource = "T_CNFPRN";
		private readonly string _pathTable;
		private readonly ManagersCommon _managersCommon;
		private readonly BankCommon _bankCommon;

		public NastrHelper(ManagersCommon managersCommon, BankCommon bankCommon, TKeysHelper keysHelper)
		{
			_managersCommon = managersCommon;
			_bankCommon = bankCommon;

			// Any location other than Local for T_CNFPRN selects the remote base directory.
			string zpl = _managersCommon.Options.GetResourceLocation(_resource) == SharedEnums.ResourceLocation.Local
				             ? _managersCommon.Options.LocalZPL
				             : _managersCommon.Options.RemoteZPL;

			string nastrFilename = _bankCommon.NastrFileName;
			// For example, base "D:\Data" and file "bank.cfg" give "D:\Data\T_CNFPRN\bank.cfg".
			_pathTable = zpl + "\\" + _resource + "\\" + nastrFilename;
			if (!File.Exists(_pathTable))
				throw new IOException("Неверно указан путь до файла с настройками");
			_keysHelper = keysHelper;
		}

		public void SaveGlobalVars(string value)
		{
			// Saves open the table in shared mode, while every load opens it read-only.
			using (var ktable = _managersCommon.KTableMgr.OpenTable(_pathTable, KTableFlags.tfOpenShared))
			{
				var tableManager =
					new TableManagerBase<TKeysHelper, IPersonData>(ktable.Pt, _keysHelper, _bankCommon.MainId);
				tableManager.SaveGlobalOptions(value);
			}
		}

		public string LoadGlobalOptions()
		{
			using (var ktable = _managersCommon.KTableMgr.OpenTable(_pathTable, KTableFlags.tfReadOnly))
			{
				var tableManager =
					new TableManagerBase<TKeysHelper, IPersonData>(ktable.Pt, _keysHelper, _bankCommon.MainId);
				var columns = tableManager.LoadGlobalOptions();
				return columns;
			}
		}

		public string LoadDialogOptions(DialogType dialogType)
		{
			using (var ktable = _managersCommon.KTableMgr.OpenTable(_pathTable, KTableFlags.tfReadOnly))
			{
				var tableManager =
					new TableManagerBase<TKeysHelper, IPersonData>(ktable.Pt, _keysHelper, _bankCommon.MainId);
				// Passes dialogType to the manager's LoadGlobalOptions overload, unlike the
				// parameterless call used for global options.
				var columns = tableManager.LoadGlobalOptions(dialogType);
				return columns;
			}
		}

		public void SaveDialogOptions(string value, DialogType dialogType)
		{
			using (var ktable = _managersCommon.KTableMgr.OpenTable(_pathTable, KTableFlags.tfOpenShared))
			{
				var tableManager =
					new TableManagerBase<TKeysHelper, IPersonData>(ktable.Pt, _keysHelper, _bankCommon.MainId);
				// Stores the value with dialogType; this is the write counterpart of
				// LoadDialogOptions.
				tableManager.SaveGlobalOptions(value, dialogType);
			}
		}
	}
}
