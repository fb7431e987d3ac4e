using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using TelnoVik.KZ.Core;

namespace TelnoVik.KZ.COM.Mtbz
{
	/// <summary>
	/// One element of the subdivision reference. ВышестоящееПодразделение points to the parent
	/// through its ItemDescription, so parent links live in the items themselves.
	/// </summary>
	public class MtbzSubdivisionReferenceItem : IMtbzReferenceItem
	{
		/// <summary>
		/// Подразделение
		/// </summary>
		[KTableField("CompDivisionName", SerializationParams = TableFieldSerializationParams.MustSerializeByChange)]
		public string Наименование { get; set; }

		/// <summary>
		/// Код на промежутсочном сервере.
		/// </summary>
		public string Код { get; set; }

		/// <summary>
		/// Guid подразделения. Код на промежутсочном сервере. 
		/// </summary>
		[KTableField("GUID", SerializationParams = TableFieldSerializationParams.MustSerializeByChange)]
		public string ГУИД { get; set; }

		/// <summary>
		/// Родитель - ссылка на другое подразделение.
		/// </summary>
		public ItemDescription ВышестоящееПодразделение { get; set; }
	}

	[XmlRoot("Dictionary_information")]
	public class MtbzSubdivisionReference : IMtbzReference
	{
		/// <summary>
		/// Элементы справочника
		/// </summary>
		[XmlElement("Элемент")]
		public MtbzSubdivisionReferenceItem[] Subdivisions { get; set; }

		/// <summary>
		/// A null reference or a missing item array gives an empty list, never null.
		/// </summary>
		[XmlIgnore]
		public static Func<MtbzSubdivisionReference, IList<MtbzSubdivisionReferenceItem>> ToListFunc { get; } =
			reference => reference?.Subdivisions?.ToList() ?? new List<MtbzSubdivisionReferenceItem>();
	}
}
