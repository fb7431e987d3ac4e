/*
 * Writes a double into an Excel range and sets a two-decimal number format on it. The range must
 * be one column wide or one row high; any other shape throws ArgumentException.
 */
using System;
using TelnoVik.KZ.OfficeInterop;

namespace TelnoVik.KZ.COM.Bank.Common.Helpers
{
	public static class ExcelExtensionMethods
	{
		public static void DoubleToCell(this IRange cell, double summ)
		{
			if (cell.ColumnsCount != 1 && cell.RowsCount != 1)
			{
				throw new ArgumentException("неверно задан диапазон", nameof(cell));
			}
			cell.Value = summ;
			cell.NumberFormat = $"{0:F2}";
		}
	}
}
