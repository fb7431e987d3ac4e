namespace TelnoVik.KZ.COM.SzvmRsvComparator
{
	using System;
	using System.Collections.Generic;
	using System.IO;
	using System.Linq;
	using System.Xml;
	using System.Xml.Linq;

	using TelnoVik.KZ.Common;
	using TelnoVik.KZ.Core;
	using TelnoVik.KZ.Reporting.Szv.Parser;

	/// <summary>
	/// Extension helpers for СЗВ-СТАЖ report files; the namespace fields are static and shared, so
	/// every lookup uses whatever file last set them.
	/// </summary>
	internal static class SzvstagHelper
	{
		#region Пространства имен

		/// <summary>Пространство имен по умолчанию для файла отчета по форме СЗВ-Стаж.</summary>
		public static XNamespace DefaultNameSpace = "http://пф.рф/ВС/СЗВ-СТАЖ/2017-01-01";

		/// <summary>Пространство имен УТ для файла отчета по форме СЗВ-Стаж.</summary>
		public static XNamespace PersDataNameSpace = "http://пф.рф/унифицированныеТипы/2014-01-01";

		/// <summary>Пространство имен ИС для файла отчета по форме СЗВ-Стаж.</summary>
		public static XNamespace IndDataNameSpace = "http://пф.рф/ВС/типыИС/2017-01-01";

		/// <summary>Пространство имен АФ для файла отчета по форме СЗВ-Стаж.</summary>
		public static XNamespace AfNameSpace = "http://пф.рф/АФ";

		#endregion

		/// <summary>
		/// Replaces the shared namespaces with those of the given file; any load or parse error is
		/// swallowed and the previous namespaces stay in place.
		/// </summary>
		public static void GetNameSpaceSzvstag(this FileInfo fi)
		{
			try
			{
				// Загружаем файл
				XmlDocument doc = new XmlDocument();
				doc.Load(fi.FullName);
				if (doc.DocumentElement == null)
				{
					return;
				}

				// Taking the root namespace from the file lets lookups match whichever schema
				// version the file was written with.
				DefaultNameSpace = doc.DocumentElement.NamespaceURI;

				var ns = TelnoVik.KZ.Reporting.PF.Common.NameSpacesPFHelper.CreateForReportDefaultNS(DefaultNameSpace.ToString());

				PersDataNameSpace = ns.УТ;
				IndDataNameSpace = ns.ИС;
				AfNameSpace = ns.АФ;
			}
			catch (Exception)
			{
			}
		}

		public enum ReportType
		{
			NotDefined,
			Original,
			Additional,
			Pension,
		}

		/// <summary>
		/// Получение типа отчета для файла по форме СЗВ-Стаж.<br/>
		/// </summary>
		/// <param name="fi">Файл по форме СЗВ-Стаж</param>
		/// <returns>Тип отчета</returns>
		public static ReportType GetReportTypeSzvstag(this FileInfo fi)
		{
			// Проверяем файл так ли он называется, точно ли это СЗВ-СТАЖ.
			if (!fi.IsFileSzvstag())
			{
				throw new Exception("Файл " + fi.FullName + " не является файлом СЗВ-СТАЖ");
			}

			// Загружаем файл
			XDocument doc = XDocument.Load(fi.FullName);
			// Находим главный отчет.
			XElement szv1 = doc.Descendants(DefaultNameSpace + "СЗВ-СТАЖ").FirstOrDefault();
			// Without a СЗВ-СТАЖ element in the current default namespace the type cannot be told,
			// so NotDefined is returned.
			if (szv1 != null)
			{
				var nodeTip = szv1.Descendants(DefaultNameSpace + "Тип").FirstOrDefault();
				if (nodeTip == null)
				{
					return ReportType.NotDefined;
				}
				// Codes 0, 1 and 2 map to their own types; any other value is treated as Original.
				switch (nodeTip.Value.Atoi())
				{
					case 0:
						return ReportType.Original;
					case 1:
						return ReportType.Additional;
					case 2:
						return ReportType.Pension;
					default:
						return ReportType.Original;
				}
			}
			return ReportType.NotDefined;
		}

		private static void CheckIsFileSzvstag(this FileInfo fi)
		{
			if (!fi.IsFileSzvstag())
			{
				throw new Exception("Файл " + fi.FullName + " не является файлом СЗВ-СТАЖ");
			}
		}

		/// <summary>
		/// A file counts only when its full path contains "СЗВ-СТАЖ" in upper case and its root
		/// namespace matches one of the listed prefixes; the path test runs first so other files
		/// are never loaded.
		/// </summary>
		public static bool IsFileSzvstag(this FileInfo fi)
		{
			// Проверяем файл так ли он называется, точно ли это СЗВ-СТАЖ.

			if (!fi.FullName.ToUpperInvariant().Contains("СЗВ-СТАЖ"))
			{
				return false;
			}
			// Загружаем файл
			XmlDocument doc = new XmlDocument();
			doc.Load(fi.FullName);

			return doc.DocumentElement != null &&
			       (doc.DocumentElement.NamespaceURI.Contains(@"http://пф.рф/ВС/СЗВ-СТАЖ/") ||
			        doc.DocumentElement.NamespaceURI.Contains(@"http://пф.рф/СЗВ-СТАЖ/") ||
			        doc.DocumentElement.NamespaceURI.Contains(@"http://пф.рф/СЗВ-СТАЖ/2020-08-10"));
		}

		/// <summary>
		/// Throws when the file is not СЗВ-СТАЖ; otherwise appends the file's data for the period
		/// to the given list.
		/// </summary>
		public static void GetSzvstag(this FileInfo fi, List<PersonData> personData, DateRange period)
		{
			fi.CheckIsFileSzvstag();
			new SzvstagDataGetter(fi.FullName, period).GetDataInCollection(personData);
		}

		/// <summary>
		/// Получение даты создания файла СЗВ-Стаж  из блока ИС.<br/>
		/// </summary>
		/// <param name="fi">Файл СЗВ-Стаж</param>
		/// <returns>Дата создания файла</returns>
		public static DateTime FileCreation(this FileInfo fi)
		{
			// Проверяем файл так ли он называется, точно ли это СЗВ-СТАЖ.
			if (!fi.IsFileSzvstag())
			{
				throw new Exception("Файл " + fi.FullName + " Не является файлом СЗВ-СТАЖ");
			}

			// Загружаем файл
			XDocument doc = XDocument.Load(fi.FullName);
			// The creation time is read from ДатаВремя in the АФ namespace, so the namespace must
			// match the file being read.
			XElement root = doc.Descendants(AfNameSpace + "ДатаВремя").FirstOrDefault();
			if (root != null)
			{
				try
				{
					DateTime result = DateTime.Parse(root.Value);
					return result;
				}
				catch (Exception)
				{
				}
			}
			// Reached when the element is missing or its text does not parse as a date.
			throw new Exception("Для файла " + fi.FullName + " не удалось определить время создания");
		}

		/// <summary>
		/// Returns a range only for an annual report: a year is given and the month code is missing
		/// or zero. For year 2017 this is 1 Jan 2017 to 31 Dec 2017; anything else gives null.
		/// </summary>
		public static DateRange ReportPeriodSzvstag(this FileInfo fi)
		{
			// Проверяем файл так ли он называется, точно ли это СЗПВ-СТАЖ.
			fi.CheckIsFileSzvstag();

			XDocument doc = XDocument.Load(fi.FullName);
			if (doc.Root == null)
			{
				return null;
			}

			XElement szv1 = doc.Descendants(DefaultNameSpace + "СЗВ-СТАЖ").FirstOrDefault();
			XElement reportPeriod = szv1?.Descendants(DefaultNameSpace + "ОтчетныйПериод").FirstOrDefault();

			if (reportPeriod == null)
				return null;

			XElement MonthNode = reportPeriod.Descendants(DefaultNameSpace + "Код").FirstOrDefault();
			XElement YearNode = reportPeriod.Descendants(DefaultNameSpace + "Год").FirstOrDefault();

			int month = (MonthNode != null) ? MonthNode.Value.Atoi() : 0;
			int year = (YearNode != null) ? YearNode.Value.Atoi() : 0;
			if (year != 0 && month == 0)
			{
				return new DateRange(
					new DateTime(year, 1, 1),
					new DateTime(year, 12, 1).ToLastDayInMonth());
			}
			return null;
		}
	}
}
