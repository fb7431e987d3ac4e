using System.Runtime.InteropServices;
namespace TelnoVik.KZ.COM.Mtbz
{
	/// <summary>
	/// Position of an employee in the exchange file (element Position of Employee).
	/// </summary>
	[ComVisible(true)]
	[ClassInterface(ClassInterfaceType.AutoDispatch)]
	public class MtbzPosition
	{
		public string UID { get; set; }

		public string Name { get; set; }
	}
}
