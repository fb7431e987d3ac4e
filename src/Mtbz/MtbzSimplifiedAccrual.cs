/*
 * A COM-visible accrual row laid out for XmlSerializer with Cyrillic element names. Each date is
 * stored as a DateTime marked XmlIgnore and written through a string twin formatted with "G" in
 * Consts.RusCultureInfo. Three of those dates pass through DateTimeHelpers.ToEmptyIfNotValid when
 * assigned, so the stored value can differ from the one that was set.
 */
using System;
using System.Runtime.InteropServices;
using System.Xml.Serialization;
using TelnoVik.KZ.Core;
namespace TelnoVik.KZ.COM.Mtbz
{
	[ComVisible(true)]
	[ClassInterface(ClassInterfaceType.AutoDispatch)]
	public class MtbzSimplifiedAccrual
	{
		/// <summary>
		/// These backing fields hold dates after DateTimeHelpers.ToEmptyIfNotValid has processed
		/// them; the setters below are the only code that writes them.
		/// </summary>
		private DateTime _dateMvBegin;
		private DateTime _dateMvEnd;
		private DateTime _emplContractDate;

		/// <summary>
		/// Stored exactly as assigned, unlike the other three dates; only its string twin reaches
		/// the XML.
		/// </summary>
		[XmlIgnore]
		public DateTime DateNach { get; set; }

		[XmlElement("Период")]
		public string DateNachStr
		{
			get { return DateNach.ToString("G", Consts.RusCultureInfo); }
			// XmlSerializer writes only public read-write properties, so this setter exists to get
			// the element serialized; because it throws, reading such XML back into this class
			// fails.
			set { throw new InvalidOperationException(); }
		}

		[XmlElement("Организация")]
		public string OrgName { get; set; }

		[XmlElement("Организация_Код")]
		public string OrgCode { get; set; }

		[XmlElement("ИНН")]
		public string Inn { get; set; }

		[XmlElement("КПП")]
		public string Kpp { get; set; }

		[XmlElement("Сотрудник_УИД")]
		public string SotrudnikUID { get; set; }

		[XmlElement("Сотрудник_Код")]
		public string SotrudnikCode { get; set; }

		[XmlElement("Сотрудник")]
		public string Sotrudnik { get; set; }

		[XmlElement("СтраховойНомерПФР")]
		public string Snils { get; set; }

		[XmlElement("ВидЗанятости")]
		public string TypeEmployment { get; set; }

		[XmlElement("Должность_Код")]
		public string DoljnCode { get; set; }

		[XmlElement("Должность")]
		public string DoljnName { get; set; }

		[XmlElement("ПодразделениеОрганизации_Код")]
		public string PodrCode { get; set; }

		[XmlElement("ПодразделениеОрганизации")]
		public string PodrName { get; set; }

		[XmlElement("ГрафикРаботы")]
		public string CalendName { get; set; }

		/// <summary>
		/// Written as a number in XmlSerializer's invariant format, not in the Russian culture used
		/// for the dates.
		/// </summary>
		[XmlElement("ЗанимаемыхСтавок")]
		public double KoefEmploy { get; set; }

		[XmlElement("ВидРасчетаКод")]
		public string ExtNuCode { get; set; }

		[XmlElement("ВидРасчета")]
		public string NameNU { get; set; }

		[XmlElement("СпособРасчета")]
		public string CalcFormula { get; set; }

		[XmlElement("Результат")]
		public double Sum { get; set; }

		[XmlElement("Код_КБК")]
		public string KBK { get; set; }

		[XmlElement("СтатьяФинансирования")]
		public string SrcName { get; set; }

		[XmlElement("СтатьяФинансированияКВД")]
		public string Kvd_Kfo { get; set; }

		/// <summary>
		/// An integer, unlike the other codes, which are strings, so it is written as a plain
		/// number.
		/// </summary>
		[XmlElement("КОСГУ")]
		public int KOSGU { get; set; }

		[XmlElement("Сторно")]
		public string Cancel { get; set; }

		[XmlIgnore]
		public DateTime DateMVBegin
		{
			get { return _dateMvBegin; }
			// Every assignment goes through the helper, so reading the property back may not
			// return the value just set.
			set { _dateMvBegin = DateTimeHelpers.ToEmptyIfNotValid(value); }
		}

		[XmlElement("ЗаПериодНачало")]
		public string DateMVBeginStr
		{
			get { return DateMVBegin.ToString("G", Consts.RusCultureInfo); }
			set { throw new InvalidOperationException(); }
		}

		[XmlIgnore]
		public DateTime DateMVEnd
		{
			get { return _dateMvEnd; }
			set { _dateMvEnd = DateTimeHelpers.ToEmptyIfNotValid(value); }
		}

		[XmlElement("ЗаПериодКонец")]
		public string DateMVEndStr
		{
			get { return DateMVEnd.ToString("G", Consts.RusCultureInfo); }
			set { throw new InvalidOperationException(); }
		}

		[XmlElement("ОтработаноДней")]
		public int DaysWorked { get; set; }

		[XmlElement("ОтработаноЧасов")]
		public double HoursWorked { get; set; }

		[XmlElement("НормаДней")]
		public int DaysNorm { get; set; }

		[XmlElement("НормаЧасов")]
		public double HoursNorm { get; set; }

		[XmlElement("СевернаяНадбавкаПоказатель")]
		public int SevNad { get; set; }

		[XmlElement("РайонныйКоэффПоказатель")]
		public double RK { get; set; }

		[XmlElement("ТрудовойДоговорНомер")]
		public string EmplContractNum { get; set; }

		[XmlIgnore]
		public DateTime EmplContractDate
		{
			get { return _emplContractDate; }
			set { _emplContractDate = DateTimeHelpers.ToEmptyIfNotValid(value); }
		}

		/// <summary>
		/// Written in the same culture format as the period dates and formatted from the
		/// helper-processed value.
		/// </summary>
		[XmlElement("ТрудовойДоговорДата")]
		public string EmplContractDateStr
		{
			get { return EmplContractDate.ToString("G", Consts.RusCultureInfo); }
			set { throw new InvalidOperationException(); }
		}

		[XmlElement("НормаЧасовВНеделю")]
		public double WeekNorm { get; set; }

		[XmlElement("ОтработаноЧасовCOVID")]
		public double WorkedCovid { get; set; }
	}
}
