/*
 * One state-position element from an XML reference. Most properties map straight to elements. The
 * XmlIgnore getters flatten nested ItemDescription values into plain strings that carry
 * KTableField tags, and SHEName derives a short name from Наименование. The working-conditions
 * class date goes through MtbzSerializeHelpers in both directions.
 */
using System;
using System.Xml.Serialization;
using TelnoVik.KZ.Core;
namespace TelnoVik.KZ.COM.Mtbz
{
	public class MtbzStatePositionReferenceItem : IMtbzReferenceItem
	{
		public string Наименование { get; set; }

		/// <summary>
		/// Returns the second '/'-separated segment: "A/B/C" gives "B", while "A", blank or null
		/// input gives an empty string, and "A/" gives the empty segment after the slash.
		/// </summary>
		[KTableField("Name", null)]
		public string SHEName
		{
			get
			{
				if (string.IsNullOrWhiteSpace(Наименование))
				{
					return "";
				}
				string[] parts = Наименование.Split('/');
				if (parts.Length <= 1)
				{
					return "";
				}
				return parts[1];
			}
		}

		public string Код { get; set; }

		[KTableField("Guid", null)]
		public string ГУИД { get; set; }

		public ItemDescription ГрафикРаботы { get; set; }

		[XmlIgnore]
		[KTableField("DoljnName", null)]
		public string DoljnName
		{
			get { return Должность?.Наименование ?? ""; }
		}

		[XmlIgnore]
		[KTableField("DoljnGuid", null)]
		public string DoljnGuid
		{
			// Unlike the neighbouring getters, this one returns null, not an empty string, when
			// there is no Должность.
			get { return Должность?.ГУИД; }
		}

		public ItemDescription Должность { get; set; }
		public ItemDescription Звание { get; set; }
		public ItemDescription КатегорияПерсонала { get; set; }
		public ItemDescription КодПозицииСписка { get; set; }
		public int КоличестовДнейДопОтпуска { get; set; }
		public string Комментарий { get; set; }
		public ItemDescription ОснованиеВыслугиЛет { get; set; }
		public ItemDescription ОсновнаяСпециальность { get; set; }
		public ItemDescription ПКГ { get; set; }

		[XmlIgnore]
		[KTableField("PodrName", null)]
		public string DepartmentName
		{
			// Both department getters return an empty string when ПодразделениеОрганизации is
			// missing.
			get { return ПодразделениеОрганизации?.Наименование ?? ""; }
		}

		[XmlIgnore]
		[KTableField("PodrGuid", null)]
		public string DepartmentGuid
		{
			get { return ПодразделениеОрганизации?.ГУИД ?? ""; }
		}

		public ItemDescription ПодразделениеОрганизации { get; set; }

		[KTableField("FullName", null)]
		public string ПолноеНаименование { get; set; }

		public string Расположение { get; set; }
		public double СтавокПоНорме { get; set; }
		public ItemDescription ТипФинансирования { get; set; }
		public ItemDescription ЗависитОтШтатнойДолжности { get; set; }
		public double Коэффициент { get; set; }
		public string ВзимаютсяВзносыЗаЗанятыхНаРаботахСДосрочнойПенсией { get; set; }
		public string КлассУсловийТруда { get; set; }
		public int Приоритет { get; set; }

		/// <summary>
		/// Held as a DateTime and hidden from XmlSerializer; the string twin below carries it, and
		/// unlike write-only twins its setter parses incoming text back into the date.
		/// </summary>
		[XmlIgnore]
		public DateTime ДатаУстановкиКлассаУсловийТруда { get; set; }

		[XmlElement("ДатаУстановкиКлассаУсловийТруда")]
		public string ДатаУстановкиКлассаУсловийТруда_Строка
		{
			get { return MtbzSerializeHelpers.ToXmlFullString(ДатаУстановкиКлассаУсловийТруда); }
			set { ДатаУстановкиКлассаУсловийТруда = MtbzSerializeHelpers.ToDateTimeFromFullString(value); }
		}

		public int КоличествоРабочихМест { get; set; }
		public ItemDescription КоэффициентСтажа { get; set; }
		public string ИспользоватьДругойКоэффициентСтажа { get; set; }
		public ItemDescription ТрудоваяФункция { get; set; }
	}
}
