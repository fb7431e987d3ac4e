/*
 * Deserialization root whose repeated elements fill Subdivisions. ToListFunc copies them to a
 * list, or gives an empty one when the root or its array is null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
namespace TelnoVik.KZ.COM.Mtbz
{
	[XmlRoot("Dictionary_information")]
	public class MtbzSubdivisionReference : IMtbzReference
	{
		[XmlElement("Элемент")]
		public MtbzSubdivisionReferenceItem[] Subdivisions { get; set; }

		[XmlIgnore]
		public static Func<MtbzSubdivisionReference, IList<MtbzSubdivisionReferenceItem>> ToListFunc { get; } =
			reference => reference?.Subdivisions?.ToList() ?? new List<MtbzSubdivisionReferenceItem>();
	}
}
