using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace TelnoVik.KZ.COM.Mtbz
{
	/// <summary>
	/// Payroll fund section of the exchange file: one FOT element per type of financing.
	/// </summary>
	[ComVisible(true)]
	[ClassInterface(ClassInterfaceType.AutoDispatch)]
	public class FOTs
	{
		public FOTs()
		{
			Items = new TypeFinListS();
		}

		[XmlElement("FOT")]
		public TypeFinListS Items { get; set; }

		public MtbzTypeFin AddNew()
		{
			var typeFin = new MtbzTypeFin();
			Items.Add(typeFin);
			return typeFin;
		}
	}
}
