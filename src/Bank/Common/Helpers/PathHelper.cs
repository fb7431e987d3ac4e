/*
 * Builds file paths for bank exchange files from the program options. TransferDirectory starts
 * from a default folder for the bank under the local base directory. It then asks the script
 * engine for a transfer folder, using the bank table's list address and record, and uses that
 * folder when one is returned. In either case it appends a subfolder named after the system month.
 */
using TelnoVik.KZ.Core;

namespace TelnoVik.KZ.COM.Bank.Common.Helpers
{
	public class PathHelper
	{
		private const string Resource = "TABLBANK";
		private readonly IOptions _options;

		public PathHelper(IOptions options)
		{
			_options = options;
		}

		public string TransferDirectory(BankCommon bankCommon, XMachineLib.IXMachine xMachine)
		{
			var directory = $"{_options.LocalZPL}\\BankFiles\\{bankCommon.Bank}\\";

			var adrListTabl = bankCommon.Table.GetAdrListTabl();
			var recInList = bankCommon.Table.GetRcrInListTabl();

			// The script result is cast to string, so it is null or text.
			var sresult = (string) xMachine.Evaluate("return OemToAnsi(GetDirTransf(adrList,recInList));", "adrList", adrListTabl, "recInList", recInList);
			if (!string.IsNullOrWhiteSpace(sresult) && !string.IsNullOrWhiteSpace(System.IO.Path.GetDirectoryName(sresult)))
			{
				if (!sresult.EndsWith("\\"))
				{
					// A trailing backslash makes GetDirectoryName keep the whole folder: "X:\Out"
					// becomes "X:\Out\", which yields "X:\Out" rather than "X:\".
					sresult += "\\";
				}

				directory = System.IO.Path.GetDirectoryName(sresult);
			}

			// The subfolder name is the system month formatted as four-digit year, underscore and
			// two-digit month.
			return System.IO.Path.Combine(directory, $"{DateTimeHelpers.AbsMonthToDate(_options.SystemMonth):yyyy_MM}");
		}

		public string TransferPath()
		{
			return _options.TableTransferOptions.GetNameFile().TrimEnd();
		}

		public string GetZplPath(string resource)
		{
			// Any location other than Local selects the remote base directory.
			return _options.GetResourceLocation(resource) != SharedEnums.ResourceLocation.Local
				       ? _options.RemoteZPL
				       : _options.LocalZPL;
		}

		public string GetXltPath(string xltFileName)
		{
			// TABLBANK serves both as the resource whose location is checked and as the subfolder
			// holding the template.
			return GetZplPath(Resource) + "\\TABLBANK\\" + xltFileName;
		}
	}
}
