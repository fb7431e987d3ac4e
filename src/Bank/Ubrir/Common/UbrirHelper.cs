/*
 * Extension helpers for Ubrir files: mapping a format number to a file type, formatting dates for
 * that type, the CSV delimiter, and reading the enterprise code from a script module.
 */
using System;
using TelnoVik.KZ.COM.Bank.Common;
using TelnoVik.KZ.COM.Checks.Helpers;

namespace TelnoVik.KZ.COM.Bank.Ubrir.Common
{
	public static class UbrirHelper
	{
		public static FileType DefineFormat(this int formatType)
		{
			// 1 gives Xml and 2 gives Csv; every other value, including 0 and negative numbers,
			// falls back to Dbf.
			switch (formatType)
			{
				case 1:
					return FileType.Xml;
				case 2:
					return FileType.Csv;
				default:
					return FileType.Dbf;
			}
		}

		public static string ToUbrirDateString(this DateTime date, FileType fileType)
		{
			if (fileType == FileType.Xml)
				return date.ToUbrirXmlDateString();
			// Non-XML files use day.month.year; the dots are literal characters in a .NET custom
			// format.
			return date.ToString("dd.MM.yyyy");
		}

		public static string ToUbrirXmlDateString(this DateTime date)
		{
			return date.ToString("yyyy-MM-dd");
		}

        public static string CsvDelim
		{
			get { return ";"; }
		}

        public static string GetEnterpriseCodeFromScript(this ScriptHelper scriptHelper)
        {
            const string scriptPath = @"BANK\ubrir";

            // The finally block unloads the module even when loading or evaluating throws.
            try
            {
                scriptHelper.Call<object>("ReLoadScriptModule", scriptPath);

                return scriptHelper.Evaluate<string>("LoadGlobalData(DefineWorkFilePath()); return to_string(NomOrg);");
            }
            finally
            {
                scriptHelper.Call<object>("UnLoadScriptModule", scriptPath);
            }
        }
	}
}
