/*
 * Returns the text that a script routine writes into a 256-character buffer for summ, converted
 * from the OEM to the ANSI code page.
 */
using TelnoVik.KZ.COM.Checks.Helpers;

namespace TelnoVik.KZ.COM.Bank.Common.Helpers
{
	public static class StringHelper
	{
		public static string MakePropis(this double summ, ScriptHelper scriptHelper)
		{
			return scriptHelper.Evaluate<string>("char buf[256];R_MAKE_SCRIPT(summ,buf,100,0);return OemToAnsi(buf);", "summ", summ);
		}
	}
}
