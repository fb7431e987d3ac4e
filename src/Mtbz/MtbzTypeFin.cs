/*
 * A COM-visible pair of values, KFO and KPS, with no behaviour.
 */
using System.Runtime.InteropServices;
namespace TelnoVik.KZ.COM.Mtbz
{
	[ComVisible(true)]
	[ClassInterface(ClassInterfaceType.AutoDispatch)]
	public class MtbzTypeFin
	{
		public int KFO { get; set; }
		public string KPS { get; set; }
	}
}
