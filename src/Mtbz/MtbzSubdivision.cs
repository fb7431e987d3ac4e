/*
 * Adds two federal codes to MtbzSubdivisionBase. IsNullable makes a null code serialize as an
 * xsi:nil element instead of being left out.
 */
using System.Runtime.InteropServices;
using System.Xml.Serialization;
namespace TelnoVik.KZ.COM.Mtbz
{
	[ComVisible(true)]
	[ClassInterface(ClassInterfaceType.AutoDispatch)]
	public class MtbzSubdivision : MtbzSubdivisionBase
	{
		[XmlElement(IsNullable = true)]
		public string CodeDepartFederal { get; set; }

		[XmlElement(IsNullable = true)]
		public string CodeSubdivisionFederal { get; set; }
	}
}
