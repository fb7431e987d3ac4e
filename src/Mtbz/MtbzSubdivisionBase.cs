/*
 * A COM-visible subdivision record. Both dates serialize as xs:date. DateEnd stays null until it
 * is set and passes each assignment through DateTimeHelpers.ToNullIfNotValid. A null Parent is
 * written as an xsi:nil element.
 */
using System;
using System.Runtime.InteropServices;
using System.Xml.Serialization;
using TelnoVik.KZ.Core;
namespace TelnoVik.KZ.COM.Mtbz
{
	[ComVisible(true)]
	[ClassInterface(ClassInterfaceType.AutoDispatch)]
	public class MtbzSubdivisionBase
	{
		private DateTime? _dateEnd;

		public string UID { get; set; }

		public string Name { get; set; }

		[XmlElement(DataType = "date")]
		public DateTime DateStart { get; set; }

		[XmlElement(DataType = "date")]
		public DateTime? DateEnd
		{
			get { return _dateEnd; }
			set { _dateEnd = DateTimeHelpers.ToNullIfNotValid(value); }
		}

		[XmlElement(IsNullable = true)]
		public string Parent { get; set; }
	}
}
