/*
 * Deserialization root whose repeated elements fill Specs. ToListFunc copies them to a list, or
 * returns an empty list when the root or its array is null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
namespace TelnoVik.KZ.COM.Mtbz
{
	[XmlRoot("Dictionary_information")]
	public class MtbzSpecialtyReference : IMtbzReference
	{
		[XmlElement("Элемент")]
		public MtbzSpecialtyReferenceItem[] Specs { get; set; }

		[XmlIgnore]
		public static Func<MtbzSpecialtyReference, IList<MtbzSpecialtyReferenceItem>> ToListFunc { get; } =
			reference => reference?.Specs?.ToList() ?? new List<MtbzSpecialtyReferenceItem>();
	}
}
