/*
 * Design-time subclass that fills the dialog view model with a fixed directory, the same begin and
 * end month, and all three flags set.
 */
namespace TelnoVik.KZ.COM.SzvmRsvComparator.Form
{
	using TelnoVik.KZ.Core;

	public class ComparatorDialogVmMock : ComparatorDialogVm
	{
		public ComparatorDialogVmMock()
		{
			PackDirectory = @"D:\_temp2";
			DateBegin = DateTimeHelpers.AbsMonthToDate(349);
			DateEnd = DateTimeHelpers.AbsMonthToDate(349);
			FlSzvm = true;
			FlSzvstag = true;
			FlRsv = true;
		}
	}
}
