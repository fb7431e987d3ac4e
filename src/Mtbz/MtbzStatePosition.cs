/*
 * A COM-visible data holder with one element per property. Date is written as an xs:date, so only
 * its date part reaches the XML.
 */
using System;
using System.Runtime.InteropServices;
using System.Xml.Serialization;
namespace TelnoVik.KZ.COM.Mtbz
{
	[ComVisible(true)]
	[ClassInterface(ClassInterfaceType.AutoDispatch)]
	public class MtbzStatePosition
	{
		public string UID { get; set; }

		[XmlElement(DataType = "date")]
		public DateTime Date { get; set; }

		public string UID_PCG { get; set; }
		public string PCG { get; set; }
		public double NumberBets { get; set; }
		public string UID_Subdiv { get; set; }
		public string Subdivision { get; set; }
		public string UID_Position { get; set; }
		public string Position { get; set; }
		public string UID_Spec { get; set; }
		public string Spec { get; set; }
	}
}
