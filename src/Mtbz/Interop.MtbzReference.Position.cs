/*
 * Maps one element of the positions dictionary, read from XML with a Dictionary_information root
 * and "Элемент" items, onto table columns named by KTableField. Each date is held as a DateTime
 * hidden from XML and paired with a string property that converts to and from the XML text. Nested
 * references use ItemDescription, whose guid, name and code are XML attributes. The category and
 * professional group names are flattened into read-only columns. ToListFunc turns the deserialized
 * array into a list for loading into a table.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using TelnoVik.KZ.Core;

namespace TelnoVik.KZ.COM.Mtbz
{
	public class MtbzPositionReferenceItem : IMtbzReferenceItem
	{
		/// <summary>
		/// Должность
		/// </summary>
		[KTableField("FullName", SerializationParams = TableFieldSerializationParams.MustSerializeByChange)]
		public string Наименование { get; set; }

		/// <summary>
		/// ID должности, Код на промежуточном сервере
		/// </summary>
		public string Код { get; set; }

		/// <summary>
		/// Guid должности, код на промезуточном сервере
		/// </summary>
		[KTableField("Guid", SerializationParams = TableFieldSerializationParams.MustSerializeByChange)]
		public string ГУИД { get; set; }

		/// <summary>
		/// Members without KTableField, such as this one and Код, are read from XML but get no
		/// table column.
		/// </summary>
		public string ВидДолжности { get; set; }

		public ItemDescription ВидДолжностиФедРегистр { get; set; }

		[XmlIgnore]
		public DateTime ДатаЗакрытияДолжности { get; set; }

		/// <summary>
		/// Дата закрытия, необязательная (закрытая запись)
		/// </summary>
		[XmlElement("ДатаЗакрытияДолжности")]
		public string ДатаЗакрытияДолжности_Строка
		{
			// Reading formats the stored DateTime and writing parses the XML text back into it, so
			// both properties always reflect one value.
			get => ДатаЗакрытияДолжности.ToXmlFullString();
			set => ДатаЗакрытияДолжности = value.ToDateTimeFromFullString();
		}

		/// <summary>
		/// Дата последнего изменения записи, необязательное
		/// </summary>
		[XmlIgnore]
		public DateTime ДатаИзмененияДолжности { get; set; }

		/// <summary>
		/// Дата последнего изменения записи, строковое представление (2001-01-01T00:00:00+1:00)
		/// </summary>
		[XmlElement("ДатаИзмененияДолжности")]
		public string ДатаИзмененияДолжности_Строка
		{
			get => ДатаИзмененияДолжности.ToXmlFullString();
			set => ДатаИзмененияДолжности = value.ToDateTimeFromFullString();
		}

		[XmlIgnore]
		public DateTime ДатаНачалаДействияДолжности { get; set; }

		/// <summary>
		/// Дата начала, строковое представление, обязательное
		/// </summary>
		[XmlElement("ДатаНачалаДействияДолжности")]
		public string ДатаНачалаДействияДолжности_Строка
		{
			get => ДатаНачалаДействияДолжности.ToXmlFullString();
			set => ДатаНачалаДействияДолжности = value.ToDateTimeFromFullString();
		}

		/// <summary>
		/// Yields an empty string rather than null when the category is absent, so the Category
		/// column never receives null; PKGName below does the same for the professional group.
		/// </summary>
		[XmlIgnore]
		[KTableField("Category", SerializationParams = TableFieldSerializationParams.MustSerializeByChange)]
		public string CategoryName => КатегорияПерсонала?.Наименование ?? "";

		/// <summary>
		/// Категория персонала (цифры, соответсвующие юниплановским категориям),
		///  либо описание, если запись сделана вручную
		/// </summary>
		public ItemDescription КатегорияПерсонала { get; set; }

		public ItemDescription КвалификационнаяКатегория { get; set; }

		public ItemDescription КодПозицииСписка { get; set; }

		[KTableField("OKPDTR", SerializationParams = TableFieldSerializationParams.MustSerializeByChange)]
		public string КодПоОКПДТР { get; set; }

		public string НеИспользовать { get; set; }

		[XmlIgnore]
		[KTableField("PKG", SerializationParams = TableFieldSerializationParams.MustSerializeByChange)]
		public string PKGName => ПрофессиональнаяКвалификационнаяГруппа?.Наименование ?? "";

		public ItemDescription ПрофессиональнаяКвалификационнаяГруппа { get; set; }
	}

	[XmlRoot("Dictionary_information")]
	public class MtbzPositionReference : IMtbzReference
	{
		/// <summary>
		/// Элементы справочника
		/// </summary>
		[XmlElement("Элемент")]
		public MtbzPositionReferenceItem[] Positions { get; set; }

		/// <summary>
		/// Turns a deserialized dictionary into a list; a null dictionary or a null array gives a
		/// new empty list.
		/// </summary>
		[XmlIgnore]
		public static Func<MtbzPositionReference, IList<MtbzPositionReferenceItem>> ToListFunc { get; } =
			reference => reference?.Positions?.ToList() ?? new List<MtbzPositionReferenceItem>();
	}

	public class ItemDescription
	{
		[XmlAttribute]
		public string ГУИД { get; set; }

		[XmlAttribute]
		public string Наименование { get; set; }

		[XmlAttribute]
		public string Код { get; set; }
	}
}
