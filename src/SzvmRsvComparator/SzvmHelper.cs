/*
 * Extension methods that recognise СЗВ-М XML files, read their report type, month and creation
 * time, and merge their records into one list. The three namespaces are shared mutable statics.
 * GetNameSpaceSzvm overwrites them from a file, and every later element lookup uses whatever
 * values they hold at that moment. FillData scans a directory tree, keeps the files whose month
 * lies in the chosen period, orders them by creation time, and applies each one as an original,
 * corrective or cancelling pack.
 */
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

	internal static class SzvmHelper
	{
		#region Пространства имен

		/// <summary>Пространство имен по умолчанию для файла отчета по форме СЗВ-М.</summary>
		public static XNamespace DefaultNameSpace = "http://пф.рф/ВС/СЗВ-М/2017-01-01";

		/// <summary>Пространство имен УТ для файла отчета по форме СЗВ-М.</summary>
		public static XNamespace PersDataNameSpace = "http://пф.рф/унифицированныеТипы/2014-01-01";

		/// <summary>Пространство имен АФ для файла отчета по форме СЗВ-М.</summary>
		public static XNamespace AfNameSpace = "http://пф.рф/АФ";
		
		#endregion

		/// <summary>
		/// Any load failure is swallowed and the namespaces are left unchanged. A file that has a
		/// root element sets all three namespaces from its root namespace.
		/// </summary>
		public static void GetNameSpaceSzvm(this FileInfo fi)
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

				DefaultNameSpace = doc.DocumentElement.NamespaceURI;

				var ns = TelnoVik.KZ.Reporting.PF.Common.NameSpacesPFHelper.CreateForReportDefaultNS(DefaultNameSpace.ToString());
				PersDataNameSpace = ns.УТ;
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
			Corrective,
			Cancel,
		}

		/// <summary>
		/// Получение типа отчета для файла по форме СЗВ-М.<br/>
		/// </summary>
		/// <param name="fi">Файл по форме СЗВ-М</param>
		/// <returns>Тип отчета</returns>
		public static ReportType GetReportTypeSzvm(this FileInfo fi)
		{
			// Проверяем файл так ли он называется, точно ли это СЗВ-М.
			if (!fi.IsFileSzvm())
			{
				throw new Exception("Файл " + fi.FullName + " не является файлом СЗВ-М");
			}

			// Загружаем файл
			XDocument doc = XDocument.Load(fi.FullName);

			// Descendants matches on the full name. If DefaultNameSpace differs from the file's
			// namespace, no ТипФормы element is found and the result is NotDefined.
			XElement node = doc.Descendants(DefaultNameSpace + "ТипФормы").FirstOrDefault();
			if (node == null)
			{
				return ReportType.NotDefined;
			}
			// The ТипФормы code (исх, доп, отмн) is mapped onto ReportType, falling back to NotDefined.
			switch (node.Value.Trim())
			{
				case "исх": return ReportType.Original;
				case "доп": return ReportType.Corrective;
				case "отмн": return ReportType.Cancel;
				default: return ReportType.NotDefined;
			}
		}

		private static void CheckIsFileSzvm(this FileInfo fi)
		{
			if (!fi.IsFileSzvm())
			{
				throw new Exception("Файл " + fi.FullName + " не является файлом СЗВ-М");
			}
		}

		public static bool IsFileSzvm(this FileInfo fi)
		{
			// Проверяем файл так ли он называется, точно ли это СЗВ-М.
			if (!fi.FullName.ToUpperInvariant().Contains("СЗВ-М"))
			{
				return false;
			}
			// Загружаем файл
			XmlDocument doc = new XmlDocument();
			// Only files whose path passes the text test are parsed. At that point, malformed XML
			// throws from Load instead of returning false.
			doc.Load(fi.FullName);

			return doc.DocumentElement != null &&
				   (doc.DocumentElement.NamespaceURI.Contains(@"http://пф.рф/ВС/СЗВ-М/2017-01-01") ||
					doc.DocumentElement.NamespaceURI.Contains(@"http://пф.рф/ВС/СЗВ-М/2017-01-01"));
		}

		public static int ReportMonthAbs(this FileInfo fi)
		{
			if (!fi.FullName.ToUpperInvariant().Contains("СЗВ-М"))
			{
				throw new Exception("Файл " + fi.FullName + " не является файлом СЗВ-М");
			}

			// Загружаем файл
			XDocument doc = XDocument.Load(fi.FullName);

			XElement yearNode = doc.Descendants(DefaultNameSpace + "КалендарныйГод").FirstOrDefault();
			// A ToInt result of 0 counts as missing, so an absent node and unreadable text both
			// raise the same exception.
			if ((yearNode == null) || (yearNode.Value.ToInt() == 0))
			{
				throw new Exception("В файле СЗВ-М \"" + fi.Name + "\" не удалось определить год отчета");
			}
			int year = yearNode.Value.ToInt();
			XElement monthNode = doc.Descendants(DefaultNameSpace + "Месяц").FirstOrDefault();
			if ((monthNode == null) || (monthNode.Value.ToInt() == 0))
			{
				throw new Exception("В файле СЗВ-М \"" + fi.Name + "\" не удалось определить месяц отчета");
			}
			int month = monthNode.Value.ToInt();
			// The month becomes an absolute month index, the same scale FillData uses for the
			// period bounds.
			return new DateTime(year, month, 1).ToAbsMonth();
		}

		public static List<ReportItem> GetSzvmData(this FileInfo fi)
		{
			// Returns null for a file that fails the СЗВ-М check instead of throwing.
			return fi.IsFileSzvm() ? new SzvmDataGetter(fi.FullName).GetData() : null;
		}

		public static void GetSzvm(this FileInfo fi, List<PersonData> personData)
		{
			fi.CheckIsFileSzvm();
			new SzvmDataGetter(fi.FullName).GetDataInCollection(personData);
		}

		/// <summary>
		/// Получение даты создания файла СЗВ-М  из блока ИС.<br/>
		/// </summary>
		/// <param name="fi">Файл СЗВ-М</param>
		/// <returns>Дата создания файла</returns>
		public static DateTime FileCreation(this FileInfo fi)
		{
			// Проверяем файл так ли он называется, точно ли это СЗВ-М.
			if (!fi.IsFileSzvm())
			{
				throw new Exception("Файл " + fi.FullName + " Не является файлом СЗВ-М");
			}

			// Загружаем файл
			XDocument doc = XDocument.Load(fi.FullName);
			// The creation time is the first ДатаВремя element in the АФ namespace. A missing
			// element and unparseable text both end in the exception below.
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
			throw new Exception("Для файла " + fi.FullName + " не удалось определить время создания");
		}

		public static void FillData(IComparatorOptions options, out List<ReportItem> szvmData)
		{
			szvmData = new List<ReportItem>();
			// Only .xml files anywhere under PackDirectory are considered, matched
			// case-insensitively. Bounds are compared as absolute months, so the day within
			// PeriodBegin or PeriodEnd does not matter. Ordering by FileCreation replays packs
			// oldest first, and the corrective and cancel steps below depend on that order.
			var allPacks = new DirectoryInfo(options.PackDirectory).EnumerateFiles("*", SearchOption.AllDirectories).Where(f => f.Extension.Equals(".xml", StringComparison.OrdinalIgnoreCase))
				.Where(p => p.IsFileSzvm() &&
					        p.ReportMonthAbs() >= options.PeriodBegin.ToAbsMonth() &&
					        p.ReportMonthAbs() <= options.PeriodEnd.ToAbsMonth())
				.OrderBy(FileCreation)
				.ToList();

			// With no matching files, szvmData stays an empty list rather than null, and no
			// Progress object is created.
			if (allPacks.Count < 1)
			{
				return;
			}
			int i = 0;
			using (var progr = new Progress((uint)allPacks.Count, string.Format("Обработано файлов: {0} из {1}", i, allPacks.Count)))
			{
				foreach (var pack in allPacks)
				{
					var values = pack.GetSzvmData();
					var reportType = pack.GetReportTypeSzvm();
					switch (reportType)
					{
						case ReportType.Original:
							szvmData.AddRange(values);
							break;
						case ReportType.Corrective:
							// A corrective record that equals one already in the list, as
							// ReportItem's equality decides, is removed and appended again, so it
							// moves to the end. Any other corrective record is simply added.
							foreach (var iNzm in values)
							{
								if (!szvmData.Contains(iNzm))
								{
									szvmData.Add(iNzm);
								}
								else
								{
									szvmData.Remove(iNzm);
									szvmData.Add(iNzm);
								}
							}
							break;
						case ReportType.Cancel:
							foreach (var iNzm in values)
							{
								// Every cancelling record must match an existing one. One
								// unmatched record aborts the whole fill with an exception, after
								// the earlier records of the same pack have already been removed.
								if (szvmData.Contains(iNzm))
								{
									szvmData.Remove(iNzm);
								}
								else
								{
									throw new Exception("Не удалось \"накатить\" отменяющую пачку: " + pack.FullName);
								}
							}
							break;
						case ReportType.NotDefined:
							throw new Exception("Не удалось определить тип отчета: " + pack.FullName);
					}
					// i is incremented before formatting, so after the first of three files the
					// text reads 1 of 3.
					progr.Update(string.Format("Обработано файлов: {0} из {1}", ++i, allPacks.Count));
					// A true result from Increment ends the fill early and leaves szvmData holding
					// what was merged so far.
					if (progr.Increment())
					{
						return;
					}
				}
			}
		}
	}
}
