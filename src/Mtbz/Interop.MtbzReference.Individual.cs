using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using TelnoVik.KZ.Core;

namespace TelnoVik.KZ.COM.Mtbz
{
	/// <summary>
	/// One element of the individual reference. Its columns FLFIO and FLGuid have the same names
	/// the employee item fills from its ФизическоеЛицо, so both tables hold these values under one
	/// name.
	/// </summary>
	public class MtbzIndividualReferenceItem : IMtbzReferenceItem
	{
		/// <summary>
		/// ID из localdb котнракта KzMtbzIndividual, Код на промежутсочном сервере.
		/// </summary>
		[KTableField("FLFIO", SerializationParams = TableFieldSerializationParams.MustSerializeByChange)]
		public string Наименование { get; set; }

		/// <summary>
		/// TDBID из localdb котнракта KzMtbzIndividual, Код на промежутсочном сервере.
		/// </summary>
		public string Код { get; set; }

		/// <summary>
		/// Код на промежутсочном сервере.
		/// Составной ключ VersionGuid |_| LsPersonaCode |_| PduEmplCode  
		/// </summary>
		[KTableField("FLGuid", SerializationParams = TableFieldSerializationParams.MustSerializeByChange)]
		public string ГУИД { get; set; }

		/// <summary>
		/// Код на промежутсочном сервере.
		/// </summary>
		[KTableField("Snils", SerializationParams = TableFieldSerializationParams.MustSerializeByChange)]
		public string СНИЛС { get; set; }
	}

	[XmlRoot("Dictionary_information")]
	public class MtbzIndividualReference : IMtbzReference
	{
		/// <summary>
		/// Элементы справочника
		/// </summary>
		[XmlElement("Элемент")]
		public MtbzIndividualReferenceItem[] Individuals { get; set; }

		/// <summary>
		/// A null reference or a missing item array gives an empty list, never null.
		/// </summary>
		[XmlIgnore]
		public static Func<MtbzIndividualReference, IList<MtbzIndividualReferenceItem>> ToListFunc { get; } =
			reference => reference?.Individuals?.ToList() ?? new List<MtbzIndividualReferenceItem>();
	}
}
