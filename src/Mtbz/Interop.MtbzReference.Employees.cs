using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using TelnoVik.KZ.Common;
using TelnoVik.KZ.Core;

namespace TelnoVik.KZ.COM.Mtbz
{
	/// <summary>
	/// One element of the employee reference. Members marked XmlIgnore are never read from the
	/// file. Members with KTableField name a table column.
	/// </summary>
	public class MtbzEmployeeReferenceItem : IMtbzReferenceItem
	{
		[KTableField("SotrFIO", SerializationParams = TableFieldSerializationParams.MustSerializeByChange)]
		public string Наименование { get; set; }

		/// <summary>
		/// Код на промежутсочном сервере. В нашей БД трудника - Табельный номер сотрудника.
		/// </summary>
		public string Код { get; set; }

		/// <summary>
		/// Код на промежутсочном сервере. В нашей БД трудника - ГУИД физического лица, формирую при конвертации справочника.
		///  Составной ключ VersionGuid |_| LsPersonaCode |_| PduEmplCode
		/// </summary>
		[KTableField("SotrGuid", SerializationParams = TableFieldSerializationParams.MustSerializeByChange)]
		public string ГУИД { get; set; }

		/// <summary>
		/// <para>Физ. лицо</para>
		/// </summary>
		public ItemDescription ФизическоеЛицо { get; set; }

		/// <summary>
		/// Null when the element has no ФизическоеЛицо. The GUID below follows the same rule.
		/// </summary>
		[XmlIgnore]
		[KTableField("FLFIO", SerializationParams = TableFieldSerializationParams.MustSerializeByChange)]
		public string ФИО_ФизическогоЛица => ФизическоеЛицо?.Наименование;


		[XmlIgnore]
		[KTableField("FLGuid", SerializationParams = TableFieldSerializationParams.MustSerializeByChange)]
		public string ГУИД_ФизическогоЛица => ФизическоеЛицо?.ГУИД;

		/// <summary>
		/// <para>Вид занятости</para>
		/// </summary>
		public TypeEmploymentRef ВидЗанятости { get; set; }

		[XmlIgnore]
		[KTableField("EmplKind")]
		public string ВидЗанятостиСтрока => ВидЗанятости.Description();


		/// <summary>
		/// Keeps the numeric enum value next to the text from Description(), so the table holds
		/// both forms.
		/// </summary>
		[XmlIgnore]
		[KTableField("EmplKindI")]
		public int ВидЗанятостиЗначение => (int) ВидЗанятости;

		/// <summary>
		/// The XML carries only the string form below. This DateTime is filled and read through
		/// that property on every get and set.
		/// </summary>
		[XmlIgnore]
		public DateTime ДатаНачала { get; set; }

		/// <summary>
		/// Дата начала, строковое представление, обязательное
		/// </summary>
		[XmlElement("ДатаНачала")]
		[KTableField("DateRb", SerializationParams = TableFieldSerializationParams.MustSerializeByChange)]
		public string ДатаНачала_Строка
		{
			get => ДатаНачала.ToXmlFullString();
			set => ДатаНачала = value.ToDateTimeFromFullString();
		}

		[XmlIgnore]
		public DateTime ДатаОкончания { get; set; }

		/// <summary>
		/// Дата окончания, строковое представление, необязательное (закрытая запись)
		/// </summary>
		[XmlElement("ДатаОкончания")]
		[KTableField("DateUv", SerializationParams = TableFieldSerializationParams.MustSerializeByChange)]
		public string ДатаОкончания_Строка
		{
			get => ДатаОкончания.ToXmlFullString();
			set => ДатаОкончания = value.ToDateTimeFromFullString();
		}
	}

	[XmlRoot("Dictionary_information")]
	public class MtbzEmployeeReference : IMtbzReference
	{
		/// <summary>
		/// Элементы справочника
		/// </summary>
		[XmlElement("Элемент")]
		public MtbzEmployeeReferenceItem[] Employees { get; set; }

		/// <summary>
		/// A null reference or a missing item array gives an empty list, never null.
		/// </summary>
		[XmlIgnore]
		public static Func<MtbzEmployeeReference, IList<MtbzEmployeeReferenceItem>> ToListFunc { get; } =
			reference => reference?.Employees?.ToList() ?? new List<MtbzEmployeeReferenceItem>();
	}
}
