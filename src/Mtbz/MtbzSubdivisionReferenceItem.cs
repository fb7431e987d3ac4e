/*
 * One subdivision element read from an XML reference. Six properties carry KTableField tags that
 * map them to the Name, Guid, FullName, FrmrId, OIDPodr and OIDOtd names. The rest, including the
 * case-form name strings and the nested ItemDescription values, only receive element content.
 * Properties without XmlElement take their element name from the property name, so each name must
 * match its element exactly.
 */
using TelnoVik.KZ.Core;
namespace TelnoVik.KZ.COM.Mtbz
{
	public class MtbzSubdivisionReferenceItem : IMtbzReferenceItem
	{
		[KTableField("Name", null)]
		public string Наименование { get; set; }

		public string Код { get; set; }

		[KTableField("Guid", null)]
		public string ГУИД { get; set; }

		public string КодПоОКАТО { get; set; }
		public string КПП { get; set; }
		public int Порядок { get; set; }
		public string ИменительныйПадеж { get; set; }
		public string РодительныйПадеж { get; set; }
		public string ДательныйПадеж { get; set; }
		public string ВинительныйПадеж { get; set; }
		public string ТворительныйПадеж { get; set; }
		public string ПредложныйПадеж { get; set; }
		public ItemDescription ВидСтруктурногоПодразделения { get; set; }

		[KTableField("FullName", null)]
		public string ПолноеНаименование { get; set; }

		public ItemDescription Руководитель { get; set; }
		public string НомерПодразделения { get; set; }
		public ItemDescription ГруппаПодразделенияДляМониторинга { get; set; }

		[KTableField("FrmrId", null)]
		public string ID_ФедРег { get; set; }

		public string ОбособленноеПодразделение { get; set; }
		public string НаименованиеФедРегистра { get; set; }
		public string ID_ОтделенияФедРег { get; set; }

		[KTableField("OIDPodr", null)]
		public string OIDФедРегистра { get; set; }

		[KTableField("OIDOtd", null)]
		public string OIDОтделения { get; set; }
	}
}
