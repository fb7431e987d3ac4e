/*
 * One specialty element. KTableField tags Name, Guid and Category. Category flattens the nested
 * category's name, giving an empty string when it is absent, and is XmlIgnore because it has no
 * setter.
 */
using System.Xml.Serialization;
using TelnoVik.KZ.Core;
namespace TelnoVik.KZ.COM.Mtbz
{
	public class MtbzSpecialtyReferenceItem : IMtbzReferenceItem
	{
		[KTableField("Name", null)]
		public string Наименование { get; set; }

		public string Код { get; set; }

		[KTableField("Guid", null)]
		public string ГУИД { get; set; }

		public ItemDescription КатегорияПерсонала { get; set; }

		[XmlIgnore]
		[KTableField("Category", null)]
		public string Category
		{
			get { return КатегорияПерсонала?.Наименование ?? ""; }
		}
	}
}
