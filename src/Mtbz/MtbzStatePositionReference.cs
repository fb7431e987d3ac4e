/*
 * Deserialization root whose repeated elements fill StatePositions. ToListFunc copies them to a
 * list, returning an empty one when the root or its array is null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
namespace TelnoVik.KZ.COM.Mtbz
{
	[XmlRoot("Dictionary_information")]
	public class MtbzStatePositionReference : IMtbzReference
	{
		[XmlElement("Элемент")]
		public MtbzStatePositionReferenceItem[] StatePositions { get; set; }

		[XmlIgnore]
		public static Func<MtbzStatePositionReference, IList<MtbzStatePositionReferenceItem>> ToListFunc { get; } =
			reference => reference?.StatePositions?.ToList() ?? new List<MtbzStatePositionReferenceItem>();
	}
}
