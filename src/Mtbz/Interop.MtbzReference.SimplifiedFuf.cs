/*
 * Builds the simplified "Описание" export document for COM callers. The constructor fills the
 * header attributes with fixed values and the current time, and creates an empty accrual list.
 * AddNew appends a new accrual and returns it for filling.
 */
using System;
using System.Runtime.InteropServices;
using System.Xml.Serialization;
using TelnoVik.KZ.Core;

namespace TelnoVik.KZ.COM.Mtbz
{
	[ComVisible(true)]
	[ClassInterface(ClassInterfaceType.AutoDispatch)]
	[XmlRoot("Описание")]
	public class MtbzSimplifiedFuf
	{
		[XmlAttribute]
		public string ТипУчета { get; set; }

		[XmlAttribute]
		public string Тест { get; set; }

		[XmlAttribute]
		public string CистемаУчета { get; set; }

		[XmlIgnore]
		public DateTime ExportDate { get; set; }

		/// <summary>
		/// Always derived from ExportDate with the Russian culture's general date-time pattern; any
		/// assignment throws InvalidOperationException.
		/// </summary>
		[XmlAttribute]
		public string ДатаВыгрузки { get => ExportDate.ToString("G", Consts.RusCultureInfo); set => throw new InvalidOperationException(); }

		[XmlAttribute]
		public string ВерсияКонвертера { get; set; }

		[XmlAttribute]
		public string Пользователь { get; set; }

		[XmlElement("НачислениеСотрудника")]
		public MtbzSimplifiedAccrualListS Accruals { get; set; }


		public MtbzSimplifiedAccrual AddNew()
		{
			var item = new MtbzSimplifiedAccrual();
			Accruals.Add(item);
			return item;
		}

		public MtbzSimplifiedFuf()
		{
			Accruals = new MtbzSimplifiedAccrualListS();
			ТипУчета = "УчетЗарплаты";
			Тест = "";
			CистемаУчета = "Система Расчета";
			ВерсияКонвертера = "1.0.0.1";
			ExportDate = DateTime.Now;
		}
	}
}
